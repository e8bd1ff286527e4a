/*
 * Finds DL*.tmp files in the dated subfolders of Program.SetItem.SavePath and filters them by the
 * recording start time in the file name and by the car and driver IDs in each file's header. It
 * also finds the monthly EL file kept in the same folder as a DL file. SearchDLList fills the
 * shared mFilePathData list, which is cleared on each call, and callers read the result through
 * FilePathData. SearchDL and SearchEL return one path, or "" when nothing matches. DeleteDL leaves
 * files younger than 52 weeks in place and logs every outcome. The search methods that have try
 * blocks log exceptions and return empty results instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace EltaTia
{
    /// <summary>
    /// 検索したファイルのパス
    /// </summary>
    public class ClsFilePathData
    {
        private string mPath = "";                                  // ファイルパス

        /// <summary>
        /// ファイルパス
        /// </summary>
        public string Path
        {
            get { return mPath; }
            set { mPath = value; }
        }
    }

    /// <summary>
    /// 保存先(SavePath\yyyyMMdd\DLyyyyMMddHHmmss.tmp, ELyyyyMM.tmp)のファイル検索
    /// </summary>
    public class ClsFileSearch
    {
        #region 【定数】
        /// <summary>
        /// 52 weeks is 364 days, which DeleteDL compares against DateTime.Now.AddDays(-364).
        /// </summary>
        private const int DELETE_WEEKS = 52;                        // 削除できるまでの経過週数
        /// <summary>
        /// The header layout is driver ID in bytes 10–19 and car ID in bytes 20–29, so CheckId
        /// reads only the first 30 bytes.
        /// </summary>
        private const int DRIVERID_OFFSET = 10;                     // ヘッダーのドライバーＩＤ位置
        private const int CARID_OFFSET = 20;                        // ヘッダーの車両ＩＤ位置
        private const int ID_SIZE = 10;                             // ＩＤの長さ
        #endregion

        /// <summary>
        /// This list is rebuilt in place by each SearchDLList call. FilePathData returns this same
        /// object, so a reference a caller keeps changes on the next search.
        /// </summary>
        private List<ClsFilePathData> mFilePathData = new List<ClsFilePathData>();

        /// <summary>
        /// 検索したＤＬファイルのリスト（記録開始日時の古い順）
        /// </summary>
        public List<ClsFilePathData> FilePathData
        {
            get { return mFilePathData; }
        }

        /// <summary>
        /// 期間・車両・ドライバーでＤＬファイルを検索
        /// </summary>
        /// <param name="start">検索開始日</param>
        /// <param name="end">検索終了日（この日を含む）</param>
        /// <param name="carid">車両ＩＤ（""はすべて）</param>
        /// <param name="driverid">ドライバーＩＤ（""はすべて）</param>
        /// <returns>見つかったファイル数</returns>
        public int SearchDLList(DateTime start, DateTime end, string carid, string driverid)
        {
            // Cleared first so results never mix with an earlier search. If an exception stops the
            // scan, the list keeps whatever was added before it, unsorted.
            mFilePathData.Clear();
            try
            {
                // Only one level of subfolders is scanned, so DL files placed directly in SavePath
                // are never found.
                foreach (string dir in Directory.GetDirectories(Program.SetItem.SavePath))
                {
                    foreach (string path in Directory.GetFiles(dir, "DL*.tmp"))
                    {
                        DateTime starttime;
                        // Files whose names do not parse as DL plus 14 timestamp digits are
                        // skipped.
                        if (!GetStartTime(Path.GetFileName(path), out starttime))
                            continue;
                        // The range is half-open, [start.Date, end.Date + 1 day), so the time of
                        // day of both arguments is ignored. For example, start on day D at 15:00
                        // and end on day E keeps files from D 00:00:00 through E 23:59:59.
                        if (starttime < start.Date || starttime >= end.Date.AddDays(1))
                            continue;
                        if (!CheckId(path, carid, driverid))
                            continue;

                        ClsFilePathData data = new ClsFilePathData();
                        data.Path = path;
                        mFilePathData.Add(data);
                    }
                }
                // ファイル名は記録開始日時なので名前順が古い順
                mFilePathData.Sort(delegate(ClsFilePathData x, ClsFilePathData y)
                {
                    // The names are DL plus 14 fixed-width digits, so ordinal order is
                    // chronological even when files come from different folders.
                    return string.CompareOrdinal(Path.GetFileName(x.Path), Path.GetFileName(y.Path));
                });
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return mFilePathData.Count;
        }

        /// <summary>
        /// 記録開始日時・車両・ドライバーでＤＬファイルを検索
        /// </summary>
        /// <returns>ＤＬファイルのパス（見つからなければ""）</returns>
        public string SearchDL(DateTime start, string carid, string driverid)
        {
            try
            {
                // The exact name is built down to the second, so a start time of 13:05:09 must
                // match a file named ending in 130509.tmp.
                string name = "DL" + start.ToString("yyyyMMddHHmmss") + ".tmp";
                // The first folder that holds this name with matching IDs wins, in the order
                // GetDirectories returns.
                foreach (string dir in Directory.GetDirectories(Program.SetItem.SavePath))
                {
                    string path = Path.Combine(dir, name);
                    if (File.Exists(path) && CheckId(path, carid, driverid))
                        return path;
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return "";
        }

        /// <summary>
        /// 一覧のファイルパスからＤＬファイルを検索
        /// </summary>
        /// <returns>ＤＬファイルのパス（見つからなければ""）</returns>
        public string SearchDL(string filepath)
        {
            // Only existence is checked here. The name format and the header IDs are not checked.
            if (filepath != "" && File.Exists(filepath))
                return filepath;
            return "";
        }

        /// <summary>
        /// ファイル名(DLyyyyMMddHHmmss.tmp)から記録開始日時を取得
        /// </summary>
        public bool GetStartTime(string filename, out DateTime start)
        {
            // The out parameter must be assigned even when the length check below short-circuits.
            // In that case it stays at 0 ticks.
            start = new DateTime(0);
            string name = Path.GetFileNameWithoutExtension(filename);
            // The first two characters are dropped without checking that they are "DL". The rest
            // must be exactly 14 digits in yyyyMMddHHmmss.
            return name.Length > 2 && DateTime.TryParseExact(name.Substring(2), "yyyyMMddHHmmss",
                CultureInfo.CurrentCulture, DateTimeStyles.None, out start);
        }

        /// <summary>
        /// ＤＬファイルと同じフォルダにある月別のＥＬファイルを検索
        /// </summary>
        /// <returns>ＥＬファイルのパス（見つからなければ""）</returns>
        public string SearchEL(DateTime start, string carid, string driverid)
        {
            try
            {
                // The EL lookup works only if a DL file with this exact start time and matching
                // IDs exists. The EL name uses the year and month of start.
                string dlpath = SearchDL(start, carid, driverid);
                if (dlpath != "")
                {
                    string elpath = Path.Combine(Path.GetDirectoryName(dlpath), "EL" + start.ToString("yyyyMM") + ".tmp");
                    if (File.Exists(elpath))
                        return elpath;
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return "";
        }

        /// <summary>
        /// ＤＬファイルの削除（52週経過していないデータは削除しない）
        /// </summary>
        /// <returns>true:削除した　false:残っている</returns>
        public bool DeleteDL(DateTime start, string carid, string driverid, string path)
        {
            // Data younger than 364 days is logged as No and returns false. The file is not
            // touched and the path is not checked.
            if (start > DateTime.Now.AddDays(-7 * DELETE_WEEKS))
            {
                Program.Log.WriteDelete(ClsWriteLog.ResultType.No, carid, driverid, start, path);
                return false;
            }

            bool ret = false;
            try
            {
                // File.Delete does not throw for a missing file, so a path that is already gone
                // ends up counted as OK.
                File.Delete(path);
                // Success is judged by the file being absent afterwards, not by Delete returning.
                ret = !File.Exists(path);
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            // Each call that gets past the age check writes exactly one delete log entry, OK or
            // NG.
            Program.Log.WriteDelete(ret ? ClsWriteLog.ResultType.OK : ClsWriteLog.ResultType.NG, carid, driverid, start, path);
            return ret;
        }

        /// <summary>
        /// ヘッダーの車両ＩＤ・ドライバーＩＤが一致するか（""はすべて一致）
        /// </summary>
        private bool CheckId(string path, string carid, string driverid)
        {
            // With both filters empty no file is opened, so even unreadable or short files pass.
            if (carid == "" && driverid == "")
                return true;

            byte[] readbuff = new byte[CARID_OFFSET + ID_SIZE];
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Files shorter than 30 bytes never match when an ID filter is given.
                if (fs.Read(readbuff, 0, readbuff.Length) != readbuff.Length)
                    return false;
            }
            // Each ID is decoded as a whole 10-byte Shift_JIS field and compared exactly. The
            // argument must therefore equal the full field, including any padding bytes stored in
            // it.
            Encoding enc = Encoding.GetEncoding("shift_jis");
            return (carid == "" || enc.GetString(readbuff, CARID_OFFSET, ID_SIZE) == carid)
                && (driverid == "" || enc.GetString(readbuff, DRIVERID_OFFSET, ID_SIZE) == driverid);
        }
    }
}
