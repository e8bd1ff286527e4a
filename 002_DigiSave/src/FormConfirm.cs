/*
 * Overwrite prompt with four choices. The answer is reported through ConfirmResult rather than
 * DialogResult, and each button records its choice and closes the form. Closing with the title-bar
 * button records nothing, so ConfirmResult stays None and callers must treat None as a possible
 * answer.
 */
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

        /// <summary>表示ラベル</summary>
        private Label label1;
        /// <summary>上書きボタン</summary>
        private Button buttonDoOverWrite;
        /// <summary>すべて上書きボタン</summary>
        private Button buttonDoOverWriteAll;
        /// <summary>上書きしないボタン</summary>
        private Button buttonDoNotOverWrite;
        /// <summary>すべて上書きしないボタン</summary>
        private Button buttonDoNotOverWriteAll;

        public FormConfirm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to None, the enum's zero value, and only the four button handlers change it.
        /// </summary>
        public OverWriteConfirmResult ConfirmResult { get; private set; }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.buttonDoOverWrite = new Button();
            this.buttonDoOverWriteAll = new Button();
            this.buttonDoNotOverWrite = new Button();
            this.buttonDoNotOverWriteAll = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "保存先に同じ名前のファイルがあります。上書きしますか？";
            // 
            // buttonDoOverWrite
            // 
            this.buttonDoOverWrite.Location = new System.Drawing.Point(20, 55);
            this.buttonDoOverWrite.Name = "buttonDoOverWrite";
            this.buttonDoOverWrite.Size = new System.Drawing.Size(106, 23);
            this.buttonDoOverWrite.TabIndex = 0;
            this.buttonDoOverWrite.Text = "上書き";
            this.buttonDoOverWrite.Click += new EventHandler(this.buttonDoOverWrite_Click);
            // 
            // buttonDoOverWriteAll
            // 
            this.buttonDoOverWriteAll.Location = new System.Drawing.Point(132, 55);
            this.buttonDoOverWriteAll.Name = "buttonDoOverWriteAll";
            this.buttonDoOverWriteAll.Size = new System.Drawing.Size(106, 23);
            this.buttonDoOverWriteAll.TabIndex = 1;
            this.buttonDoOverWriteAll.Text = "すべて上書き";
            this.buttonDoOverWriteAll.Click += new EventHandler(this.buttonDoOverWriteAll_Click);
            // 
            // buttonDoNotOverWrite
            // 
            this.buttonDoNotOverWrite.Location = new System.Drawing.Point(244, 55);
            this.buttonDoNotOverWrite.Name = "buttonDoNotOverWrite";
            this.buttonDoNotOverWrite.Size = new System.Drawing.Size(106, 23);
            this.buttonDoNotOverWrite.TabIndex = 2;
            this.buttonDoNotOverWrite.Text = "上書きしない";
            this.buttonDoNotOverWrite.Click += new EventHandler(this.buttonDoNotOverWrite_Click);
            // 
            // buttonDoNotOverWriteAll
            // 
            this.buttonDoNotOverWriteAll.Location = new System.Drawing.Point(356, 55);
            this.buttonDoNotOverWriteAll.Name = "buttonDoNotOverWriteAll";
            this.buttonDoNotOverWriteAll.Size = new System.Drawing.Size(106, 23);
            this.buttonDoNotOverWriteAll.TabIndex = 3;
            this.buttonDoNotOverWriteAll.Text = "すべて上書きしない";
            this.buttonDoNotOverWriteAll.Click += new EventHandler(this.buttonDoNotOverWriteAll_Click);
            // 
            // FormConfirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 95);
            this.Controls.AddRange(new Control[] { this.label1, this.buttonDoOverWrite, this.buttonDoOverWriteAll, this.buttonDoNotOverWrite, this.buttonDoNotOverWriteAll });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfirm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "上書き確認";
            this.ResumeLayout(false);
        }

        private void buttonDoOverWrite_Click(object sender, EventArgs e)
        {
            this.ConfirmResult = OverWriteConfirmResult.DoOverWrite;
            this.Close();
        }

        /// <summary>
        /// The "All" results are returned as-is. Applying them to later files is up to the caller.
        /// </summary>
        private void buttonDoOverWriteAll_Click(object sender, EventArgs e)
        {
            this.ConfirmResult = OverWriteConfirmResult.DoOverWriteAll;
            this.Close();
        }

        private void buttonDoNotOverWrite_Click(object sender, EventArgs e)
        {
            this.ConfirmResult = OverWriteConfirmResult.DoNotOverWrite;
            this.Close();
        }

        private void buttonDoNotOverWriteAll_Click(object sender, EventArgs e)
        {
            this.ConfirmResult = OverWriteConfirmResult.DoNotOverWriteAll;
            this.Close();
        }
    }
}
