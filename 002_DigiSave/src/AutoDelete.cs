/*
 * Periodically deletes dated subfolders whose eight-digit yyyyMMdd names are older than a
 * configured number of months. DoWork loops on a worker thread, waking every five seconds; on the
 * first wake after the calendar day changes, it runs DeleteDirectories. DeleteDirectories scans
 * the SavePath2 folder first, then the SavePath folder. Other threads steer the loop through
 * volatile flags: Stop ends it, Cancel aborts the current scan, and UnderDeletion reports whether
 * a scan is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using Master;

namespace DigiSave
{
    /// <summary>
    /// ログノート写像ツールの自動削除クラス
    /// </summary>
    public class AutoDelete
    {
        /// <summary>
        /// 中断する時にtrue
        /// </summary>
        private volatile bool cancelWork;
        /// <summary>
        /// 削除中にtrue
        /// </summary>
        private volatile bool underDeletion;
        /// <summary>
        /// 自動削除を実行するメソッドのループ条件
        /// </summary>
        private volatile bool doWork = true;
        /// <summary>
        /// 最後に自動削除処理を行った日付
        /// </summary>
        private DateTime deleteDate;

        /// <summary>
        /// Result of a scan: Continue means the scan ended normally or its failure was logged, so
        /// the next scan may run.
        /// </summary>
        private enum ReturnCode
        {
            Continue,
            Cancel,
            Exit,
        }

        /// <summary>
        /// 自動削除を実行するメソッドのループを終了する要求を行います
        /// </summary>
        public void Stop()
        {
            // Checked after each five-second sleep and before each folder in a scan, so the loop
            // exits within about five seconds plus one folder deletion.
            doWork = false;
        }

        /// <summary>
        /// 現在の自動削除処理の中断を要求します
        /// </summary>
        public void Cancel()
        {
            // Has effect only during a scan, because DoWork clears the flag before starting each
            // run.
            cancelWork = true;
        }

        /// <summary>
        /// プロパティUnderDeletionアクセサメソッド
        /// </summary>
        public bool UnderDeletion
        {
            // True only between the flag being set and cleared around DeleteDirectories in DoWork.
            get { return this.underDeletion; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AutoDelete()
        {
            // Seeding with the current time means no deletion happens at startup; the first run
            // waits for the next change of day.
            deleteDate = DateTime.Now;
        }

        /// <summary>
        /// 自動削除を実行するメソッド
        /// </summary>
        public void DoWork()
        {
            while (doWork)
            {
                System.Threading.Thread.Sleep(5000);
                DateTime currentTime = DateTime.Now;

                //最後に自動削除処理を行った日付と現在の日付が異なる時　
                if (deleteDate.Year != currentTime.Year || deleteDate.Month != 
                    currentTime.Month || deleteDate.Day != currentTime.Day)
                {
                    // Recording the day before deleting means a cancelled or failed run is not
                    // retried until the following day.
                    deleteDate = currentTime;
                    cancelWork = false;
                    underDeletion = true;
                    // The flag brackets the whole run, including the case where it stops early
                    // with Cancel or Exit.
                    ReturnCode retCode = DeleteDirectories();
                    underDeletion = false;

                    if (retCode == ReturnCode.Cancel)
                        Logger.Instance.Write(Logger.LogType.AutoDelete, "中断要求あり");
                    else if (retCode == ReturnCode.Exit)
                        Logger.Instance.Write(Logger.LogType.AutoDelete, "停止要求あり");
                }
            }
        }

        /// <summary>
        /// 3要素保存ディレクトリ，サービス受け君記録ディレクトリの自動削除を実行するメソッド
        /// </summary>
        private ReturnCode DeleteDirectories()
        {
            // Taken once so both scans compare against the same cutoff time.
            DateTime currentTime = DateTime.Now;
            SettingItem setting = Setting.Instance.LoadSetting();

            // Both scans run inside this using block, and the object is disposed when either one
            // returns.
            using (Mutex mtx = new Mutex("ECCDFA8B-03FC-4877-B7ED-D4E003A3D132"))
            {
                // An Exit or Cancel from the first scan skips the second scan entirely.
                ReturnCode ret = DeleteServiceData(setting, currentTime);
                if (ret != ReturnCode.Continue)
                    return ret;

                ret = DeleteThreeElementsData(setting, currentTime);
                return ret;
            }
        }


        /// <summary>
        /// 指定した日付ディレクトリを削除するメソッド
        /// </summary>
        /// <param name="setting">設定項目のインスタンス</param>
        /// <param name="current">指定の日付</param>
        private ReturnCode DeleteServiceData(SettingItem setting, DateTime current)
        {
            List<string> targetDirectories;
            try
            {
                // Taking a snapshot of the folder list before deleting keeps the loop from
                // enumerating a directory while it changes. If the listing fails, the outer catch
                // logs the error and the method still returns Continue.
                targetDirectories = new List<string>(Directory.GetDirectories(setting.SavePath2));
                //ディレクトリ内のフォルダを探索し，自動削除の条件に当てはまるものを探す
                foreach (string dir in targetDirectories)
                {
                    if (!doWork)
                        return ReturnCode.Exit;
                    if (cancelWork)
                        return ReturnCode.Cancel;

                    DateTime dt;
                    // The regex rejects names that are not exactly eight digits, and TryParseExact
                    // rejects impossible dates such as month 13. The parsed date is midnight, so
                    // with AutoDelete set to 2, a folder for the 15th is deleted on any run after
                    // midnight on the 15th two months later. With AutoDelete set to 0, even
                    // today's folder qualifies.
                    if (Regex.IsMatch(Path.GetFileName(dir), "^[0-9]{8}$") &&
                        DateTime.TryParseExact(Path.GetFileName(dir), "yyyyMMdd",
                        CultureInfo.CurrentCulture, DateTimeStyles.None, out dt) &&
                        dt.AddMonths(setting.AutoDelete) < current)
                    {
                        //対象のディレクトリを削除する
                        try
                        {
                            // The folder is removed permanently rather than sent to the recycle
                            // bin. An error dialog may appear, and if the user cancels it, no
                            // exception is raised.
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(
                                dir, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                                Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently,
                                Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
                            Logger.Instance.Write(Logger.LogType.AutoDelete, dir);
                        }
                        catch (Exception ex)
                        {
                            // A folder that cannot be deleted is logged, and the scan goes on.
                            Logger.Instance.Write(Logger.LogType.Error, ex.Message);
                        }
                    }
                }//foreach
            }
            catch (Exception e)
            {
                // Errors from listing the directory end this scan only; the Continue return still
                // lets the caller run the next scan.
                Logger.Instance.Write(Logger.LogType.Error, e.Message);
            }
            return ReturnCode.Continue;
        }

        /// <summary>
        /// 指定した日付ディレクトリを削除するメソッド
        /// </summary>
        /// <param name="setting">設定項目のインスタンス</param>
        /// <param name="current">指定の日付</param>
        private ReturnCode DeleteThreeElementsData(SettingItem setting, DateTime current)
        {
            List<string> targetDirectories;
            try
            {
                // Same procedure as DeleteServiceData, applied to the SavePath folder.
                targetDirectories = new List<string>(Directory.GetDirectories(setting.SavePath));
                //ディレクトリ内のフォルダを探索し，自動削除の条件に当てはまるものを探す
                foreach (string dir in targetDirectories)
                {
                    if (!doWork){
                        return ReturnCode.Exit;
                    }
                    if (cancelWork){
                        return ReturnCode.Cancel;
                    }

                    DateTime dt;
                    if (Regex.IsMatch(Path.GetFileName(dir), "^[0-9]{8}$") &&
                        DateTime.TryParseExact(Path.GetFileName(dir), "yyyyMMdd",
                        CultureInfo.CurrentCulture, DateTimeStyles.None, out dt) &&
                        dt.AddMonths(setting.AutoDelete) < current)
                    {
                        //対象のディレクトリを削除する
                        try
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(
                                dir, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                                Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently,
                                Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
                            Logger.Instance.Write(Logger.LogType.AutoDelete, dir);
                        }
                        catch (Exception ex)
                        {
                            // A folder that cannot be deleted is logged, and the scan goes on.
                            Logger.Instance.Write(Logger.LogType.Error, ex.Message);
                        }
                    }
                }//foreach
            }
            catch (Exception e)
            {
                Logger.Instance.Write(Logger.LogType.Error, e.Message);
            }
            // Returned after a completed or failed scan; DeleteDirectories passes it up to DoWork,
            // which logs only Cancel and Exit.
            return ReturnCode.Continue;
        }
    }
}
