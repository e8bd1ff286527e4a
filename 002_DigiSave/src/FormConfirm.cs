using System;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// ファイル上書き確認画面
    /// </summary>
    public class FormConfirm : Form
    {
        /// <summary>
        /// 上書き確認の結果
        /// </summary>
        public enum OverWriteConfirmResult
        {
            /// <summary>未回答</summary>
            None,
            /// <summary>上書きする</summary>
            DoOverWrite,
            /// <summary>すべて上書きする</summary>
            DoOverWriteAll,
            /// <summary>上書きしない</summary>
            DoNotOverWrite,
            /// <summary>すべて上書きしない</summary>
            DoNotOverWriteAll,
        }

        public FormConfirm()
        {
            string[] texts = { "上書き", "すべて上書き", "上書きしない", "すべて上書きしない" };
            this.SuspendLayout();
            this.Controls.Add(new Label { Location = new System.Drawing.Point(20, 20), Size = new System.Drawing.Size(440, 20), Text = "保存先に同じ名前のファイルがあります。上書きしますか？" });
            for (int i = 0; i < texts.Length; i++)
            {
                OverWriteConfirmResult result = OverWriteConfirmResult.DoOverWrite + i;
                Button button = new Button { Location = new System.Drawing.Point(20 + i * 112, 55), Size = new System.Drawing.Size(106, 23), Text = texts[i], Name = "button" + result, TabIndex = i };
                button.Click += (s, e) => { this.ConfirmResult = result; this.Close(); };
                this.Controls.Add(button);
            }
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 95);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfirm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "上書き確認";
            this.ResumeLayout(false);
        }

        public OverWriteConfirmResult ConfirmResult { get; private set; }
    }
}
