namespace Master
{
partial class FormDriver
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDriver));
            this.labelId = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelExplain1 = new System.Windows.Forms.Label();
            this.labelExplain3 = new System.Windows.Forms.Label();
            this.labelExplain2 = new System.Windows.Forms.Label();
            this.textId = new Master.TextBoxEx();
            this.SuspendLayout();
            // 
            // labelId
            // 
            this.labelId.AutoSize = true;
            this.labelId.Location = new System.Drawing.Point(12, 18);
            this.labelId.Name = "labelId";
            this.labelId.Size = new System.Drawing.Size(70, 12);
            this.labelId.TabIndex = 0;
            this.labelId.Text = "ドライバーID：";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(23, 51);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(59, 12);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "運転者名：";
            // 
            // textName
            // 
            this.textName.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.textName.Location = new System.Drawing.Point(86, 48);
            this.textName.MaxLength = 32;
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(300, 19);
            this.textName.TabIndex = 3;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(236, 81);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(154, 81);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 4;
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
            this.labelExplain1.TabIndex = 6;
            this.labelExplain1.Text = "数字10文字";
            // 
            // labelExplain3
            // 
            this.labelExplain3.AutoSize = true;
            this.labelExplain3.Location = new System.Drawing.Point(390, 51);
            this.labelExplain3.Name = "labelExplain3";
            this.labelExplain3.Size = new System.Drawing.Size(60, 12);
            this.labelExplain3.TabIndex = 7;
            this.labelExplain3.Text = "32文字まで";
            // 
            // labelExplain2
            // 
            this.labelExplain2.AutoSize = true;
            this.labelExplain2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelExplain2.ForeColor = System.Drawing.Color.Red;
            this.labelExplain2.Location = new System.Drawing.Point(326, 18);
            this.labelExplain2.Name = "labelExplain2";
            this.labelExplain2.Size = new System.Drawing.Size(44, 12);
            this.labelExplain2.TabIndex = 8;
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
            // FormDriver
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(464, 120);
            this.ControlBox = false;
            this.Controls.Add(this.labelExplain2);
            this.Controls.Add(this.labelExplain3);
            this.Controls.Add(this.labelExplain1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textId);
            this.Controls.Add(this.labelId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormDriver";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "運転者情報";
            this.Load += new System.EventHandler(this.FormDriver_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelId;
    private TextBoxEx textId;
    private System.Windows.Forms.Label labelName;
    private System.Windows.Forms.TextBox textName;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Label labelExplain1;
    private System.Windows.Forms.Label labelExplain3;
    private System.Windows.Forms.Label labelExplain2;
}
}
