/*
 * Shows a fixed-size dialog telling the user there is no data to save to the SD card. It closes
 * when OK is clicked or Enter is pressed, or after five seconds when AutoClose is true. AutoClose
 * must be set before the form loads, because the Load handler reads it only once.
 */
using System;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// 保存するデータがないことの通知画面
    /// </summary>
    public class FormMessage : Form
    {
        /// <summary>コンポーネント</summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>表示ラベル</summary>
        private Label label1;
        /// <summary>OKボタン</summary>
        private Button buttonOK;
        /// <summary>自動で閉じるタイマー</summary>
        private Timer timer;

        public FormMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// trueなら一定時間後に自動で閉じる
        /// </summary>
        public bool AutoClose { get; set; }

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing">Disposeメソッド開始フラグ</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the timer, which was created with it in InitializeComponent, so
            // disposing the container also stops and releases the timer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new Label();
            this.buttonOK = new Button();
            this.timer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "SDカードに保存するデータはありません。";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(245, 55);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // timer
            // 
            this.timer.Interval = 5000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // FormMessage
            // 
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
            this.Load += new EventHandler(this.FormMessage_Load);
            this.ResumeLayout(false);
        }

        private void FormMessage_Load(object sender, EventArgs e)
        {
            // The 5000 ms timer runs only when AutoClose was true at load time; changing AutoClose
            // later has no effect.
            this.timer.Enabled = this.AutoClose;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The first tick closes the form, so the dialog disappears about five seconds after it
            // loads.
            this.Close();
        }
    }
}
