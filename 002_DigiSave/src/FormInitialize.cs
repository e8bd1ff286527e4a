/*
 * Runs the SD card initialization dialog. On load it fills the driver combo from DriverMaster and,
 * for non-menu launches, presets a process exit code. On the initialize click it checks the card
 * drive, the chosen driver and unread data, then deletes old TOF and TDC files, writes the driver
 * file and copies firmware and setting files to the card. Most failures split on StartCondition: a
 * menu launch shows the message over this form and leaves it open, while any other launch shows it
 * over a FormDummy, sets its own Environment.ExitCode and closes the form. The checkMaster box is
 * enabled only while checkAll is checked, and both checked together skip driver selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;

namespace DigiSave
{
	/// <summary>
	/// 初期化画面クラス
	/// </summary>
	public partial class FormInitialize : Form
	{
		#region フィールド定義

		/// <summary>
		/// ドライバーリスト
		/// </summary>
		private SortedDictionary<string, string> driverList;

		#endregion

		#region プロパティ定義

		/// <summary>
		/// ドライバーID
		/// </summary>
		public string DriverId { get; set; }

		/// <summary>
		/// ドライバー名
		/// </summary>
		public string DriverName { get; set; }

		/// <summary>
		/// 起動条件
		/// </summary>
		public Program.StartCondition StartCondition { get; set; }

		#endregion

		#region コンストラクタ定義

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormInitialize()
		{
			// 初期化
			this.InitializeComponent();
			// Starts disabled to match the unchecked checkAll box; checkAll_CheckedChanged keeps
			// the two in step afterwards.
			this.checkMaster.Enabled = false;
		}

		#endregion

		#region イベント処理定義

		/// <summary>
		/// 画面オープン
		/// </summary>
		private void FormInitialize_Load(object sender, EventArgs e)
		{
			// The window title carries the file version of the running assembly.
			System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
			this.Text = "運行データ保存ソフトウェア V." + info.FileVersion;

			#region ドライバーリストの取得

			this.driverList = DriverMaster.GetDriverList();

			#endregion

			#region ドライバーコンボボックスの設定

			if (this.driverList.Count > 0)
			{
				foreach (var driver in this.driverList)
				{
					// Each item is the name followed by the ID in parentheses, e.g. value "Driver
					// A" with key "AB12345678" gives "Driver A (AB12345678)";
					// buttonInitialize_Click parses this exact shape back out with a regex.
					this.comboDriver.Items.Add(driver.Value + " (" + driver.Key + ")");
				}

				string selectedDriver = string.Empty;
				// A preset is built if either DriverId or DriverName is non-empty; with only the
				// ID set, the text becomes " (AB12345678)", which CheckDriver rejects unless it
				// equals an item.
				if (!string.IsNullOrEmpty(this.DriverId) || !string.IsNullOrEmpty(this.DriverName))
				{
					selectedDriver = this.DriverName + " (" + this.DriverId + ")";
				}

				if (!string.IsNullOrEmpty(selectedDriver))
				{
					this.comboDriver.Text = selectedDriver;
				}

				// オートコンプリート
				this.comboDriver.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
				// Autocomplete from list items is switched on only when the list has entries.
				this.comboDriver.AutoCompleteSource = AutoCompleteSource.ListItems;
			}
			else
			{
				if (!string.IsNullOrEmpty(this.DriverId) || !string.IsNullOrEmpty(this.DriverName))
				{
					// With no registered drivers the preset is still shown, but CheckDriver
					// rejects any text because the item list is empty, unless both checkboxes skip
					// the driver check.
					this.comboDriver.Text = this.DriverName + " (" + this.DriverId + ")";
				}
			}

			#endregion

			#region プロセスの終了コード設定

			if (this.StartCondition != Program.StartCondition.Menu)
			{
				// This exit code is set up front for non-menu launches. The failure paths below
				// overwrite it with their own codes, and a completed initialization with 0.
				Environment.ExitCode = 1223;
			}
			#endregion
		}

		/// <summary>
		/// 初期化ボタンを押下イベント
		/// </summary>
		private void buttonInitialize_Click(object sender, EventArgs e)
		{
			#region 設定の取得

			// Settings are reloaded on every click; CardDrive is used as a bare drive letter, so
			// "E" gives the root "E:\".
			SettingItem si = Setting.Instance.LoadSetting();

			// SDカードのドライブ名を取得
			string target = si.CardDrive + ":\\";

			#endregion

			#region 1.SDカードの認識

			// SDカードの認識状態を確認
			if (!CheckMedia(target))
			{
				// CheckMedia has already shown the message, and for non-menu launches has also set
				// the exit code and closed the form.
				return;
			}

			#endregion

			// ドライバーID、ドライバー名
			string driverId = string.Empty;
			string driverName = string.Empty;

			#region 2.運転者のチェック

			// In any other case driverId and driverName stay empty and are passed to DriverFile
			// that way.
			if ((this.checkAll.CheckState != CheckState.Checked) ||
				(this.checkMaster.CheckState != CheckState.Checked))
			{
				// ドライバーの選択チェック
				if (!this.CheckDriver())
				{
					return;
				}

				// ID、名前を取得
				Regex ripp = new Regex(@"(?<name>.*)[ ][(](?<id>[0-9a-zA-Z]{10})[)]$");
				// The pattern needs a space, then exactly ten letters or digits in parentheses at
				// the end: "Driver A (AB12345678)" gives name "Driver A" and id "AB12345678". If
				// the ID is not ten characters, the match fails and both groups are empty strings.
				Match match = ripp.Match(this.comboDriver.Text);
				driverId = match.Groups["id"].Value;
				driverName = match.Groups["name"].Value;
			}

			#endregion

			// isAll depends only on checkAll; checkMaster affects only the driver check above and
			// the log text below.
			bool isAll = (this.checkAll.CheckState == CheckState.Checked);

			#region 3.運行データの有無を確認

			// 運行データの未読み出し確認
			if (!this.CheckData())
			{
				return;
			}

			#endregion

			// Exceptions from the steps inside this block are logged and reported in the catch
			// below; the checks above run outside it.
			try
			{
				#region ファームウェアチェック

				var firm = new Firmware(si.FirmPath);

				// 重複ファームウェアの存在チェック
				if (firm.ExistsMultipleFiles())
				{
					// Non-menu launches abort here with exit code 4, while a menu launch lets the
					// user choose whether to go on.
					if (this.StartCondition != Program.StartCondition.Menu)
					{
						using (FormDummy dummy = new FormDummy())
						{
							MessageBox.Show(dummy, "同一のファームウェアファイルが複数あるため、SDカードにコピーできません。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							Environment.ExitCode = 4;
							this.Close();
						}
						return;
					}

					// メッセージの表示
					DialogResult res = MessageBox.Show(this, "同一のファームウェアファイルが複数あるため、SDカードにコピーできません。\nこのまま処理を続けますか？",
						"SDカード初期化", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (res == DialogResult.No)
					{
						// Answering Yes continues with the card writes despite the duplicate
						// firmware files.
						return;
					}
				}

				#endregion

				#region TOFファイル書き換え

				// TOFファイルの削除
				var lstTof = new List<string>(Directory.GetFiles(si.CardDrive + ":\\", "*.TOF"));
				foreach (var filepath in lstTof)
				{
					// Only two-digit names such as "01.TOF" are deleted; other TOF files on the
					// card are kept.
					if (!Regex.IsMatch(Path.GetFileName(filepath), @"^[0-9]{2}\.TOF$"))
						continue;

					// Attributes are reset first because File.Delete throws on a read-only file.
					File.SetAttributes(filepath, FileAttributes.Normal);
					File.Delete(filepath);
				}

				#endregion

				#region TDCファイル書き換え

				// TDCファイルの削除
				var lstTdc = new List<string>(Directory.GetFiles(si.CardDrive + ":\\", "*.TDC"));
				foreach (var filepath in lstTdc)
				{
					// Only names of ten letters or digits, the same shape as a driver ID, are
					// deleted, e.g. "AB12345678.TDC".
					if (!Regex.IsMatch(Path.GetFileName(filepath), @"^[0-9a-zA-Z]{10}\.TDC$"))
						continue;

					File.SetAttributes(filepath, FileAttributes.Normal);
					File.Delete(filepath);
				}

				#endregion

				#region ドライバーファイル書き換え

				// A false result from Write is reported without throwing; non-menu launches get
				// exit code 29.
				var driverFile = new DriverFile(driverId, driverName, isAll);
				if (!driverFile.Write(si.CardDrive + ":\\"))
				{
					if (this.StartCondition != Program.StartCondition.Menu)
					{
						using (FormDummy dummy = new FormDummy())
						{
							MessageBox.Show(dummy, "SDカード初期化に失敗しました。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Error);
							Environment.ExitCode = 29;
							this.Close();
						}
						return;
					}
					MessageBox.Show(this, "SDカード初期化に失敗しました。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				#endregion

				// The firmware and setting file copies run inside this using block, so the
				// Master.Mutex instance is disposed when they finish or throw.
				using (var muex = new Master.Mutex("E796BF1F-474D-41f3-87E0-62B6BF8F3371"))
				{
					#region ファームウェアファイルのコピー

					// BootstrapC.MOT
					firm.CopyBootFile(si.CardDrive + ":\\");

					// MainBlockAC.MOT
					firm.CopyHostFile(si.CardDrive + ":\\");

					// MainBlockBC.MOT
					firm.CopySlaveFile(si.CardDrive + ":\\");

					// Flash.MOT
					firm.CopyApplicationFile(si.CardDrive + ":\\");


					#endregion

					#region 個別設定ファイルのコピー

					// 00000000.TCC（標準設定ファイル）
					string exportPath = Path.Combine(si.SettingPath, "00000000.TCC");
					// A missing source file is skipped without error, and any copy of that file
					// already on the card is left as it was.
					if (File.Exists(exportPath))
					{
						target = si.CardDrive + ":\\00000000.TCC";

						if (File.Exists(target))
						{
							// File.Copy with overwrite throws on a read-only or hidden
							// destination, so an existing copy is reset to Normal first; the new
							// copy is then marked hidden, read-only and system.
							File.SetAttributes(target, FileAttributes.Normal);
						}

						File.Copy(exportPath, target, true);
						File.SetAttributes(target, FileAttributes.Hidden | FileAttributes.ReadOnly | FileAttributes.System);
					}

					// 00000000.TFC（標準設定ファイル）
					exportPath = Path.Combine(si.SettingPath, "00000000.TFC");
					if (File.Exists(exportPath))
					{
						target = si.CardDrive + ":\\00000000.TFC";

						if (File.Exists(target))
						{
							File.SetAttributes(target, FileAttributes.Normal);
						}

						File.Copy(exportPath, target, true);
						File.SetAttributes(target, FileAttributes.Hidden | FileAttributes.ReadOnly | FileAttributes.System);
					}

					// マスターパラメタ設定ファイルのコピー
					this.CreateMaterInfoFile();

					// 00000000.TMC（標準設定ファイル）
					exportPath = Path.Combine(si.SettingPath, "00000000.TMC");
					if (File.Exists(exportPath))
					{
						target = si.CardDrive + ":\\00000000.TMC";

						if (File.Exists(target))
						{
							File.SetAttributes(target, FileAttributes.Normal);
						}

						File.Copy(exportPath, target, true);
						File.SetAttributes(target, FileAttributes.Hidden | FileAttributes.ReadOnly | FileAttributes.System);
					}

					#endregion
				}
			}
			catch (Exception ex)
			{
				// Only the message text is logged, not the stack trace.
				Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
				if (this.StartCondition != Program.StartCondition.Menu)
				{
					using (FormDummy dummy = new FormDummy())
					{
						MessageBox.Show(dummy, "SDカード初期化に失敗しました。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Error);
						Environment.ExitCode = 1;
						this.Close();
					}
					return;
				}
				
				MessageBox.Show(this, "SDカード初期化に失敗しました。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			#region 操作ログの記録

			// The log records "master card" when both options skipped the driver, else the
			// selected text, with ",全データ記録" appended for all-data mode.
			string driver = (isAll && this.checkMaster.CheckState == CheckState.Checked) ? "マスターカード" : this.comboDriver.Text;
			if (this.checkAll.CheckState == CheckState.Checked)
			{
				driver += ",全データ記録";
			}

			// The operation is logged only after every card write has succeeded.
			Logger.Instance.Write(Logger.LogType.Initalize, driver);

			#endregion

			// 完了メッセージ
			if (this.StartCondition != Program.StartCondition.Menu)
			{
				// This overwrites the code preset in FormInitialize_Load, so a successful non-menu
				// launch exits with 0.
				Environment.ExitCode = 0;
				using (FormDummy dummy = new FormDummy())
				{
					MessageBox.Show(dummy, "SDカードの初期化が完了しました。\n安全に取り外せる状態にしてからSDカードを抜いてください。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				MessageBox.Show(this, "SDカードの初期化が完了しました。\n安全に取り外せる状態にしてからSDカードを抜いてください。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			this.Close();
		}

		/// <summary>
		/// キャンセルボタンを押下イベント
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// 全データ記録チェックボックスの状態変更イベント
		/// </summary>
		private void checkAll_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkAll.CheckState == CheckState.Checked)
			{
				// Unchecking checkAll disables checkMaster but leaves its check state unchanged;
				// the click handler still requires both boxes checked, so a leftover master check
				// alone skips nothing.
				this.checkMaster.Enabled = true;
			}
			else
			{
				this.checkMaster.Enabled = false;
			}
		}

		/// <summary>
		/// 画面クローズ
		/// </summary>
		private void FormInitialize_FormClosed(object sender, FormClosedEventArgs e)
		{
			// オートコンプリート
			this.comboDriver.AutoCompleteMode = AutoCompleteMode.None;
		}

		#endregion

		#region メソッド定義

		/// <summary>
		/// SDカードの存在をチェック
		/// </summary>
		/// <param name="target">ドライブ名</param>
		/// <returns>true：存在する / false：存在しない</returns>
		private bool CheckMedia(string target)
		{
			#region SDカードの認識

			// The drive root must match exactly, e.g. "E:\", and be removable; a fixed disk with
			// that letter counts as no card.
			DriveInfo dvi = DriveInfo.GetDrives().FirstOrDefault(d => d.Name == target && d.DriveType == DriveType.Removable);

			if (dvi == null || !dvi.IsReady)
			{
				// For non-menu launches this branch falls through to the final return false after
				// closing the form.
				if (this.StartCondition != Program.StartCondition.Menu)
				{
					using (FormDummy dummy = new FormDummy())
					{
						MessageBox.Show(dummy, "SDカードが挿入されていません。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Environment.ExitCode = 1112;
						this.Close();
					}
				}
				else
				{
					MessageBox.Show(this, "SDカードが挿入されていません。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			else
			{
				return true;
			}

			#endregion

			return false;
		}

		/// <summary>
		/// 運転者のチェック
		/// </summary>
		/// <returns>true：問題なし / false：問題あり</returns>
		private bool CheckDriver()
		{
			// コンボボックスの文字列を取得
			string combo = this.comboDriver.Text;

			// Empty text is rejected first, then any text that is not exactly one of the combo
			// items, so a typed partial name fails.
			if (string.IsNullOrEmpty(combo))
			{
				if (this.StartCondition != Program.StartCondition.Menu)
				{
					using (FormDummy dummy = new FormDummy())
					{
						MessageBox.Show(dummy, "運転者を選択してください。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Environment.ExitCode = 13;
						this.Close();
					}
				}
				else
				{
					MessageBox.Show(this, "運転者を選択してください。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			else if (!this.comboDriver.Items.Contains(combo))
			{
				if (this.StartCondition != Program.StartCondition.Menu)
				{
					using (FormDummy dummy = new FormDummy())
					{
						MessageBox.Show(dummy, "指定された運転者は登録されていません。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Environment.ExitCode = 232;
						this.Close();
					}
				}
				else
				{
					MessageBox.Show(this, "指定された運転者は登録されていません。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			else
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 運行データ未読み出しチェック
		/// </summary>
		/// <returns>true：未読み出しデータなし / false：未読み出しデータあり</returns>
		private bool CheckData()
		{
			// 車番データ
			byte[] binCarNo = new byte[12];
			// The 12-byte buffer is pinned so its address stays fixed while DataCardLib.CheckData
			// receives it, and it is freed right after the call; its contents are not read here.
			GCHandle gch = GCHandle.Alloc(binCarNo, GCHandleType.Pinned);

			#region チェック

			// 詳細チェック例外メッセージを格納する
			StringBuilder sbuilder = new StringBuilder(255);

			// 未解析データチェック
			int result = DataCardLib.CheckData(Program.DataCard.Instance, sbuilder, gch.AddrOfPinnedObject());
			gch.Free();
			// Only a positive result counts as unread data; zero or a negative result returns true
			// and lets initialization go on.
			if (result > 0)
			{
				if (this.StartCondition != Program.StartCondition.Menu)
				{
					using (FormDummy dummy = new FormDummy())
					{
						MessageBox.Show(dummy, "SDカードに読み出しが未完了のデータが存在します。\nすべてのデータを読み出してから初期化を実施してください。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Environment.ExitCode = 4307;
						this.Close();
					}
				}
				else
				{
					MessageBox.Show(this, "SDカードに読み出しが未完了のデータが存在します。\nすべてのデータを読み出してから初期化を実施してください。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			else
			{
				return true;
			}

			#endregion

			return false;
		}

		/// <summary>
		/// 画面表示時に前面に移動する
		/// </summary>
		private void FormInitialize_Shown(object sender, EventArgs e)
		{
			this.BringToFront();
		}

		#region マスターパラメタ設定ファイル作成

		/// <summary>
		/// マスターパラメタ設定ファイルの作成処理
		/// </summary>
		private void CreateMaterInfoFile()
		{
			// 起動情報ファイルを取得
			SettingItem s = Setting.Instance.LoadSetting();

			// 処理実行
			int ret = DataCardLib.CreateMasterInfoFile(Program.DataCard.Instance, s.SettingPath);
			// Any non-zero return becomes an exception, so the click handler's catch logs and
			// reports the failure, and the TMC copy after this call is skipped.
			if (ret != 0)
			{
				throw new ApplicationException();
			}
		}

		#endregion

		#endregion
	}
}
