namespace Master
{
partial class FormMain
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
            this.buttonDriverMaster = new System.Windows.Forms.Button();
            this.buttonCarMaster = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonDriverMaster
            // 
            this.buttonDriverMaster.Location = new System.Drawing.Point(12, 12);
            this.buttonDriverMaster.Name = "buttonDriverMaster";
            this.buttonDriverMaster.Size = new System.Drawing.Size(200, 40);
            this.buttonDriverMaster.TabIndex = 0;
            this.buttonDriverMaster.Text = "運転者マスタ登録";
            this.buttonDriverMaster.UseVisualStyleBackColor = true;
            this.buttonDriverMaster.Click += new System.EventHandler(this.buttonDriverMaster_Click);
            // 
            // buttonCarMaster
            // 
            this.buttonCarMaster.Location = new System.Drawing.Point(12, 58);
            this.buttonCarMaster.Name = "buttonCarMaster";
            this.buttonCarMaster.Size = new System.Drawing.Size(200, 40);
            this.buttonCarMaster.TabIndex = 1;
            this.buttonCarMaster.Text = "車両マスタ登録";
            this.buttonCarMaster.UseVisualStyleBackColor = true;
            this.buttonCarMaster.Click += new System.EventHandler(this.buttonCarMaster_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(224, 110);
            this.Controls.Add(this.buttonCarMaster);
            this.Controls.Add(this.buttonDriverMaster);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "マスタ登録";
            this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button buttonDriverMaster;
    private System.Windows.Forms.Button buttonCarMaster;
}
}
