/*
 * Shows a small progress dialog while a file search and load run on a background thread. On load
 * the dialog centres itself on its owner and starts a worker that asks ClsFileSearch for matching
 * file paths, then loads each path into the shared ClsSearchList. The worker reports percentage
 * progress and finally closes the form, both through Invoke so the controls are touched only on
 * the UI thread. Cancel sets a flag that the worker checks before each file, and Result and
 * SearchList carry the outcome out of the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace EltaTia
{
    public partial class FrmSearching : Form
    {
        /// <summary>
        /// CntOverNG means loading stopped on a count limit after an earlier file had already
        /// failed; plain CntOver means no failure came first.
        /// </summary>
        public enum LoadResult
        {
            OK,
            NG,
            CntOver,
            NoDataNG,
            CntOverNG,
        }

        // スレッドに対するデリゲート
        private delegate void ThreadCompDelegate();
        private delegate void ThreadSearchCntDelegate(int val);

        private DateTime mStartTime = new DateTime(0);
        private DateTime mEndTime = new DateTime(0);
        private string mCarId = "";
        private string mDriverId = "";

        private Thread mWorkerThread;
        /// <summary>
        /// Written on the UI thread and read by the worker only before each file, so the file being
        /// loaded always finishes first.
        /// </summary>
        private bool mCancelFlg;

        private ClsSearchList mSearchList;
        private LoadResult mResult;

        public ClsSearchList SearchList
        {
            get { return mSearchList; }
            set { mSearchList = value; }
        }

        public LoadResult Result
        {
            get { return mResult; }
            set { mResult = value; }
        }

        public FrmSearching(DateTime start, DateTime end, string carid, string driverid, ClsSearchList searchlist)
        {
            InitializeComponent();

            Text = "3要素表示ソフトウェア V" + Program.Version;

            mSearchList = searchlist;
            mStartTime = start;
            mEndTime = end;
            mCarId = carid;
            mDriverId = driverid;
        }

        private void FrmWorking_Load(object sender, EventArgs e)
        {
            // 初期表示の座標をオーナーフォーム中央に設定
            Location = new Point( Owner.Location.X + (Owner.Width - Width) / 2, Owner.Location.Y + (Owner.Height - Height) / 2 );

            // ファイル読込スレッド
            mWorkerThread = new Thread( new ThreadStart( FileSearch ) );
            // A background thread does not keep the process alive if the application exits
            // mid-search.
            mWorkerThread.IsBackground = true;
            mWorkerThread.Start();
        }

        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            // Disabled because further clicks would change nothing; the stop happens at the next
            // file boundary.
            Btn_Cancel.Enabled = false;
            mCancelFlg = true;
        }

        // スレッド終了処理(デリゲートにより、ユーザースレッドから実行)
        private void ThreadComp()
        {
            Close();
        }

        // スレッド進捗処理(デリゲートにより、ユーザースレッドから実行)
        private void ThreadSearchCnt(int val)
        {
            // Values run from 1 to 100, inside the progress bar's default range of 0 to 100.
            Pgb_Search.Value = val;
        }


        /// <summary>
        /// ファイル検索処理
        /// </summary>
        private void FileSearch()
        {
            ThreadCompDelegate dcomp = new ThreadCompDelegate(ThreadComp);
            ThreadSearchCntDelegate dcnt = new ThreadSearchCntDelegate(ThreadSearchCnt);

            int progsss = 0;
            int beforesss = 0;

            try
            {
                mResult = LoadResult.OK;

                ClsFileSearch fs = new ClsFileSearch();
                // A count of zero or less gives NoDataNG; a null mSearchList leaves the result OK
                // with nothing loaded.
                if (fs.SearchDLList(mStartTime, mEndTime, mCarId, mDriverId) > 0)
                {
                    if (mSearchList != null)
                    {
                        ClsSearchList.LoadResult ret;
                        for (int i = 0; i < fs.FilePathData.Count; i++)
                        {
                            if (mCancelFlg) break;

                            // 指定のファイルパスから検索リストに読込
                            ret = mSearchList.LoadData(fs.FilePathData[i].Path);
                            // A count overflow ends the loop, while an NG file is logged and the
                            // loop moves on to the next file.
                            if (ret == ClsSearchList.LoadResult.CntOver)
                            {
                                if (mResult == LoadResult.NG)
                                {
                                    mResult = LoadResult.CntOverNG;
                                    break;
                                }
                                else
                                {
                                    mResult = LoadResult.CntOver;
                                    break;
                                }
                            }
                            else if (ret == ClsSearchList.LoadResult.NG)
                            {
                                mResult = LoadResult.NG;
                                Program.Log.WriteSearchErr(fs.FilePathData[i].Path);
                            }

                            // 進捗を表示
                            progsss = (i + 1) * 100 / fs.FilePathData.Count;
                            if (progsss != beforesss)
                            {
                                beforesss = progsss;
                                Invoke(dcnt, new object[] { beforesss });
                            } 
                        }
                    } 
                }
                else
                {
                    mResult = LoadResult.NoDataNG;
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from Invoke, ends the whole search with NG.
                mResult = LoadResult.NG;
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            
            // Kept outside the try so the dialog closes after both success and a caught exception.
            Invoke(dcomp); // スレッド終了処理
        }
    }
}
