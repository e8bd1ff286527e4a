using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace EltaTia
{
    /// <summary>
    /// Graph表示フォームの動作を実装します
    /// </summary>
    public partial class FrmGraph : Form
    {
        /// <summary>
        /// Outcome of loading, exposed through Result: NoDataNG when no recording is found or the
        /// requested time lies outside it, ReadNG when ClsGraphData.LoadData fails.
        /// </summary>
        public enum DispResult
        {
            OK = 0,
            NoDataNG,
            ReadNG,
        }
        /// <summary>
        /// Selects the window length drawn across the same 720 dots: 24 hours, 8 hours, 12 minutes
        /// or 4 minutes. mMode holds it, and most conversion and drawing methods switch on it.
        /// </summary>
        public enum DspMode
        {
            Dsp24h = 0,
            Dsp8h,
            Dsp12m,
            Dsp4m,
        }
        /// <summary>
        /// Row titles shared by the on-screen grids and the printed page, so both show the same
        /// labels.
        /// </summary>
        const string TITLE_START_TIME    = "記録開始日時";
        const string TITLE_END_TIME      = "記録終了日時";
        const string TITLE_RECORD_TIME   = "記録時間";
        const string TITLE_DRIVE_TIME    = "走行時間";
        const string TITLE_MAX_SPEED     = "最高速度";
        const string TITLE_DRIVE_AREA    = "運行区域";
        const string TITLE_DRIVER_NAME   = "運転者名(ID)";
        const string TITLE_CAR_NO        = "車両番号(車載機番号)";
        const string TITLE_DISTANCE      = "運行距離";
        const string TITLE_MAX_DRIVE_TIME = "最大連続走行時間";
        const string TITLE_SAVE_TIME     = "保存日時";
        const string TITLE_OPERATOR_NAME = "保存作業者名";
        const string DRIVE_DATE          = "運行日時";

        /// <summary>
        /// GRAPH_POINT_CNT and GRAPH_WIDTH are both 720; GetGraphXforTime divides by the first and
        /// GetTimeforGraphX by the second, so changing only one would shift the time axis against
        /// the plotted points.
        /// </summary>
        const int GRAPH_POINT_CNT    = 720; //グラフの横幅
        const int PIC_WIDTH          = 805;  //PictureBoxのWidht
        const int PIC_HEIGHT         = 316;  //PictureBoxのHeight
        const int GRAPH_WIDTH        = 720;  //グラフの横幅(ドット)
        /// <summary>
        /// GRAPH_MAX_SPEED of 160 times the 1.3 dots per km/h used by GetSpeedGraphY gives these
        /// 208 dots.
        /// </summary>
        const int GRAPH_SPEED_HEIGHT = 208;  //上グラフの縦幅(ドット)分解能10km/hを13dotで表示
        const int GRAPH_DISTANCE_HEIGHT = 50; //下グラフの縦幅(ドット)
        const int GRAPH_SPEED_BASE_X = 70;   //上グラフの起点x
        /// <summary>
        /// Bottom of the speed graph in Pic_Graph coordinates; its top is 218 - 208 = 10, and graph
        /// y grows upward while screen y grows downward.
        /// </summary>
        const int GRAPH_SPEED_BASE_Y = 218;  //上グラフの起点y
        const int GRAPH_DISTANCE_BASE_X = 70;   //下グラフの起点x
        /// <summary>
        /// Bottom of the distance graph; with GRAPH_DISTANCE_HEIGHT it spans screen y 250 to 300,
        /// below the time labels drawn at y 230.
        /// </summary>
        const int GRAPH_DISTANCE_BASE_Y = 300;  //下グラフの起点y
        /// <summary>
        /// Sixteen divisions of 13 dots, one per 10 km/h, fill the 208-dot speed height; the
        /// distance graph uses five divisions of 10 dots.
        /// </summary>
        const int GRAPH_SPEED_SCALE_CNT = 16;  //上グラフの目盛数
        const int GRAPH_DISTANCE_SCALE_CNT = 5; //下グラフの目盛数
        /// <summary>
        /// Main vertical lines per window: 720 divided by these gives 30 dots per hour at 24 h, 90
        /// per hour at 8 h, 60 per minute at 12 min and 180 per minute at 4 min.
        /// </summary>
        const int GRAPH_TIME_SCALE_CNT_24H = 24; //24時間表示の接線目盛り数
        const int GRAPH_TIME_SCALE_CNT_8H = 8;  //８時間表示の接線目盛り数
        const int GRAPH_TIME_SCALE_CNT_12M = 12; //12分（720秒）の接線目盛り数
        const int GRAPH_TIME_SCALE_CNT_4M = 4;  //4分（240秒）の接線目盛り数
        /// <summary>
        /// Short ticks: 720 divided by these gives one tick every 5, 15, 10 and 30 dots, which is
        /// ten minutes in the hour modes and ten seconds in the minute modes.
        /// </summary>
        const int GRAPH_TIME_SCALE_CNT_24H_S = 144; //24時間表示の補助線数
        const int GRAPH_TIME_SCALE_CNT_8H_S = 48;  //８時間表示の補助線数
        const int GRAPH_TIME_SCALE_CNT_12M_S = 72; //12分（720秒）の補助線数
        const int GRAPH_TIME_SCALE_CNT_4M_S = 24;  //4分（240秒）の補助線数

        /// <summary>
        /// Samples per window at two samples a second, e.g. 24 × 3600 × 2 = 172800; divided by 720
        /// this is 240 samples (120 s) per dot at 24 h, 80 (40 s) at 8 h and 2 (1 s) at 12 min.
        /// </summary>
        const int DISP_DATACNT_DSP24H = 172800;  //24時間表示の表示データ数
        const int DISP_DATACNT_DSP8H  = 57600;   //8時間表示の表示データ数
        const int DISP_DATACNT_DSP12M = 1440;    //12分間表示の表示データ数
        /// <summary>
        /// 480 / 720 is below one, so the 4-minute branches divide in double or multiply by 3/2
        /// dots per sample; integer division would give zero samples per dot.
        /// </summary>
        const int DISP_DATACNT_DSP4M  = 480;     //4分間表示の表示データ数

        /// <summary>
        /// Print layout: rows 16 high, titles 200 wide at x 100 and 550, values 250 wide at x 300
        /// and 750.
        /// </summary>
        const int PRINT_HEIGHT_LINE     = 16;
        const int PRINT_WIDTH_INFO_TITLE = 200;
        const int PRINT_WIDTH_INFO_PARAM = 250;
        const int PRINT_X_INFO_ITEM1    = 100;
        const int PRINT_X_INFO_ITEM2    = 300;
        const int PRINT_X_INFO_ITEM3    = 550;
        const int PRINT_X_INFO_ITEM4    = 750;
        const int PRINT_Y_INFO          = 95;
        const int PRINT_Y_GRD_GRAPH     = 277;
        /// <summary>
        /// Row limit for Grd_Edit; the same value also supplies the blue channel of the selected
        /// mode button colour in SetBackColorDsp.
        /// </summary>
        const int EDIT_MAX              = 255;
        /// <summary>
        /// Speed at which GetGraphXforSpeed clamps the plotted line, the top of the 160 km/h scale;
        /// PrintGrdInfo also uses it as the height of the summary box.
        /// </summary>
        const int GRAPH_MAX_SPEED       = 160;
        const int GRAPH_MAX_DISTANCE    = 50;
        /// <summary>
        /// True when launched with start time, vehicle and driver to search for, false when opened
        /// from a file path; it picks the search method, the time check and the initial window in
        /// FrmGraph_Load.
        /// </summary>
        bool mOptionStart;
        DispResult mResult;
        /// <summary>
        /// Set just before the first ChangeDsp so that call keeps the window and guide chosen in
        /// FrmGraph_Load; ChangeDsp clears it.
        /// </summary>
        bool mFirstDisp;
        ClsGraphData mGraphData;
        /// <summary>
        /// Time at graph x 0, the left edge of the visible window; time-to-dot conversions and the
        /// range statistics are measured from it.
        /// </summary>
        DateTime mDispTime;
        /// <summary>
        /// Scroll bounds, fixed once in FrmGraph_Load: midnight of the recording's start day and
        /// its end rounded up to the hour. Mode changes do not recompute them.
        /// </summary>
        DateTime mDispTimeStart;
        DateTime mDispTimeEnd;
        /// <summary>
        /// Current display mode, set by the radio-button handlers before ChangeDsp runs.
        /// </summary>
        DspMode mMode;
        bool mGraphClick;                   //マウスでグラフをクリック
        /// <summary>
        /// Guide line in Pic_Graph coordinates: X is the clicked or stepped dot (70 to 790 when
        /// visible), Y the screen height of mGuideSpeed on the speed graph.
        /// </summary>
        Point mGuidePosition;               //ガイドラインの位置
        /// <summary>
        /// Speed under the guide line after the 160 clamp of GetGraphXforSpeed; shown in the
        /// tooltip.
        /// </summary>
        int mGuideSpeed;                    //ガイドライン上の速度
        #region プロパティ
        /// <summary>
        /// 表示結果[書込]
        /// </summary>
        public DispResult Result {
            set { mResult = value; }
            get { return mResult; }
        }
        #endregion
        /// <summary>
        /// Launch parameters copied from the constructor; the car and driver IDs are also used to
        /// find the EL file and in each WriteGraph log entry.
        /// </summary>
        DateTime mAppStartTime = new DateTime(0); //起動時運行開始
        string mAppCarId       = "";              //起動時車両ＩＤ
        string mAppDriverId    = "";              //起動時ドライバＩＤ
        DateTime mAppDispTime  = new DateTime(0); //起動時運行日時
        string mAppFilePath = "";              //起動時ファイルパス
        /// <summary>
        /// Time under the guide line, kept while the guide is scrolled out of view so it reappears
        /// at the same moment; ChangeDsp resets it to mDispTimeStart when it falls outside the
        /// scroll bounds.
        /// </summary>
        DateTime mGuideTime = new DateTime(0); //ガイドラインの時間
        /// <summary>
        /// Start time parsed from the DL file name by ClsFileSearch.GetStartTime; DspGrdEdit uses
        /// it to find the monthly EL file.
        /// </summary>
        DateTime mFileStartTime = new DateTime(0); //Yr_Mn.dbファイルのStartTime
        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="starttime">運行開始時刻</param>
        /// <param name="carid">車両ＩＤ</param>
        /// <param name="driverid">乗務員ＩＤ</param>
        /// <param name="disptime">表示したい運行日時</param>
        /// <param name="filepath">ダブルクリックされたＤＬファイルのパス</param>
        /// <param name="optionstart">trueは起動、falseはダブルクリック</param>
        public FrmGraph(DateTime starttime,string carid,string driverid,DateTime disptime,string filepath,bool optionstart) {
            InitializeComponent();
            this.Text = "3要素表示ソフトウェア V" + Program.Version;
            mAppStartTime = starttime;
            mAppCarId     = carid;
            mAppDriverId  = driverid;
            mAppDispTime  = disptime;
            mAppFilePath  = filepath;
            mOptionStart  = optionstart;
            // A launch with search parameters centres on the screen; otherwise the designer's
            // CenterParent remains.
            if(mOptionStart) {
                this.StartPosition = FormStartPosition.CenterScreen;
            }
        }
        /// <summary>
        /// フォームロード直後の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmGraph_Load(object sender,EventArgs e) {
            // A missing file, a failed read or a requested time outside the recording sets an NG
            // Result, logs it and closes the form; otherwise the grids are filled and checking
            // Btn_Dsp24h draws everything.
            try {
                ClsFileSearch filesearch = new ClsFileSearch();
                string dlpath;
                // With launch parameters the DL file is searched by start time, vehicle and
                // driver; otherwise its name is derived from the double-clicked path. An empty
                // string from either means nothing was found.
                if(mOptionStart) {
                    //DLファイルを検索
                    dlpath = filesearch.SearchDL(mAppStartTime,mAppCarId,mAppDriverId);
                } else {
                    //ダブルクリックされたファイルパスからDLファイル名を得る
                    dlpath = filesearch.SearchDL(mAppFilePath);
                }
                // Close inside Load ends the form before it appears; Result tells NoDataNG apart
                // from ReadNG.
                if(dlpath == "") {
                    Program.Log.WriteGraph(ClsWriteLog.ResultType.NG,mAppCarId,mAppDriverId,mAppStartTime,"");
                    mResult = DispResult.NoDataNG;
                    Close();
                    return;
                }
                // Must run before DspGrdEdit, which looks up the EL file from mFileStartTime.
                filesearch.GetStartTime(Path.GetFileName(dlpath),out mFileStartTime);
                mGraphData = new ClsGraphData();
                //DLファイルをSQLiteから読み込み
                if(!mGraphData.LoadData(dlpath)) {
                    Program.Log.WriteGraph(ClsWriteLog.ResultType.NG,mAppCarId,mAppDriverId,mAppStartTime,dlpath);
                    mResult = DispResult.ReadNG;
                    Close();
                    return;
                }

                //モードは24時間表示
                mMode = DspMode.Dsp24h;
                // mMode was just set to 24 h because MakeDispTimeEnd rounds by mode; the pair
                // becomes the scroll range. Example: data from 06:12:40 to 17:20:05 on one day
                // gives bounds 00:00:00 and 18:00:00.
                mDispTimeStart = MakeDispTimeStart(mGraphData.StartTime,true);
                mDispTimeEnd = MakeDispTimeEnd(mGraphData.EndTime);
                // Only for a launch with search parameters: the requested time must lie between
                // the start-of-day and the rounded end, or the form closes with NoDataNG.
                if(mOptionStart) {
                    //運行開始・終了時刻範囲に起動時運行日時が存在するかチェック
                    if(mAppDispTime < mDispTimeStart || mAppDispTime > mDispTimeEnd) {
                        Program.Log.WriteGraph(ClsWriteLog.ResultType.NG,mAppCarId,mAppDriverId,mAppStartTime,dlpath);
                        mResult = DispResult.NoDataNG;
                        Close();
                        return;
                    }
                }

                // Opened from a file, the window starts at midnight of the first day and the guide
                // goes to the recording start; a search launch truncates the requested time to the
                // hour (mMode is 24 h here) and puts the guide at that time.
                if(!mOptionStart) {
                    mDispTime = MakeDispTimeStart(mGraphData.StartTime,true);
                    UpdateGuideInfo(mGraphData.StartTime);
                } else {
                    //表示日時を秒以下繰り下げて表示開始時刻に設定
                    mDispTime = MakeDispTimeStart(mAppDispTime);
                    //ガイドライン表示
                    UpdateGuideInfo(mAppDispTime);
                }
                // The time-correction grid and the summary grid are filled once and do not change
                // with scrolling or mode.
                DspGrdEdit();
                DspGrdInfo();
                // The two Grd_Graph rows must exist before the first ChangeDsp, because
                // DspGrdGraph writes into cells [1,0] to [3,1] and would otherwise throw and only
                // be logged.
                Grd_Graph.Rows.Add(new object[] { DRIVE_DATE,"",          TITLE_MAX_SPEED,""});
                Grd_Graph.Rows.Add(new object[] { TITLE_DISTANCE,"",      TITLE_DRIVE_TIME,""});
                //正常な終わり方            
                Program.Log.WriteGraph(ClsWriteLog.ResultType.OK,mAppCarId,mAppDriverId,mAppStartTime,dlpath);
                mResult = DispResult.OK;
                // Checking the radio button raises CheckedChanged, which runs ChangeDsp with
                // mFirstDisp true; mResult is already OK, so drawing errors caught later do not
                // change it.
                mFirstDisp = true;
                Btn_Dsp24h.Checked = true;
                
            }
            catch(Exception ex) {
                // Any exception here is only logged; the form stays open with whatever had been
                // set up.
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        #region チェックボタン
        /// <summary>
        /// Each radio handler runs for both the unchecked and the newly checked button; only the
        /// checked one sets mMode and redraws, so ChangeDsp runs once per switch.
        /// </summary>
        private void Btn_Dsp24h_CheckedChanged(object sender,EventArgs e) {
            if(Btn_Dsp24h.Checked) {
                mMode = DspMode.Dsp24h;
                ChangeDsp();
            }
        }
        private void Btn_Dsp8h_CheckedChanged(object sender,EventArgs e) {
            if(Btn_Dsp8h.Checked) {
                mMode = DspMode.Dsp8h;
                ChangeDsp();
            }
        }
        private void Btn_Dsp12m_CheckedChanged(object sender,EventArgs e) {
            if(Btn_Dsp12m.Checked) {
                mMode = DspMode.Dsp12m;
                ChangeDsp();
            }
        }
        private void Btn_Dsp4m_CheckedChanged(object sender,EventArgs e) {
            if(Btn_Dsp4m.Checked) {
                mMode = DspMode.Dsp4m;
                ChangeDsp();
            }
        }
        #endregion

        /// <summary>
        /// 印刷ボタンが押されたイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Print_Click(object sender,EventArgs e) {
            // result becomes true only after Print returns without throwing; a cancelled dialog
            // leaves the method before the logging below, so neither OK nor NG is recorded.
            bool result = false;

            try {
                PrintDocument pd = new PrintDocument();
                // StandardPrintController prints without the status dialog that WinForms shows by
                // default.
                pd.PrintController = new StandardPrintController();
                pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);

                // Both the document and the dialog are disposed when the block ends, including on
                // the early return after cancel.
                using(pd)
                using(PrintDialog dialog = new PrintDialog()) {
                    //A4サイズ、横向きで印刷
                    foreach(PaperSize size in dialog.PrinterSettings.PaperSizes) {
                        // The first A4 size the dialog's printer reports is used with landscape
                        // orientation; if none is listed, the printer defaults, orientation
                        // included, stay.
                        if(size.Kind == PaperKind.A4) {
                            pd.DefaultPageSettings.PaperSize = size;
                            pd.DefaultPageSettings.Landscape = true;
                            break;
                        }
                    }
                    dialog.Document = pd;
                    // Print raises PrintPage once per page; pd_PrintPage always ends after the
                    // first.
                    if(dialog.ShowDialog(this) == DialogResult.OK) {
                        pd.Print();
                    } else {
                        return;
                    }
                    result = true;
                }
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            // Exceptions from the dialog or printing land here as NG, with a message box on top of
            // this form.
            if(result) {
                Program.Log.WritePrint(ClsWriteLog.PrintType.Graph,ClsWriteLog.ResultType.OK);
            } else {
                Program.Log.WritePrint(ClsWriteLog.PrintType.Graph,ClsWriteLog.ResultType.NG);
                using(FrmMessage msg = new FrmMessage(FrmMessage.MessageType.PrintNG)) {
                    msg.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// 印刷イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pd_PrintPage(object sender,PrintPageEventArgs e) {
            // The bool from Print is not checked; a failed section still yields a page holding
            // whatever was drawn before it.
            Print(e);
            //コンテンツはすべてこの１ページ
            e.HasMorePages = false;
        }
        /// <summary>
        /// 終了ボタンが押されたイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_End_Click(object sender,EventArgs e) {
            this.Close();
        }
        /// <summary>
        /// スクロールバーが移動した時点での時間を表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Scl_Graph_ValueChanged(object sender,EventArgs e) {
            // Scrolling moves only mDispTime; the guide keeps its time, so it stays on the same
            // moment and is hidden when that moment maps outside dots 0 to 720.
            try {
                // Order matters: the window start must change before the range values, the guide
                // position and the graph are recomputed from it.
                UpdateDispStartTime(Scl_Graph.Value);   //表示開始時間を更新
                DspGrdGraph();                          //表示開始時間表示、積算距離、最高速度、運転時間(表示範囲内)
                //ガイドラインの時間によってガイドライン情報を更新(ガイドライン未表示の場合も処理)
                UpdateGuideInfo(mGuideTime);
                DrawGraph();
                ShowTipGuide(true);
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        #region クリック操作
        /// <summary>
        /// グラフのクリック操作ガイドライン表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Pic_Graph_MouseDown(object sender,MouseEventArgs e) {
            // Only presses inside the speed graph start a drag: graph y 0 to 208 (screen y 10 to
            // 218) and graph x 0 to 720 (screen x 70 to 790). Presses on the distance graph or the
            // labels are ignored.
            try {
                if(GetGraphYSpeed(e.Y) < 0 || GetGraphYSpeed(e.Y) > GRAPH_SPEED_HEIGHT) {
                    return;
                }
                if(GetGraphX(e.X) < 0 || GetGraphX(e.X) > 720) {
                    return;
                }
                // The drag flag lets MouseMove follow the pointer until MouseUp or MouseLeave
                // clears it.
                mGraphClick = true;
                UpdateGuideInfo(e.Location.X);
                DrawGraph();
                ShowTipGuide(true);
                // Focus goes to the read-only Grd_Graph; arrow keys still reach FrmGraph_KeyDown
                // first because the designer sets KeyPreview.
                Grd_Graph.Focus();
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフのクリック操作ガイドライン表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Pic_Graph_MouseMove(object sender,MouseEventArgs e) {
            try {
                // Moves outside the speed graph during a drag are skipped but keep the drag alive,
                // so the guide follows again when the pointer comes back inside.
                if(!mGraphClick) {
                    return;
                }
                if(GetGraphYSpeed(e.Y) < 0 || GetGraphYSpeed(e.Y) > GRAPH_SPEED_HEIGHT) {
                    return;
                }
                if(GetGraphX(e.X) < 0 || GetGraphX(e.X) > 720) {
                    return;
                }
                UpdateGuideInfo(e.Location.X);
                DrawGraph();
                ShowTipGuide(true);
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフのクリック操作ガイドライン表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Pic_Graph_MouseUp(object sender,MouseEventArgs e) {
            mGraphClick = false;
        }
        /// <summary>
        /// グラフのクリック操作ガイドライン表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Pic_Graph_MouseLeave(object sender,EventArgs e) {
            // Leaving the picture box ends a drag as if the button had been released.
            mGraphClick = false;
        }
        /// <summary>
        /// ガイドラインの表示を１ドット単位でずらす
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmGraph_KeyDown(object sender,KeyEventArgs e) {
            // Left and Right step the guide by one dot, so the time step depends on the mode: 120
            // s at 24 h, 40 s at 8 h, 1 s at 12 min, a third of a second at 4 min. Steps stop at
            // graph x 0 and 720.
            try {
                //左キー
                if(e.KeyCode == Keys.Left) {
                    //ガイドラインが左側限界か？
                    if(GetGraphX(mGuidePosition.X) <= 0) {
                        return;
                    }
                    UpdateGuideInfo(mGuidePosition.X - 1);
                    DrawGraph();
                    ShowTipGuide(true);
                } else if(e.KeyCode == Keys.Right) {
                    //ガイドラインが右側限界か？
                    if(GetGraphX(mGuidePosition.X) >= GRAPH_WIDTH) {
                        return;
                    }
                    UpdateGuideInfo(mGuidePosition.X + 1);
                    DrawGraph();
                    ShowTipGuide(true);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        #endregion
        #region メイン章
        /// <summary>
        /// チェックボタン変更で、表示モードを変更する
        /// </summary>
        private void ChangeDsp() {
            // Runs on every mode switch, including the first one started by FrmGraph_Load: it
            // recolours the buttons, picks the new window start, rebuilds the frame, scroll bar
            // and range grid, then places the guide and redraws.
            try {
                SetBackColorDsp();
                // A guide time outside the scroll bounds is moved to mDispTimeStart, so the window
                // start derived from it below lies within the scroll range.
                if(mDispTimeStart > mGuideTime || mDispTimeEnd < mGuideTime) {
                    mGuideTime = mDispTimeStart;
                }
                // After the first display the window start is the guide time truncated for the new
                // mode, e.g. guide 09:47:31 gives 09:00:00 at 24 h or 8 h and 09:47:00 at 12 or 4
                // minutes.
                if(!mFirstDisp) {
                    mDispTime = MakeDispTimeStart(mGuideTime);
                }
                //switch操作をログ出力
                Program.Log.WriteSwitch(mMode,mDispTime);
                // The frame depends only on mMode, so it is rebuilt here and not on scrolling.
                DrawGraphFrame();   //グラフの表示範囲を変更したので、グラフ枠線の作り直す
                // Assigning Scl_Graph.Value can raise ValueChanged, which recomputes mDispTime
                // from the scroll value and redraws before the rest of this method runs.
                SetScl();           //スクロールバーの再設定
                DspGrdGraph();      //表示開始時間表示、積算距離、最高速度、運転時間(表示範囲内)

                // The first call keeps the guide at the time chosen in FrmGraph_Load; later calls
                // put it at the left edge of the new window.
                if(mFirstDisp) {
                    UpdateGuideInfo(mGuideTime);
                    mFirstDisp = false;
                } else {
                    UpdateGuideInfo(mDispTime);
                }
                //ガイドラインの時間によってガイドライン情報を更新(ガイドライン未表示の場合も処理)
                DrawGraph();
                ShowTipGuide(true);
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// データグリッドビュー「表示情報」の表示
        /// </summary>
        private void DspGrdInfo() {
            // Six rows of two title/value pairs; times in seconds are formatted as minutes:seconds
            // and over-large values are capped by the ToString helpers.
            try {
                Grd_Info.Rows.Add(new object[] { TITLE_START_TIME,mGraphData.StartTime.ToString("yyyy/MM/dd HH:mm:ss"),
                                          TITLE_DRIVER_NAME,mGraphData.DriverName.Trim() + "(" + mGraphData.DriverId + ")" });
                Grd_Info.Rows.Add(new object[] { TITLE_END_TIME,mGraphData.EndTime.ToString("yyyy/MM/dd HH:mm:ss"),
                                          TITLE_CAR_NO,mGraphData.CarNo.Trim() + "(" + mGraphData.DigTacoId + ")"});
                Grd_Info.Rows.Add(new object[] { TITLE_RECORD_TIME,RecordTimeToString(mGraphData.RecordTime),
                                          TITLE_DISTANCE,DistanceToString(mGraphData.Distance)});
                Grd_Info.Rows.Add(new object[] { TITLE_DRIVE_TIME,DriveTimeToString(mGraphData.DriveTime),
                                          TITLE_MAX_DRIVE_TIME,MaxDriveTimeToString(mGraphData.MaxDriveTime)});
                Grd_Info.Rows.Add(new object[] { TITLE_MAX_SPEED,MaxSpeedToString(mGraphData.MaxSpeed),
                                          TITLE_SAVE_TIME,mGraphData.SaveTime.ToString("yyyy/MM/dd HH:mm:ss")});
                Grd_Info.Rows.Add(new object[] { TITLE_DRIVE_AREA,mGraphData.DriveArea,
                                          TITLE_OPERATOR_NAME,mGraphData.OperatorName});
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// データグリッドビュー「時刻修正履歴」の表示
        /// </summary>
        private void DspGrdEdit() {
            try {
                // Time corrections come from the monthly EL file found by the DL file's start
                // time, vehicle and driver; when no path is found or ReadFile fails, the grid
                // stays empty.
                ClsFileSearch filesearch = new ClsFileSearch();
                //DL日別の運行開始日時を使って、EL月別のPathを得る
                string elpath = filesearch.SearchEL(mFileStartTime,mAppCarId,mAppDriverId);
                if(elpath != "") {
                    ClsELAccess el = new ClsELAccess(elpath);
                    if(el.ReadFile()) { //ELデータ日別に格納される
                        foreach(ClsELDriveData elrecord in el.DriveData) {
                            // Only records with this event ID are listed, each showing the time
                            // before and after the correction.
                            if(elrecord.EventId == 0x300D0008) {
                                // RowCount is read before Add, so numbering starts at 1.
                                Grd_Edit.Rows.Add(new object[] { 
                                    (Grd_Edit.RowCount + 1).ToString(),
                                    elrecord.BeforeTime, elrecord.Time } );
                            }
                            // Checked after every record, matching or not, so at most EDIT_MAX
                            // (255) rows are added.
                            if(EDIT_MAX <= Grd_Edit.RowCount) {
                                break;
                            }
                        }
                    }
                }
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// データグリッドビュー「図表毎のデータ」の表示
        /// </summary>
        private void DspGrdGraph() {
            // Fills the second and fourth columns of the two Grd_Graph rows with statistics for
            // the sample range of the current window, from GetGraphDispStart to GetGraphDispEnd.
            try {
                int dispstart = GetGraphDispStart();
                int dispend = GetGraphDispEnd();
                // The window start uses the culture's default DateTime format, unlike the fixed
                // yyyy/MM/dd HH:mm:ss used in the summary grid.
                Grd_Graph[1,0].Value = mDispTime.ToString();
                Grd_Graph[1,1].Value = GraphDistanceToString(mGraphData.GetRangeTotalDistance(dispstart,dispend));
                Grd_Graph[3,0].Value = MaxSpeedToString(mGraphData.GetRangeMaxSpeed(dispstart,dispend));
                Grd_Graph[3,1].Value = DriveTimeToString(mGraphData.GetRangeDriveTime(dispstart,dispend));
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }            
        }
        /// <summary>
        /// グラフの枠線を作成
        /// </summary>
        private void DrawGraphFrame() {
            // The frame is the lower of two layers: it goes into BackgroundImage, and DrawGraph
            // puts the data on a bitmap in Image over it.
            try {
                //格納するビットマップ
                Bitmap bmp = new Bitmap(Pic_Graph.Width,Pic_Graph.Height);
                //ビットマップ格納用のGraphics作成
                using(Graphics g = Graphics.FromImage(bmp)) {
                    //横線と縦線を描く
                    //枠線(小)
                    DrawGraphFrameBitmap(g);
                }
                Pic_Graph.BackgroundImage = bmp;
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフの枠線をビットマップに描画
        /// </summary>
        /// <param name="g"></param>
        private void DrawGraphFrameBitmap(Graphics g) {
            // Shared by the screen (DrawGraphFrame) and by PrintGraph, so layout changes here show
            // up in both.
            try {
                int hourscalecnt;  //24時間表示の接線目盛り数
                int hourscaleline; //24時間表示の補助線数

                // The mode picks how many main lines and ticks divide the 720 dots; the default
                // branch uses the 24-hour layout.
                switch(mMode) {
                    case DspMode.Dsp24h:
                        hourscalecnt = GRAPH_TIME_SCALE_CNT_24H;    //24時間表示の接線目盛り数
                        hourscaleline = GRAPH_TIME_SCALE_CNT_24H_S; //24時間表示の補助線数
                        break;
                    case DspMode.Dsp8h:
                        hourscalecnt = GRAPH_TIME_SCALE_CNT_8H;
                        hourscaleline = GRAPH_TIME_SCALE_CNT_8H_S;
                        break;
                    case DspMode.Dsp12m:
                        hourscalecnt = GRAPH_TIME_SCALE_CNT_12M;
                        hourscaleline = GRAPH_TIME_SCALE_CNT_12M_S;
                        break;
                    case DspMode.Dsp4m:
                        hourscalecnt = GRAPH_TIME_SCALE_CNT_4M;
                        hourscaleline = GRAPH_TIME_SCALE_CNT_4M_S;
                        break;
                    default:
                        hourscalecnt = GRAPH_TIME_SCALE_CNT_24H;
                        hourscaleline = GRAPH_TIME_SCALE_CNT_24H_S;
                        break;
                }

                //上グラフの横線(水平)を描く
                int id1 = 13;
                // Seventeen horizontal lines from screen y 10 to 218 in 13-dot steps (10 km/h
                // each); the outer two are solid, the rest dashed.
                for(int i = 0; i <= GRAPH_SPEED_SCALE_CNT; i++) {
                    if(i == 0 || i == GRAPH_SPEED_SCALE_CNT) {
                        HorizontalLine(g,GetDrawX(0),GetDrawYSpeed(GRAPH_SPEED_HEIGHT) + i * id1,GRAPH_WIDTH,DashStyle.Solid);
                    } else {
                        HorizontalLine(g,GetDrawX(0),GetDrawYSpeed(GRAPH_SPEED_HEIGHT) + i * id1,GRAPH_WIDTH,DashStyle.Dash);
                    }
                }
                //上グラフの縦線(垂直)を描く
                for(int i = 0; i <= hourscalecnt; i++) {
                    // Main vertical lines at i × (720 / count) dots; the integer division is exact
                    // for all four counts, giving 30, 90, 60 or 180.
                    if(i == 0 || i == hourscalecnt) {
                        VerticalLine(g,GetDrawX(i * (GRAPH_WIDTH / hourscalecnt)),GetDrawYSpeed(GRAPH_SPEED_HEIGHT),GRAPH_SPEED_HEIGHT,DashStyle.Solid);
                    } else {
                        VerticalLine(g,GetDrawX(i * (GRAPH_WIDTH / hourscalecnt)),GetDrawYSpeed(GRAPH_SPEED_HEIGHT),GRAPH_SPEED_HEIGHT,DashStyle.Dash);
                    }
                }
                //上グラフの縦補助線目盛り
                for(int i = 0; i <= hourscaleline; i++) {
                    // Three-dot ticks hang below the speed axis, from y 218 to 221.
                    VerticalLine(g,GetDrawX((GRAPH_WIDTH / hourscaleline) * i),GetDrawYSpeed(0),3,DashStyle.Solid);
                }

                //下グラフの横線を描く
                int id2 = 10;
                // Six lines from y 250 to 300 in 10-dot steps; outer solid, inner dashed.
                for(int i = 0; i <= GRAPH_DISTANCE_SCALE_CNT; i++) {
                    if(i == 0 || i == GRAPH_DISTANCE_SCALE_CNT) {
                        HorizontalLine(g,GetDrawX(0),GetDrawYDistance(GRAPH_DISTANCE_HEIGHT) + i * id2,GRAPH_WIDTH,DashStyle.Solid);
                    } else {
                        HorizontalLine(g,GetDrawX(0),GetDrawYDistance(GRAPH_DISTANCE_HEIGHT) + i * id2,GRAPH_WIDTH,DashStyle.Dash);
                    }
                }
                //下グラフの縦線を描く
                for(int i = 0; i <= hourscalecnt; i++) {
                    // Same x positions as the speed graph, so times line up between the two
                    // graphs.
                    if(i == 0 || i == hourscalecnt) {
                        VerticalLine(g,GetDrawX(i * (GRAPH_WIDTH / hourscalecnt)),GetDrawYDistance(GRAPH_DISTANCE_HEIGHT),GRAPH_DISTANCE_HEIGHT,DashStyle.Solid);
                    } else {
                        VerticalLine(g,GetDrawX(i * (GRAPH_WIDTH / hourscalecnt)),GetDrawYDistance(GRAPH_DISTANCE_HEIGHT),GRAPH_DISTANCE_HEIGHT,DashStyle.Dash);
                    }
                }
                //下グラフの縦補助線目盛り
                for(int i = 0; i <= hourscaleline; i++) {
                    // Ticks here stand above the distance graph, from y 247 to 250.
                    VerticalLine(g,GetDrawX((GRAPH_WIDTH / hourscaleline) * i),GetDrawYDistance(GRAPH_DISTANCE_HEIGHT) - 3,3,DashStyle.Solid);
                }

                // Axis labels sit left of graph x 0 (screen x 70); speed labels are 26 dots apart,
                // matching 20 km/h at 1.3 dots per km/h, e.g. 160 at y 5 and 140 at y 31.
                DrawString(g,"速",2,80);
                DrawString(g,"度",2,140);
                DrawString(g,"[km/h]",10,5);
                DrawString(g,"160",50,5);
                DrawString(g,"140",50,31);
                DrawString(g,"120",50,57);
                DrawString(g,"100",50,83);
                DrawString(g, " 80", 50, 109);
                DrawString(g, " 60", 50, 135);
                DrawString(g, " 40", 50, 161);
                DrawString(g, " 20", 50, 187);
                DrawString(g, "距",2, 260);
                DrawString(g, "離",2, 285);
                // Only the top (y 245) and bottom (y 295) of the distance graph are labelled.
                DrawString(g, "  5",50,245);
                DrawString(g, "  0",50,295);
                DrawString(g, "[km]",30,245);
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフを作成
        /// </summary>
        private void DrawGraph() {
            // A new bitmap, transparent until drawn on, is filled each time and placed in Image
            // over the frame in BackgroundImage.
            try {
                //格納するビットマップ
                Bitmap bmp = new Bitmap(Pic_Graph.Width,Pic_Graph.Height);
                //ビットマップ格納用のGraphics作成
                using(Graphics g = Graphics.FromImage(bmp)) {
                    DrawGraphBitmap(g,true);
                }
                // The previous data layer is released once the new one is shown.
                Image old = Pic_Graph.Image;
                Pic_Graph.Image = bmp;
                if(old != null) {
                    old.Dispose();
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// 折線グライにして、３要素のグラフを描く
        /// </summary>
        /// <param name="g">描画対象のキャンバス</param>
        /// <param name="dsp">画面表示が印刷(不要な補助線の表示)</param>
        private void DrawGraphBitmap(Graphics g,bool dsp) {
            // Draw order: time labels, speed line (which also finds the window's highest sample),
            // distance line, guide on screen only, the max-speed marker, then restart markers. dsp
            // false is the print path.
            try {
                using(Pen pen = new Pen(Color.Blue,1f)) {
                    // On paper the data lines are black instead of blue.
                    if(!dsp) {
                        pen.Color = Color.Black;
                    }

                    //グラフ上の目盛数呂横軸目盛線引く
                    //================================
                    DrawGraphScale(g);
                    int maxspeed = 0;
                    int maxspeedX = 0;

                    //速度グラフを描く
                    //================================
                    DrawGraphSpeed(g,pen,ref maxspeed,ref maxspeedX);

                    //走行距離グラフを描く
                    //================================
                    DrawGraphDistance(g,pen);

                    //ガイドラインを描く(印刷の場合は画面表示の設定なので不要)
                    if(dsp) {
                        //ガイドラインを描く
                        DrawGuideLine(g,mGuidePosition.X,mGuidePosition.Y);
                    }

                    //図表上の最高速度の矢印に表示文字を出す
                    DrawMaxSpeed(g,maxspeed,maxspeedX);

                    //グラフ上の再始動地点情報を作成する
                    //==================================
                    DrawReStart(g);
                }
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフ上の目盛数呂横軸目盛線引く
        /// </summary>
        /// <param name="g"></param>
        private void DrawGraphScale(Graphics g) {
            // Time labels belong to the data layer, not the frame, because they change with
            // mDispTime while scrolling.
            switch(mMode) {
                case DspMode.Dsp24h:
                    DrawGraphScale24h(g);
                    break;
                case DspMode.Dsp8h:
                    DrawGraphScale8h(g);
                    break;
                case DspMode.Dsp12m:
                    DrawGraphScale12m(g);
                    break;
                case DspMode.Dsp4m:
                    DrawGraphScale4m(g);
                    break;
                default:
                    DrawGraphScale24h(g);
                    break;
            }
        }
        /// <summary>
        /// グラフ上の横軸目盛線引く、24時間表示モード
        /// </summary>
        /// <param name="g"></param>
        private void DrawGraphScale24h(Graphics g) {
            // Labels every second hour, i = 0, 2, … 24, 60 dots apart; each starts 12 dots left of
            // its line, the constant GRAPH_TIME_SCALE_CNT_12M serving as that offset.
            try {
                for(int i = 0; i <= GRAPH_TIME_SCALE_CNT_24H; i++) {
                    if(i % 2 == 0) {
                        DateTime scaletime = mDispTime.AddHours(i);
                        DrawString(g,scaletime.ToString("HH:mm"),GetDrawX((i * 30) - GRAPH_TIME_SCALE_CNT_12M),230);
                    }
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフ上の横軸目盛線引く、8時間表示モード
        /// </summary>
        /// <param name="g"></param>
        private void DrawGraphScale8h(Graphics g) {
            try {
                // Nine labels, one per hour, 90 dots apart.
                for(int i = 0; i <= 8; i++) {
                    DateTime scaletime = mDispTime.AddHours(i);
                    DrawString(g, scaletime.ToString("HH:mm"), GetDrawX((i * 90) - GRAPH_TIME_SCALE_CNT_12M), 230);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフ上の横軸目盛線引く、12分間表示モード
        /// </summary>
        /// <param name="g"></param>
        private void DrawGraphScale12m(Graphics g) {
            try {
                // Thirteen labels, one per minute, 60 dots apart.
                for(int i = 0; i <= GRAPH_TIME_SCALE_CNT_12M; i++) {
                    DateTime scaletime = mDispTime.AddMinutes(i);
                    DrawString(g,scaletime.ToString("HH:mm"),GetDrawX((i * 60) - GRAPH_TIME_SCALE_CNT_12M),230);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフ上の横軸目盛線引く、4分間表示モード
        /// </summary>
        /// <param name="g"></param>
        private void DrawGraphScale4m(Graphics g) {
            try {
                // Five labels, one per minute, 180 dots apart; HH:mm has no seconds, so each label
                // shows the minute of mDispTime plus i.
                for(int i = 0; i <= GRAPH_TIME_SCALE_CNT_4M; i++) {
                    DateTime scaletime = mDispTime.AddMinutes(i);
                    DrawString(g,scaletime.ToString("HH:mm"),GetDrawX((i * 180) - GRAPH_TIME_SCALE_CNT_12M),230);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// 速度グラフを描く
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="maxspeed">表示範囲の最高速度</param>
        /// <param name="maxspeedX">表示範囲の最高速度時間x座標</param>
        private void DrawGraphSpeed(Graphics g,Pen pen,ref int maxspeed,ref int maxspeedX) {
            // Plots one speed value per dot, x 0 to 720, and returns through the ref parameters
            // the window's highest sample and its graph x.
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;    // アンチエイリアス補正有効
            List<Point> pointlist = new List<Point>();

                //表示範囲の最高速度を求める
                int dispstart = GetGraphDispStart();
                int dispend = GetGraphDispEnd();

                int maxspeed2 = 0;
                int maxindex = 0;
                // Indices are checked against PlotData, so a window reaching past either end of
                // the data only scans existing samples.
                for(int i = dispstart; i <= dispend; i++) {
                    if(mGraphData.PlotData.Length > i && i >= 0 && mGraphData.PlotData[i].Speed > maxspeed2) {
                        maxspeed2 = mGraphData.PlotData[i].Speed;
                        maxindex = i;
                    }
                }
                // Only a speed strictly greater than the running maximum replaces it, so ties keep
                // the earliest sample; the raw value is divided by ten before DrawMaxSpeed places
                // it with GetSpeedGraphY. With no positive speed maxspeed stays 0 and no marker is
                // drawn.
                maxspeed = maxspeed2 / 10;
                // The marker's x comes from the sample's own time through GetTimeforGraphX, not
                // from a dot index.
                maxspeedX = GetTimeforGraphX(mGraphData.PlotData[maxindex].Time);
                // 721 points, both ends of the axis included; speeds above 160 are clamped by
                // GetGraphXforSpeed to the top of the frame.
                for(int j = 0; j < GRAPH_WIDTH + 1; j++) {
                    // 走行速度
                    int speed = GetGraphXforSpeed(j);
                    DateTime timeX = GetGraphXforTime(j);
                    // Dots whose time lies outside the recording are left out, so the line starts
                    // and ends where the data does instead of being drawn at zero.
                    if(mGraphData.StartTime <= timeX && mGraphData.EndTime >= timeX) {
                        pointlist.Add(new Point(GetDrawX(j),GetDrawYSpeed(GetSpeedGraphY(speed))));
                    }
                }
                GraphLine(g,pen,pointlist);
                g.SmoothingMode = SmoothingMode.None; // アンチエイリアス補正無効
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// 走行距離グラフを描く
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        private void DrawGraphDistance(Graphics g,Pen pen) {
            // Draws cumulative distance as a zigzag: the value climbs from 0 to 50 dots through
            // one 50-unit band of distance, falls back through the next, and so on, so any total
            // fits the 50-dot graph.
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias; // アンチエイリアス補正有効
            List<Point> pointlist = new List<Point>();
            
                // 走行距離
                // 走行距離 累積値を　GET

                int drawX,drawY;
                int olddist = 0;
                for(int i = 0; i < GRAPH_WIDTH + 1; i++) {
                    // drawX holds the cumulative distance here, not a coordinate; the -1 returned
                    // for dots outside the recording is raised to 0.
                    drawX = GetGraphXforDistance(i);
                    if(drawX < 0) {
                        drawX = 0;
                    }
                    // When the distance enters a new 50-unit band since the previous dot, the
                    // point snaps to an edge, 0 for even bands and 50 for odd, e.g. 48 then 52
                    // plots 50.
                    if(drawX / 50 != olddist / 50) {
                        if(drawX / 50 % 2 == 0) {
                            drawY = 0;
                        } else {
                            drawY = 50;
                        }
                    } else {
                        // Within a band even bands rise and odd bands fall: 30 plots 30, 70 plots
                        // 50 - 20 = 30, 120 plots 20.
                        if(drawX / 50 % 2 == 0) {
                            drawY = drawX % 50;
                        } else {
                            drawY = 50 - (drawX % 50);
                        }
                    }
                    olddist = drawX;

                    DateTime timeX = GetGraphXforTime(i);

                    // Same time filter as the speed line, so both lines cover the same dots.
                    if(mGraphData.StartTime <= timeX && mGraphData.EndTime >= timeX) {
                        pointlist.Add(new Point(GetDrawX(i),GetDrawYDistance(drawY)));
                    }
                }
                GraphLine(g,pen,pointlist);
                g.SmoothingMode = SmoothingMode.None; // アンチエイリアス補正無効
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// ガイドラインを描く
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void DrawGuideLine(Graphics g,int x,int y) {
            try {
                // Guides outside the plotted dots 70 to 790 are not drawn; that is how a guide
                // scrolled out of the window disappears.
                if(x < 70 || x > 790) {
                    return;
                }
                // Two-dot red vertical line through both graphs, plus a horizontal line across the
                // speed graph at the guide's speed.
                using(Pen pen = new Pen(Color.Red,2f)) {
                    //ガイドライン縦線
                    g.DrawLine(pen,x,GetDrawYSpeed(GRAPH_SPEED_HEIGHT),x,GetDrawYSpeed(0));    //速度グラフ
                    g.DrawLine(pen,x,GetDrawYDistance(GRAPH_DISTANCE_HEIGHT),x,GetDrawYDistance(0));  //距離グラフ
                    //ガイドライン横線
                    g.DrawLine(pen,GetDrawX(0),y,GetDrawX(720),y);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// 図表上の最高速度の矢印に表示文字を出す
        /// </summary>
        /// <param name="g"></param>
        /// <param name="maxspeed"></param>
        private void DrawMaxSpeed(Graphics g,int maxspeed,int maxspeedX) {
            try {
                // Draws a ▼ character over the highest point of the window's speed line; the -6
                // and -10 offsets move the glyph's top-left corner so it lands above the point.
                if(maxspeed > 0) {
                    int x = GetDrawX(maxspeedX) - 6;
                    int y = GetDrawYSpeed(GetSpeedGraphY(maxspeed)) - 10;
                    DrawString(g,"▼",x,y); //文字描画の方法ではサイズが小さすぎる
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// グラフ上の再始動地点情報を作成する
        /// </summary>
        /// <param name="g"></param>
        private void DrawReStart(Graphics g) {
            // Marks with ▲ each sample where speed becomes positive after at least 1200
            // consecutive samples at 0 or below, which is ten minutes at the two samples per
            // second used in this form.
            try {
                int dispstart = GetGraphDispStart();
                int dispend = GetGraphDispEnd();
                int tempoff = 0;
                // The whole PlotData is scanned, not just the window, so a stop that began before
                // the window still counts; only restarts strictly inside the window's index range
                // are drawn.
                for(int i = 0; i < mGraphData.PlotData.Length; i++) {
                    if(mGraphData.PlotData[i].Speed <= 0) {
                        tempoff++;
                        continue;
                    }
                    //再始動
                    if(tempoff > 0) {
                        // Example: 1300 stopped samples followed by a moving one at an index
                        // between dispstart and dispend draws a marker; 1199 stopped samples draw
                        // none.
                        if(tempoff >= (60 * 2 * 10) && i > dispstart && i < dispend) {
                            //drawx表示開始時刻をスタートに、表示速度ごとに何点が打たれるか
                            DateTime moji = mGraphData.PlotData[i].Time;
                            int drawx;
                            // Half-second steps from the window start to the restart, divided by
                            // samples per dot as in GetTimeforGraphX.
                            int xxx = (int)((moji - mDispTime).TotalMilliseconds / 500);
                            switch(mMode) {
                                case DspMode.Dsp24h:
                                    drawx = xxx / (DISP_DATACNT_DSP24H / GRAPH_WIDTH);
                                    break;
                                case DspMode.Dsp8h:
                                    drawx = xxx / (DISP_DATACNT_DSP8H / GRAPH_WIDTH);
                                    break;
                                case DspMode.Dsp12m:
                                    drawx = xxx / (DISP_DATACNT_DSP12M / GRAPH_WIDTH);
                                    break;
                                case DspMode.Dsp4m:
                                    // At 4 minutes one sample is 1.5 dots (720 / 480), so
                                    // multiplying by 3/2 keeps integer math: a restart 60 s after
                                    // mDispTime gives 120 × 3 / 2 = 180, the first minute line.
                                    drawx = xxx * 3 / 2;
                                    break;
                                default:
                                    drawx = xxx / (DISP_DATACNT_DSP24H / GRAPH_WIDTH);
                                    break;
                            }
                            // Drawn with its top at the speed axis, y 218, so the mark hangs below
                            // the axis beside the ticks.
                            DrawString(g,"▲",GetDrawX(drawx) - 6,GRAPH_SPEED_BASE_Y);
                        }
                        // Any stop run, long or short, is reset once movement resumes.
                        tempoff = 0;
                    }
                }
            }
            catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// 水平線－（ガイドバー等の描画）
        /// </summary>
        /// <param name="g">描画エリア</param>
        /// <param name="x">開始ｘ座標</param>
        /// <param name="y">開始ｙ座標</param>
        /// <param name="len">線の長さ</param>
        /// <param name="dash">スタイル</param>
        private void HorizontalLine(Graphics g,int x,int y,int len,DashStyle dash = DashStyle.Solid) {
            // Each line gets its own black 1-dot pen with the requested dash style, disposed right
            // after drawing.
            try {
                using(Pen pen = new Pen(Color.Black,1f)) {
                    pen.DashStyle = dash;
                    g.DrawLine(pen,x,y,x + len,y);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// 垂直線｜（ガイドバー等の描画）
        /// </summary>
        /// <param name="g">描画エリア</param>
        /// <param name="x">開始ｘ座標</param>
        /// <param name="y">開始ｙ座標</param>
        /// <param name="len">線の長さ</param>
        /// <param name="dash">スタイル</param>
        private void VerticalLine(Graphics g,int x,int y,int len,DashStyle dash = DashStyle.Solid) {
            try {
                using(Pen pen = new Pen(Color.Black,1f)) {
                    pen.DashStyle = dash;
                    g.DrawLine(pen,x,y,x,y + len);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// 折線の作成
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="pointlist"></param>
        private void GraphLine(Graphics g,Pen pen,List<Point> pointlist) {
            try {
                // Connects consecutive points only; with fewer than two points nothing is drawn.
                for(int i = 0; i < pointlist.Count - 1; i++) {
                    g.DrawLine(pen,pointlist[i],pointlist[i + 1]);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 文字の作成
        /// </summary>
        /// <param name="g"></param>
        /// <param name="str"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void DrawString(Graphics g,string str,int x,int y) {
            try {
                // Every label uses a new 9-point font and black brush, created and disposed per
                // call.
                using(Font font = new Font("MS UI Gothic",9f)) {
                    using(Brush brush = new SolidBrush(Color.Black)) {
                        g.DrawString(str,font,brush,x,y);
                    }
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// スクロールバーを設定する
        /// </summary>
        private void SetScl() {
            // Scroll units are hours in the 24 h and 8 h modes and minutes in the 12 and 4 minute
            // modes, matching UpdateDispStartTime, which turns the value back into mDispTime.
            try {
                int cnt;            //最大値
                int clgCnt;         //大きい方の移動値
                int cnt2;           //現在の値

                switch(mMode) {
                    case DspMode.Dsp24h:
                        clgCnt = GRAPH_TIME_SCALE_CNT_24H;   //24時間
                        TimeSpan d24 = mDispTimeEnd - mDispTimeStart;
                        // The cast applies to TotalMinutes before dividing by 60. Example: bounds
                        // 00:00 to 18:00 with mDispTime 09:00 give Maximum 17 and Value 9.
                        cnt = (int)d24.TotalMinutes / 60 - 1;   //最大値
                        TimeSpan d = mDispTime - mDispTimeStart;
                        cnt2 = (int)d.TotalMinutes / 60;
                        break;
                    case DspMode.Dsp8h:
                        clgCnt = GRAPH_TIME_SCALE_CNT_8H;   //8時間
                        TimeSpan d8 = mDispTimeEnd - mDispTimeStart;
                        cnt = (int)d8.TotalMinutes / 60 - 1;   //最大値
                        TimeSpan d88 = mDispTime - mDispTimeStart;
                        cnt2 = (int)d88.TotalMinutes / 60;
                        break;
                    case DspMode.Dsp12m:
                        clgCnt = GRAPH_TIME_SCALE_CNT_12M;  //12分間
                        TimeSpan d12 = mDispTimeEnd - mDispTimeStart;
                        // Same bounds in minutes: 00:00 to 18:00 gives Maximum 1079, and mDispTime
                        // 09:47 gives Value 587.
                        cnt = (int)d12.TotalMinutes - 1;   //最大値
                        TimeSpan d1 = mDispTime - mDispTimeStart;
                        cnt2 = (int)d1.TotalMinutes;
                        break;
                    case DspMode.Dsp4m:
                        clgCnt = GRAPH_TIME_SCALE_CNT_4M;   //4分間
                        TimeSpan d4 = mDispTimeEnd - mDispTimeStart;
                        cnt = (int)d4.TotalMinutes - 1;   //最大値
                        TimeSpan d2 = mDispTime - mDispTimeStart;
                        cnt2 = (int)d2.TotalMinutes;
                        break;
                    default:
                        clgCnt = GRAPH_TIME_SCALE_CNT_24H;
                        cnt = (int)(mDispTimeEnd - mDispTimeStart).TotalMinutes / 60 - 1;
                        cnt2 = (int)(mDispTime - mDispTimeStart).TotalMinutes / 60;
                        break;
                }
                // Maximum is set before Value; a Value outside Minimum..Maximum makes the scroll
                // bar throw, which is logged and leaves SmallChange and LargeChange as they were.
                Scl_Graph.Minimum = 0;          //最小位置
                Scl_Graph.Maximum = cnt;        //最大位置
                Scl_Graph.Value = cnt2;         //現在の位置
                Scl_Graph.SmallChange = 1;      //左右クリック時の値
                // A WinForms scroll bar lets the user reach at most Maximum - LargeChange + 1, so
                // LargeChange (24, 8, 12 or 4) also limits how far right the window scrolls.
                Scl_Graph.LargeChange = clgCnt; //左右クリック時の値
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// グラフのマウス操作ガイドラインポインター表示
        /// </summary>
        /// <param name="show"></param>
        private void ShowTipGuide(bool show) {
            // Shows the guide's time and speed beside the guide point, or hides the tip when show
            // is false or the guide is outside dots 70 to 790.
            try {
                if(show) {
                    if(mGuidePosition.X < GRAPH_SPEED_BASE_X || mGuidePosition.X > (GRAPH_WIDTH + GRAPH_SPEED_BASE_X)) {
                        Tip_Guide.Hide(Pic_Graph);
                    } else {
                        //0.5秒単位に切り捨て
                        //表示したい秒
                        DateTime gtime = mGuideTime;
                        // Rounds the time down to a half second: .730 becomes .500 and .420
                        // becomes .000, so the one-decimal format shows .5 or .0.
                        if(gtime.Millisecond >= 500) {
                            gtime = gtime.AddMilliseconds((gtime.Millisecond - 500) * -1);
                        } else {
                            gtime = gtime.AddMilliseconds(gtime.Millisecond * -1);
                        }
                        // Example text: "09:02:00.0 64km/h", placed 15 dots right of and 30 dots
                        // above the guide point in Pic_Graph coordinates.
                        Tip_Guide.Show(gtime.ToString("HH:mm:ss.f") + " " + mGuideSpeed.ToString() + "km/h",Pic_Graph,mGuidePosition.X + 15,mGuidePosition.Y - 30);
                    }
                } else {
                    Tip_Guide.Hide(Pic_Graph);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// ラジオボタンの選択色を変更する
        /// </summary>
        private void SetBackColorDsp() {
            // The selected button gets light blue (128, 128, 255), the others the system control
            // colour; the default branch marks 24 h.
            switch(mMode) {
                case DspMode.Dsp24h:
                    Btn_Dsp24h.BackColor = Color.FromArgb(128,128,EDIT_MAX);
                    Btn_Dsp8h.BackColor = SystemColors.Control;
                    Btn_Dsp12m.BackColor = SystemColors.Control;
                    Btn_Dsp4m.BackColor = SystemColors.Control;
                    break;
                case DspMode.Dsp8h:
                    Btn_Dsp24h.BackColor = SystemColors.Control;
                    Btn_Dsp8h.BackColor = Color.FromArgb(128,128,EDIT_MAX);
                    Btn_Dsp12m.BackColor = SystemColors.Control;
                    Btn_Dsp4m.BackColor = SystemColors.Control;
                    break;
                case DspMode.Dsp12m:
                    Btn_Dsp24h.BackColor = SystemColors.Control;
                    Btn_Dsp8h.BackColor = SystemColors.Control;
                    Btn_Dsp12m.BackColor = Color.FromArgb(128,128,EDIT_MAX);
                    Btn_Dsp4m.BackColor = SystemColors.Control;
                    break;
                case DspMode.Dsp4m:
                    Btn_Dsp24h.BackColor = SystemColors.Control;
                    Btn_Dsp8h.BackColor = SystemColors.Control;
                    Btn_Dsp12m.BackColor = SystemColors.Control;
                    Btn_Dsp4m.BackColor = Color.FromArgb(128,128,EDIT_MAX);
                    break;
                default:
                    Btn_Dsp24h.BackColor = Color.FromArgb(128,128,EDIT_MAX);
                    Btn_Dsp8h.BackColor = SystemColors.Control;
                    Btn_Dsp12m.BackColor = SystemColors.Control;
                    Btn_Dsp4m.BackColor = SystemColors.Control;
                    break;
            }
        }
        #endregion
        #region グラフ座標変換
        /// <summary>
        /// グラフ上の速度y座標から表示y座標に変換(上グラフ)
        /// </summary>
        /// <param name="speed">グラフ上の速度y座標</param>
        /// <returns>ドット</returns>
        private int GetSpeedGraphY(int speed) {
            // Example: 100 km/h gives 130 dots, which GetDrawYSpeed turns into screen y 218 - 130
            // = 88; the cast truncates, so 15 km/h gives 19.
            return (int)(1.3 *  speed);  //13ドット/10km/h  1.3倍
        }
        /// <summary>
        /// 表示x座標からグラフ上の場所かをx座標に変換(グラフ共通)
        /// </summary>
        /// <param name="drawX">表示x座標</param>
        /// <returns>グラフ上の０ｘ座標を０とした場合の相対値、マイナスはグラフエリア外を示す</returns>
        private int GetGraphX(int drawX) {
            // Screen x 70 is graph x 0; values below 0 or above 720 fall outside the plotted area.
            int ret = drawX - GRAPH_SPEED_BASE_X;
            return ret;
        }
        /// <summary>
        /// グラフ上のx座標から、表示ｘ座標に変換（グラフ共通）
        /// </summary>
        /// <param name="graphX">グラフ上のx座標</param>
        /// <returns>実際の表示ドット</returns>
        private int GetDrawX(int graphX) {
            int ret = graphX + GRAPH_SPEED_BASE_X;
            return ret;
        }
        /// <summary>
        /// 表示y座標から、上グラフ上の値ｙ座標に変換する
        /// </summary>
        /// <param name="drawY">表示y座標</param>
        /// <returns>実際の表示ドット</returns>
        private int GetGraphYSpeed(int drawY) {
            // Same formula as GetDrawYSpeed, since the flip is its own inverse: screen y 10 gives
            // 208 (top), 218 gives 0, anything below the axis is negative.
            int ret = GRAPH_SPEED_BASE_Y - drawY;
            return ret;
        }
        /// <summary>
        /// 上グラフのy座標から表示y座標に変換する
        /// </summary>
        /// <param name="graphY">上グラフのy座標</param>
        /// <returns>表示y座標</returns>
        private int GetDrawYSpeed(int graphY) {
            int ret = GRAPH_SPEED_BASE_Y - graphY;
            return ret;
        }
        /// <summary>
        /// 下のグラフのy座標から表示y座標に変換する
        /// </summary>
        /// <param name="graphY">下グラフのy座標</param>
        /// <returns>表示y座標</returns>
        private int GetDrawYDistance(int graphY) {
            // Distance zero lies at screen y 300 and the top, 50, at y 250.
            int ret = GRAPH_DISTANCE_BASE_Y - graphY;
            return ret;
        }
        /// <summary>
        /// グラフ座標xに対して最もあった走行速度ドットを求める
        /// </summary>
        /// <param name="graphX">グラフx座標</param>
        /// <returns>走行速度[km/h]</returns>
        private int GetGraphXforSpeed(int graphX) {
            // Returns 0 for dots whose time lies outside the recording, otherwise the speed at the
            // matching sample, capped at 160.
            int ret = 0;

            try {
                int i = GetDrawXforIndex(graphX);

                if(i >= 0) {
                    ret = mGraphData.GetSpeed(i);
                    if(ret > GRAPH_MAX_SPEED) {
                        ret = GRAPH_MAX_SPEED;
                    }
                } else {
                    ret = 0;
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// グラフ座標xに対して最もあった走行距離ドットを求める
        /// </summary>
        /// <param name="graphX">グラフx座標</param>
        /// <returns>累積距離</returns>
        private int GetGraphXforDistance(int graphX) {
            // Returns -1 outside the recording, so callers can tell it apart from a real distance
            // of 0.
            int ret = 0;
            try {
                int i = GetDrawXforIndex(graphX);

                if(i >= 0) {
                    ret = mGraphData.GetDistance(i);
                } else {
                    //range外
                    ret = -1;
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// グラフ座標xに対して最もあったDLデータインデックスを求める
        /// </summary>
        /// <param name="graphX">グラフx座標</param>
        /// <returns>DLデータインデックス</returns>
        private int GetDrawXforIndex(int graphX) {
            // Maps a dot to its sample index through its time: half-seconds since the recording
            // start, truncated. Example at 12 min with mDispTime 10 minutes after the start: graph
            // x 30 is 10 min 30 s in, index 1260.
            TimeSpan ts = new TimeSpan();
            try {
                //表示したい秒
                DateTime gtime = GetGraphXforTime(graphX);
                // Times before the start or after the end give -1.
                if(mGraphData.StartTime > gtime || mGraphData.EndTime < gtime) {
                    return -1;
                }
                ts = gtime - mGraphData.StartTime;
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return (int)(ts.TotalSeconds * 2);
        }
        /// <summary>
        /// グラフ座標xに対して最もあった表示時間を求める
        /// </summary>
        /// <param name="drawX">表示座標x</param>
        /// <returns>表示時間</returns>
        private DateTime GetDrawXforTime(int drawX) {
            // Screen-x form of GetGraphXforTime, used by UpdateGuideInfo.
            return GetGraphXforTime(GetGraphX(drawX));
        }
        /// <summary>
        /// グラフ座標xに対して最もあった表示時間を求める
        /// </summary>
        /// <param name="graphX">グラフx座標</param>
        /// <returns>表示時間</returns>
        private DateTime GetGraphXforTime(int graphX) {
            // Dot to time: graphX × samples per dot × 500 ms after mDispTime. At 24 h x 360 is
            // mDispTime + 12 h; at 4 min x 3 is mDispTime + 1 s. An unlisted mode returns
            // DateTime(0).
            DateTime ret = new DateTime(0);
            try {
                switch(mMode) {
                    case DspMode.Dsp24h:
                        ret = mDispTime.AddMilliseconds(graphX * (DISP_DATACNT_DSP24H / GRAPH_POINT_CNT) * 500);
                        break;
                    case DspMode.Dsp8h:
                        ret = mDispTime.AddMilliseconds(graphX * (DISP_DATACNT_DSP8H / GRAPH_POINT_CNT) * 500);
                        break;
                    case DspMode.Dsp12m:
                        ret = mDispTime.AddMilliseconds(graphX * (DISP_DATACNT_DSP12M / GRAPH_POINT_CNT) * 500);
                        break;
                    case DspMode.Dsp4m:
                        ret = mDispTime.AddMilliseconds(graphX * ((double)DISP_DATACNT_DSP4M / GRAPH_POINT_CNT) * 500);
                        break;
                }
            } catch (Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// グラフ時刻に対して最もあったグラフｘ座標を求める
        /// </summary>
        /// <param name="time">表示時間</param>
        /// <returns>グラフx座標</returns>
        private int GetTimeforGraphX(DateTime time) {
            // Time to dot, the inverse of GetGraphXforTime: half-seconds since mDispTime divided
            // by samples per dot, truncated toward zero. Example at 24 h: 09:03:10 with mDispTime
            // 09:00 is 380 / 240 = 1. A time less than one dot before the window also gives 0.
            int ret = 0;

            try {
                int xxx = (int)((time - mDispTime).TotalMilliseconds / 500);
                switch(mMode) {
                    case DspMode.Dsp24h:
                        ret = xxx / (DISP_DATACNT_DSP24H / GRAPH_WIDTH);
                        break;
                    case DspMode.Dsp8h:
                        ret = xxx / (DISP_DATACNT_DSP8H / GRAPH_WIDTH);
                        break;
                    case DspMode.Dsp12m:
                        ret = xxx / (DISP_DATACNT_DSP12M / GRAPH_WIDTH);
                        break;
                    case DspMode.Dsp4m:
                        // The divisor 480/720 is 0.667 in double, so 60 s (120 half-seconds) gives
                        // 180 dots.
                        ret = (int)(xxx / ((double)DISP_DATACNT_DSP4M / GRAPH_WIDTH));
                        break;
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// 走行距離グラフのX座標から１秒先走行データが無い最終走行距離を算定する
        /// </summary>
        /// <returns></returns>
        private int GetGraphXFinalDistance() {  
            int ret = 0;    //距離
            try {
                int d;
                for(int i = GRAPH_WIDTH; i >= 0; i--) {
                    //１秒先走行データが無い最終走行距離を求める
                    d = GetGraphXforDistance(i);
                    if(d > 0) {
                        ret = d;
                        break;
                    }
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        #endregion
        #region 時間系
        /// <summary>
        /// 表示時刻から、記録データが存在する表示時刻開始時刻を作る
        /// </summary>
        /// <param name="para"></param>
        /// <param name="first"></param>
        /// <returns></returns>
        private DateTime MakeDispTimeStart(DateTime para,bool first = false) {
            // Truncates a time to the start of its display unit. With first it goes to midnight of
            // the same day whatever the mode, e.g. 13:47:25 becomes 00:00:00; only hours, minutes
            // and seconds are subtracted, so any fraction of a second stays.
            DateTime ret = new DateTime(0);

            try {
                if(first) {
                    ret = para.AddHours(para.Hour * -1);
                    ret = ret.AddMinutes(para.Minute * -1);
                    ret = ret.AddSeconds(ret.Second * -1);
                } else {
                    // Otherwise 24 h and 8 h truncate to the hour and 12 and 4 minutes to the
                    // minute; an unlisted mode returns DateTime(0).
                    switch(mMode) {
                        case DspMode.Dsp24h:
                        case DspMode.Dsp8h:
                            ret = para.AddMinutes(para.Minute * -1);
                            ret = ret.AddSeconds(ret.Second * -1);
                            break;
                        case DspMode.Dsp12m:
                        case DspMode.Dsp4m:
                            ret = para.AddSeconds(para.Second * -1);
                            break;
                    }
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// 表示時刻から、記録データが存在する表示時刻終了時刻を作る
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        private DateTime MakeDispTimeEnd(DateTime para) {
            // Rounds an end time up to the next display unit unless it already lies on one.
            DateTime ret = para;

            try {
                switch(mMode) {
                    case DspMode.Dsp24h:
                    case DspMode.Dsp8h:
                        // Example at 24 h or 8 h: 17:20:05 becomes 18:00:00, while 17:00:00 stays;
                        // at the minute modes 17:20:05 becomes 17:21:00.
                        if(para.Minute > 0 || para.Second > 0) {
                            ret = para.AddMinutes(para.Minute * -1);
                            ret = ret.AddSeconds(ret.Second * -1);
                            ret = ret.AddHours(1);
                        }
                        break;
                    case DspMode.Dsp12m:
                    case DspMode.Dsp4m:
                        if(para.Second > 0) {
                            ret = para.AddSeconds(para.Second * -1);
                            ret = ret.AddMinutes(1);
                        }
                        break;
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// 表示開始時刻のグラフが更新されるかフラグ判断し、表示開始時刻を更新する
        /// </summary>
        /// <param name="sclval"></param>
        private void UpdateDispStartTime(int sclval) {
            // Scroll value back to window start in the same units as SetScl: hours for 24 h and 8
            // h, minutes for 12 and 4 minutes, counted from mDispTimeStart.
            switch(mMode) {
                case DspMode.Dsp24h:
                    mDispTime = mDispTimeStart.AddHours(sclval);
                    break;
                case DspMode.Dsp8h:
                    mDispTime = mDispTimeStart.AddHours(sclval);
                    break;
                case DspMode.Dsp12m:
                    mDispTime = mDispTimeStart.AddMinutes(sclval);
                    break;
                case DspMode.Dsp4m:
                    mDispTime = mDispTimeStart.AddMinutes(sclval);
                    break;
                default:
                    mDispTime = mDispTimeStart.AddHours(sclval);
                    break;
            }
        }
        /// <summary>
        /// 表示範囲の最初のデータインデックスを求める
        /// </summary>
        /// <returns></returns>
        private int GetGraphDispStart() {
            // The index lookup is left to ClsGraphData.GetDataIndex; GetGraphDispEnd uses the same
            // lookup on the window end.
            return mGraphData.GetDataIndex(mDispTime);
        }
        /// <summary>
        /// 表示範囲の最後のデータインデックスを求める
        /// </summary>
        /// <returns></returns>
        private int GetGraphDispEnd() {
            DateTime end = new DateTime(0);
            int ret = 0;
            try {
                // The window end is mDispTime plus the mode's full length, matching the 720-dot
                // axis; with an unlisted mode end stays DateTime(0).
                switch(mMode) {
                    case DspMode.Dsp24h:
                        end = mDispTime.AddHours(24);
                        break;
                    case DspMode.Dsp8h:
                        end = mDispTime.AddHours(8);
                        break;
                    case DspMode.Dsp12m:
                        end = mDispTime.AddMinutes(12);
                        break;
                    case DspMode.Dsp4m:
                        end = mDispTime.AddMinutes(4);
                        break;
                }
                ret = mGraphData.GetDataIndex(end);
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// ガイドライン情報を更新する y座標を走行速度から算出
        /// </summary>
        /// <param name="drawX">ガイドラインx座標</param> 
        private void UpdateGuideInfo(int drawX) {
            try {
                // Recomputes all three guide fields from a screen x: the time under that dot, the
                // clamped speed there and the point on the speed line; the time overload also ends
                // here.
                mGuideTime = GetDrawXforTime(drawX);
                mGuideSpeed = GetGraphXforSpeed(GetGraphX(drawX));
                //ガイドラインの座標
                mGuidePosition.X = drawX;
                // Y follows the plotted line: a speed of 0, or a dot outside the recording, puts
                // the guide on the axis at y 218.
                mGuidePosition.Y = GetDrawYSpeed(GetSpeedGraphY(mGuideSpeed));
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// ガイドライン情報を更新する 表示開始時刻、表示終了時刻限界より１つ外の表示時刻の場合y座標を０とする。
        /// </summary>
        /// <param name="time">ガイドライン時刻</param>
        private void UpdateGuideInfo(DateTime time) {
            try {
                // Snaps the time to a dot, so mGuideTime afterwards is that dot's time, not the
                // argument: at 24 h with mDispTime 09:00, 09:03:10 becomes x 71 and the guide time
                // 09:02:00.
                int drawX = GetDrawX(GetTimeforGraphX(time));
                UpdateGuideInfo(drawX);
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        #endregion
        #region 文字列
        /// <summary>
        /// 記録時間の表示文字列
        /// </summary>
        /// <param name="recordtime"></param>
        /// <returns></returns>
        private string RecordTimeToString(int recordtime) {
            string ret;
            // Seconds to minutes:seconds with minutes unpadded; anything over 59999 s (999:59)
            // prints as the capped text.
            if(recordtime > 59999) {
                ret = "999:59<";
            } else {
                //秒を、00:00形式に変換する
                int min = recordtime / 60;
                // Example: 3725 s gives 62:05. Math.Abs keeps the sign of a negative remainder out
                // of the seconds, so -65 gives -1:05.
                ret = min.ToString("0") + ":" + Math.Abs(recordtime % 60).ToString("00");
            }
            return ret;
        }
        /// <summary>
        /// 走行距離の表示文字列
        /// </summary>
        /// <param name="distance"></param>
        /// <returns></returns>
        private string DistanceToString(double distance) {
            string ret;
            // Values up to 99999.9 show one decimal and the unit; larger ones print as the capped
            // text.
            if(distance > 99999.9) {
                ret = "99999.9<km";
            } else {
                ret = distance.ToString("0.0") + "km";
            }
            return ret;
        }
        /// <summary>
        /// 走行距離の表示文字列
        /// </summary>
        /// <param name="distance"></param>
        /// <returns></returns>
        private string GraphDistanceToString(double distance) {
            string ret;
            // The window distance has a lower cap, 9999.9, than the trip total.
            if(distance > 9999.9) {
                ret = "9999.9<km";
            } else {
                ret = distance.ToString("0.0") + "km";
            }
            return ret;
        }
        /// <summary>
        /// 走行時間の表示文字列
        /// </summary>
        /// <param name="drivetime"></param>
        /// <returns></returns>
        private string DriveTimeToString(int drivetime) {
            string ret;
            // Same minutes:seconds format and 59999 s cap as RecordTimeToString.
            if(drivetime > 59999) {
                ret = "999:59<";
            } else {
                //秒を、00:00形式に変換する
                int min = drivetime / 60;
                ret = min.ToString("0") + ":" + Math.Abs(drivetime % 60).ToString("00");
            }
            return ret;
        }
        /// <summary>
        /// 最大連続走行時間の表示文字列
        /// </summary>
        /// <param name="maxdrivetime"></param>
        /// <returns></returns>
        private string MaxDriveTimeToString(int maxdrivetime) {
            string ret;
            if(maxdrivetime > 59999) {
                ret = "999:59<";
            } else {
                //秒を、00:00形式に変換する
                int min = maxdrivetime / 60;
                ret = min.ToString("0") + ":" + Math.Abs(maxdrivetime % 60).ToString("00");
            }
            return ret;
        }
        /// <summary>
        /// 最大速度の表示文字列
        /// </summary>
        /// <param name="maxspeed"></param>
        /// <returns></returns>
        private string MaxSpeedToString(int maxspeed) {
            string ret;
            // Speeds above 999 print as the capped text.
            if(maxspeed > 999) {
                ret = "999<km/h";
            } else {
                ret = maxspeed.ToString("0") + "km/h";
            }
            return ret;
        }
        #endregion
        #region Print
        /// <summary>
        /// 印刷処理
        /// </summary>
        /// <param name="e"></param>
        private bool Print(PrintPageEventArgs e) {
            bool ret = false;
            // Draws the summary box, the window statistics box and the graph from top to bottom; a
            // section returning false stops the later ones.
            try {
                //運行情報表示項目
                if(!PrintGrdInfo(e)) {
                    return ret;
                }
                if(!PrintGrdGraph(e)) {
                    return ret;
                }
                if(!PrintGraph(e)) {
                    return ret;
                }
                ret = true;
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// 印刷の運行情報の項目
        /// </summary>
        /// <param name="e"></param>
        private bool PrintGrdInfo(PrintPageEventArgs e) {
            bool ret = false;
            try {
                Graphics g = e.Graphics;
                using(Pen pen = new Pen(Color.Black)) {
                    // Summary box from (60, 60), 1025 wide and 160 high (GRAPH_MAX_SPEED reused as
                    // the height), in the print Graphics' default units of hundredths of an inch;
                    // the title sits at y 70.
                    int y = 70;
                    int height = PRINT_HEIGHT_LINE;
                    //表示情報の枠線
                    g.DrawRectangle(pen,new Rectangle(60,60,GRAPH_WIDTH * 1 + 305,GRAPH_MAX_SPEED));
                    //表示枠線タイトル
                    PrintString(g,"運行情報",70,y);
                    y += height;

                    // Rows restart at y 95 for each column, six rows of 16 ending at 191, inside
                    // the box's bottom at 220.
                    y = PRINT_Y_INFO;
                    PrintString(g,TITLE_START_TIME,PRINT_X_INFO_ITEM1,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,mGraphData.StartTime.ToString("yyyy/MM/dd HH:mm:ss"),PRINT_X_INFO_ITEM2,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g,TITLE_END_TIME,PRINT_X_INFO_ITEM1,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,mGraphData.EndTime.ToString("yyyy/MM/dd HH:mm:ss"),PRINT_X_INFO_ITEM2,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g,TITLE_RECORD_TIME,PRINT_X_INFO_ITEM1,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,RecordTimeToString(mGraphData.RecordTime),PRINT_X_INFO_ITEM2,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g,TITLE_DRIVE_TIME,PRINT_X_INFO_ITEM1,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,DriveTimeToString(mGraphData.DriveTime),PRINT_X_INFO_ITEM2,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g,TITLE_MAX_SPEED,PRINT_X_INFO_ITEM1,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,MaxSpeedToString(mGraphData.MaxSpeed),PRINT_X_INFO_ITEM2,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g,TITLE_DRIVE_AREA,PRINT_X_INFO_ITEM1,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    // Free-text values shrink from 10 to 8 or 6 points by length through
                    // GetFontSize, to fit the 250-wide cell.
                    PrintString(g,mGraphData.DriveArea,PRINT_X_INFO_ITEM2,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far,GetFontSize(mGraphData.DriveArea));

                    // The right column repeats the same row positions from y 95.
                    y = PRINT_Y_INFO;
                    PrintString(g,TITLE_DRIVER_NAME,PRINT_X_INFO_ITEM3,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,mGraphData.DriverName.Trim() + "(" + mGraphData.DriverId + ")",PRINT_X_INFO_ITEM4,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far,GetFontSize(mGraphData.DriverName.Trim() + "(" + mGraphData.DriverId + ")"));
                    y += height;
                    PrintString(g,TITLE_CAR_NO,PRINT_X_INFO_ITEM3,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,mGraphData.CarNo.Trim() + "(" + mGraphData.DigTacoId + ")",PRINT_X_INFO_ITEM4,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far,GetFontSize(mGraphData.CarNo.Trim() + "(" + mGraphData.DigTacoId + ")"));
                    y += height;
                    PrintString(g,TITLE_DISTANCE,PRINT_X_INFO_ITEM3,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,DistanceToString(mGraphData.Distance),PRINT_X_INFO_ITEM4,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g,TITLE_MAX_DRIVE_TIME,PRINT_X_INFO_ITEM3,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,MaxDriveTimeToString(mGraphData.MaxDriveTime),PRINT_X_INFO_ITEM4,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g,TITLE_SAVE_TIME,PRINT_X_INFO_ITEM3,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    // Printed with the culture's default DateTime format, while the screen grid
                    // uses yyyy/MM/dd HH:mm:ss.
                    PrintString(g,mGraphData.SaveTime.ToString(),PRINT_X_INFO_ITEM4,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g,TITLE_OPERATOR_NAME,PRINT_X_INFO_ITEM3,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,mGraphData.OperatorName,PRINT_X_INFO_ITEM4,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far,GetFontSize(mGraphData.OperatorName));
                }
                ret = true;
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// 印刷の表示範囲の項目
        /// </summary>
        /// <param name="e"></param>
        private bool PrintGrdGraph(PrintPageEventArgs e) {
            bool ret = false;

            try {
                Graphics g = e.Graphics;
                using(Pen pen = new Pen(Color.Black)) {
                    // Second box from y 240 to 740; its title is placed at y 250, the value of
                    // PRINT_WIDTH_INFO_PARAM, and its rows at 277.
                    int y = PRINT_WIDTH_INFO_PARAM;
                    int height = PRINT_HEIGHT_LINE;
                    //表示情報の枠線
                    g.DrawRectangle(pen,new Rectangle(60,240,GRAPH_WIDTH * 1 + 305,500));
                    //表示枠線タイトル
                    PrintString(g,"図表毎のデータ",70,y);
                    y += height;


                    //表示範囲の表示項目
                    int dispstart = GetGraphDispStart();
                    // Statistics come from the window currently on screen, so the printout matches
                    // the scroll position and mode.
                    int dispend = GetGraphDispEnd();
                    y = PRINT_Y_GRD_GRAPH;
                    PrintString(g,DRIVE_DATE,PRINT_X_INFO_ITEM1,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,mDispTime.ToString("yyyy/MM/dd HH:mm:ss"),PRINT_X_INFO_ITEM2,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g, TITLE_DISTANCE,PRINT_X_INFO_ITEM1,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g, GraphDistanceToString(mGraphData.GetRangeTotalDistance(dispstart, dispend)), PRINT_X_INFO_ITEM2,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);

                    y = PRINT_Y_GRD_GRAPH;
                    PrintString(g,TITLE_MAX_SPEED,PRINT_X_INFO_ITEM3,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g,MaxSpeedToString(mGraphData.GetRangeMaxSpeed(dispstart,dispend)),PRINT_X_INFO_ITEM4,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                    y += height;
                    PrintString(g, TITLE_DRIVE_TIME,PRINT_X_INFO_ITEM3,y,PRINT_WIDTH_INFO_TITLE,height,StringAlignment.Near);
                    PrintString(g, DriveTimeToString(mGraphData.GetRangeDriveTime(dispstart, dispend)), PRINT_X_INFO_ITEM4,y,PRINT_WIDTH_INFO_PARAM,height,StringAlignment.Far);
                }
                ret = true;
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// 印刷のグラフ描画
        /// </summary>
        /// <param name="e"></param>
        private bool PrintGraph(PrintPageEventArgs e) {
            bool ret = false;

            try {
                // Builds one bitmap holding both frame and data, unlike the screen's two layers,
                // then draws it at (80, 330) scaled by 1.2 to 966 × 379, ending at y 709 inside
                // the second box.
                Graphics g = e.Graphics;
                //格納するビットマップ
                Bitmap bmp = new Bitmap(Pic_Graph.Width,Pic_Graph.Height);
                //ビットマップ格納用のGraphics作成
                using(Graphics bmpGra = Graphics.FromImage(bmp)) {
                    // The data pass uses dsp false, so the guide line is left out and the lines
                    // are black.
                    DrawGraphFrameBitmap(bmpGra);
                    DrawGraphBitmap(bmpGra,false);
                }
                g.DrawImage(bmp,80,330,(int)(Pic_Graph.Width * 1.2),(int)(Pic_Graph.Height * 1.2));
                bmp.Dispose();
                ret = true;
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
            return ret;
        }
        /// <summary>
        /// 文字数によるフォントサイズを得る
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private float GetFontSize(string str) {
            // Lengths over 30 characters print at 6 points, over 20 at 8, else 10; e.g. 25
            // characters give 8. Leading and trailing spaces are not counted.
            float ret = 10f;
            int len = str.Trim().Length;
            if(len > 30) {
                ret = 6f;
            } else if(len > 20) {
                ret = 8f;
            } else {
                ret = 10f;
            }
            return ret;
        }
        /// <summary>
        /// 指定された座標にテキストを印刷する
        /// </summary>
        /// <param name="g">印刷対象のグラフィックスオブジェクト</param>
        /// <param name="str">印刷するテキスト</param>
        /// <param name="x">テキスト印刷位置Ｘ座標</param>
        /// <param name="y">テキスト印刷位置Ｙ座標</param>
        private void PrintString(Graphics g,string str,float x,float y) {
            // Plain 10-point label at a point, used for the box titles.
            try {
                using(Font font = new Font("MS UI Gothic",10f)) {
                    using(Brush brush = new SolidBrush(Color.Black)) {
                        g.DrawString(str,font,brush,x,y);
                    }
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// 指定された座標にテキストを枠付きで印刷する
        /// </summary>
        /// <param name="g">印刷対象のグラフィックスオブジェクト</param>
        /// <param name="str">印刷するテキスト</param>
        /// <param name="x">テキスト印刷位置Ｘ座標</param>
        /// <param name="y">テキスト印刷位置Ｙ座標</param>
        /// <param name="width">印刷エリアの幅</param>
        /// <param name="height">印刷エリアの高さ</param>
        /// <param name="alignment">水平方向の配置</param>
        /// <param name="fontsize">フォントサイズ</param>
        private void PrintString(Graphics g,string str,float x,float y,float width,float height,
            StringAlignment alignment,float fontsize = 10f) {
            // Draws the text in the given cell with the requested horizontal alignment, then
            // outlines the cell; titles pass Near (left) and values Far (right).
            try {
                RectangleF rectF = new RectangleF(x,y,width,height); //描画エリア
                StringFormat format = new StringFormat();
                format.Alignment = alignment;

                using(Font font = new Font("MS UI Gothic",fontsize)) {
                    using(Brush brush = new SolidBrush(Color.Black)) {
                        g.DrawString(str,font,brush,rectF,format);
                    }
                }
                format.Dispose();
                using(Pen pen = new Pen(Color.Black)) {
                    g.DrawRectangle(pen,x,y,width,height);
                }
            } catch(Exception ex) {
                Program.Log.WriteError(ex.Message,MethodBase.GetCurrentMethod());
            }
        }
        #endregion

    }
}
