/*
 * Writes a daily operation log as Shift_JIS text under a folder in the user's application data,
 * one timestamped line per event. Each public method builds a Japanese label, a result word chosen
 * by a switch, and comma-separated details, then passes the text to Write. Initial creates the
 * folder. Write removes files dated 30 or more days back on the first write of each calendar day.
 * A result value that a method has no case for adds no word, so WriteEnd with ReadNG writes only
 * the bracketed code.
 */
using System;
using System.Text;
using System.Globalization;
using System.Reflection;
using System.IO;

namespace EltaTia
{
	public class ClsWriteLog
	{
		// ログの種類
		public enum StartType
		{
			Normal,		// 通常起動
			Option		// 指定起動
		}

		// 結果
		public enum ResultType
		{
			OK,			// 正常
			NG,			// 異常
			ReadNG,		// 読込異常
			No,			// なし
			CntOver,	// 件数オーバー
			CntOverNG	// 件数オーバーかつ異常
		}

		// 印刷の種類
		public enum PrintType
		{
			SearchResult,	// 一覧表
			Graph			// グラフ
		}

		// 定数
		private const string LOG_FOLDER = @"CF-2600\DTGVlog\";
		/// <summary>
		/// Search pattern for the daily files. The wildcards take the place of the eight date
		/// digits that Write puts in each name.
		/// </summary>
		private const string LOG_FILE = @"DigiLogView????????.log";

		// メンバ変数定義
		private DateTime mLastLogTime = new DateTime();

		// コンストラクタ
		public ClsWriteLog()
		{
		}

		// ログ書き込み用の初期化
		public void Initial()
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			path = Path.Combine(path, LOG_FOLDER);

			try
			{
				// The folder has to exist before CheckLogFile runs, because Directory.GetFiles
				// throws on a missing folder. Any failure here goes through WriteError.
				if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }

