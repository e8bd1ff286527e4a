/*
 * Shows a progress dialog while DataCardLib saves data from the card, and starts that save from
 * the Load handler. Load builds a SaveDataParam from the settings and firmware files, registers
 * DataCardProgress as the callback, and calls SaveData. DataCardProgress routes each library code
 * to a UI-thread handler through Invoke: negative codes go to SaveError, 0–100 to SaveProgress and
 * 200 to SaveConfirm. The cancel button opens a non-modal confirmation that sets cancelRequest,
 * which SaveProgress reads on its next call. Message boxes are owned by a temporary FormDummy when
 * StartCondition is RequiredToWait, and by this form otherwise.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// データ保存進捗表示フォーム
    /// </summary>
    public class FormProgress : Form
    {
        /// <summary>
        /// ファイル上書き確認表示非表示
        /// </summary>
        [FlagsAttribute]
        private enum OverWriteConfirm
        {  
            /// <summary>確認する</summary>
            NotConfirm = 0,
            /// <summary>上書きする</summary>
            DoOverWrite = 1,
            /// <summary>上書きしない</summary>
            DoNotOverWrite = -1
        }
        /// <summary>
        /// 進捗状況表示デリゲート
        /// </summary>
        /// <param name="param">保存結果</param>
        /// <param name="fileName">保存しているファイル名</param>
        /// <returns>true：読み出し続ける　false：読み出し中断中</returns>
        public delegate bool SaveProgressDelegate(int param, string fileName);

        /// <summary>
        /// エラー表示デリゲート
        /// </summary>
        /// <param name="param">保存結果</param>
        /// <returns>固定でture</returns>
        public delegate bool SaveErrorDelegate(int param);

        /// <summary>
        /// ファイル上書き確認表示デリゲート
        /// </summary>
        /// <returns>true：上書きする　false：上書きしない</returns>
        public delegate bool SaveConfirmDelegate();

        /// <summary>コンポーネント</summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>表示ラベル</summary>
        private System.Windows.Forms.Label label1;
        /// <summary>進捗バー</summary>
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>キャンセルボタン</summary>
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>フォームへの参照</summary>
        FormCancel formCancel;
        /// <summary>保存を中断するかどうかのフラグ</summary>
        bool cancelRequest;
        /// <summary>ファイル上書き確認処理状態</summary>
        OverWriteConfirm overWrite = OverWriteConfirm.NotConfirm;
        // コールバック関数が解放されないように保持する
        DataCardLib.DataCardCallback callbackFunction;

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing">Disposeメソッド開始フラグ</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released here; the base call handles the
            // rest of the form's disposal.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponentメソッド
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProgress));
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(132, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(129, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "データ読み込み中";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(13, 50);
            this.progressBar.MarqueeAnimationSpeed = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(367, 20);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(159, 87);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 126);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "運行データ保存ソフトウェア V.1.0.0.0";
            this.Load += new System.EventHandler(this.FormProgress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        public FormProgress()
        {
            // Only builds the controls and wires the Load and cancel Click handlers; the save
            // itself begins in FormProgress_Load.
            InitializeComponent();
        }

        /// <summary>
        /// SDカードに保存開始時の必要待ち状態メソッド
        /// </summary>
        public Program.StartCondition StartCondition { get; set; }

        /// <summary>
        /// 復帰保存：有効/無効
        /// </summary>
        public bool Recovery { get; set; }

        /// <summary>
        /// 閉じるボタンを無効にする
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                // The OR keeps every class-style bit the base class already set and adds one more,
                // which the summary describes as disabling the close button.
                cp.ClassStyle |= 0x200;

                return cp;
            }
        }

        /// <summary>
        /// DataCard.dllからのコールバック用メソッド
        /// </summary>
        /// <param name="param">DataCard.dllからのコールバックコード</param>
        /// <param name="fileName">DataCard.dllからのデータファイル名</param>
        /// <returns>true：処理続行　fase処理終了</returns>
        public bool DataCardProgress(int param, string fileName)
        {
            // A code outside the handled ranges, for example 150, matches no branch and returns
            // false to the library.
            bool result = false;
            if (param < 0)
            {
                // Invoke runs SaveError on the thread that owns the form and waits for it; the
                // boxed bool it returns is cast back for the library.
                result = (bool)Invoke(new FormProgress.SaveErrorDelegate(this.SaveError), new object[] { param });
            }
            else if (0 <= param && param <= 100)
            {
                // The percentage and file name are passed through unchanged; SaveProgress decides
                // whether the library should continue.
                result = (bool)Invoke(new FormProgress.SaveProgressDelegate(this.SaveProgress), new object[] { param, fileName });
            }
            else if (param == 200)
            {
                // SaveConfirm may show a modal dialog, so this call blocks until the user answers
                // or a remembered answer applies.
                result = (bool)this.Invoke(new FormProgress.SaveConfirmDelegate(this.SaveConfirm));
            }
            return result;
        }

        /// <summary>
        /// 保存エラー表示
        /// </summary>
        /// <param name="param">エラーコード</param>
        /// <returns>固定true</returns>
        internal bool SaveError(int param)
        {
            // The raw error code is logged before any dialog appears.
            Logger.Instance.Write(Logger.LogType.Error, param);

            // A cancel confirmation that is still open is closed first; its FormClosed handler
            // re-enables this form and clears the field.
            if (formCancel != null)
            {
                formCancel.Close();
            }

            string message = "データの保存に失敗しました。";
            // Only a code equal to the HRESULT form of the Win32 disk-full error adds the
            // free-space line; every other negative code shows just the generic message.
            if (param == Win32.HresultFromWin32(Win32.ERROR.DISK_FULL))
            {
                message += "\n保存先の空き容量が不足しています。";
            }

            // With RequiredToWait, a throwaway FormDummy owns the box and is disposed right after
            // it closes; otherwise this form is the owner.
            if (StartCondition == Program.StartCondition.RequiredToWait)
            {
                using (FormDummy formDonmmy = new FormDummy())
                {
                    MessageBox.Show(formDonmmy, message, "異常", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, message, "異常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The form closes after the error, and true is returned in every case.
            Close();

            return true;
        }

        /// <summary>
        /// 保存経過表示
        /// </summary>
        /// <param name="param">進捗状況％値</param>
        /// <param name="fileName">保存しているファイル名</param>
        /// <returns>true：読み出し続ける　false：読み出し中断中</returns>
        internal bool SaveProgress(int param, string fileName)
        {
            // DataCardProgress lets only 0–100 reach this line, which matches the ProgressBar's
            // default range because the designer sets no Minimum or Maximum.
            progressBar.Value = param;

            // Each non-empty file name sent with progress is logged as saved data; a null or empty
            // name only moves the bar.
            if (fileName != null && fileName.Length != 0)
            {
                Logger.Instance.Write(Logger.LogType.SaveData, fileName);
            }

            // Completion is checked before the cancel request, so a 100 that arrives after cancel
            // was confirmed still shows the completion message and returns true.
            if (param == 100)
            {
                if (formCancel != null)
                {
                    formCancel.Close();
                }
                if (StartCondition == Program.StartCondition.RequiredToWait)
                {
                    using (FormDummy formDonmmy = new FormDummy())
                    {
                        MessageBox.Show(
                            formDonmmy,
                            "データの保存が完了しました。\n安全に取り外せる状態にしてからSDカードを抜いてください。",
                            "読み出し完了",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                        );
                    }
                }
                else
                {
                    MessageBox.Show(
                        this,
                        "データの保存が完了しました。\n安全に取り外せる状態にしてからSDカードを抜いてください。",
                        "読み出し完了",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information
                    );
                }

                Close();
            }
            else if (cancelRequest)
            {
                // This branch is how a confirmed cancel takes effect: it waits for the next
                // progress callback below 100 after the user chose Yes.
                if (StartCondition == Program.StartCondition.RequiredToWait)
                {
                    using (FormDummy formDonmmy = new FormDummy())
                    {
                        MessageBox.Show(
                            formDonmmy,
                            "データの保存を中断しました。\n安全に取り外せる状態にしてからSDカードを抜いてください。",
                            "読み出し中断",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                        );
                    }
                }
                else
                {
                    MessageBox.Show(
                        this,
                        "データの保存を中断しました。\n安全に取り外せる状態にしてからSDカードを抜いてください。",
                        "読み出し中断",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information
                    );
                }

                Close();
                // The form is closed before false is returned; per the delegate's contract, false
                // tells the library to stop reading.
                return false;
            }

            // This is a normal progress step, or completion, so the library is told to continue.
            return true;
        }

        /// <summary>
        /// ファイル上書き確認表示
        /// </summary>
        /// <returns>true：上書きする　false：上書きしない</returns>
        internal bool SaveConfirm()
        {
            // overWrite starts as NotConfirm and changes only on an "all" answer, after which the
            // dialog is never shown again for this form instance.
            if (this.overWrite == OverWriteConfirm.NotConfirm)
            {
                using (FormConfirm formConfirm = new FormConfirm())
                {
                    // The dialog is modal, so the library thread stays blocked in Invoke until the
                    // user chooses.
                    formConfirm.ShowDialog(); // 上書き確認フォーム表示
                    switch (formConfirm.ConfirmResult)
                    {
                    case FormConfirm.OverWriteConfirmResult.DoOverWrite:
                        return true;
                    case FormConfirm.OverWriteConfirmResult.DoOverWriteAll:
                        this.overWrite = OverWriteConfirm.DoOverWrite;
                        return true;
                    case FormConfirm.OverWriteConfirmResult.DoNotOverWrite:
                        return false;
                    case FormConfirm.OverWriteConfirmResult.DoNotOverWriteAll:
                        this.overWrite = OverWriteConfirm.DoNotOverWrite;
                        return false;
                    // Any other result, such as closing the dialog without choosing, falls through
                    // with overWrite still NotConfirm and ends at the final return false.
                    default:
                        break;
                    }
                }
            }

            // This is reached directly when an earlier "all" answer was remembered.
            if (overWrite == OverWriteConfirm.DoOverWrite)
            {
                return true;
            }
            if (overWrite == OverWriteConfirm.DoNotOverWrite)
            {
                return false;
            }

            // Any state not decided above defaults to not overwriting.
            return false;
        }

        /// <summary>
        /// 進捗状況表示フォームが表示された時のイベント
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベントのデータ</param>
        private void FormProgress_Load(object sender, EventArgs e)
        {
            // The designer's fixed version in the title is replaced by the executing assembly's
            // file version.
            var version = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            this.Text = "運行データ保存ソフトウェア " + "V." + version.FileVersion;

            // 設定ファイルを取得
            SettingItem setting = Setting.Instance.LoadSetting();

            // SavePath2 maps to ServicePath and SavePath maps to ThreeElementsPath, as assigned
            // here.
            DataCardLib.SaveDataParam saveorderParam = new DataCardLib.SaveDataParam();
            saveorderParam.ServicePath = setting.SavePath2;
            saveorderParam.ThreeElementsPath = setting.SavePath;

            // ファームウェアファイル取得
            Firmware firmware = new Firmware(setting.FirmPath);
            // Each firmware field is set only when exactly one file of that kind was found; zero
            // or several files leave the field at its default.
            if (firmware.BootFile.Count == 1)
            {
                saveorderParam.BootFile = firmware.BootFile[0];
            }
            if (firmware.HostFile.Count == 1)
            {
                saveorderParam.HostFile = firmware.HostFile[0];
            }
            if (firmware.SlaveFile.Count == 1)
            {
                saveorderParam.SlaveFile = firmware.SlaveFile[0];
            }
            if (firmware.ApplicationFile.Count == 1)
            {
                saveorderParam.ApplicationFile = firmware.ApplicationFile[0];
            }

            // 車両設定ファイルのファイルパス作成
            string nfcConfig = System.IO.Path.Combine(setting.SettingPath, "00000000.TCC");
            // A setting file is passed only if it exists on disk; a missing file leaves the field
            // unset rather than failing.
            if (File.Exists(nfcConfig))
            {
                saveorderParam.CarSettingFile = nfcConfig;
            }

            // 動作設定ファイルのファイルパス作成
            nfcConfig = System.IO.Path.Combine(setting.SettingPath, "00000000.TFC");
            if (File.Exists(nfcConfig))
            {
                saveorderParam.ActionSettingFile = nfcConfig;
            }

            // マスター情報ファイルのファイルパス作成
            int createMasterInfoFile;
            try
            {
                // Only a return of 0 leads to the existence check for the generated .TMC file; a
                // nonzero result skips it and leaves MasterInfoFile unset.
                createMasterInfoFile = DataCardLib.CreateMasterInfoFile(Program.DataCard.Instance, setting.SettingPath);
                if (createMasterInfoFile == 0)
                {
                    nfcConfig = System.IO.Path.Combine(setting.SettingPath, "00000000.TMC");
                    if (File.Exists(nfcConfig))
                    {
                        saveorderParam.MasterInfoFile = nfcConfig;
                    }
                }
            }
            catch (Exception)
            {
                // 00000000.TMCの読込みが失敗しても、本体のデータ読み込みは進行させる
            }

            callbackFunction = new DataCardLib.DataCardCallback(DataCardProgress);
            // The library receives the same delegate instance that the field keeps referenced, so
            // it stays alive after Load returns.
            saveorderParam.Callback = callbackFunction;
            // The Recovery flag is sent as a byte, 1 for enabled and 0 for disabled.
            saveorderParam.Recovery = (byte)(Recovery ? 1 : 0);

            int result = DataCardLib.SaveData(Program.DataCard.Instance, ref saveorderParam);
            // Any nonzero result from SaveData shows a generic failure without an error code and
            // closes the form before any callback has run.
            if (result != 0)
            {
                // 保存に失敗したので、処理にかかる前にフォームを閉じる
                if (StartCondition == Program.StartCondition.RequiredToWait)
                {
                    using (FormDummy formDonmmy = new FormDummy())
                    {
                        MessageBox.Show(formDonmmy, "データの保存に失敗しました。", "異常", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(this, "データの保存に失敗しました。", "異常", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Close();
            }
        }

        /// <summary>
        /// 読み出しキャンセルボタンが押された時のイベント
        /// </summary>
        /// <param name="sender">イベント発生時のパラメータ</param>
        /// <param name="e">イベント発生時のパラメータ</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Once cancel has been confirmed, further clicks are ignored; the null check below
            // also prevents a second confirmation window from opening.
            if (cancelRequest)
            {
                return;
            }

            if (formCancel == null)
            {
                // A new confirmation form is created for each attempt, because its close handler
                // disposes it and resets the field to null.
                formCancel = new FormCancel();
                // 読み出しキャンセル確認フォームが閉じられた時のイベント
                formCancel.FormClosed += (object se, FormClosedEventArgs ev) =>
                {
                    // Only Yes records the request; the save actually stops at the next
                    // SaveProgress call, not here.
                    if (formCancel.DialogResult == DialogResult.Yes)
                    {
                        cancelRequest = true;
                    }
                    this.Enabled = true;
                    // This handler also runs when SaveError or SaveProgress closes the
                    // confirmation, so the form is re-enabled and the field is cleared in those
                    // cases too.
                    formCancel.Dispose();
                    formCancel = null;
                };

                // The confirmation is shown non-modally with this form as owner, and disabling
                // this form blocks its input while Invoke calls can still run.
                formCancel.Show(this);
                this.Enabled = false;
            }
        }

        /// <summary>
        /// 読み出しキャンセルボタンを押したかのように処理する
        /// </summary>
        public void CancelProcess()
        {
            // PerformClick routes through buttonCancel_Click, so the same guards against a repeat
            // request or a second window apply to this path.
            this.buttonCancel.PerformClick();
        }
    }
}
