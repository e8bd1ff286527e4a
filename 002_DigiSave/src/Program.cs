/*
 * Entry point of a single-instance WinForms tool that chooses its start screen from the command
 * line. It holds a named mutex for the whole run and opens the SD card object, which it exposes
 * through DataCard. It starts a log file, purges old date-named save folders, then runs a login
 * form followed by the main form, or skips to the main form when launched with admin or initialise
 * arguments. A background auto-delete worker runs only while the main form is up and is stopped
 * and waited on before exit, still inside the card object's using block.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace DigiSave
{
    public static class Program
    {
        /// <summary>
        /// スタートアップ条件
        /// </summary>
        public enum StartCondition
        {
            /// <summary>通常</summary>
            Normal,
            /// <summary>SDカード装着待機が必要</summary>
            RequiredToWait,
            /// <summary>SDカード初期化が必要</summary>
            RequiredToInitialize,
            /// <summary>メニュー</summary>
            Menu,
            /// <summary>プロセス間通信が必要</summary>
            InterprocessCommunication,
        }

        /// <summary>
        /// 起動時の条件
        /// </summary>
        private enum WakeupType
        {
            /// <summary>
            /// 通常
            /// </summary>
            Normal,

            /// <summary>
            /// メイン画面
            /// </summary>
            Main,

            /// <summary>
            /// SDカード初期化
            /// </summary>
            Initialize,
        }

        /// <summary>
        /// SDカードを操作するクラス
        /// </summary>
        private static DataCardLib dataCard;
        /// <summary>
        /// Assigned only by Main, so it is null before Main runs and still refers to the disposed
        /// object after Main's using block ends.
        /// </summary>
        public static DataCardLib DataCard { get { return Program.dataCard; } }

        /// <summary>
        /// SDカードのLOGファイルを自動削除するクラス
        /// </summary>
        private static AutoDelete autoDelete;
        /// <summary>
        /// Stays null until Main has finished checking the arguments, and it is never set when the
        /// arguments are rejected.
        /// </summary>
        public static AutoDelete AutoDelete { get { return Program.autoDelete; } }

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Cleared first so that any run not taking one of the two error exits ends with code
            // 0.
            Environment.ExitCode = 0;

            bool createdNew = false;
            // The mutex is requested with initial ownership, and createdNew reports whether this
            // process created it. A second copy finds it already present and exits with code 183
            // before touching the card or the log.
            using (System.Threading.Mutex mutex = new System.Threading.Mutex(true, "4B08BBF0-685B-484f-A17C-82EB1635A169", out createdNew))
            {
                if (!createdNew)
                {
                    //多重起動
                    Environment.ExitCode = 183;
                    return;
                }

                using (dataCard = new DataCardLib())
                {
                    //過去のログ削除
                    Logger.Instance.CreateLogDirectory();
                    // Both calls come before FileName is set, and the first Write happens only
                    // after it has been assigned.
                    Logger.Instance.CleanUp();

                    //ログの作成
                    string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    dir = Path.Combine(dir, @"CF-2600\log");
                    DateTime tod = DateTime.Now;
                    // The launch time in yyyyMMddHHmmss form makes each run's log file name unique
                    // to the second.
                    string filename = "DigiSave_" + tod.ToString("yyyyMMddHHmmss") + ".log";
                    dir = Path.Combine(dir, filename);
                    Logger.Instance.FileName = dir;
                    Logger.Instance.Write(Logger.LogType.Execute, string.Empty);

                    // Runs before any form is shown and after the log name is set, so deletions
                    // and errors go into this run's log.
                    CleanupData();

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    //起動時の条件取得
                    WakeupType type = WakeupType.Normal;
                    // GetCommandLineArgs puts the executable path at index 0. A length of 1
                    // therefore means no arguments, and a length of 3 means exactly two.
                    string[] cmds = Environment.GetCommandLineArgs();
                    string id = string.Empty;
                    string name = string.Empty;
                    if (cmds.Length == 3)
                    {
                        List<string> args = new List<string>(cmds);
                        // Contains matches whole strings anywhere in the list, so "-Iadmin" and
                        // "-Padmin" are accepted in either order.
                        if (args.Contains(@"-Iadmin") && args.Contains(@"-Padmin"))
                        {
                            //管理機能からの起動
                            type = WakeupType.Main;
                        }
                        else if (cmds[1].StartsWith(@"-X") && cmds[2].StartsWith(@"-N"))
                        {
                            //SDカード初期化が必要
                            id = cmds[1].Substring(2);
                            // The two-character prefix is stripped, so "-XAB12" gives the ID
                            // "AB12". The values are passed on as they are, with no check against
                            // the driver master.
                            name = cmds[2].Substring(2);
                            type = WakeupType.Initialize;
                        }
                        else if (cmds[2].StartsWith(@"-X") && cmds[1].StartsWith(@"-N"))
                        {
                            //SDカード初期化が必要
                            id = cmds[2].Substring(2);
                            name = cmds[1].Substring(2);
                            type = WakeupType.Initialize;
                        }
                        else
                        {
                            //異常終了
                            Environment.ExitCode = 160;
                            mutex.ReleaseMutex();
                            mutex.Close();
                            // The mutex is released before each early return. Any other argument
                            // count, or two arguments matching none of the forms, ends here with
                            // code 160.
                            return;
                        }
                    }
                    else if (cmds.Length != 1)
                    {
                        //異常終了
                        Environment.ExitCode = 160;
                        mutex.ReleaseMutex();
                        mutex.Close();
                        return;
                    }

                    autoDelete = new AutoDelete();
                    // The thread is created here but started only on paths that reach the main
                    // form, so a cancelled login never runs it.
                    Thread autoDeleteThread = new Thread(autoDelete.DoWork);

                    if (type == WakeupType.Normal)
                    {
                        FormLogin login = new FormLogin();
                        Application.Run(login);
                        // When the login form closes without a successful login, Main falls
                        // through to shutdown and the main form is never shown.
                        if (login.Login)
                        {
                            autoDeleteThread.Start();
                            Logger.Instance.Write(Logger.LogType.Login, @"通常");
                            FormMain form = new FormMain();
                            form.StartCondition = StartCondition.Normal;
                            Application.Run(form);
                        }
                    }
                    else
                    {
                        autoDeleteThread.Start();
                        FormMain form = new FormMain();
                        if (type == WakeupType.Initialize)
                        {
                            Logger.Instance.Write(Logger.LogType.Login, "SDカード初期化");
                            form.StartCondition = StartCondition.RequiredToInitialize;
                            form.InitialDriverId = id;
                            form.InitialDriverName = name;
                        }
                        else
                        {
                            Logger.Instance.Write(Logger.LogType.Login, @"省略");
                            // An admin launch skips the login and opens the main form in the
                            // wait-for-card state, which is logged as "省略".
                            form.StartCondition = StartCondition.RequiredToWait;
                        }
                        Application.Run(form);
                    }

                    //自動削除終了待ち
                    if (autoDeleteThread.IsAlive)
                    {
                        // After the main form closes, Stop is called and the thread is polled
                        // every 100 ms until it ends. This wait sits inside the DataCardLib using
                        // block, so the worker finishes before the card object is disposed.
                        autoDelete.Stop();
                        while (autoDeleteThread.IsAlive)
                        {
                            Thread.Sleep(100);
                        }
                    }

                    mutex.ReleaseMutex();
                    mutex.Close();
                }
            }
        }

        /// <summary>
        /// 自動削除の機能を実装する。
        /// </summary>
        private static void CleanupData()
        {
            DateTime now = DateTime.Now;
            SettingItem item = Setting.Instance.LoadSetting();
            try
            {
                // The SavePath2 and SavePath passes are identical and each has its own try block.
                // If one path is empty or missing and GetDirectories throws, the other is still
                // cleaned, and the error message is logged.
                var srcList = new List<string>(Directory.GetDirectories(item.SavePath2));
                foreach (var src in srcList)
                {
                    if (Regex.IsMatch(Path.GetFileName(src), "^[0-9]{8}$"))
                    {
                        DateTime tod;
                        // Only folders named with eight digits that also form a real yyyyMMdd date
                        // are touched. For example, "99999999" passes the pattern but fails
                        // parsing and is skipped.
                        if (!DateTime.TryParseExact(Path.GetFileName(src), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture,
                            System.Globalization.DateTimeStyles.None, out tod))
                        {
                            continue;
                        }
                        // The parsed date is midnight, while the cutoff keeps the current time of
                        // day. With AutoDelete 13, a folder dated the same calendar day 13 months
                        // back is deleted, but one dated a day later is kept. With AutoDelete 0
                        // even today's folder is older than the cutoff.
                        if (tod >= now.AddMonths(-item.AutoDelete))
                        {
                            continue;
                        }
                        // Deletion is permanent rather than to the recycle bin. An exception here
                        // ends the loop for that path, and the remaining folders wait for the next
                        // start.
                        FileSystem.DeleteDirectory(src, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                            Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently, UICancelOption.DoNothing);
                        Logger.Instance.Write(Logger.LogType.AutoDelete, src);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message);
            }
            try
            {
                var srcList = new List<string>(Directory.GetDirectories(item.SavePath));
                foreach (var src in srcList)
                {
                    if (Regex.IsMatch(Path.GetFileName(src), "^[0-9]{8}$"))
                    {
                        DateTime tod;
                        if (!DateTime.TryParseExact(Path.GetFileName(src), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture,
                            System.Globalization.DateTimeStyles.None, out tod))
                        {
                            continue;
                        }
                        if (tod >= now.AddMonths(-item.AutoDelete))
                        {
                            continue;
                        }
                        FileSystem.DeleteDirectory(src, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                            Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently, UICancelOption.DoNothing);
                        Logger.Instance.Write(Logger.LogType.AutoDelete, src);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message);
            }
        }
    }
}