				// 基準に満たない過去のログファイルを削除する
				CheckLogFile();
			}
			catch (Exception e)
			{
				WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		// 起動ログの書き込み
		public void WriteStart(StartType type, string para)
		{
			string str = "起動 ";
			switch (type)
			{
				case StartType.Normal:
					str += "通常";
					break;
				case StartType.Option:
					str += "オプション,";
					str += para;
					break;
			}
			Write(str);
		}

		// 終了ログの書き込み
		public void WriteEnd(ResultType type, int ngpara)
		{
			string str = "終了 ";
			switch (type)
			{
				case ResultType.OK:
					str += "正常";
					break;
				case ResultType.NG:
					str += "異常";
					break;
			}
			// The exit code is always appended in brackets, so NG with code -2 ends with the NG
			// word followed by (-2).
			str += "(" + ngpara.ToString() + ")";
			Write(str);
		}

		// ログイン時
		public void WriteLogIn(ResultType type, string loginid)
		{
			string str = "ログイン ";
			switch (type)
			{
				case ResultType.OK:
					str += "一致,";
					break;
				case ResultType.NG:
					str += "不一致,";
					break;
				case ResultType.ReadNG:
					str += "ファイル読込異常,";
					break;
			}
			str += loginid;
			Write(str);
		}

		// データ検索時の開始
		public void WriteSearchStart(DateTime start, DateTime end, string drivername, string carno)
		{
			string str = "データ検索開始 ";
			// Only the date parts of start and end are logged, in the current culture's short date
			// format.
			str += start.Date.ToShortDateString() + ",";
			str += end.Date.ToShortDateString() + ",";
			str += drivername + ",";
			str += carno;
			Write(str);
		}

		// データ検索時の読込異常
		public void WriteSearchErr(string errfile)
		{
			string str = "データ検索異常 ";
			str += errfile;
			Write(str);
		}

		// データ検索時の終了
		public void WriteSearchEnd(ResultType type, int count)
		{
			string str = "データ検索終了 ";
			switch (type)
			{
				case ResultType.OK:
					str += "正常,";
					break;
				case ResultType.NG:
					str += "異常,";
					break;
				case ResultType.No:
					str += "なし,";
					break;
				case ResultType.CntOver:
					str += "5000件,";
					break;
				case ResultType.CntOverNG:
					str += "5000件かつ異常,";
					break;
			}
			str += count.ToString();
			Write(str);
		}

		// データ削除時のログの書き込み
		public void WriteDelete(ResultType type, string carid, string driverid, DateTime start, string filename)
		{
			string str = "データ削除 ";
			switch (type)
			{
				case ResultType.OK:
					str += "正常,";
					break;
				case ResultType.NG:
					str += "異常,";
					break;
				case ResultType.No:
					str += "削除しない,";
					break;
			}
			str += carid + ",";
			str += driverid + ",";
			// Start times use the fixed yyyy/MM/dd HH:mm:ss pattern, unlike the culture-based
			// dates in WriteSearchStart.
			str += start.ToString("yyyy/MM/dd HH:mm:ss") + ",";
			str += filename;
			Write(str);
		}
		// グラフ表示時のログの書き込み
		public void WriteGraph(ResultType type, string carid, string driverid, DateTime start, string filename)
		{
			string str = "タコグラフ表示 ";
			switch (type)
			{
				case ResultType.OK:
					str += "正常,";
					break;
				case ResultType.NG:
					str += "異常,";
					break;
			}
			str += carid + ",";
			str += driverid + ",";
			str += start.ToString("yyyy/MM/dd HH:mm:ss") + ",";
			str += filename;
			Write(str);
		}

		// 表示時間単位切替のログの書き込み
		public void WriteSwitch(FrmGraph.DspMode mode, DateTime start)
		{
			string str = "表示時間単位切替 ";
			switch (mode)
			{
				case FrmGraph.DspMode.Dsp24h:
					str += "24時間,";
					break;
				case FrmGraph.DspMode.Dsp8h:
					str += "8時間,";
					break;
				case FrmGraph.DspMode.Dsp12m:
					str += "12分間,";
					break;
				case FrmGraph.DspMode.Dsp4m:
					str += "4分間,";
					break;
			}
			str += start.ToString("yyyy/MM/dd HH:mm:ss");
			Write(str);
		}

		// 印刷ログの書き込み
		public void WritePrint(PrintType printtype, ResultType type)
		{
			string str = "印刷 ";
			switch (printtype)
			{
				case PrintType.SearchResult:
					str += "一覧印刷,";
					break;
				case PrintType.Graph:
					str += "グラフ印刷,";
					break;
			}
			switch (type)
			{
				case ResultType.OK:
					str += "正常";
					break;
				case ResultType.NG:
					str += "異常";
					break;
			}
			Write(str);
		}

		// エラーログの書き込み
		public void WriteError(string err, MethodBase method)
		{
			string str = "エラー ";
			str += err;
			str += ",";
			// The source is written as the reflected class name and the method name joined by a
			// hyphen.
			str += method.ReflectedType.Name + "-" + method.Name;
			Write(str);
		}

		// 開発用のログ書き込み
		public void WriteTrace(string str)
		{
		}

		// ログ書き込み用のメソッド
		private void Write(string strlog)
		{
			try
			{
				// ログ書き込み用の排他オブジェクト作成
				object obj = new object();
				// now is read once, so the day check, the file name and the line timestamp all use
				// the same moment. mLastLogTime starts as a default DateTime, so the first write
				// of each run also runs CheckLogFile, even after Initial.
				DateTime now = DateTime.Now;

				// The date is kept before the check, so an error that it logs does not check again.
				if (mLastLogTime.Date != now.Date) { mLastLogTime = now; CheckLogFile(); }

				string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				path = Path.Combine(path, LOG_FOLDER);
				path = Path.Combine(path, "DigiLogView" + now.ToString("yyyyMMdd") + ".log");

				// ロックを取って書き込む
				lock (obj)
				{
					// The file is opened for appending and closed after each line, so every call
					// reopens it. Any failure is caught by the empty catch below, and that line is
					// lost without a report.
					using (StreamWriter w = new StreamWriter(path, true, Encoding.GetEncoding("shift_jis")))
					{
						w.WriteLine(now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + strlog);
					}
					mLastLogTime = now;
				}
			}
			catch
			{
			}
		}

		//  基準に満たない過去のログファイルの削除
		private void CheckLogFile()
		{
			try
			{
				// 30日前の日付
				DateTime del = DateTime.Now.Date.AddDays(-30);

				string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				path = Path.Combine(path, LOG_FOLDER);

				string[] files = Directory.GetFiles(path, LOG_FILE, SearchOption.TopDirectoryOnly);
				string date;
				DateTime dt;
				foreach (var file in files)
				{
					// Takes the eight characters just before the four-character .log extension.
					// Names whose text does not parse as yyyyMMdd are left in place.
					date = file.Substring(file.Length - 12, 8);
					if (DateTime.TryParseExact(date, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
					{
						// The test is >=, so a file dated exactly 30 days before today is deleted,
						// while one dated 29 days back is kept.
						if (del >= dt) { File.Delete(file); }
					}
				}
			}
			catch (Exception e)
			{
				WriteError(e.Message, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}
	}
}
