namespace EltaTia
{
    partial class FrmSearching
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
            this.Lbl_Message = new System.Windows.Forms.Label();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this.Pgb_Search = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // Lbl_Message
            // 
            this.Lbl_Message.AutoSize = true;
            this.Lbl_Message.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Lbl_Message.Location = new System.Drawing.Point(111, 15);
            this.Lbl_Message.Name = "Lbl_Message";
            this.Lbl_Message.Size = new System.Drawing.Size(55, 15);
            this.Lbl_Message.TabIndex = 0;
            this.Lbl_Message.Text = "検索中";
            this.Lbl_Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_Cancel.Location = new System.Drawing.Point(88, 70);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new System.Drawing.Size(100, 34);
            this.Btn_Cancel.TabIndex = 6;
            this.Btn_Cancel.Text = "キャンセル";
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            // 
            // Pgb_Search
            // 
            this.Pgb_Search.Location = new System.Drawing.Point(19, 41);
            this.Pgb_Search.Name = "Pgb_Search";
            this.Pgb_Search.Size = new System.Drawing.Size(238, 17);
            this.Pgb_Search.TabIndex = 7;
            // 
            // FrmSearching
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(276, 117);
            this.ControlBox = false;
            this.Controls.Add(this.Pgb_Search);
            this.Controls.Add(this.Btn_Cancel);
            this.Controls.Add(this.Lbl_Message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSearching";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "３要素表示ソフトウェア V1.*.*.*";
            this.Load += new System.EventHandler(this.FrmWorking_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label Lbl_Message;
        private System.Windows.Forms.Button Btn_Cancel;
        private System.Windows.Forms.ProgressBar Pgb_Search;
    }
}
