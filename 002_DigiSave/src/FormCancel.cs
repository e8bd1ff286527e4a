/*
 * Yes/No prompt asking whether to abort saving. Yes returns DialogResult.Yes and No returns
 * DialogResult.No. Closing with the title-bar button gives DialogResult.Cancel, and no
 * CancelButton is set, so Esc does nothing.
 */
using System;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// 読み出しキャンセル確認画面（はい：DialogResult.Yes）
    /// </summary>
    public class FormCancel : Form
    {
        /// <summary>表示ラベル</summary>
        private Label label1;
        /// <summary>はいボタン</summary>
        private Button buttonYes;
        /// <summary>いいえボタン</summary>
        private Button buttonNo;

        public FormCancel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.buttonYes = new Button();
            this.buttonNo = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "データの保存を中断しますか？";
            // 
            // buttonYes
            // 
            this.buttonYes.Location = new System.Drawing.Point(124, 55);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 23);
            this.buttonYes.TabIndex = 1;
            this.buttonYes.Text = "はい";
            this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
            // 
            // buttonNo
            // 
            this.buttonNo.Location = new System.Drawing.Point(205, 55);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 23);
            this.buttonNo.TabIndex = 2;
            this.buttonNo.Text = "いいえ";
            this.buttonNo.Click += new EventHandler(this.buttonNo_Click);
            // 
            // FormCancel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 95);
            this.Controls.AddRange(new Control[] { this.label1, this.buttonYes, this.buttonNo });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCancel";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "読み出し中断";
            this.ResumeLayout(false);
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }
    }
}
