namespace EltaTia
{
    partial class FrmWorking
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
            this.SuspendLayout();
            // 
            // Lbl_Message
            // 
            this.Lbl_Message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Lbl_Message.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Lbl_Message.Location = new System.Drawing.Point(0, 0);
            this.Lbl_Message.Name = "Lbl_Message";
            this.Lbl_Message.Size = new System.Drawing.Size(276, 70);
            this.Lbl_Message.TabIndex = 0;
            this.Lbl_Message.Text = "削除中";
            this.Lbl_Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmWorking
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(276, 70);
            this.ControlBox = false;
            this.Controls.Add(this.Lbl_Message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWorking";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "３要素表示ソフトウェア V1.*.*.*";
            this.Load += new System.EventHandler(this.FrmWorking_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label Lbl_Message;
    }
}
