namespace EltaTia
{
    partial class FrmMessage
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.Btn_OK = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this.Lbl_Message1 = new System.Windows.Forms.Label();
            this.Lbl_Message2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Btn_OK
            // 
            this.Btn_OK.Location = new System.Drawing.Point(29, 54);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new System.Drawing.Size(98, 25);
            this.Btn_OK.TabIndex = 0;
            this.Btn_OK.Text = "OK";
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.Location = new System.Drawing.Point(146, 54);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new System.Drawing.Size(98, 25);
            this.Btn_Cancel.TabIndex = 1;
            this.Btn_Cancel.Text = "キャンセル";
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            // 
            // Lbl_Message1
            // 
            this.Lbl_Message1.AutoSize = true;
            this.Lbl_Message1.Location = new System.Drawing.Point(27, 10);
            this.Lbl_Message1.Name = "Lbl_Message1";
            this.Lbl_Message1.Size = new System.Drawing.Size(223, 12);
            this.Lbl_Message1.TabIndex = 2;
            this.Lbl_Message1.Text = "選択したデータを削除します。よろしいですか？";
            // 
            // Lbl_Message2
            // 
            this.Lbl_Message2.AutoSize = true;
            this.Lbl_Message2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Lbl_Message2.Location = new System.Drawing.Point(6, 30);
            this.Lbl_Message2.Name = "Lbl_Message2";
            this.Lbl_Message2.Size = new System.Drawing.Size(251, 12);
            this.Lbl_Message2.TabIndex = 3;
            this.Lbl_Message2.Text = "※52週経過していないデータは削除せずに残ります。";
            // 
            // FrmMessage
            // 
            this.AcceptButton = this.Btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(266, 98);
            this.Controls.Add(this.Lbl_Message2);
            this.Controls.Add(this.Lbl_Message1);
            this.Controls.Add(this.Btn_Cancel);
            this.Controls.Add(this.Btn_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMessage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "削除";
            this.Load += new System.EventHandler(this.FrmMessage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Btn_OK;
        private System.Windows.Forms.Button Btn_Cancel;
        private System.Windows.Forms.Label Lbl_Message1;
        private System.Windows.Forms.Label Lbl_Message2;
    }
}
