/*
 * Entry point and holder of the state the rest of the program shares: the log, settings, user
 * list, driver and car master rows, and the product title and version. Main first closes other
 * running instances that have the fixed process name. It then initialises the log and records the
 * start, and loads settings, users and masters before any form opens. With no arguments it runs
 * the search form. With arguments it validates six options, checks the login and shows only the
 * graph form, turning the outcome into a process exit code and an end log line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Master;

namespace EltaTia
{
	static class Program
	{
		// クラス内でのメンバを定義
		// ログクラス
		private static ClsWriteLog mLog = new ClsWriteLog();
		// 設定クラス
		private static SettingItem mSetItem = null;
		// ユーザ情報
		private static List<UserData> mUser = null;
		// ドライバマスタ
		private static List<string[]> mDriverMaster = null;
		// 車両マスタ
		private static List<string[]> mCarMaster = null;
		// タイトル
		private static string mTitle = "";
		// バージョン
		private static string mVersion = "";

		/// <summary>
		/// Process name CheckDual looks for when closing other instances.
		/// </summary>
		private const string PROCESS_NAME = "EvlaVex";

		/// <summary>
		/// Exit codes for command-line mode. Login failure sets -1, a bad or missing option -2, a
		/// graph reporting no data -4, and a graph reporting a read failure -8.
		/// </summary>
		public const int ENDCODE_OK = 0;
		public const int ENDCODE_LOGIN_NG = -1;
		public const int ENDCODE_PARA_NG = -2;
		public const int ENDCODE_NONE_NG = -4;
		public const int ENDCODE_PROC_NG = -8;

		/**************************************************/
		// ログクラス
		/**************************************************/
		public static ClsWriteLog Log
		{
			get { return mLog; }
		}
		/**************************************************/
		// 設定クラス
		/**************************************************/
		public static SettingItem SetItem
		{
			get { return mSetItem; }
		}
		/**************************************************/
		// ドライバーマスタ
		/**************************************************/
		public static List<string[]> DriverMaster
		{
			// Rows are string arrays with an ID in column 0 and a name in column 1, as
			// ClsGraphData reads them. The list is null before Main loads it.
			get { return mDriverMaster; }
		}
		/**************************************************/
		// 車両マスタ
		/**************************************************/
		public static List<string[]> CarMaster
		{
			// ClsGraphData reads rows with the car ID in column 0, the car number in column 1 and
			// the area in column 2.
			get { return mCarMaster; }
		}
		/**************************************************/
		// タイトル
		/**************************************************/
		public static string Title
		{
			get { return mTitle; }
		}
		/**************************************************/
		// バージョン
		/**************************************************/
		public static string Version
		{
			get { return mVersion; }
		}

		/**************************************************/
		// アプリケーションのメインエントリーポイント
		/**************************************************/
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// バージョンを取得
			System.Diagnostics.FileVersionInfo ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
			mTitle = ver.ProductName;
			mVersion = ver.ProductVersion;

			// 二重起動のチェック
			Program.CheckDual();

			// ログの初期化
			Program.Log.Initial();

			// Arguments beginning with -P are left out of the start line, so the password value is
			// not written to the log. Each remaining argument is followed by a comma.
			if (args.Length > 0)
			{
				// 起動ログの書き込み-オプション付
				string paras = "";
				foreach (string str in args)
				{
					if (!str.StartsWith("-P")) { paras += str + ","; }
				}
				Program.Log.WriteStart(ClsWriteLog.StartType.Option, paras);
			}
			else
			{
				// 起動ログの書き込み-通常
				Program.Log.WriteStart(ClsWriteLog.StartType.Normal, "");
			}

			// 設定ファイルの読み込み
			mSetItem = Setting.Instance.LoadSetting();

			// ユーザ情報ファイル存在チェック
			if (File.Exists(Application.StartupPath + @"\DigiSave.user"))
			{
				// Without the user file in the startup folder, mUser stays null, and CheckLogIn
				// then accepts only the built-in pair.
				mUser = Setting.Instance.GetAllUsers();
			}

			// マスタ（ドライバー、車両）の読込み
			mDriverMaster = ClsMaster.ReadMaster(ClsMaster.MasterType.Driver);
			mCarMaster = ClsMaster.ReadMaster(ClsMaster.MasterType.Car);

			// 起動時の指定があるか
			if (args.Length > 0)
			{
				// Command-line mode never shows the search form. Its outcome is reported only
				// through Environment.ExitCode and the end log line.
				StartOption(args);
			}
			else
			{
				Application.Run(new FrmSearchResult());
			}
		}
		
		/**************************************************/
		// ログインの照合
		/**************************************************/
		public static bool CheckLogIn(string id, string password)
		{
			try
			{
				// ユーザ情報が無い場合は指定のＩＤ/PSを許可する
				if ((Program.mUser == null || Program.mUser.Count == 0)
					|| (Program.mUser[0].LoginId == "" && Program.mUser[0].Password == ""))
				{
					// With no users, or when the first user's ID and password are both empty, one
					// fixed built-in ID and password pair is accepted. Any other input falls
					// through to the user list.
					if (id == "admin" && password == "admin")
					{
						// ログイン成功のログ書き込み
						Program.Log.WriteLogIn(ClsWriteLog.ResultType.OK, id);
						return true;
					}
				}

				// IDとパスワードが一致したら成功
				if (Program.mUser != null)
				{
					// The first user whose ID and password both match exactly succeeds. No match,
					// or an exception, ends with one NG login line and false.
					foreach (UserData ud in mUser)
					{
						if (ud.LoginId == id && ud.Password == password)
						{
							// ログイン成功のログ書き込み
							Program.Log.WriteLogIn(ClsWriteLog.ResultType.OK, id);
							return true;
						}
					}
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			// ログイン失敗のログ書き込み
			Program.Log.WriteLogIn(ClsWriteLog.ResultType.NG, id);
			return false;
		}

		/**************************************************/
		// ユーザ名称を取得
		/**************************************************/
		public static string GetUserName()
		{
			string name = "";
			// Only the first user's name is used, and ClsGraphData stores it as OperatorName.
			if (Program.mUser != null && mUser.Count > 0) { name = mUser[0].UserName; }
			return name;
		}

		/**************************************************/
		// 二重起動直前のアプリの終了
		/**************************************************/
		private static bool CheckDual()
		{
			bool ret = false;

			try
			{
				// プロセス名を指定して他のプロセスを取得する
				Process[] ps = Process.GetProcessesByName(EltaTia.Program.PROCESS_NAME);

				// 現在のプロセスを取得する
				Process thisProcess = Process.GetCurrentProcess();

				// 取得したプロセスから、現在のプロセスと等しいか調べる
				foreach (Process p in ps)
				{
					// Every process with the same name other than this one is asked to close its
					// main window. Kill is used when that request cannot be sent, for example when
					// the process has no main window. ret becomes true if any such process was
					// found.
					if (thisProcess.Id != p.Id)
					{
						// プロセスにメッセージを送信して、プロセスを閉じる
						if (!p.CloseMainWindow())
						{
							// プロセスを強制的に閉じる
							p.Kill();
						}

						ret = true;
					}
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}

			return ret;
		}

		/**************************************************/
		// 起動オプション指定時の処理
		// パラメータの順番は関係なし。
		// 未設定は "-I -P" のように続けて書いてください。
		/**************************************************/
		private static void StartOption(string[] para)
		{
			// パラメータの数が 6 じゃなければ終了
			if (para.Length != 6)
			{
				// ＮＧ戻り値を取る
				Environment.ExitCode = EltaTia.Program.ENDCODE_PARA_NG;
				// A wrong argument count is rejected before any parsing. Each failure sets the
				// exit code first, then logs that code with WriteEnd.
				Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
				return;
			}
			// -Iを抽出
			string loginid;
			// Each helper takes the first argument that starts with its two-letter prefix and
			// returns the rest, which may be empty. Exactly six arguments are required, so a
			// repeated option means some other option is missing and its helper fails.
			if (!GetOptionParaLogInID(para, out loginid))
			{
				// ＮＧ戻り値を取る
				Environment.ExitCode = EltaTia.Program.ENDCODE_PARA_NG;
				Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
				return;
			}
			// -Pを抽出
			string password;
			if (!GetOptionParaPassword(para, out password))
			{
				// ＮＧ戻り値を取る
				Environment.ExitCode = EltaTia.Program.ENDCODE_PARA_NG;
				Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
				return;
			}
			// -Xを抽出
			string driverid;
			if (!GetOptionParaDriverID(para, out driverid))
			{
				// ＮＧ戻り値を取る
				Environment.ExitCode = EltaTia.Program.ENDCODE_PARA_NG;
				Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
				return;
			}
			// -Cを抽出
			string carid;
			if (!GetOptionParaCarID(para, out carid))
			{
				// ＮＧ戻り値を取る
				Environment.ExitCode = EltaTia.Program.ENDCODE_PARA_NG;
				Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
				return;
			}
			// -Oを抽出
			DateTime starttime;
			if (!GetOptionParaStartTime(para, out starttime))
			{
				// ＮＧ戻り値を取る
				Environment.ExitCode = EltaTia.Program.ENDCODE_PARA_NG;
				Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
				return;
			}
			// -Dを抽出
			DateTime disptime;
			if (!GetOptionParaDispTime(para, out disptime))
			{
				// ＮＧ戻り値を取る
				Environment.ExitCode = EltaTia.Program.ENDCODE_PARA_NG;
				Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
				return;
			}

			// ログインチェック
			if (!EltaTia.Program.CheckLogIn(loginid, password))
			{
				// ＮＧ戻り値を取る
				Environment.ExitCode = EltaTia.Program.ENDCODE_LOGIN_NG;
				// The login is checked only after all options have parsed, so a malformed command
				// line gives -2 with no login line in the log.
				Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
				return;
			}

			// フォームを作る
			FrmGraph frmgraph = new FrmGraph(starttime, carid, driverid, disptime, "", true);
			// Application.Run blocks until the graph form closes, and only then is Result read.
			Application.Run(frmgraph);

			// Any other Result value would leave ExitCode at its current value and write no end
			// line.
			switch(frmgraph.Result)
			{
				case FrmGraph.DispResult.OK:
					// 正常戻り値を取る
					Environment.ExitCode = EltaTia.Program.ENDCODE_OK;
					Program.Log.WriteEnd(ClsWriteLog.ResultType.OK, Environment.ExitCode);
					break;

				case FrmGraph.DispResult.NoDataNG:
					// Ｎ／Ｇ戻り値を取る
					Environment.ExitCode = EltaTia.Program.ENDCODE_NONE_NG;
					Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
					break;

				case FrmGraph.DispResult.ReadNG:
					// Ｎ／Ｇ戻り値を取る
					Environment.ExitCode = EltaTia.Program.ENDCODE_PROC_NG;
					Program.Log.WriteEnd(ClsWriteLog.ResultType.NG, Environment.ExitCode);
					break;
			}
		}

		/**************************************************/
		// -Iを抽出して、ログインIDを取得する
		/**************************************************/
		private static bool GetOptionParaLogInID(string[] para, out string loginid)
		{
			// Matching uses StartsWith, so it is case-sensitive and -i is not recognised. A bare
			// -I gives an empty ID and still returns true.
			bool ret = false;
			loginid = "";
			try
			{
				foreach (string s in para)
				{
					if (s.StartsWith("-I"))
					{
						// -Iを除外
						loginid = s.Substring(2);
						ret = true;
						break;
					}
				}
			}
			catch(Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return ret;
		}
		/**************************************************/
		// -Pを抽出して、パスワードを取得する
		/**************************************************/
		private static bool GetOptionParaPassword(string[] para, out string password)
		{
			// Same scheme as the login ID, so an argument of -Pabc gives abc.
			bool ret = false;
			password = "";
			try
			{
				foreach (string s in para)
				{
					if (s.StartsWith("-P"))
					{
						// -Pを除外
						password = s.Substring(2);
						ret = true;
						break;
					}
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return ret;
		}
		/**************************************************/
		// -Xを抽出して、ドライバーＩＤを取得する
		/**************************************************/
		private static bool GetOptionParaDriverID(string[] para, out string driverid)
		{
			bool ret = false;
			driverid = "";
			try
			{
				// -Xを抽出
				foreach (string s in para)
				{
					if (s.StartsWith("-X"))
					{
						// -Xを除外
						driverid = s.Substring(2);
						ret = true;
						break;
					}
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return ret;
		}
		/**************************************************/
		// -Cを抽出して、車両ＩＤを取得する
		/**************************************************/
		private static bool GetOptionParaCarID(string[] para, out string carid)
		{
			// Same prefix scheme for -C. The value goes to FrmGraph unchanged as the car ID.
			bool ret = false;
			carid = "";
			try
			{
				// -Cを抽出
				foreach (string s in para)
				{
					if (s.StartsWith("-C"))
					{
						// -Cを除外
						carid = s.Substring(2);
						ret = true;
						break;
					}
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return ret;
		}
		/**************************************************/
		// -Oを抽出して、記録開始時刻を取得する
		/**************************************************/
		private static bool GetOptionParaStartTime(string[] para, out DateTime starttime)
		{
			bool ret = false;
			starttime = new DateTime(0);
			try
			{
				// -Oを抽出
				foreach (string s in para)
				{
					if (s.StartsWith("-O"))
					{
						// -Oを除外
						if (!DateTime.TryParseExact(s.Substring(2), "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out starttime))
						{
							// Only the first -O argument is tried. If its text is not exactly
							// yyyyMMddHHmmss, the search stops and false is returned, even if a
							// later -O would parse.
							break;
						}
						ret = true;
						break;
					}
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return ret;
		}
		/**************************************************/
		// -Dを抽出して、表示日時を取得する
		/**************************************************/
		private static bool GetOptionParaDispTime(string[] para, out DateTime disptime)
		{
			bool ret = false;
			disptime = new DateTime(0);
			try
			{
				// -Dを抽出
				foreach (string s in para)
				{
					if (s.StartsWith("-D"))
					{
						// -Dを除外
						if (!DateTime.TryParseExact(s.Substring(2), "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out disptime))
						{
							break;
						}
						// -D follows the same rules as -O, and the parsed time is passed to
						// FrmGraph after the car and driver IDs.
						ret = true;
						break;
					}
				}
			}
			catch (Exception e)
			{
				Program.Log.WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
			return ret;
		}
	}
}
