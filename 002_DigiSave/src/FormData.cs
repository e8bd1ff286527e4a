/*
 * Save dialog that shows the driver name and period, and offers a recovery checkbox that is passed
 * to the save. DriverName and the two period properties must be set before the form is shown,
 * because Load reads them once. Save stops any running auto delete, then runs FormProgress modally
 * while UnderRead is true. CancelProcess lets other code cancel that progress form in the
 * meantime.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// データ保存確認画面（SDカードの運転者と期間を表示し、保存を開始する）
    /// </summary>
    public class FormData : Form
    {
        private Label label1;
        private Label labelDriver;
        private Label labelPeriod;
        private CheckBox checkRecovery;
        private Button buttonSave;
        private Button buttonCancel;

        /// <summary>保存中の進捗画面</summary>
        private FormProgress formProgress;

        public FormData()
        {
            InitializeComponent();
        }

        public string DriverName { get; set; }

        public DateTime BeginOfPeriod { get; set; }

        public DateTime EndOfPeriod { get; set; }

        /// <summary>
        /// Only passed through to FormProgress when saving starts.
        /// </summary>
        public Program.StartCondition StartCondition { get; set; }

        /// <summary>
        /// キャンセルボタンを押した（または押したものとして閉じる）
        /// </summary>
        public bool CancelButtonClicked { get; set; }

        /// <summary>
        /// データ読み出し中はtrue
        /// </summary>
        public bool UnderRead { get; private set; }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.labelDriver = new Label();
            this.labelPeriod = new Label();
            this.checkRecovery = new CheckBox();
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 15);
            this.label1.Size = new System.Drawing.Size(360, 20);
            this.label1.Text = "SDカードに保存されていないデータがあります。";
            // 
            // labelDriver
            // 
            this.labelDriver.Location = new System.Drawing.Point(20, 45);
            this.labelDriver.Name = "labelDriver";
            this.labelDriver.Size = new System.Drawing.Size(360, 20);
            // 
            // labelPeriod
            // 
            this.labelPeriod.Location = new System.Drawing.Point(20, 70);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new System.Drawing.Size(360, 20);
            // 
            // checkRecovery
            // 
            this.checkRecovery.AutoSize = true;
            this.checkRecovery.Location = new System.Drawing.Point(22, 100);
            this.checkRecovery.Name = "checkRecovery";
            this.checkRecovery.TabIndex = 2;
            this.checkRecovery.Text = "復帰保存";
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(224, 130);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "保存";
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(305, 130);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // FormData
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 170);
            this.Controls.AddRange(new Control[] { this.label1, this.labelDriver, this.labelPeriod, this.checkRecovery, this.buttonSave, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormData";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "データ保存";
            this.Load += new EventHandler(this.FormData_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FormData_Load(object sender, EventArgs e)
        {
            this.labelDriver.Text = "運転者名：" + this.DriverName;
            // Both ends use 24-hour time with seconds, for example 2 p.m. shows as 14:00:00.
            this.labelPeriod.Text = "期間：" + this.BeginOfPeriod.ToString("yyyy/MM/dd HH:mm:ss") + " ～ " + this.EndOfPeriod.ToString("yyyy/MM/dd HH:mm:ss");
        }

        /// <summary>
        /// 保存ボタン：自動削除を中断させてから、進捗画面で保存する
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The UI thread blocks here, polling every 100 ms until deletion reports it has
            // stopped. The form does not respond during the wait.
            if (Program.AutoDelete.UnderDeletion)
            {
                Program.AutoDelete.Cancel();
                while (Program.AutoDelete.UnderDeletion)
                {
                    Thread.Sleep(100);
                }
            }

            this.UnderRead = true;
            // The field is set so CancelProcess can reach the progress form while ShowDialog runs.
            // The using block disposes the form when it returns.
            using (this.formProgress = new FormProgress())
            {
                this.formProgress.StartCondition = this.StartCondition;
                this.formProgress.Recovery = this.checkRecovery.Checked;
                this.formProgress.ShowDialog(this);
            }
            // Once the field is null, CancelProcess does nothing.
            this.formProgress = null;
            this.UnderRead = false;

            // The form closes after saving whatever the result, and CancelButtonClicked stays
            // false.
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.CancelButtonClicked = true;
            this.Close();
        }

        /// <summary>
        /// 読み出し中なら進捗画面のキャンセルを行う
        /// </summary>
        public void CancelProcess()
        {
            // Calls outside a save are silently ignored.
            if (this.formProgress != null)
            {
                this.formProgress.CancelProcess();
            }
        }
    }
}
