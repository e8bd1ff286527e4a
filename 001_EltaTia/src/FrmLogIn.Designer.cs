namespace EltaTia
{
    partial class FrmLogIn
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Lbl_LogInId = new System.Windows.Forms.Label();
            this.Txt_LogInId = new System.Windows.Forms.TextBox();
            this.Lbl_Password = new System.Windows.Forms.Label();
            this.Txt_Password = new System.Windows.Forms.TextBox();
            this.Btn_OK = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Lbl_LogInId
            // 
            this.Lbl_LogInId.AutoSize = true;
            this.Lbl_LogInId.Location = new System.Drawing.Point(20, 22);
            this.Lbl_LogInId.Name = "Lbl_LogInId";
            this.Lbl_LogInId.Size = new System.Drawing.Size(58, 12);
            this.Lbl_LogInId.TabIndex = 0;
            this.Lbl_LogInId.Text = "ログインID";
            // 
            // Txt_LogInId
            // 
            this.Txt_LogInId.Location = new System.Drawing.Point(100, 19);
            this.Txt_LogInId.Name = "Txt_LogInId";
            this.Txt_LogInId.Size = new System.Drawing.Size(160, 19);
            this.Txt_LogInId.TabIndex = 1;
            // 
            // Lbl_Password
            // 
            this.Lbl_Password.AutoSize = true;
            this.Lbl_Password.Location = new System.Drawing.Point(20, 52);
            this.Lbl_Password.Name = "Lbl_Password";
            this.Lbl_Password.Size = new System.Drawing.Size(52, 12);
            this.Lbl_Password.TabIndex = 2;
            this.Lbl_Password.Text = "パスワード";
            // 
            // Txt_Password
            // 
            this.Txt_Password.Location = new System.Drawing.Point(100, 49);
            this.Txt_Password.Name = "Txt_Password";
            this.Txt_Password.PasswordChar = '*';
            this.Txt_Password.Size = new System.Drawing.Size(160, 19);
            this.Txt_Password.TabIndex = 3;
            // 
            // Btn_OK
            // 
            this.Btn_OK.Location = new System.Drawing.Point(40, 88);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new System.Drawing.Size(98, 25);
            this.Btn_OK.TabIndex = 4;
            this.Btn_OK.Text = "OK";
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Btn_Cancel.Location = new System.Drawing.Point(150, 88);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new System.Drawing.Size(98, 25);
            this.Btn_Cancel.TabIndex = 5;
            this.Btn_Cancel.Text = "キャンセル";
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // FrmLogIn
            // 
            this.AcceptButton = this.Btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Btn_Cancel;
            this.ClientSize = new System.Drawing.Size(288, 128);
            this.Controls.Add(this.Btn_Cancel);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this.Txt_Password);
            this.Controls.Add(this.Lbl_Password);
            this.Controls.Add(this.Txt_LogInId);
            this.Controls.Add(this.Lbl_LogInId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogIn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "３要素表示ソフトウェア V1.*.*.*";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label Lbl_LogInId;
        private System.Windows.Forms.TextBox Txt_LogInId;
        private System.Windows.Forms.Label Lbl_Password;
        private System.Windows.Forms.TextBox Txt_Password;
        private System.Windows.Forms.Button Btn_OK;
        private System.Windows.Forms.Button Btn_Cancel;
    }
}
