namespace DigiSave
{
	partial class FormInitialize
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
		/// デザイナー サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInitialize));
			this.label1 = new System.Windows.Forms.Label();
			this.comboDriver = new System.Windows.Forms.ComboBox();
			this.checkAll = new System.Windows.Forms.CheckBox();
			this.checkMaster = new System.Windows.Forms.CheckBox();
			this.buttonInitialize = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "運転者名";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboDriver
			// 
			this.comboDriver.FormattingEnabled = true;
			this.comboDriver.Location = new System.Drawing.Point(97, 20);
			this.comboDriver.MaxDropDownItems = 30;
			this.comboDriver.Name = "comboDriver";
			this.comboDriver.Size = new System.Drawing.Size(400, 20);
			this.comboDriver.TabIndex = 2;
			// 
			// checkAll
			// 
			this.checkAll.AutoSize = true;
			this.checkAll.Location = new System.Drawing.Point(22, 55);
			this.checkAll.Name = "checkAll";
			this.checkAll.Size = new System.Drawing.Size(162, 16);
			this.checkAll.TabIndex = 4;
			this.checkAll.Text = "車載器の全データを記録する";
			this.checkAll.UseVisualStyleBackColor = true;
			this.checkAll.CheckedChanged += new System.EventHandler(this.checkAll_CheckedChanged);
			// 
			// checkMaster
			// 
			this.checkMaster.AutoSize = true;
			this.checkMaster.Location = new System.Drawing.Point(22, 85);
			this.checkMaster.Name = "checkMaster";
			this.checkMaster.Size = new System.Drawing.Size(116, 16);
			this.checkMaster.TabIndex = 5;
			this.checkMaster.Text = "マスターカードにする";
			this.checkMaster.UseVisualStyleBackColor = true;
			// 
			// buttonInitialize
			// 
			this.buttonInitialize.Location = new System.Drawing.Point(183, 115);
			this.buttonInitialize.Name = "buttonInitialize";
			this.buttonInitialize.Size = new System.Drawing.Size(75, 23);
			this.buttonInitialize.TabIndex = 6;
			this.buttonInitialize.Text = "初期化";
			this.buttonInitialize.UseVisualStyleBackColor = true;
			this.buttonInitialize.Click += new System.EventHandler(this.buttonInitialize_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(264, 115);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormInitialize
			// 
			this.AcceptButton = this.buttonInitialize;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(522, 156);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonInitialize);
			this.Controls.Add(this.checkMaster);
			this.Controls.Add(this.checkAll);
			this.Controls.Add(this.comboDriver);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "FormInitialize";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormInitialize_FormClosed);
			this.Load += new System.EventHandler(this.FormInitialize_Load);
			this.Shown += new System.EventHandler(this.FormInitialize_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboDriver;
		private System.Windows.Forms.CheckBox checkAll;
		private System.Windows.Forms.CheckBox checkMaster;
		private System.Windows.Forms.Button buttonInitialize;
		private System.Windows.Forms.Button buttonCancel;
	}
}
