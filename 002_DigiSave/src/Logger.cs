/*
 * Appends timestamped, comma-separated Shift_JIS lines to a log file and deletes old log files,
 * all through one shared instance. Nothing is written until FileName is set to a non-empty path
 * and CreateLogDirectory has found or created the log folder under the user's application data.
 * CleanUp also needs that folder. The integer overload turns a system error code into text and
 * passes it to the string overload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace DigiSave {
    public class Logger {
        private Logger() {
        }

        /// <summary>
        /// The instance is created eagerly once, and the private constructor makes Instance the
        /// only way to reach it.
        /// </summary>
        private static Logger logger = new Logger();

        public static Logger Instance {
            get { return logger; }
        }

        private string fileName = string.Empty;
        /// <summary>
        /// Only CreateLogDirectory sets this; while it is false, both Write overloads and CleanUp
        /// return without doing anything.
        /// </summary>
        private bool writable = false;

        /// <summary>
        /// Maps each LogType to the label written in the second column; every enum member has an
        /// entry.
        /// </summary>
        private Dictionary<LogType, string> logList = new Dictionary<LogType, string>() {
            {LogType.Execute, "起動"},
            {LogType.Login, "ログイン"},
            {LogType.SaveData, "保存"},
            {LogType.Initalize, "SDカード初期化"},
            {LogType.Setting, "設定"},
            {LogType.AutoDelete, "自動削除"},
            {LogType.Error, "エラー"},
        };

        /// <summary>
        /// Locking on this object lets only one caller in this process open and append to the file
        /// at a time.
        /// </summary>
        private object syncObject = new object();

        /// <summary>
        /// ログファイル名を取得/設定する
        /// </summary>
        public string FileName {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        public enum LogType {
            Execute,
            Login,
            SaveData,
            Initalize,
            Setting,
            AutoDelete,
            Error
        }

        /// <summary>
        /// 引数で渡された文字列をログに書き込む
        /// </summary>
        /// <param name="content">ログ内容</param>
        public void Write(LogType type, string content) {
            if (this.fileName == string.Empty || !this.writable) {
                return;
            }
            lock (this.syncObject) {
                // The line holds local time, the label, and then the content if it is non-empty,
                // so a save with content ok gives <yyyy/MM/dd HH:mm:ss>,保存,ok.
                string logdata = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "," + this.logList[type];
                if (content != string.Empty) {
                    logdata = logdata + "," + content;
                }
                using (var writer = new StreamWriter(this.fileName, true, Encoding.GetEncoding("shift_jis"))) {
                    writer.WriteLine(logdata);
                }
            }
        }

        public void Write(LogType type, int error) {
            if (this.fileName == string.Empty || !this.writable) {
                return;
            }
            StringBuilder sb = new StringBuilder(256);
            // The message text for the code is written into a 256-character builder in the user's
            // default language, and trailing whitespace is trimmed before logging.
            Win32.FormatMessageW(Win32.FORMAT_MESSAGE.FROM_SYSMEM, IntPtr.Zero, (UInt32)error, Win32.GetUserDefaultLangID(), sb, (UInt32)sb.Capacity, IntPtr.Zero);
            string errMsg = sb.ToString().TrimEnd();
            this.Write(type, errMsg);
        }

        /// <summary>
        /// ログ出力先ディレクトリを作成する。
        /// </summary>
        public void CreateLogDirectory() {
            try {
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // CleanUp rebuilds this same folder path, so the two must change together.
                dir = Path.Combine(dir, @"CF-2600\log");
                if (!Directory.Exists(dir)) {
                    var di = Directory.CreateDirectory(dir);
                    if (di == null) {
                        return;
                    }
                }
                // This is reached only when the folder exists or was created; any exception leaves
                // writable false.
                this.writable = true;
            }
            catch (Exception) {
                // 無視
            }
        }

        /// <summary>
        /// ログの自動消去を行う。
        /// </summary>
        public void CleanUp() {
            // Without the log directory there is nothing to clean up.
            if (!this.writable) {
                return;
            }
            // ファイル名の日時から現在までの経過時間が30日間を超える場合削除する
            DateTime now = DateTime.Now;
            string logFileDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            logFileDir = Path.Combine(logFileDir, @"CF-2600\log");
            List<string> filePath = new List<string>(Directory.GetFiles(logFileDir, "DigiSave_*.log"));
            foreach (string path in filePath) {
                string fileName = Path.GetFileName(path);
                // Only names with exactly 14 digits after the 9-character DigiSave_ prefix are
                // parsed, as yyyyMMddHHmmss; other files matching the wildcard are left alone.
                if (Regex.IsMatch(fileName, @"^DigiSave_[0-9]{14}\.log$")) {
                    string timeStamp = fileName.Substring(9, 14);
                    System.DateTime dt = new System.DateTime(
                                                               Int32.Parse(timeStamp.Substring(0, 4)),
                                                               Int32.Parse(timeStamp.Substring(4, 2)),
                                                               Int32.Parse(timeStamp.Substring(6, 2)),
                                                               Int32.Parse(timeStamp.Substring(8, 2)),
                                                               Int32.Parse(timeStamp.Substring(10, 2)),
                                                               Int32.Parse(timeStamp.Substring(12, 2)));
                    var span = now - dt;
                    // TimeSpan.Days counts whole days, so a file is removed once at least 30 full
                    // days have passed since the timestamp in its name.
                    if (span.Days >= 30) {
                        File.Delete(path);
                    }
                }
            }
        }
    }
}
