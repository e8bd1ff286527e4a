/*
 * Lets the user pick a driver, a vehicle and a date range, runs the search through the modal
 * FrmSearching dialog, and lists the hits in a read-only grid. From there the user can delete the
 * files behind the selected rows, print the list on A4 landscape pages, or open a graph for a
 * single row. Loading first requires a successful login dialog and closes the form otherwise.
 * mSearchList holds the current result set that delete, graph and print all work from. The
 * mPrintPage, mPrintAllPage and mPrintMaxLine fields carry state from one PrintPage event to the
 * next. The six date combos are kept consistent by rebuilding the day lists and clamping the range
 * so the start never falls after the end.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Linq;

namespace EltaTia
{
    public partial class FrmSearchResult : Form
    {        
        #region [valiable]
        //年月日の最大値 (2099年)
        private const int MAX_YEAR = 2099;
        //年月日の最小値 (2013年)
        private const int MIN_YEAR = 2013;
        //月の最大値 (12月)
        private const int MAX_MONTH = 12;
        //月の最小値 (1月)
        private const int MIN_MONTH = 1;
        //日の最大値 (31日)
        private const int MAX_DAY = 31;
        //日の最小値 (1日)
        private const int MIN_DAY = 1;

        // 印刷時の1行あたりの高さ
        private const int PRINT_HEIGHT_LINE = 16;
        // 印刷時の1行あたりの高さ
        private const int PRINT_HEIGHT_ROW = 32;

        // 印刷時のヘッダー開始位置
        private const int PRINT_Y_HEADER = 30;
        // 印刷時のリストタイトル開始位置
        private const int PRINT_Y_LIST_TITLE = 95;
        // 印刷時のリスト開始位置
        private const int PRINT_Y_LIST = 129;


        // 印刷時の列幅
        // No
        private const int PRINT_WIDTH_NO = 50;
        // 記録開始日時
        private const int PRINT_WIDTH_START_TIME = 90;
        // 記録終了日時
        private const int PRINT_WIDTH_END_TIME = 90;
        // 運転者名(ID)
        private const int PRINT_WIDTH_DRIVER_NAME = 120;
        // 車両番号(ID)
        private const int PRINT_WIDTH_CAR_NO = 120;
        // 運行日数
        private const int PRINT_WIDTH_DRIVE_DAYS = 75;
        // 記録時間
        private const int PRINT_WIDTH_RECORD_TIME = 75;
        // 運行距離
        private const int PRINT_WIDTH_DISTANCE = 75;
        // 走行時間
        private const int PRINT_WIDTH_DRIVE_TIME = 75;
        // 最大連続走行時間
        private const int PRINT_WIDTH_MAX_DRIVE_TIME = 75;
        // 最高速度
        private const int PRINT_WIDTH_MAX_SPEED = 75;
        // 経過時間
        private const int PRINT_WIDTH_REST_TIME = 105;

        // 印刷時の表の幅
        private const int PRINT_WIDTH_TABLE = 1025;


        private const int PRINT_STATISTICS_LINE_NUM = 1;
        #endregion


        #region [メンバー変数]
        // 検索リスト
        private ClsSearchList mSearchList;
        // データ集計時刻
        private DateTime mPrintDate = new System.DateTime(0);
        // 集計期間
        private string mPrintTerm = "";
        // 運転者名
        private string mPrintDriverName = "";
        // 車両番号
        private string mPrintCarNo = "";
        // 印刷ページ数
        private int mPrintPage;
        // 印刷ページ数
        private int mPrintAllPage;
        // 最大行数
        private int mPrintMaxLine;
        #endregion
        

        #region [コンストラクタ処理]
        /// <summary>
        /// Builds every control through InitializeComponent, then replaces the window title.
        /// </summary>
        public FrmSearchResult()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because that call assigns its own placeholder
            // title; the title shown is the one built from Program.Version.
            this.Text = "3要素表示ソフトウェア V" + Program.Version;
        }
        #endregion


        #region [Formロードイベント]
        /// <summary>
        /// Shows the login dialog first and fills the search controls only after a successful
        /// login, so nothing is loaded for a user who cancels.
        /// </summary>
        private void FrmSearchResult_Load(object sender, EventArgs e)
        {
            // A login that does not return OK also ends the app here, before any combo or grid
            // setup runs.
            try
            {
                // ログイン画面呼び出し
                using (FrmLogIn lfrmLogIn = new FrmLogIn())
                {
                    // Any result other than OK ends the app as a normal exit, including closing
                    // the login window without confirming. The exit code is 0 and the end-of-run
                    // log entry is OK.
                    if (lfrmLogIn.ShowDialog(this) != DialogResult.OK)
                    {
                        System.Environment.ExitCode = 0;
                        Program.Log.WriteEnd(ClsWriteLog.ResultType.OK, System.Environment.ExitCode);
                        Close();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // A login that fails with an error ends the app as a cancelled one does.
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
                Close();
                return;
            }


            // A failure in this block is only logged and the form stays open. The combos may then
            // be partly filled.
            try
            {
                // 運転者名をコンボボックスに登録
                Cmb_DriverName.Items.Add("すべての運転者");
                // Master entries must go after the "all" entry, because GetDriverId treats index 0
                // as "no driver filter".
                AddDriverName();
                // Selecting index 0 makes the default search cover every driver.
                Cmb_DriverName.SelectedIndex = 0;

                // 車両番号をコンボボックスに登録
                Cmb_CarNo.Items.Add("すべての車両");
                // The same layout as the drivers: index 0 means every vehicle and makes GetCarId
                // return "".
                AddCarNo();
                Cmb_CarNo.SelectedIndex = 0;

                // 検索開始日時をコンボボックスに登録
                for (int i = MIN_YEAR; i <= MAX_YEAR; i++)
                {
                    // Year items run 2013 to 2099, so there are 87 entries and an item's index
                    // equals year − MIN_YEAR. SetCmbSt and GetCmbSt rely on that mapping; for
                    // example, 2024 sits at index 11.
                    string str = i.ToString();
                    Cmb_StYear.Items.Add(str);
                    Cmb_EnYear.Items.Add(str);
                }
                // Month items 1 to 12 give index = month − 1, the mapping that SetCmbSt and
                // GetCmbSt use.
                for (int i = MIN_MONTH; i <= MAX_MONTH; i++)
                {
                    string str = i.ToString();
                    Cmb_StMonth.Items.Add(str);
                    Cmb_EnMonth.Items.Add(str);
                }
                // Both day lists start with 31 entries. Once a year and a month are chosen,
                // UpdateCmbStDayItem and UpdateCmbEnDayItem cut each list to that month's length.
                for (int i = MIN_DAY; i <= MAX_DAY; i++)
                {
                    string str = i.ToString();
                    Cmb_StDay.Items.Add(str);
                    Cmb_EnDay.Items.Add(str);
                }

                // 検索開始日時に昨日を、検索終了日時に本日をセットする
                DateTime lstdate = DateTime.Now.Date.AddDays(-1.0);
                // Default range is yesterday through today, both at midnight.
                DateTime lendate = DateTime.Now.Date;
                // The start side is set first. Each index change fires the start handlers, which
                // call CheckCmbSt. With no end item selected yet, GetCmbEn sees index −1, which
                // gives year 2012, fails IsDate and returns DateTime(0). CheckCmbSt then returns
                // early, so the start is not clamped against an unset end.
                SetCmbSt(lstdate);
                SetCmbEn(lendate);

                // With an empty grid the count label reads 0, and the print button, which needs at
                // least one row, is disabled.
                Grd_Result.Rows.Clear();

                // 検索結果件数を更新する
                UpdateSearchCnt(Grd_Result.RowCount);

                // 削除ボタンを更新する
                UpdateDeleteBtn();

                // 印刷ボタンを更新する
                UpdatePrintBtn();

                // グラフ表示ボタンを更新する
                UpdateGraphBtn();

                this.StartPosition = FormStartPosition.CenterScreen;
            }
            catch (Exception ex)
            {
                // Setup errors are only logged, so a failure leaves the search controls in
                // whatever state they reached.
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion


        #region [検索ボタン押下]
        /// <summary>
        /// Clears the grid, runs the modal search, fills the grid, and then reports the outcome.
        /// Print header values are captured at search time, so a later printout describes this
        /// search even if the combos change afterwards.
        /// </summary>
        private void Btn_Search_Click(object sender, EventArgs e)
        {
            try
            {
                // The old results and the count label are cleared before the search starts.
                Grd_Result.Rows.Clear();
                UpdateSearchCnt(Grd_Result.RowCount);
                // DoEvents lets the emptied grid and the "0" count repaint before the modal search
                // dialog takes over.
                Application.DoEvents();

                // Each call returns DateTime(0) when its combos do not form a valid date, and that
                // value is passed on to the search unchanged.
                DateTime lstdate = GetCmbSt();
                DateTime lendate = GetCmbEn();
                // An empty string means no filter for that field, because index 0 ("all") yields
                // "".
                string driverid = GetDriverId();
                string carid = GetCarId();
                // These three fields feed PrintHeader. The combo texts are taken as displayed, so
                // the "all" wording appears on the printout too.
                mPrintTerm = lstdate.ToLongDateString() + "～" + lendate.ToLongDateString();
                mPrintDriverName = Cmb_DriverName.Text;
                mPrintCarNo = Cmb_CarNo.Text;
                // Logs the start of the search with the chosen range and the display texts of both
                // combos.
                Program.Log.WriteSearchStart(lstdate, lendate, mPrintDriverName, mPrintCarNo);
                // A fresh list is built for every search and handed to the dialog. Delete, graph
                // lookup and print later go through mSearchList, while the grid below is filled
                // from the dialog's SearchList property.
                mSearchList = new ClsSearchList();

                FrmSearching.LoadResult ret;
                // The range, vehicle id, driver id and result list are all passed to the search
                // dialog's constructor.
                using (FrmSearching lfrmSearching = new FrmSearching(lstdate, lendate, carid, driverid, mSearchList))
                {
                    // ShowDialog blocks until the search dialog closes, so SearchList and Result
                    // are read only after the search has finished.
                    lfrmSearching.ShowDialog(this);
                    List<ClsSearchData> searchdata = lfrmSearching.SearchList.SearchData;
                    // The outcome is kept in ret and handled after the grid is filled, so the rows
                    // returned are shown even when the outcome is an error or a count overflow.
                    ret = lfrmSearching.Result;
                    // One grid row is added per result, in the same order as the result list.
                    for (int i = 0; i < searchdata.Count; i++)
                    {
                        // Cell order must match the eight grid columns: start, end, driver,
                        // vehicle, days, record time, distance and drive time. Names are trimmed
                        // before the id is added in brackets, so "ABC " with id 12 becomes
                        // "ABC(12)". GetId later reads the id back from between the brackets.
                        // Times use yyyy/MM/dd HH:mm:ss, which the graph and delete paths parse
                        // back with DateTime.TryParse.
                        Grd_Result.Rows.Add(new object[]
                        {
                            searchdata[i].StartTime.ToString("yyyy/MM/dd HH:mm:ss"),
                            searchdata[i].EndTime.ToString("yyyy/MM/dd HH:mm:ss"),
                            searchdata[i].DriverName.Trim() + "(" + searchdata[i].DriverId + ")",
                            searchdata[i].CarNo.Trim() + "(" + searchdata[i].CarId + ")",
                            DriveDaysToString(searchdata[i].DriveDays),
                            RecordTimeToString(searchdata[i].RecordTime),
                            DistanceToString(searchdata[i].Distance),
                            DriveTimeToString(searchdata[i].DriveTime)
                        });
                    }
                }

                // 検索結果件数を更新する
                UpdateSearchCnt(Grd_Result.RowCount);

                // 印刷ボタンを更新する
                UpdatePrintBtn();

                // Every outcome listed writes an end-of-search log entry; cases not listed do
                // nothing. NoDataNG logs a count of 0 without reading the grid. CntOverNG shows
                // the error message and then the count-over message, one after the other.
                switch (ret)
                {
                    // A normal end logs OK with the number of grid rows and shows no message.
                    case FrmSearching.LoadResult.OK:
                        // 読み込み正常
                        Program.Log.WriteSearchEnd(ClsWriteLog.ResultType.OK, Grd_Result.Rows.Count);
                        break;
                    case FrmSearching.LoadResult.NG:
                        // 読み込みエラー
                        Program.Log.WriteSearchEnd(ClsWriteLog.ResultType.NG, Grd_Result.Rows.Count);
                        // A read error still leaves any rows that were found in the grid; the
                        // message only reports the failure.
                        using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.SearchNG))
                        {
                            lfrmMessage.ShowDialog(this);
                        }
                        break;
                    case FrmSearching.LoadResult.CntOver:
                        // 件数制限オーバー
                        Program.Log.WriteSearchEnd(ClsWriteLog.ResultType.CntOver, Grd_Result.Rows.Count);
                        // When the count limit is exceeded, the rows that did arrive stay listed
                        // and the user is told the limit was hit.
                        using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.Search5000))
                        {
                            lfrmMessage.ShowDialog(this);
                        }
                        break;
                    case FrmSearching.LoadResult.CntOverNG:
                        // 件数制限オーバーかつ読み込みエラー
                        Program.Log.WriteSearchEnd(ClsWriteLog.ResultType.CntOverNG, Grd_Result.Rows.Count);
                        using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.SearchNG))
                        {
                            lfrmMessage.ShowDialog(this);
                        }
                        using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.Search5000))
                        {
                            lfrmMessage.ShowDialog(this);
                        }
                        break;
                    case FrmSearching.LoadResult.NoDataNG:
                        // 対象データなし
                        Program.Log.WriteSearchEnd(ClsWriteLog.ResultType.No, 0);
                        using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.SearchNone))
                        {
                            lfrmMessage.ShowDialog(this);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion


        #region [データ削除ボタン押下]
        /// <summary>
        /// Asks for confirmation, shows a progress window, deletes the files behind every selected
        /// row, and then refreshes the print button, which turns off once no rows remain.
        /// </summary>
        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.Delete))
                {
                    // Nothing is deleted unless the confirmation dialog returns OK.
                    if (lfrmMessage.ShowDialog(this) == DialogResult.OK)
                    {
                        // The progress window is modeless. Making this form its Owner keeps it on
                        // top of this form while the deletion runs.
                        FrmWorking lfrmWorking = new FrmWorking("削除中");
                        lfrmWorking.Owner = this;
                        lfrmWorking.Show();

                        // The deletion runs synchronously on the UI thread, so DoEvents gives the
                        // progress window one chance to paint first.
                        Application.DoEvents();
                        // DLファイルの削除を行う
                        ProcFileDelete();

                        // 印刷ボタンを更新する
                        UpdatePrintBtn();

                        // Closed after the print button update, whether or not any file was
                        // actually deleted.
                        lfrmWorking.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion


        #region [印刷ボタン押下]
        /// <summary>
        /// blnRet becomes true only after lpd.Print returns without an exception. Any exception
        /// logs NG and shows the print error message. Cancelling the print dialog returns early
        /// with neither a log entry nor a message.
        /// </summary>
        private void Btn_Print_Click(object sender, EventArgs e)
        {
            bool blnRet = false;
            // Print settings are prepared inside the try block, so a failure at any step ends up
            // in the NG path below.
            try
            {
                // 印刷ドキュメントオブジェクトを作成
                PrintDocument lpd = new PrintDocument();
                // 実際に印刷する場合
                lpd.PrintController = new System.Drawing.Printing.StandardPrintController();
                // PrintPageイベントの設定
                lpd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(pd_PrintPage);

                // The document created above is disposed together with the print dialog when this
                // block ends.
                using (lpd)
                using (PrintDialog pdl = new PrintDialog())
                {
                    // Looks through the paper sizes of the printer currently set in the dialog and
                    // picks the first A4 size. Landscape is turned on only when an A4 size is
                    // found; otherwise the document keeps its default paper and orientation.
                    foreach (PaperSize ps in pdl.PrinterSettings.PaperSizes)
                    {
                        // サイズがA4のものを選択
                        if (ps.Kind == System.Drawing.Printing.PaperKind.A4)
                        {
                            lpd.DefaultPageSettings.PaperSize = ps;
                            lpd.DefaultPageSettings.Landscape = true;
                            break;
                        }
                    }
                    // Attaching the document lets the dialog edit the same printer settings that
                    // Print will use.
                    pdl.Document = lpd;
                    if (pdl.ShowDialog(this) == DialogResult.OK)
                    {
                        // mPrintDate is stamped once per job, so every page shows the same date.
                        mPrintDate = DateTime.Now.Date;
                        // pd_PrintPage computes the row and page counts only while mPrintPage is
                        // 1, so this reset must come before Print.
                        mPrintPage = 1;
                        // Print raises PrintPage once per page, for as long as the handler sets
                        // HasMorePages to true.
                        lpd.Print();
                    }
                    else
                    {
                        // Cancelling returns before the logging below, so a cancelled print is
                        // neither logged nor reported.
                        return;
                    }
                    blnRet = true;
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            // This runs after the try block, so a job that failed with an exception is logged as
            // NG and shows a message.
            if (blnRet)
            {
                Program.Log.WritePrint(ClsWriteLog.PrintType.SearchResult, ClsWriteLog.ResultType.OK);
            }
            else
            {
                Program.Log.WritePrint(ClsWriteLog.PrintType.SearchResult, ClsWriteLog.ResultType.NG);
                using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.PrintNG))
                {
                    lfrmMessage.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Called once per page. The first page fixes how many rows fit and how many pages are
        /// needed; each call then draws one page and decides whether another follows.
        /// </summary>
        private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (mPrintPage == 1)
            {
                // 表の最大行目(各項目名行を除くページ毎の行数を算出する)
                // (ページに入力できる高さ - (ヘッダー高さ + リストタイトル高さ + その他の隙間の高さ)) / (一行の高さ)
                mPrintMaxLine = (e.PageBounds.Height - 200) / PRINT_HEIGHT_ROW;

                // The +1 reserves a line for the statistics row printed after the last record.
                int lint = mSearchList.SearchData.Count + 1;
                // Rounds up. With 38 records there are 39 lines, 39 % 19 = 1, and so 39 / 19 + 1 =
                // 3 pages; the third page carries only the statistics row. With 37 records, 38
                // lines fit exactly into 2 pages.
                if (lint % mPrintMaxLine == 0)
                {
                    mPrintAllPage = lint / mPrintMaxLine;
                }
                else
                {
                    mPrintAllPage = (lint / mPrintMaxLine) + 1;
                }
            }

            // Draws the page that mPrintPage points to, using the row count fixed on page 1.
            Print(e);

            // Stops the job once the last counted page is drawn; otherwise it moves the counter on
            // so the next event draws the next page.
            if (mPrintPage >= mPrintAllPage)
            {
                e.HasMorePages = false;
                return;
            }
            else
            {
                e.HasMorePages = true;
                mPrintPage++;
            }
        }
        #endregion
        

        #region [グラフ表示ボタン押下]
        /// <summary>
        /// Opens the graph for the one selected row. Its start time and ids are read back from the
        /// grid cell texts, not from the search list.
        /// </summary>
        private void Btn_Graph_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts only when exactly one row is selected, the same rule UpdateGraphBtn uses to
                // enable this button.
                if (Grd_Result.SelectedRows.Count == 1)
                {
                    DateTime lstartdt;
                    // The cell holds the yyyy/MM/dd HH:mm:ss text written during the search, and
                    // it is parsed with the current culture. If parsing fails, the method returns
                    // silently and no graph is shown.
                    if (!DateTime.TryParse(Grd_Result.SelectedRows[0].Cells["Col_StartTime"].Value.ToString(), out lstartdt))
                    {
                        return;
                    }
                    // GetId takes the id from between the brackets of the "no(id)" and "name(id)"
                    // texts.
                    string carid = GetId(Grd_Result.SelectedRows[0].Cells["Col_CarNo"].Value.ToString());
                    string driverid = GetId(Grd_Result.SelectedRows[0].Cells["Col_DriverName"].Value.ToString());
                    ProcShowGraph(lstartdt, carid, driverid);
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion


        #region [終了ボタン押下処理]
        /// <summary>
        /// Closing this form is the only action taken; any error is logged.
        /// </summary>
        private void Btn_End_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion


        #region [検索日時(開始側)のコンボボックス選択変更]
        #region [年のコンボボックス変更時]
        /// <summary>
        /// The day list is rebuilt before the range check, so CheckCmbSt reads a day that exists in
        /// the new month. For example, with 31 January selected, switching to February rebuilds the
        /// list to 28 or 29 entries. Index 30 is then out of range, so the day falls back to 1
        /// before the range is checked.
        /// </summary>
        private void Cmb_StYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCmbStDayItem();
            CheckCmbSt();
        }
        #endregion


        #region [月のコンボボックス変更時]
        /// <summary>
        /// Same order as the year handler: the month length is fixed first, then the range is
        /// clamped.
        /// </summary>
        private void Cmb_StMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCmbStDayItem();
            CheckCmbSt();
        }
        #endregion


        #region [日のコンボボックス変更時]
        /// <summary>
        /// Changing the day does not change the month length, so only the range check is needed.
        /// </summary>
        private void Cmb_StDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also runs when the day list is rebuilt and a day is selected again, because that
            // selection change raises this handler too.
            CheckCmbSt();
        }
        #endregion
        #endregion


        #region [検索日時(終了側)のコンボボックス選択変更]
        #region [年のコンボボックス変更時]
        /// <summary>
        /// Same order as on the start side: rebuild the end day list, then clamp. Here the clamp
        /// moves the end rather than the start.
        /// </summary>
        private void Cmb_EnYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCmbEnDayItem();
            CheckCmbEn();
        }
        #endregion


        #region [月のコンボボックス変更時]
        /// <summary>
        /// The end month changes the month length, so the end day list is rebuilt before the check.
        /// </summary>
        private void Cmb_EnMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCmbEnDayItem();
            CheckCmbEn();
        }
        #endregion


        #region [日のコンボボックス変更時]
        /// <summary>
        /// Changing the end day alone only needs the range check.
        /// </summary>
        private void Cmb_EnDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckCmbEn();
        }
        #endregion
        #endregion


        #region [検索結果一覧ダブルクリック時処理]
        /// <summary>
        /// Opens the graph for the row that was double-clicked, reading it the same way as the
        /// graph button.
        /// </summary>
        private void Grd_Result_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A click on the column header gives RowIndex −1, which this range check filters
                // out.
                if (e.RowIndex >= 0 && e.RowIndex < Grd_Result.RowCount)
                {
                    DateTime lstartdt;
                    // An unparseable start time ends the handler silently.
                    if (!DateTime.TryParse(Grd_Result.Rows[e.RowIndex].Cells["Col_StartTime"].Value.ToString(), out lstartdt))
                    {
                        return;
                    }
                    string carid = GetId(Grd_Result.Rows[e.RowIndex].Cells["Col_CarNo"].Value.ToString());
                    string driverid = GetId(Grd_Result.Rows[e.RowIndex].Cells["Col_DriverName"].Value.ToString());
                    ProcShowGraph(lstartdt, carid, driverid);
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion


        #region [検索結果一覧変更時]
        /// <summary>
        /// Fires whenever the selection changes, including while rows are added or removed. Delete
        /// needs at least one selected row, and Graph needs exactly one.
        /// </summary>
        private void Grd_Result_SelectionChanged(object sender, EventArgs e)
        {
            // 削除ボタンを更新する
            UpdateDeleteBtn();

            // グラフ表示ボタンを更新する
            UpdateGraphBtn();
        }
        #endregion


        #region [グラフ表示を行う]
        /// <summary>
        /// Looks up the file path for the row's start time, vehicle id and driver id in
        /// mSearchList. It then shows the graph modally with this form hidden, and reports a read
        /// error when the graph does not return OK.
        /// </summary>
        private void ProcShowGraph(DateTime starttime, string carid, string driverid)
        {
            try
            {
                // The lookup goes through mSearchList, which a search has always set by the time
                // any grid row exists.
                string path = mSearchList.GetFilePath(starttime, carid, driverid);
                using (FrmGraph lfrmGraph = new FrmGraph(starttime, carid, driverid, new DateTime(0), path, false))
                {
                    // This form is hidden while the graph is open and shown again as soon as
                    // ShowDialog returns. The graph dialog still has this form as its owner.
                    Visible = false;
                    lfrmGraph.ShowDialog(this);
                    Visible = true;
                    // Any result other than OK, including when the graph window is simply closed
                    // without loading, shows the ReadNG message.
                    if (lfrmGraph.Result != FrmGraph.DispResult.OK)
                    {
                        using (FrmMessage lfrmMessage = new FrmMessage(FrmMessage.MessageType.ReadNG))
                        {
                            lfrmMessage.ShowDialog(this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion


        #region [DLファイルの削除を行う]
        /// <summary>
        /// Deletes the files of the selected rows one at a time. A row leaves the grid and
        /// mSearchList only when its deletion succeeds, so rows that failed stay listed.
        /// </summary>
        private void ProcFileDelete()
        {
            DateTime ldatetime;
            ClsFileSearch lobjSearch = new ClsFileSearch();
            try
            {
                // The loop walks from the last selected entry down. Removing entry i from the grid
                // then leaves entries 0 to i − 1 of SelectedRows where they were.
                int rowcnt = Grd_Result.SelectedRows.Count;
                for (int i = rowcnt - 1; i >= 0; i--)
                {
                    // If any row's start time cannot be parsed, the method returns at once. The
                    // remaining rows are skipped and the count label is not refreshed.
                    if (!DateTime.TryParse(Grd_Result.SelectedRows[i].Cells["Col_StartTime"].Value.ToString(), out ldatetime))
                    {
                        return;
                    }
                    string carno = GetId(Grd_Result.SelectedRows[i].Cells["Col_CarNo"].Value.ToString());
                    string drivername = GetId(Grd_Result.SelectedRows[i].Cells["Col_DriverName"].Value.ToString());
                    // The path is looked up with the same start time, vehicle id and driver id
                    // that DeleteDL receives.
                    string path = mSearchList.GetFilePath(ldatetime, carno, drivername);
                    // DLファイルの削除を行う
                    bool isSuccess = lobjSearch.DeleteDL(ldatetime, carno, drivername, path);

                    // A failed deletion leaves the row in both the grid and mSearchList, so it can
                    // be selected and tried again.
                    if (isSuccess == true)
                    {
                        // Success
                        Grd_Result.Rows.RemoveAt(Grd_Result.SelectedRows[i].Index);
                        // Keeps the result list in step with the grid. This matters because
                        // printing draws from mSearchList, not from the grid.
                        mSearchList.DeleteSearchData(ldatetime, carno, drivername);
                    }
                }
                // 検索結果件数を更新する
                UpdateSearchCnt(Grd_Result.RowCount);

            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion


        #region [コンボボックス設定処理]
        /// <summary>
        /// 検索日時(初期値:開始側)を表示する
        /// </summary>
        /// <param name="date">検索日時</param>
        private void SetCmbSt(DateTime date)
        {
            // Each combo index is the value minus its minimum. For 2024-03-15 the indices are 11,
            // 2 and 14. Only the upper bound is checked, so a year after 2099 (index 87 or more)
            // leaves the year selection as it was.
            try
            {
                // 年
                int day = date.Year - MIN_YEAR;
                // Setting the year and then the month fires their handlers, which rebuild the day
                // list for the target month before the day index below is applied. That is why a
                // 31st can be selected after switching to a 31-day month.
                if (Cmb_StYear.Items.Count > day)
                {
                    Cmb_StYear.SelectedIndex = day;
                }
                // 月
                day = date.Month - MIN_MONTH;
                if (Cmb_StMonth.Items.Count > day)
                {
                    Cmb_StMonth.SelectedIndex = day;
                }
                // 日
                day = date.Day - MIN_DAY;
                // The check compares against the day list as rebuilt for the chosen month, so a
                // day past the month's end leaves the day selection unchanged.
                if (Cmb_StDay.Items.Count > day)
                {
                    Cmb_StDay.SelectedIndex = day;
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 検索日時(初期値:終了側)を表示する
        /// </summary>
        /// <param name="date">検索日時</param>
        private void SetCmbEn(DateTime date)
        {
            // The end-side twin of SetCmbSt: same index mapping and same order, so the end day
            // list is rebuilt before the day is set.
            try
            {
                // 年
                int day = date.Year - MIN_YEAR;
                if (Cmb_EnYear.Items.Count > day)
                {
                    Cmb_EnYear.SelectedIndex = day;
                }
                // 月
                day = date.Month - MIN_MONTH;
                if (Cmb_EnMonth.Items.Count > day)
                {
                    Cmb_EnMonth.SelectedIndex = day;
                }
                // 日
                day = date.Day - MIN_DAY;
                if (Cmb_EnDay.Items.Count > day)
                {
                    Cmb_EnDay.SelectedIndex = day;
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 検索日時(開始側)を取得する
        /// </summary>
        /// <returns>検索日時</returns>
        private DateTime GetCmbSt()
        {
            // DateTime(0) marks "no valid date". With nothing selected, the index is −1, so the
            // year becomes 2012, IsDate fails and the marker is returned. CheckCmbSt and
            // CheckCmbEn compare against this marker.
            DateTime date = new System.DateTime(0);
            try
            {
                // The reverse of the SetCmbSt mapping. It holds because every list, including a
                // rebuilt day list, starts at its minimum and counts up by one.
                int year = Cmb_StYear.SelectedIndex + MIN_YEAR;
                int month = Cmb_StMonth.SelectedIndex + MIN_MONTH;
                int day = Cmb_StDay.SelectedIndex + MIN_DAY;

                // 日付チェックを行う
                if (IsDate(year, month, day))
                {
                    date = new DateTime(year, month, day);
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return date;
        }

        /// <summary>
        /// 検索日時(終了側)を取得する
        /// </summary>
        /// <returns>検索日時</returns>
        private DateTime GetCmbEn()
        {
            // Same marker and mapping as GetCmbSt, applied to the end combos.
            DateTime date = new System.DateTime(0);
            try
            {
                int year  = Cmb_EnYear.SelectedIndex  + MIN_YEAR;
                int month = Cmb_EnMonth.SelectedIndex + MIN_MONTH;
                int day   = Cmb_EnDay.SelectedIndex   + MIN_DAY;

                // 日付チェック
                if (IsDate(year, month, day))
                {
                    date = new DateTime(year, month, day);
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return date;
        }

        /// <summary>
        /// 検索日時(開始側)を表示する
        /// 年月が変更されたときにこれを呼出し、SelectedIndexはそのままにすると次の処理で片方のコンボボックス操作時(SelectedIndexChangedイベント発生時)に不整合になるため変更する
        /// 変更しないと時間の小さい方を前にもってきたときに入れ替えが動作してしまう
        /// </summary>
        private void UpdateCmbStDayItem()
        {
            // Parses the combo texts, so an empty year or month gives 0 days and nothing changes.
            // The list is rebuilt only when the month length differs from the current list length.
            // For example, with day 30 (index 29) selected, moving from April to June keeps the
            // list, while moving to February 2024 rebuilds it to 29 entries and falls back to day
            // 1.
            try
            {
                int cnt = GetDaysInMonth(Cmb_StYear.Text, Cmb_StMonth.Text);
                if ((cnt > 0) && (cnt != Cmb_StDay.Items.Count))
                {
                    // Clearing the items drops the selection, so the index is saved first and
                    // restored afterwards when it still fits.
                    int selectvalue = Cmb_StDay.SelectedIndex;
                    Cmb_StDay.Items.Clear();
                    for (int i = 1; i <= cnt; i++)
                    {
                        string str = i.ToString();
                        Cmb_StDay.Items.Add(str);
                    }
                    // An index of −1, meaning nothing was selected, also passes this check and is
                    // restored as "no day selected".
                    if (Cmb_StDay.Items.Count > selectvalue)
                    {
                        Cmb_StDay.SelectedIndex = selectvalue;
                    }
                    else
                    {
                        Cmb_StDay.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 検索日時(終了側)を表示する
        /// 年月が変更されたときにこれを呼出し、SelectedIndexはそのままにすると次の処理で片方のコンボボックス操作時(SelectedIndexChangedイベント発生時)に不整合になるため変更する
        /// 変更しないと時間の小さい方を前にもってきたときに入れ替えが動作してしまう
        /// </summary>
        private void UpdateCmbEnDayItem()
        {
            // End-side twin of UpdateCmbStDayItem, with the same rebuild rule and the same
            // fallback to day 1.
            try
            {
                int cnt = GetDaysInMonth(Cmb_EnYear.Text, Cmb_EnMonth.Text);
                if ((cnt > 0) && (cnt != Cmb_EnDay.Items.Count))
                {
                    int selectvalue = Cmb_EnDay.SelectedIndex;
                    Cmb_EnDay.Items.Clear();
                    for (int i = 1; i <= cnt; i++)
                    {
                        string str = i.ToString();
                        Cmb_EnDay.Items.Add(str);
                    }
                    if (Cmb_EnDay.Items.Count > selectvalue)
                    {
                        Cmb_EnDay.SelectedIndex = selectvalue;
                    }
                    else
                    {
                        Cmb_EnDay.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 検索日時(開始側)表示変更時のチェック
        /// </summary>
        private void CheckCmbSt()
        {
            // When the start is after the end, it pulls the start back to the end date. The side
            // the user just edited is the one that gets overridden.
            try
            {
                DateTime lstdate = GetCmbSt();
                DateTime lendate = GetCmbEn();

                // An unset end skips the check. An unset start returns DateTime(0), which is never
                // later than a valid end, so it needs no separate test.
                if (lendate == new System.DateTime(0))
                {
                    return;
                }

                // 開始日時が終了日時より後ろの場合、開始日時を終了日時と同じにする
                if (lstdate > lendate)
                {
                    // SetCmbSt changes the start indices, which raises the start handlers again.
                    // The recursion stops because start then equals end and the comparison above
                    // is false. For example, with the end at 10 May, picking 20 May as the start
                    // resets the start to 10 May.
                    SetCmbSt(lendate);
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 検索日時(終了側)表示変更時のチェック
        /// </summary>
        private void CheckCmbEn()
        {
            // The mirror of CheckCmbSt: when the edited end falls before the start, the end is
            // pushed up to the start date.
            try
            {
                DateTime lstdate = GetCmbSt();
                DateTime lendate = GetCmbEn();

                if (lendate == new System.DateTime(0))
                {
                    return;
                }

                // 開始日時が終了日時より後ろの場合、終了日時を開始日時と同じにする
                if (lstdate > lendate)
                {
                    // Setting the end raises the end handlers, which call this method again and
                    // stop once end equals start.
                    SetCmbEn(lstdate);
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 指定した年月の日数を取得する
        /// </summary>
        /// <param name="stryear">年</param>
        /// <param name="strmonth">月</param>
        /// <returns>日数</returns>
        private int GetDaysInMonth(string stryear, string strmonth)
        {
            // 日数を求める変数
            int days = 0;
            // Returns 0 when either text does not parse. A month outside 1 to 12 makes DaysInMonth
            // throw; that exception is caught and logged, and 0 is returned. For example, "2024"
            // and "2" give 29.
            try
            {
                int year, month;
                if (!int.TryParse(stryear, out year))
                {
                    return days;
                }
                if (!int.TryParse(strmonth, out month))
                {
                    return days;
                }

                // 日数を求める
                days = DateTime.DaysInMonth(year, month);
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return days;
        }

        /// <summary>
        /// 運転者名(ID)表示を作成する
        /// </summary>
        private void AddDriverName()
        {
            // Each master entry is shown as element 1 followed by element 0 in brackets; GetId
            // later reads element 0 back out. A null master leaves only the "all" item.
            try
            {
                if (Program.DriverMaster != null)
                {
                    // An entry with fewer than two elements throws, which stops adding the
                    // remaining entries; the error is logged.
                    foreach (string[] str in Program.DriverMaster)
                    {
                        Cmb_DriverName.Items.Add(str[1] + "(" + str[0] + ")");
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 選択された運転者名コンボボックスよりIDを取得する
        /// </summary>
        /// <returns>指定されていれば運転者ID、すべてならば""を返す</returns>
        private string GetDriverId()
        {
            string id = "";
            try
            {
                // Index 0 is the "all" item, so the id stays "". If nothing is selected,
                // SelectedItem is null; the resulting exception is logged and "" is returned.
                if (Cmb_DriverName.SelectedIndex != 0)
                {
                    string str = Cmb_DriverName.SelectedItem.ToString();
                    id = GetId(str);
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return id;
        }

        /// <summary>
        /// 車両番号(ID)表示を作成する
        /// </summary>
        private void AddCarNo()
        {
            // Same display rule as AddDriverName, applied to the vehicle master.
            try
            {
                if (Program.CarMaster != null)
                {
                    foreach (string[] str in Program.CarMaster)
                    {
                        Cmb_CarNo.Items.Add(str[1] + "(" + str[0] + ")");
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 選択された車両番号コンボボックスよりIDを取得する
        /// </summary>
        /// <returns>指定されていれば車両ID、すべてならば""を返す</returns>
        private string GetCarId()
        {
            string id = "";
            try
            {
                // Index 0 means every vehicle and returns "", which the search takes as no vehicle
                // filter.
                if (Cmb_CarNo.SelectedIndex != 0)
                {
                    string str = Cmb_CarNo.SelectedItem.ToString();
                    id = GetId(str);
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return id;
        }

        /// <summary>
        /// コンボボックス表示文字列よりIDを取得する
        /// </summary>
        /// <param name="stritem">コンボボックス表示文字列</param>
        /// <returns>ID</returns>
        private string GetId(string stritem)
        {
            // Returns the text between the first "(" and the first ")". For example, "ABC(0012)"
            // gives "0012". An empty string, a text without brackets, or one whose first ")" comes
            // before its first "(" gives "".
            string id = "";
            try
            {
                if (stritem != "")
                {
                    // 括弧内のIDを取得
                    int ind = stritem.IndexOf("(");
                    int ind2 = stritem.IndexOf(")");
                    // Only the first bracket pair counts, so a name that itself contains brackets
                    // yields the text inside its own first pair.
                    if (ind >= 0 && ind2 > 0 && ind2 > ind)
                    {
                        id = stritem.Substring(ind + 1, ind2 - (ind + 1));
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return id;
        }
        #endregion


        #region [検索件数を更新するコントロールの制御処理]
        /// <summary>
        /// 検索結果の表示件数を更新する
        /// </summary>
        /// <param name="cnt">件数</param>
        private void UpdateSearchCnt(int cnt)
        {
            // Shows the count passed in; callers pass the current grid row count.
            Lbl_SearchCnt.Text = "検索数：" + cnt.ToString() + "件";
        }
        #endregion


        #region [削除ボタンの制御処理]
        /// <summary>
        /// 削除ボタンを更新する（無効or有効）
        /// </summary>
        private void UpdateDeleteBtn()
        {
            // Enabled for any selection, because ProcFileDelete handles multiple rows.
            if (Grd_Result.SelectedRows.Count == 0)
            {
                Btn_Delete.Enabled = false;
            }
            else
            {
                Btn_Delete.Enabled = true;
            }
        }
        #endregion


        #region [印刷ボタンの制御処理]
        /// <summary>
        /// 印刷ボタンを更新する（無効or有効）
        /// </summary>
        private void UpdatePrintBtn()
        {
            // Printing needs at least one grid row. The printed rows themselves come from
            // mSearchList.
            if (Grd_Result.Rows.Count > 0)
            {
                Btn_Print.Enabled = true;
            }
            else
            {
                Btn_Print.Enabled = false;
            }
        }
        #endregion


        #region [グラフ表示ボタンの制御処理]
        /// <summary>
        /// グラフ表示ボタンを更新する（無効or有効）
        /// </summary>
        private void UpdateGraphBtn()
        {
            // Enabled only for exactly one selected row, the same condition Btn_Graph_Click
            // checks.
            if (Grd_Result.SelectedRows.Count == 1)
            {
                Btn_Graph.Enabled = true;
            }
            else
            {
                Btn_Graph.Enabled = false;
            }
        }
        #endregion


        #region [各種チェック処理]
        /// <summary>
        /// 日付のチェック
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <param name="day">日</param>
        /// <returns>true=正常、false=異常</returns>
        private bool IsDate(int year, int month, int day)
        {
            // Checks year, month and day against the combo limits. The day is checked against the
            // real month length, so leap years count: 2024/2/29 passes and 2023/2/29 fails.
            try
            {
                // 年の取得
                // 年の整数値の最大値の検証
                if (MIN_YEAR > year || year > MAX_YEAR)
                {
                    return false;
                }

                // 月の取得
                // 月の整数値の最大値の検証
                if (MIN_MONTH > month || month > MAX_MONTH)
                {
                    return false;
                }

                // 日の取得
                // 日の最大値を求める
                int maxDay = DateTime.DaysInMonth(year, month);
                // 日の整数値の最大値の検索
                if (MIN_DAY > day || day > maxDay)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
                return false;
            }
            return true;
        }
        #endregion
        

        #region [ＤＬファイルを読み込んだ時の表示用データ整形]
        /// <summary>
        /// 運行日数的表示用データに整形する
        /// </summary>
        /// <param name="distance">運行日数</param>
        /// <returns>整形した文字列</returns>
        private string DriveDaysToString(int drivedays)
        {
            // Counts above 999 show as "999<" so the value fits its column.
            string value;
            if (drivedays > 999)
            {
                value = "999<";
            }
            else
            {
                value = drivedays.ToString();
            }
            return value;
        }

        /// <summary>
        /// 記録時間を表示用データに整形する
        /// </summary>
        /// <param name="distance">記録時間</param>
        /// <returns>整形した文字列</returns>
        private string RecordTimeToString(int recordtime)
        {
            // Converts minutes to hours:minutes. For example, 125 gives "2:05". Anything above
            // 59999 minutes (999 h 59 min) shows as "999:59<". Math.Abs keeps the minutes
            // unsigned, so −65 gives "-1:05".
            string value;
            if (recordtime > 59999)
            {
                value = "999:59<";
            }
            else
            {
                int hour = recordtime / 60;
                value = hour.ToString("0") + ":" + Math.Abs(recordtime % 60).ToString("00");
            }
            return value;
        }

        /// <summary>
        /// 運行距離を表示用データに整形する(小数第1位を四捨五入で表示)
        /// </summary>
        /// <param name="distance">運行距離</param>
        /// <returns>整形した文字列</returns>
        private string DistanceToString(double distance)
        {
            // The "0.0" format rounds to one decimal place; for example, 12.26 gives "12.3km".
            // Values above 99999.9 show as "99999.9<km".
            string value;
            if (distance > 99999.9)
            {
                value = "99999.9<km";
            }
            else
            {
                value = distance.ToString("0.0") + "km";
            }
            return value;
        }

        /// <summary>
        /// 走行時間を表示用データに整形する
        /// </summary>
        /// <param name="distance">距離</param>
        /// <returns>整形した文字列</returns>
        private string DriveTimeToString(int drivetime)
        {
            // The same minutes-to-hours:minutes rule and 59999 cap as RecordTimeToString.
            string value;
            if (drivetime > 59999)
            {
                value = "999:59<";
            }
            else
            {
                int hour = drivetime / 60;
                value = hour.ToString("0") + ":" + Math.Abs(drivetime % 60).ToString("00");
            }
            return value;
        }

        /// <summary>
        /// 最大連続運転時間を表示用データに整形する
        /// </summary>
        /// <param name="maxdrivetime">最大連続運転時間</param>
        /// <returns>整形した文字列</returns>
        private string MaxDriveTimeToString(int maxdrivetime)
        {
            // The same rule again; used only on the printed list.
            string value;
            if (maxdrivetime > 59999)
            {
                value = "999:59<";
            }
            else
            {
                int hour = maxdrivetime / 60;
                value = hour.ToString("0") + ":" + Math.Abs(maxdrivetime % 60).ToString("00");
            }
            return value;
        }
        
        /// <summary>
        /// 最高速度を表示用データに整形する
        /// </summary>
        /// <param name="maxspeed">最高速度</param>
        /// <returns>整形した文字列</returns>
        private string MaxSpeedToString(int maxspeed)
        {
            // For example, 80 gives "80km/h". Values above 999 show as "999<km/h".
            string value;
            if (maxspeed > 999)
            {
                value = "999<km/h";
            }
            else
            {
                value = maxspeed.ToString("0") + "km/h";
            }
            return value;
        }

        /// <summary>
        /// 経過時間を表示用データに整形する
        /// </summary>
        /// <param name="resttime">経過時間</param>
        /// <returns>整形した文字列</returns>
        private string RestTimeToString(int resttime)
        {
            // The cap is checked before −1, and −1 prints as an empty cell. Other values use the
            // same hours:minutes rule as the other time columns.
            string value;
            if (resttime > 59999)
            {
                value = "999:59<";
            }
            else if (resttime == -1)
            {
                value = "";
            }
            else
            {
                int hour = resttime / 60;
                value = hour.ToString("0") + ":" + Math.Abs(resttime % 60).ToString("00");
            }
            return value;
        }
        #endregion


        #region [合計データを表示用データに整形する]
        #region [運行日数合計を表示用データに整形する]
        /// <summary>
        /// 運行日数合計を表示用データに整形する
        /// </summary>
        /// <param name="distance">運行日数</param>
        /// <returns>整形した文字列</returns>
        private string TotalDriveDaysToString(int drivedays)
        {
            // Totals get wider caps than single rows: 9999 days instead of 999.
            string value;
            if (drivedays > 9999)
            {
                value = "9999<";
            }
            else
            {
                value = drivedays.ToString();
            }
            return value;
        }
        #endregion


        #region [記録時間合計を表示用データに整形する]
        /// <summary>
        /// 記録時間合計を表示用データに整形する
        /// </summary>
        /// <param name="distance">記録時間</param>
        /// <returns>整形した文字列</returns>
        private string TotalRecordTimeToString(int recordtime)
        {
            // A cap of 5999999 minutes, which is 99999:59. For example, 6000000 shows as
            // "99999:59<".
            string value;
            if (recordtime > 5999999)
            {
                value = "99999:59<";
            }
            else
            {
                int hour = recordtime / 60;
                value = hour.ToString("0") + ":" + Math.Abs(recordtime % 60).ToString("00");
            }
            return value;
        }
        #endregion


        #region [運行距離合計を表示用データに整形する(小数第1位を四捨五入で表示)]
        /// <summary>
        /// 運行距離合計を表示用データに整形する(小数第1位を四捨五入で表示)
        /// </summary>
        /// <param name="distance">運行距離</param>
        /// <returns>整形した文字列</returns>
        private string TotalDistanceToString(double distance)
        {
            string value;
            // Totals above 9999999.9 km show the capped text. That 12-character text makes
            // GetFontSizeTotalDistance choose the smaller font.
            if (distance > 9999999.9)
            {
                value = "9999999.9<km";
            }
            else
            {
                value = distance.ToString("0.0") + "km";
            }
            return value;
        }
        #endregion


        #region [走行時間合計を表示用データに整形する]
        /// <summary>
        /// 走行時間合計を表示用データに整形する
        /// </summary>
        /// <param name="distance">距離</param>
        /// <returns>整形した文字列</returns>
        private string TotalDriveTimeToString(int drivetime)
        {
            // Same cap and hours:minutes format as the record time total.
            string value;
            if (drivetime > 5999999)
            {
                value = "99999:59<";
            }
            else
            {
                int hour = drivetime / 60;
                value = hour.ToString("0") + ":" + Math.Abs(drivetime % 60).ToString("00");
            }
            return value;
        }
        #endregion
        #endregion


        #region [印刷処理]

        #region [指定ページの印刷を行う]
        /// <summary>
        /// 指定ページの印刷を行う
        /// </summary>
        /// <param name="e">PrintPageEventArgs</param>
        private bool Print(PrintPageEventArgs e)
        {
            // Draws the header, the column titles and this page's slice of records, starting at
            // index (mPrintPage − 1) × mPrintMaxLine. For example, page 2 with 19 rows per page
            // covers records 19 to 37. Any drawing step that returns false ends the page early
            // with false.
            bool lblnRet = false;
            try
            {
                // ヘッダーを印刷する
                if (!PrintHeader(e))
                {
                    return lblnRet;
                }

                // リストを印刷する
                if (!PrintListTitle(e))
                {
                    return lblnRet;
                }

                // リスト項目を印刷する
                List<ClsSearchData> lstsdata = mSearchList.SearchData;
                int i;
                for (i = 0; i < mPrintMaxLine; i++)
                {
                    // Stops before running past the last record, so the final page can be partly
                    // filled.
                    if (((mPrintPage - 1) * mPrintMaxLine) + i >= lstsdata.Count)
                    {
                        break;
                    }
                    if (!PrintList(e, ((mPrintPage - 1) * mPrintMaxLine) + i))
                    {
                        return lblnRet;
                    }
                }

                // The statistics row appears only on the last page. CalcTotal is called right
                // before the Total values are read for it.
                if (mPrintPage >= mPrintAllPage)
                {
                    // 接続時間、走行距離、運転時間(走行時間)は合計値を印刷する
                    mSearchList.CalcTotal();
                    // Passing the record count as the index places the statistics row in the slot
                    // just after the last record. With 38 records and 19 rows per page, that is
                    // slot 0 of page 3.
                    if (!PrintListTotal(e, lstsdata.Count))
                    {
                        return lblnRet;
                    }
                }
                lblnRet = true;
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return lblnRet;
        }
        #endregion


        #region [ヘッダーを印刷する]
        /// <summary>
        /// ヘッダー印刷を行う
        /// </summary>
        /// <param name="e">PrintPageEventArgs</param>
        private bool PrintHeader(PrintPageEventArgs e)
        {
            // Three left-hand lines start at y 30, 46 and 62, 16 apart. A 300-wide right-aligned
            // block ends at the table's right edge and holds the page number as n/total, the print
            // date and the administrator name.
            bool lblnRet = false;
            try
            {
                int locationX, locationY;
                Rectangle lrectGraph = e.PageBounds;
                locationX = GetPrintStartLocationX(lrectGraph.Width);
                locationY = PRINT_Y_HEADER;

                Graphics lobjG = e.Graphics;
                // ヘッダー項目を印刷する
                PrintString(lobjG, "検索結果データ一覧", locationX, locationY);
                PrintString(lobjG, "集計期間：" + mPrintTerm, locationX, locationY + PRINT_HEIGHT_LINE * 1);
                PrintString(lobjG, "検索条件：運転者名「" + mPrintDriverName + "」　　車両番号「" + mPrintCarNo + "」", locationX, locationY + PRINT_HEIGHT_LINE * 2);

                // ページ番号
                PrintString(lobjG, mPrintPage.ToString() + "/" + mPrintAllPage.ToString(), locationX + PRINT_WIDTH_TABLE - 300, locationY + PRINT_HEIGHT_LINE * 0, 300, PRINT_HEIGHT_LINE, StringAlignment.Far, 10);
                // This shows mPrintDate, the date stamped when the job started, not the date the
                // search ran.
                PrintString(lobjG, mPrintDate.ToShortDateString(), locationX + PRINT_WIDTH_TABLE - 300, locationY + PRINT_HEIGHT_LINE * 1, 300, PRINT_HEIGHT_LINE, StringAlignment.Far, 10);
                PrintString(lobjG, "管理者：" + Program.GetUserName(), locationX + PRINT_WIDTH_TABLE - 300, locationY + PRINT_HEIGHT_LINE * 2, 300, PRINT_HEIGHT_LINE, StringAlignment.Far, 10);
                lblnRet = true;
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return lblnRet;
        }
        #endregion


        #region [リストのタイトルを印刷する]
        /// <summary>
        /// リストのタイトル印刷を行う
        /// </summary>
        /// <param name="e">PrintPageEventArgs</param>
        private bool PrintListTitle(PrintPageEventArgs e)
        {
            // The title box spans y 95 to 129, the start of the list. The column widths are 50,
            // 90, 90, 120, 120, six columns of 75, and 105, which add up to PRINT_WIDTH_TABLE
            // (1025). Changing any width means changing the table width too, or the frame and the
            // columns drift apart.
            bool lblnRet = false;
            try
            {
                Graphics lobjG = e.Graphics;
                using (Pen penTreeView = new Pen(Color.Black))
                {
                    int locationX = GetPrintStartLocationX(e.PageBounds.Width);
                    int locationY = PRINT_Y_LIST_TITLE;
                    int widthTitle;
                    // Two 16-high text lines fill one 32-high row, which is why two-line titles
                    // put their second part at +PRINT_HEIGHT_LINE.
                    int height = 16;

                    // 表の罫線を描く
                    lobjG.DrawRectangle(penTreeView, new Rectangle(locationX, locationY, PRINT_WIDTH_TABLE, PRINT_Y_LIST - PRINT_Y_LIST_TITLE));
                    // The horizontal rule at +32 closes the title row inside the 34-high box.
                    lobjG.DrawLine(penTreeView, locationX, locationY + PRINT_HEIGHT_ROW, locationX + PRINT_WIDTH_TABLE, locationY + PRINT_HEIGHT_ROW);

                    // No
                    widthTitle = PRINT_WIDTH_NO;
                    PrintString(lobjG, "No", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    locationX += widthTitle;

                    // 開始日時
                    widthTitle = PRINT_WIDTH_START_TIME;
                    PrintString(lobjG, "記録開始", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    PrintString(lobjG, "日時", locationX, locationY + PRINT_HEIGHT_LINE, widthTitle, height, StringAlignment.Center, 10);
                    // Each column draws its own left border; the No column needs none because the
                    // outer rectangle already supplies it.
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 終了日時
                    widthTitle = PRINT_WIDTH_END_TIME;
                    PrintString(lobjG, "記録終了", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    PrintString(lobjG, "日時", locationX, locationY + PRINT_HEIGHT_LINE, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 運転者名(ID)
                    widthTitle = PRINT_WIDTH_DRIVER_NAME;
                    PrintString(lobjG, "運転者名", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    PrintString(lobjG, "(ID)", locationX, locationY + PRINT_HEIGHT_LINE, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 車両番号(ID)
                    widthTitle = PRINT_WIDTH_CAR_NO;
                    PrintString(lobjG, "車両番号", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    PrintString(lobjG, "(ID)", locationX, locationY + PRINT_HEIGHT_LINE, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 運転日数
                    widthTitle = PRINT_WIDTH_DRIVE_DAYS;
                    PrintString(lobjG, "運転日数", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 記録時間
                    widthTitle = PRINT_WIDTH_RECORD_TIME;
                    PrintString(lobjG, "記録時間", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 運行距離
                    widthTitle = PRINT_WIDTH_DISTANCE;
                    PrintString(lobjG, "運行距離", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 走行時間
                    widthTitle = PRINT_WIDTH_DRIVE_TIME;
                    PrintString(lobjG, "走行時間", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 最大連続運転時間
                    widthTitle = PRINT_WIDTH_MAX_DRIVE_TIME;
                    PrintString(lobjG, "最大連続", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    PrintString(lobjG, "走行時間", locationX, locationY + PRINT_HEIGHT_LINE, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 最高速度
                    widthTitle = PRINT_WIDTH_MAX_SPEED;
                    PrintString(lobjG, "最高速度", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;

                    // 経過時間
                    widthTitle = PRINT_WIDTH_REST_TIME;
                    PrintString(lobjG, "前回運行からの", locationX, locationY, widthTitle, height, StringAlignment.Center, 10);
                    PrintString(lobjG, "経過時間", locationX, locationY + PRINT_HEIGHT_LINE, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY, locationX, locationY + PRINT_HEIGHT_ROW);
                    locationX += widthTitle;
                }
                lblnRet = true;
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return lblnRet;
        }
        #endregion


        #region [リスト項目を印刷する]
        /// <summary>
        /// リスト項目印刷を行う
        /// </summary>
        /// <param name="e">PrintPageEventArgs</param>
        /// <param name="index">印刷対象行の1ページの印刷範囲を超えない位置からの行番号[0～]</param>
        private bool PrintList(PrintPageEventArgs e, int index)
        {
            // index is the absolute record position, and index % mPrintMaxLine picks the slot on
            // the page. For example, index 20 with 19 rows per page goes to slot 1, y = 129 + 32 =
            // 161.
            bool lblnRet = false;
            try
            {
                Graphics lobjG = e.Graphics;
                using (Pen penTreeView = new Pen(Color.Black))
                {
                    int locationYLine = (index % mPrintMaxLine) * PRINT_HEIGHT_ROW;
                    int locationX = GetPrintStartLocationX(e.PageBounds.Width);
                    int locationY = PRINT_Y_LIST;
                    int widthTitle;
                    int height = 16;

                    List<ClsSearchData> lstsdata = mSearchList.SearchData;
                    lobjG.DrawRectangle(penTreeView, new Rectangle(locationX, locationY + locationYLine, PRINT_WIDTH_TABLE, PRINT_HEIGHT_ROW));

                    // No
                    widthTitle = PRINT_WIDTH_NO;
                    // The No column shows a 1-based position across all pages, not per page.
                    PrintString(lobjG, (index + 1).ToString(), locationX, (locationY + locationYLine), widthTitle, height, StringAlignment.Far, 10);
                    locationX += widthTitle;

                    // 開始日時
                    widthTitle = PRINT_WIDTH_START_TIME;
                    PrintString(lobjG, lstsdata[index].StartTime.ToShortDateString(), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    PrintString(lobjG, lstsdata[index].StartTime.ToLongTimeString(), locationX, locationY + PRINT_HEIGHT_LINE + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 終了日時
                    widthTitle = PRINT_WIDTH_END_TIME;
                    PrintString(lobjG, lstsdata[index].EndTime.ToShortDateString(), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    PrintString(lobjG, lstsdata[index].EndTime.ToLongTimeString(), locationX, locationY + PRINT_HEIGHT_LINE + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 運転者名(ID)
                    widthTitle = PRINT_WIDTH_DRIVER_NAME;
                    // The name's font size depends on its length (see GetFontSize), so long names
                    // still fit the 120-wide column. The id line below always uses 10.
                    PrintString(lobjG, lstsdata[index].DriverName, locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, GetFontSize(lstsdata[index].DriverName));
                    PrintString(lobjG, "(" + lstsdata[index].DriverId + ")", locationX, locationY + PRINT_HEIGHT_LINE + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 車両番号(ID)
                    widthTitle = PRINT_WIDTH_CAR_NO;
                    PrintString(lobjG, lstsdata[index].CarNo, locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, GetFontSize(lstsdata[index].CarNo));
                    PrintString(lobjG, "(" + lstsdata[index].CarId + ")", locationX, locationY + PRINT_HEIGHT_LINE + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 運転日数
                    widthTitle = PRINT_WIDTH_DRIVE_DAYS;
                    PrintString(lobjG, DriveDaysToString(lstsdata[index].DriveDays), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 記録時間
                    widthTitle = PRINT_WIDTH_RECORD_TIME;
                    PrintString(lobjG, RecordTimeToString(lstsdata[index].RecordTime), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 運行距離
                    widthTitle = PRINT_WIDTH_DISTANCE;
                    PrintString(lobjG, DistanceToString(lstsdata[index].Distance), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 走行時間
                    widthTitle = PRINT_WIDTH_DRIVE_TIME;
                    PrintString(lobjG, DriveTimeToString(lstsdata[index].DriveTime), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 最大連続運転時間
                    widthTitle = PRINT_WIDTH_MAX_DRIVE_TIME;
                    PrintString(lobjG, MaxDriveTimeToString(lstsdata[index].MaxDriveTime), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 最高速度
                    widthTitle = PRINT_WIDTH_MAX_SPEED;
                    PrintString(lobjG, MaxSpeedToString(lstsdata[index].MaxSpeed), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 経過時間
                    widthTitle = PRINT_WIDTH_REST_TIME;
                    PrintString(lobjG, RestTimeToString(lstsdata[index].RestTime), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;
                }
                lblnRet = true;
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return lblnRet;
        }
        #endregion


        #region [リスト合計行を印刷する]
        /// <summary>
        /// リスト合計行の印刷を行う
        /// </summary>
        /// <param name="e">PrintPageEventArgs</param>
        /// <param name="index">印刷対象行の1ページの印刷範囲を超えない位置からの行番号[0～]</param>
        private bool PrintListTotal(PrintPageEventArgs e, int index)
        {
            // The same row layout as PrintList, but with dashes in the columns that have no total.
            // Only days, record time, distance and drive time show the sums from mSearchList.
            bool lblnRet = false;
            try
            {
                Graphics lobjG = e.Graphics;
                using (Pen penTreeView = new Pen(Color.Black))
                {
                    int locationYLine = (index % mPrintMaxLine) * PRINT_HEIGHT_ROW;
                    int locationX = GetPrintStartLocationX(e.PageBounds.Width);
                    int locationY = PRINT_Y_LIST;
                    int widthTitle;
                    int height = 16;

                    List<ClsSearchData> lstsdata = mSearchList.SearchData;
                    // 表の罫線を描く
                    lobjG.DrawRectangle(penTreeView, new Rectangle(locationX, locationY + locationYLine, PRINT_WIDTH_TABLE, PRINT_HEIGHT_ROW));

                    // No
                    widthTitle = PRINT_WIDTH_NO;
                    // The label goes in the No column, where record rows show their number.
                    PrintString(lobjG, "統計", locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    locationX += widthTitle;

                    // 開始日時
                    widthTitle = PRINT_WIDTH_START_TIME;
                    PrintString(lobjG, "-", locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 終了日時
                    widthTitle = PRINT_WIDTH_END_TIME;
                    PrintString(lobjG, "-", locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 運転者名(ID)
                    widthTitle = PRINT_WIDTH_DRIVER_NAME;
                    PrintString(lobjG, "-", locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 車両番号(ID)
                    widthTitle = PRINT_WIDTH_CAR_NO;
                    PrintString(lobjG, "-", locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 運転日数
                    widthTitle = PRINT_WIDTH_DRIVE_DAYS;
                    PrintString(lobjG, TotalDriveDaysToString(mSearchList.TotalDriveDays), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 記録時間
                    widthTitle = PRINT_WIDTH_RECORD_TIME;
                    PrintString(lobjG, TotalRecordTimeToString(mSearchList.TotalRecordTime), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 運行距離
                    widthTitle = PRINT_WIDTH_DISTANCE;
                    // The total distance text is built twice, once to print and once to choose the
                    // font size, so both calls must format it the same way.
                    PrintString(lobjG, TotalDistanceToString(mSearchList.TotalDistance), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, GetFontSizeTotalDistance(TotalDistanceToString(mSearchList.TotalDistance)));
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 走行時間
                    widthTitle = PRINT_WIDTH_DRIVE_TIME;
                    PrintString(lobjG, TotalDriveTimeToString(mSearchList.TotalDriveTime), locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Far, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 最大連続運転時間
                    widthTitle = PRINT_WIDTH_MAX_DRIVE_TIME;
                    PrintString(lobjG, "-", locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 最高速度
                    widthTitle = PRINT_WIDTH_MAX_SPEED;
                    PrintString(lobjG, "-", locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;

                    // 経過時間
                    widthTitle = PRINT_WIDTH_REST_TIME;
                    PrintString(lobjG, "-", locationX, locationY + locationYLine, widthTitle, height, StringAlignment.Center, 10);
                    lobjG.DrawLine(penTreeView, locationX, locationY + locationYLine, locationX, locationY + PRINT_HEIGHT_ROW + locationYLine);
                    locationX += widthTitle;
                }
                lblnRet = true;
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
            return lblnRet;
        }
        #endregion


        #region [印刷開始X座標の取得]
        /// <summary>
        /// 印刷開始X座標の取得
        /// </summary>
        /// <param name="width">印刷ページの幅</param>
        /// <returns>印刷開始X座標</returns>
        private int GetPrintStartLocationX(int width)
        {
            // Centers the table on the page. An A4 landscape width of 1169 gives (1169 − 1025) / 2
            // = 72. Pages no wider than the table start at 20.
            int locationX;
            if ((width - PRINT_WIDTH_TABLE) > 0)
            {
                locationX = (width - PRINT_WIDTH_TABLE) / 2;
            }
            else
            {
                locationX = 20;
            }
            return locationX;
        }
        #endregion


        #region [文字数により印刷サイズを変更する]
        /// <summary>
        /// 文字数により印刷サイズを変更する
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns>フォント</returns>
        private float GetFontSize(string str)
        {
            // Uses the trimmed length: more than 13 characters gives 6, 11 to 13 gives 8, and
            // anything shorter gives 10. For example, a 12-character name prints at 8.
            float fontsize = 10;
            int cnt = str.Trim().Length;
            if (cnt > 13)
            {
                fontsize = 6;
            }
            else if (cnt > 10)
            {
                fontsize = 8;
            }
            else
            {
                fontsize = 10;
            }
            return fontsize;
        }
        #endregion


        #region [文字数により印刷サイズを変更する]
        /// <summary>
        /// 文字数により印刷サイズを変更する
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns>フォント</returns>
        private float GetFontSizeTotalDistance(string str)
        {
            // "12345.6km" has 9 characters and keeps size 10; "123456.7km" has 10 and drops to 8.
            float fontsize = 10;
            int cnt = str.Trim().Length;
            if (cnt > 9)
            {
                fontsize = 8;
            }
            else
            {
                fontsize = 10;
            }
            return fontsize;
        }
        #endregion


        #region [文字列をPrintDocumentのGraphicsに印刷する(文字列印刷処理)]
        /// <summary>
        /// 文字列をPrintDocumentのGraphicsに印刷する(文字列印刷処理)
        /// </summary>
        /// <param name="g">Graphicsクラスのインスタンス</param>
        /// <param name="str">文字列</param>
        /// <param name="x">パネルのX軸</param>
        /// <param name="y">パネルのY軸</param>
        private void PrintString(Graphics g, string str, float x, float y)
        {
            // Draws at a fixed 10 point from the top-left point, without clipping. It is used only
            // for the left-hand header lines.
            try
            {
                using (Font lfont = new Font("MS UI Gothic", 10))
                {
                    using (Brush brushString = new SolidBrush(Color.Black))
                    {
                        g.DrawString(str, lfont, brushString, x, y);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 文字列をPrintDocumentのGraphicsに印刷する(文字列印刷処理)
        /// </summary>
        /// <param name="g">Graphicsクラスのインスタンス</param>
        /// <param name="str">文字列</param>
        /// <param name="x">パネルのX軸</param>
        /// <param name="y">パネルのY軸</param>
        /// <param name="width">パネルの幅</param>
        /// <param name="heght">パネルの高さ</param>
        private void PrintString(Graphics g, string str, float x, float y, float width, float height, StringAlignment alignment, float fontsize = 10)
        {
            // Draws inside the given rectangle, with the alignment applied horizontally only. Text
            // longer than the rectangle is cut off or wrapped within it. fontsize defaults to 10.
            try
            {
                // The rectangle height is 16, one text line, so a second line has to be drawn as a
                // separate call at +PRINT_HEIGHT_LINE.
                RectangleF rectf = new RectangleF(x, y, width, height);
                StringFormat format = new StringFormat();
                format.Alignment = alignment;

                using (Font lfont = new Font("MS UI Gothic", fontsize))
                {
                    using (Brush brushString = new SolidBrush(Color.Black))
                    {
                        g.DrawString(str, lfont, brushString, rectf, format);
                    }
                }
                format.Dispose();
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, MethodInfo.GetCurrentMethod());
            }
        }
        #endregion

        #endregion

        #region [抜きパターン描画]
        /// <summary>
        /// pictureBox1上にテキストを描画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            //テキストを描画する
            TextRenderer.DrawText(e.Graphics, "自TDⅡ-999 サンプル電機株式会社", this.Font, new Point(150,45), Color.White);
        }
        #endregion
    }
}
