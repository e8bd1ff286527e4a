using System;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// 保存するデータがないことの通知画面
    /// </summary>
    public class FormMessage : Form
    {
        private Label label1;
        private Button buttonOK;
        private Timer timer;

        public FormMessage()
        {
            this.label1 = new Label();
            this.buttonOK = new Button();
            this.timer = new Timer();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Size = new System.Drawing.Size(300, 20);
            this.label1.Text = "SDカードに保存するデータはありません。";
            this.buttonOK.Location = new System.Drawing.Point(245, 55);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += (s, e) => this.Close();
            this.timer.Interval = 5000;
            this.timer.Tick += (s, e) => this.Close();
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 95);
            this.Controls.AddRange(new Control[] { this.label1, this.buttonOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMessage";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "運行データ保存ソフトウェア";
            this.Load += (s, e) => this.timer.Enabled = this.AutoClose;
            this.FormClosed += (s, e) => this.timer.Dispose();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// trueなら一定時間後に自動で閉じる
        /// </summary>
        public bool AutoClose { get; set; }
    }
}
