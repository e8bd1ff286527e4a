namespace Master
{
partial class FormCar
{
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCar));
            this.labelId = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.textNumber = new System.Windows.Forms.TextBox();
            this.labelArea1 = new System.Windows.Forms.Label();
            this.textArea1 = new System.Windows.Forms.TextBox();
            this.textArea2 = new System.Windows.Forms.TextBox();
            this.labelArea2 = new System.Windows.Forms.Label();
            this.textArea3 = new System.Windows.Forms.TextBox();
            this.labelArea3 = new System.Windows.Forms.Label();
            this.textArea4 = new System.Windows.Forms.TextBox();
            this.labelArea4 = new System.Windows.Forms.Label();
            this.textArea5 = new System.Windows.Forms.TextBox();
            this.labelArea5 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelExplain1 = new System.Windows.Forms.Label();
            this.labelExplain3 = new System.Windows.Forms.Label();
            this.labelExplain4 = new System.Windows.Forms.Label();
            this.labelExplain5 = new System.Windows.Forms.Label();
            this.labelExplain6 = new System.Windows.Forms.Label();
            this.labelExplain7 = new System.Windows.Forms.Label();
            this.labelExplain8 = new System.Windows.Forms.Label();
            this.labelExplain2 = new System.Windows.Forms.Label();
            this.textId = new Master.TextBoxEx();
            this.SuspendLayout();
            // 
            // labelId
            // 
            this.labelId.AutoSize = true;
            this.labelId.Location = new System.Drawing.Point(36, 18);
            this.labelId.Name = "labelId";
            this.labelId.Size = new System.Drawing.Size(46, 12);
            this.labelId.TabIndex = 0;
            this.labelId.Text = "車両ID：";
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new System.Drawing.Point(23, 51);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(59, 12);
            this.labelNumber.TabIndex = 2;
            this.labelNumber.Text = "車両番号：";
            // 
            // textNumber
            // 
            this.textNumber.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.textNumber.Location = new System.Drawing.Point(86, 48);
            this.textNumber.MaxLength = 32;
            this.textNumber.Name = "textNumber";
            this.textNumber.Size = new System.Drawing.Size(300, 19);
            this.textNumber.TabIndex = 3;
            // 
            // labelArea1
            // 
            this.labelArea1.AutoSize = true;
            this.labelArea1.Location = new System.Drawing.Point(17, 84);
            this.labelArea1.Name = "labelArea1";
            this.labelArea1.Size = new System.Drawing.Size(65, 12);
            this.labelArea1.TabIndex = 4;
            this.labelArea1.Text = "運行区域1：";
            // 
            // textArea1
            // 
            this.textArea1.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.textArea1.Location = new System.Drawing.Point(86, 81);
            this.textArea1.MaxLength = 16;
            this.textArea1.Name = "textArea1";
            this.textArea1.Size = new System.Drawing.Size(200, 19);
            this.textArea1.TabIndex = 5;
            // 
            // textArea2
            // 
            this.textArea2.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.textArea2.Location = new System.Drawing.Point(86, 114);
            this.textArea2.MaxLength = 16;
            this.textArea2.Name = "textArea2";
            this.textArea2.Size = new System.Drawing.Size(200, 19);
            this.textArea2.TabIndex = 7;
            // 
            // labelArea2
            // 
            this.labelArea2.AutoSize = true;
            this.labelArea2.Location = new System.Drawing.Point(17, 117);
            this.labelArea2.Name = "labelArea2";
            this.labelArea2.Size = new System.Drawing.Size(65, 12);
            this.labelArea2.TabIndex = 6;
            this.labelArea2.Text = "運行区域2：";
            // 
            // textArea3
            // 
            this.textArea3.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.textArea3.Location = new System.Drawing.Point(86, 147);
            this.textArea3.MaxLength = 16;
            this.textArea3.Name = "textArea3";
            this.textArea3.Size = new System.Drawing.Size(200, 19);
            this.textArea3.TabIndex = 9;
            // 
            // labelArea3
            // 
            this.labelArea3.AutoSize = true;
            this.labelArea3.Location = new System.Drawing.Point(17, 150);
            this.labelArea3.Name = "labelArea3";
            this.labelArea3.Size = new System.Drawing.Size(65, 12);
            this.labelArea3.TabIndex = 8;
            this.labelArea3.Text = "運行区域3：";
            // 
            // textArea4
            // 
            this.textArea4.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.textArea4.Location = new System.Drawing.Point(86, 180);
            this.textArea4.MaxLength = 16;
            this.textArea4.Name = "textArea4";
            this.textArea4.Size = new System.Drawing.Size(200, 19);
            this.textArea4.TabIndex = 11;
            // 
            // labelArea4
            // 
            this.labelArea4.AutoSize = true;
            this.labelArea4.Location = new System.Drawing.Point(17, 183);
            this.labelArea4.Name = "labelArea4";
            this.labelArea4.Size = new System.Drawing.Size(65, 12);
            this.labelArea4.TabIndex = 10;
            this.labelArea4.Text = "運行区域4：";
            // 
            // textArea5
            // 
            this.textArea5.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.textArea5.Location = new System.Drawing.Point(86, 213);
            this.textArea5.MaxLength = 16;
            this.textArea5.Name = "textArea5";
            this.textArea5.Size = new System.Drawing.Size(200, 19);
            this.textArea5.TabIndex = 13;
            // 
            // labelArea5
            // 
            this.labelArea5.AutoSize = true;
            this.labelArea5.Location = new System.Drawing.Point(17, 216);
            this.labelArea5.Name = "labelArea5";
            this.labelArea5.Size = new System.Drawing.Size(65, 12);
            this.labelArea5.TabIndex = 12;
            this.labelArea5.Text = "運行区域5：";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(236, 246);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(154, 246);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 14;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelExplain1
            // 
            this.labelExplain1.AutoSize = true;
            this.labelExplain1.Location = new System.Drawing.Point(211, 18);
            this.labelExplain1.Name = "labelExplain1";
            this.labelExplain1.Size = new System.Drawing.Size(65, 12);
            this.labelExplain1.TabIndex = 16;
            this.labelExplain1.Text = "数字10文字";
            // 
            // labelExplain3
            // 
            this.labelExplain3.AutoSize = true;
            this.labelExplain3.Location = new System.Drawing.Point(390, 51);
            this.labelExplain3.Name = "labelExplain3";
            this.labelExplain3.Size = new System.Drawing.Size(60, 12);
            this.labelExplain3.TabIndex = 17;
            this.labelExplain3.Text = "32文字まで";
            // 
            // labelExplain4
            // 
            this.labelExplain4.AutoSize = true;
            this.labelExplain4.Location = new System.Drawing.Point(290, 84);
            this.labelExplain4.Name = "labelExplain4";
            this.labelExplain4.Size = new System.Drawing.Size(60, 12);
            this.labelExplain4.TabIndex = 18;
            this.labelExplain4.Text = "16文字まで";
            // 
            // labelExplain5
            // 
            this.labelExplain5.AutoSize = true;
            this.labelExplain5.Location = new System.Drawing.Point(290, 117);
            this.labelExplain5.Name = "labelExplain5";
            this.labelExplain5.Size = new System.Drawing.Size(60, 12);
            this.labelExplain5.TabIndex = 19;
            this.labelExplain5.Text = "16文字まで";
            // 
            // labelExplain6
            // 
            this.labelExplain6.AutoSize = true;
            this.labelExplain6.Location = new System.Drawing.Point(290, 150);
            this.labelExplain6.Name = "labelExplain6";
            this.labelExplain6.Size = new System.Drawing.Size(60, 12);
            this.labelExplain6.TabIndex = 20;
            this.labelExplain6.Text = "16文字まで";
            // 
            // labelExplain7
            // 
            this.labelExplain7.AutoSize = true;
            this.labelExplain7.Location = new System.Drawing.Point(290, 183);
            this.labelExplain7.Name = "labelExplain7";
            this.labelExplain7.Size = new System.Drawing.Size(60, 12);
            this.labelExplain7.TabIndex = 21;
            this.labelExplain7.Text = "16文字まで";
            // 
            // labelExplain8
            // 
            this.labelExplain8.AutoSize = true;
            this.labelExplain8.Location = new System.Drawing.Point(290, 216);
            this.labelExplain8.Name = "labelExplain8";
            this.labelExplain8.Size = new System.Drawing.Size(60, 12);
            this.labelExplain8.TabIndex = 22;
            this.labelExplain8.Text = "16文字まで";
            // 
            // labelExplain2
            // 
            this.labelExplain2.AutoSize = true;
            this.labelExplain2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelExplain2.ForeColor = System.Drawing.Color.Red;
            this.labelExplain2.Location = new System.Drawing.Point(326, 18);
            this.labelExplain2.Name = "labelExplain2";
            this.labelExplain2.Size = new System.Drawing.Size(44, 12);
            this.labelExplain2.TabIndex = 23;
            this.labelExplain2.Text = "※必須";
            // 
            // textId
            // 
            this.textId.AllowCopy = true;
            this.textId.AllowCut = true;
            this.textId.AllowPaste = true;
            this.textId.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textId.Location = new System.Drawing.Point(86, 15);
            this.textId.MaxLength = 10;
            this.textId.Name = "textId";
            this.textId.Pattern = null;
            this.textId.Size = new System.Drawing.Size(120, 19);
            this.textId.TabIndex = 1;
            this.textId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textId_KeyPress);
            // 
            // FormCar
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(464, 285);
            this.ControlBox = false;
            this.Controls.Add(this.labelExplain2);
            this.Controls.Add(this.labelExplain8);
            this.Controls.Add(this.labelExplain7);
            this.Controls.Add(this.labelExplain6);
            this.Controls.Add(this.labelExplain5);
            this.Controls.Add(this.labelExplain4);
            this.Controls.Add(this.labelExplain3);
            this.Controls.Add(this.labelExplain1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.textArea5);
            this.Controls.Add(this.labelArea5);
            this.Controls.Add(this.textArea4);
            this.Controls.Add(this.labelArea4);
            this.Controls.Add(this.textArea3);
            this.Controls.Add(this.labelArea3);
            this.Controls.Add(this.textArea2);
            this.Controls.Add(this.labelArea2);
            this.Controls.Add(this.textArea1);
            this.Controls.Add(this.labelArea1);
            this.Controls.Add(this.textNumber);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.textId);
            this.Controls.Add(this.labelId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "車両情報";
            this.Load += new System.EventHandler(this.FormCar_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelId;
    private TextBoxEx textId;
    private System.Windows.Forms.Label labelNumber;
    private System.Windows.Forms.TextBox textNumber;
    private System.Windows.Forms.Label labelArea1;
    private System.Windows.Forms.TextBox textArea1;
    private System.Windows.Forms.TextBox textArea2;
    private System.Windows.Forms.Label labelArea2;
    private System.Windows.Forms.TextBox textArea3;
    private System.Windows.Forms.Label labelArea3;
    private System.Windows.Forms.TextBox textArea4;
    private System.Windows.Forms.Label labelArea4;
    private System.Windows.Forms.TextBox textArea5;
    private System.Windows.Forms.Label labelArea5;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Label labelExplain1;
    private System.Windows.Forms.Label labelExplain3;
    private System.Windows.Forms.Label labelExplain4;
    private System.Windows.Forms.Label labelExplain5;
    private System.Windows.Forms.Label labelExplain6;
    private System.Windows.Forms.Label labelExplain7;
    private System.Windows.Forms.Label labelExplain8;
    private System.Windows.Forms.Label labelExplain2;
}
}
