/*
 * Runs a hidden tray-resident form that watches for the configured removable data card and opens
 * child windows for saving, initializing or setup. Insertions and removals arrive by two paths,
 * WM_DEVICECHANGE and a shell change notification registered in FormMain_Load, and both funnel
 * into OnDeviceArrival and OnDeviceRemoveComplete, which use the mediaInserted flag so one
 * insertion is handled once. OnDeviceArrival asks ExistsServiceData whether the card holds data,
 * then opens FormData when it does or FormMessage when it does not. The child-form fields act as a
 * shared lock: the menu handlers and the interprocess request handler refuse to open a window
 * while a data, initialization or setup window is open, and every FormClosed handler disposes its
 * form and nulls its field. At load the form also pushes newer firmware and a default setting file
 * to configured paths and publishes a remoting object so another process can ask for card
 * initialization.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Microsoft.VisualBasic.FileIO;
using DigiSaveRemoting;

namespace DigiSave
{
    public partial class FormMain : Form
    {
        //起動時に空き容量が20GBを下回っているときにメッセージを表示する.
        public const ulong MinimumAvailableSpace = 21474836480;  //20GBをbyte 換算  

        /// <summary>
        /// Private window message id (WM_USER + 1) passed to SHChangeNotifyRegister, so shell media
        /// events come back to WndProc under this number.
        /// </summary>
        private const uint WM_SHCHANGENOTIFY = 0x0401;

        /// <summary>
        /// Each child-form field is non-null exactly while that window is open; the null checks on
        /// these fields are how the form keeps windows from overlapping.
        /// </summary>
        private FormInitialize formInitialize = null;
        private FormSetup formSetup = null;
        private FormData formData = null;
        private FormMessage formMessage = null;
        /// <summary>
        /// Holds the begin ([0]) and end ([1]) of the card's data period, filled by
        /// ExistsServiceData only when it returns a positive value; callers read it only after such
        /// a result.
        /// </summary>
        private DateTime[] dataPeriod = null;
        /// <summary>
        /// Registration id from SHChangeNotifyRegister; Dispose unregisters it only when it is
        /// non-zero, so zero means nothing to undo.
        /// </summary>
        private uint notifyId;
        /// <summary>
        /// True from the moment a ready card is seen in the configured drive until
        /// OnDeviceRemoveComplete clears it; it stops the two notification paths from handling the
        /// same insertion twice.
        /// </summary>
        private bool mediaInserted = false;

        /// <summary>
        /// Driver name read from the card by ExistsServiceData and handed to FormData.
        /// </summary>
        private string driverName = string.Empty;
        /// <summary>
        /// Set when the user chose exit while FormData was reading; FormData's FormClosed handler
        /// then closes this form once the read has been cancelled.
        /// </summary>
        private bool exitProcess = false;

        public DigiSaveRemoting.Message RemotingMessage
        {
            set;
            get;
        }

        /// <summary>
        /// Creates the tray icon and menu; all registration and card handling waits until
        /// FormMain_Load.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read in FormMain_Load and passed on to child forms, so it has to be set before the form
        /// is shown.
        /// </summary>
        public Program.StartCondition StartCondition
        {
            set;
            get;
        }

        /// <summary>
        /// Only read when StartCondition is RequiredToInitialize, to prefill the initialization
        /// window.
        /// </summary>
        public string InitialDriverId
        {
            private get;
            set;
        }

        public string InitialDriverName
        {
            private get;
            set;
        }

        /// <summary>
        /// Both message sources end in the same two handlers, and the base WndProc still runs for
        /// every message so normal window processing continues.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_DEVICECHANGE = 537;
            const int DBT_DEVICEARRIVAL = 0x8000;
            const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
            const int DBN_MEDIAARRIVED = 32;
            const int DBN_MEDIAREMOVED = 64;

            // For WM_DEVICECHANGE the event kind is in wParam, e.g. 0x8000 for a newly arrived
            // device.
            if (m.Msg == WM_DEVICECHANGE)
            {
                if ((int)m.WParam == DBT_DEVICEARRIVAL)
                {
                    this.OnDeviceArrival();
                }
                else if ((int)m.WParam == DBT_DEVICEREMOVECOMPLETE)
                {
                    this.OnDeviceRemoveComplete();
                }
            }
            else if (m.Msg == WM_SHCHANGENOTIFY)
            {
                if ((int)m.LParam == DBN_MEDIAARRIVED)
                {
                    this.OnDeviceArrival();
                }
                else if ((int)m.LParam == DBN_MEDIAREMOVED)
                {
                    this.OnDeviceRemoveComplete();
                }
            }

            base.WndProc(ref m);
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // 応答なしメッセージボックスを表示しないように設定
            Win32.SHChangeNotifyEntry shcne = new Win32.SHChangeNotifyEntry();
            shcne.pIdl = IntPtr.Zero; // notice all drives.
            shcne.Recursively = true;
            notifyId = Win32.SHChangeNotifyRegister(this.Handle, Win32.SHCNF.TYPE, Win32.SHCNE.MEDIAINSERTED | Win32.SHCNE.MEDIAREMOVED, WM_SHCHANGENOTIFY, 1, ref shcne);

            // Takes the file version of the running assembly for the title, which the tray tooltip
            // then reuses.
            var ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            this.Text = "運行データ保存ソフトウェア V." + ver.FileVersion;
            notifyIcon.Text = this.Text;

            // A zero-size window parked at the bottom-right corner of the last screen and then
            // hidden leaves the tray icon as the only visible part while keeping a window handle
            // for messages.
            this.Size = new Size(0, 0);
            var scr = Screen.AllScreens;
            var bounds = scr[scr.Length - 1].Bounds;
            this.Location = new Point(bounds.Right, bounds.Bottom);
            this.Hide();

            // Opens an IPC server channel and publishes RemotingMessage under the URI "DigiSave";
            // calls from another process arrive through callEvent.
            IpcServerChannel channel = new IpcServerChannel("ZalviVio");
            ChannelServices.RegisterChannel(channel, false);

            RemotingMessage = new DigiSaveRemoting.Message();
            RemotingMessage.callEvent += RemotingMessage_callEvent;
            RemotingServices.Marshal(RemotingMessage, "DigiSave", typeof(DigiSaveRemoting.Message));

            SettingItem item = Setting.Instance.LoadSetting();

            // Firmware and setting copies run before any card check, with failures only logged
            // inside those methods.
            this.CopyFirmware(item.FirmPath);
            this.CopySetting(item.SettingPath);
            if (!string.IsNullOrEmpty(item.CardDrive))
            {
                // CardDrive holds a drive letter, e.g. "E" becomes "E:\", the form DriveInfo.Name
                // uses for comparison.
                var drive = string.Format(@"{0}:\", item.CardDrive);
                DataCardLib.SetDrive(Program.DataCard.Instance, drive);
                
                var di = DriveInfo.GetDrives().FirstOrDefault(d => d.Name == drive && d.DriveType == DriveType.Removable);
                // A card already present at start sets mediaInserted, so the device notifications
                // that follow do not process it again.
                if (di != null && di.IsReady)
                {
                    this.mediaInserted = true;
                }

                if (this.StartCondition == Program.StartCondition.RequiredToInitialize)
                {
                    // 初期化画面表示
                    this.formInitialize = new FormInitialize();
                    // Raising TopMost, showing, activating and then lowering it brings the window
                    // to the front once without keeping it above all others; every child window
                    // here opens this way.
                    this.formInitialize.TopMost = true;
                    this.formInitialize.DriverId = InitialDriverId;
                    this.formInitialize.DriverName = InitialDriverName;
                    this.formInitialize.StartCondition = Program.StartCondition.RequiredToInitialize;
                    this.formInitialize.FormClosed += (se, ev) =>
                    {
                        this.formInitialize.Dispose();
                        this.formInitialize = null;
                        // In this start mode the program exists only for initialization, so
                        // closing that window closes this form as well.
                        this.Close();
                    };
                    this.formInitialize.Show();
                    this.formInitialize.Activate();
                    this.formInitialize.TopMost = false;
                }
                else
                {
                    // Index 0 is SavePath and index 1 is SavePath2; both must be queried
                    // successfully before the free space is compared.
                    ulong[] avbFree = new ulong[2];
                    ulong[] avbSpace = new ulong[2];
                    ulong[] avbTotalSpace = new ulong[2];

                    if (Win32.GetDiskFreeSpaceEx(item.SavePath, out avbFree[0], out avbSpace[0], out avbTotalSpace[0]) &&
                        Win32.GetDiskFreeSpaceEx(item.SavePath2, out avbFree[1], out avbSpace[1], out avbTotalSpace[1]))
                    {
                        // 空き容量が少ないときにメッセージを表示
                        if (avbFree[0] < MinimumAvailableSpace || avbFree[1] < MinimumAvailableSpace)
                        {
                            MessageBox.Show("データ保存先の空き容量が少なくなっています。\n不要なファイルを削除するなどして、空き容量を確保してください。", "保存", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        // When either query fails, no warning is shown and the last Win32 error is
                        // logged instead.
                        Logger.Instance.Write(Logger.LogType.Error, Win32.GetLastError());
                    }

                    if (this.mediaInserted)
                    {
                        // A positive result opens the save window, zero opens the no-data message,
                        // and a negative result opens nothing, its error already logged by
                        // ExistsServiceData.
                        int ret = this.ExistsServiceData(drive);
                        if (ret > 0)
                        {
                            // データ保存画面表示
                            this.formData = new FormData();
                            this.formData.TopMost = true;
                            this.formData.DriverName = this.driverName;
                            this.formData.BeginOfPeriod = this.dataPeriod[0];
                            this.formData.EndOfPeriod = this.dataPeriod[1];
                            this.formData.StartCondition = this.StartCondition;
                            this.formData.FormClosed += (se, ev) =>
                            {
                                this.formData.Dispose();
                                this.formData = null;
                                if (this.exitProcess)
                                {
                                    this.Close();
                                }
                            };
                            this.formData.Show();
                            this.formData.Activate();
                            this.formData.TopMost = false;
                        }
                        else if (ret == 0)
                        {
                            if (this.formMessage == null)
                            {
                                this.formMessage = new FormMessage();
                                this.formMessage.TopMost = true;
                                // The message window is set to close on its own only when started
                                // as RequiredToWait.
                                this.formMessage.AutoClose = (this.StartCondition == Program.StartCondition.RequiredToWait);
                                this.formMessage.FormClosed += (se, ev) =>
                                {
                                    this.formMessage.Dispose();
                                    this.formMessage = null;
                                };
                                this.formMessage.Show();
                                this.formMessage.Activate();
                                this.formMessage.TopMost = false;
                            }
                        }
                    }
                }
            }
            else
            {
                if (StartCondition == Program.StartCondition.RequiredToInitialize)
                {
                    // Without a configured card drive, initialization cannot run, so the process
                    // closes with 1170, the same value the remoting handler returns as
                    // FSF_DATACARD_NOT_EXISTS.
                    Environment.ExitCode = 1170;
                    Close();
                }
            }
        }

        /// <summary>
        /// 制御命令を受信し応答するイベント
        /// </summary>
        /// <param name="request">制御命令</param>
        /// <returns></returns>
        private Response RemotingMessage_callEvent(Request request)
        {
            const int Fail = 170;
            const int FSF_DATACARD_NOT_EXISTS = 1170;
                 
            Response response = new Response();
            // Zero tells the caller the request was accepted; it does not mean initialization has
            // finished or even started.
            response.data = 0;

            // Reading these fields off the UI thread gives only a quick early refusal with 170.
            if (this.formData != null || this.formInitialize != null || this.formSetup != null)
            {
                response.data = Fail;
                return response;
            }

            SettingItem setting = Setting.Instance.LoadSetting();
            if (string.IsNullOrEmpty(setting.CardDrive))
            {
                response.data = FSF_DATACARD_NOT_EXISTS;
                return response;
            }

            // BeginInvoke queues the lambda on the UI thread and does not wait, so the response
            // below goes back before the window appears.
            this.BeginInvoke(new RemotingDelegate(() =>
            {
                // Checked again on the UI thread, where the other windows open.
                if (this.formData == null && this.formInitialize == null && this.formSetup == null)
                {
                    // 初期化画面表示
                    this.formInitialize = new FormInitialize();
                    this.formInitialize.TopMost = true;
                    // Driver id and name come from the remote request rather than from the
                    // start-up properties.
                    this.formInitialize.DriverId = request.driverId;
                    this.formInitialize.DriverName = request.driverName;
                    this.formInitialize.StartCondition = Program.StartCondition.InterprocessCommunication;
                    this.formInitialize.FormClosed += (se, ev) =>
                    {
                        this.formInitialize.Dispose();
                        this.formInitialize = null;

                        // A window opened by interprocess request also ends this form when it
                        // closes.
                        Close();
                    };
                    this.formInitialize.Show();
                    this.formInitialize.Activate();
                    this.formInitialize.TopMost = false;
                }
                return true;
            }));

            return response;
        }

        /// <summary>
        /// Opens card initialization from the tray menu; unlike the start-up and remote paths,
        /// closing this window leaves the program running.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Mirrors the context-menu disabling, in case a window opened between the menu
            // appearing and the click.
            if (this.formData != null || this.formInitialize != null || this.formSetup != null)
            {
                return;
            }

            SettingItem setting = Setting.Instance.LoadSetting();
            if (string.IsNullOrEmpty(setting.CardDrive))
            {
                MessageBox.Show("SDカードドライブが設定されていません。", "SDカード初期化", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            this.formInitialize = new FormInitialize();
            this.formInitialize.TopMost = true;
            this.formInitialize.StartCondition = Program.StartCondition.Menu;
            this.formInitialize.FormClosed += (se, ev) =>
            {
                this.formInitialize.Dispose();
                this.formInitialize = null;
            };
            this.formInitialize.Show();
            this.formInitialize.Activate();
            this.formInitialize.TopMost = false;
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (this.formData != null || this.formInitialize != null || this.formSetup != null)
            {
                return;
            }

            // Setup window; on close it checks whether the card drive letter was changed.
            this.formSetup = new FormSetup();
            this.formSetup.TopMost = true;
            this.formSetup.FormClosed += (se, ev) =>
            {
                if (this.formSetup.CardDriveChanged)
                {
                    // The card library is pointed at the new drive first, and the setup field is
                    // nulled before OnDeviceArrival runs, since that method closes an open setup
                    // window or returns early on it.
                    DataCardLib.SetDrive(Program.DataCard.Instance, this.formSetup.NewCardDrive + @":\");
                    this.formSetup.Dispose();
                    this.formSetup = null;

                    // プラグイベントハンドラを呼び出し、デバイス挿入による自動データ保存を行う
                    this.mediaInserted = false;
                    this.OnDeviceArrival();
                }
                else
                {
                    this.formSetup.Dispose();
                    this.formSetup = null;
                }
            };
            this.formSetup.Show();
            this.formSetup.Activate();
            this.formSetup.TopMost = false;
        }

        /// <summary>
        /// Exit from the tray menu; during a running read, it cancels first and lets FormData's
        /// close handler finish the exit through exitProcess.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (this.formData != null && this.formData.UnderRead)
            {
                this.exitProcess = true;
                this.formData.CancelProcess();
                return;
            }

            Close();
        }

        /// <summary>
        /// Items 0 and 1 (initialize and settings) are greyed out while another window is open;
        /// item 2, exit, stays enabled.
        /// </summary>
        private void contextMenuStrip_Opened(object sender, EventArgs e)
        {
            if (this.formData != null || this.formInitialize != null || this.formSetup != null)
            {
                contextMenuStrip.Items[0].Enabled = false;
                contextMenuStrip.Items[1].Enabled = false;
            }
            else
            {
                contextMenuStrip.Items[0].Enabled = true;
                contextMenuStrip.Items[1].Enabled = true;
            }
        }

        /// <summary>
        /// Each guard returns quietly: no drive configured, the card already handled, the letter
        /// not present, not a removable drive, or no media ready.
        /// </summary>
        private void OnDeviceArrival()
        {
            SettingItem setting = Setting.Instance.LoadSetting();
            if (string.IsNullOrEmpty(setting.CardDrive))
            {
                return;
            }

            if (this.mediaInserted)
            {
                return;
            }

            var drives = Environment.GetLogicalDrives();
            var drive = string.Format(@"{0}:\", setting.CardDrive);
            // GetLogicalDrives returns names in the same "E:\" form built above, so a plain
            // Contains comparison works.
            if (!drives.Contains(drive))
            {
                return;
            }

            var di = DriveInfo.GetDrives().FirstOrDefault(d => d.Name == drive && d.DriveType == DriveType.Removable);
            if (di == null)
            {
                return;
            }

            if (!di.IsReady)
            {
                return;
            }

            // Set before reading the card, so the flag stays true even when a window below is not
            // opened; a later arrival is then ignored until a removal clears it.
            this.mediaInserted = true;

            int ret = this.ExistsServiceData(drive);
            if (ret > 0)
            {
                // An open initialization window takes priority and no save window is opened over
                // it.
                if (this.formInitialize != null)
                {
                    return;
                }
                if (this.formSetup != null)
                {
                    // A setup window is closed to make way for the save window.
                    this.formSetup.Close();
                }

                // データ保存画面表示
                this.formData = new FormData();
                this.formData.TopMost = true;
                this.formData.DriverName = driverName;
                this.formData.BeginOfPeriod = this.dataPeriod[0];
                this.formData.EndOfPeriod = this.dataPeriod[1];
                this.formData.StartCondition = this.StartCondition;
                this.formData.FormClosed += (se, ev) =>
                {
                    this.formData.Dispose();
                    this.formData = null;
                    if (this.exitProcess)
                    {
                        this.Close();
                    }
                };
                this.formData.Show();
                this.formData.Activate();
                this.formData.TopMost = false;
            }
            else if (ret == 0)
            {
                // The no-data message is skipped while initialization or setup is open.
                if (this.formInitialize != null || this.formSetup != null)
                {
                    return;
                }

                // A message window already open is reused rather than stacked.
                if (this.formMessage == null)
                {
                    this.formMessage = new FormMessage();
                    this.formMessage.TopMost = true;
                    this.formMessage.AutoClose = (this.StartCondition == Program.StartCondition.RequiredToWait);
                    this.formMessage.FormClosed += (se, ev) =>
                    {
                        this.formMessage.Dispose();
                        this.formMessage = null;
                    };
                    this.formMessage.Show();
                    this.formMessage.Activate();
                    this.formMessage.TopMost = false;
                }
            }
        }

        /// <summary>
        /// Reacts to a removal only when a card had been handled and the configured drive is now
        /// gone or not ready.
        /// </summary>
        private void OnDeviceRemoveComplete()
        {
            SettingItem setting = Setting.Instance.LoadSetting();
            if (string.IsNullOrEmpty(setting.CardDrive))
            {
                return;
            }

            if (!this.mediaInserted)
            {
                return;
            }

            var drive = string.Format(@"{0}:\", setting.CardDrive);

            var di = DriveInfo.GetDrives().FirstOrDefault(d => d.Name == drive && d.DriveType == DriveType.Removable);
            // Still ready means the removal was some other device, so the card state is left
            // alone.
            if (di != null && di.IsReady)
            {
                return;
            }

            // メッセージ画面が表示されているなら消去する
            if (this.formMessage != null)
            {
                this.formMessage.Close();
            }

            this.mediaInserted = false;

            // 処理中でなければ強制的に画面を閉じる
            if (this.formData != null && !this.formData.UnderRead)
            {
                this.formData.CancelButtonClicked = true;
                this.formData.Close();
            }
        }

        /// <summary>
        /// Asks the card library whether the card holds data; a positive result also stores
        /// driverName and dataPeriod, zero means no data, a negative value is logged as an HRESULT.
        /// </summary>
        private int ExistsServiceData(string drive)
        {
            // Twelve bytes give six per timestamp: year offset, month, day, hour, minute, second,
            // for the begin and then the end of the period.
            byte[] saveDateTime = new byte[12];
            // The buffer is pinned so its address stays valid while native code writes into it,
            // and freed right after the call.
            GCHandle gch = GCHandle.Alloc(saveDateTime, GCHandleType.Pinned);
            // Capacity 255 bounds the driver name the native call can write.
            StringBuilder driverName = new StringBuilder(255);
            int ret = DataCardLib.CheckData(Program.DataCard.Instance, driverName, gch.AddrOfPinnedObject());
            gch.Free();
            if (ret > 0)
            {
                this.driverName = driverName.ToString();
                
                this.dataPeriod = new DateTime[2] { DateTime.MinValue, DateTime.MinValue };
                try
                {
                    // The year byte is an offset from 2000, so 0 to 255 covers years 2000 to 2255;
                    // an invalid field such as month 0 throws, gets logged, and leaves
                    // DateTime.MinValue in place.
                    this.dataPeriod[0] = new DateTime(2000 + saveDateTime[0], saveDateTime[1], saveDateTime[2], saveDateTime[3], saveDateTime[4], saveDateTime[5], 0);
                }
                catch (Exception e)
                {
                    Logger.Instance.Write(Logger.LogType.Error, e.Message.TrimEnd());
                }
                try
                {
                    this.dataPeriod[1] = new DateTime(2000 + saveDateTime[6], saveDateTime[7], saveDateTime[8], saveDateTime[9], saveDateTime[10], saveDateTime[11], 0);
                }
                catch (Exception e)
                {
                    Logger.Instance.Write(Logger.LogType.Error, e.Message.TrimEnd());
                }
            }
            else if (ret < 0)
            {
                Logger.Instance.Write(Logger.LogType.Error, Win32.HresultFromWin32(ret));
            }
            return ret;
        }

        /// <summary>
        /// For each firmware kind it compares the first file found in the program folder with the
        /// first on the target path and copies the program's file when it is newer or missing
        /// there.
        /// </summary>
        private bool CopyFirmware(string path)
        {
            try
            {
                Firmware softFirm = new Firmware(Application.StartupPath);
                Firmware cardFirm = new Firmware(path);
                
                if (softFirm.ApplicationFile.Count > 0)
                {
                    // アプリケーション本体のバージョンのみで比較する
                    var softFileName = Path.GetFileName(softFirm.ApplicationFile[0]);
                    // The version is every digit in the file name joined, e.g. "app105.bin" gives
                    // 105; a name with no digits makes int.Parse throw, which skips the remaining
                    // kinds and returns false.
                    var softVersion = int.Parse(Regex.Replace(softFileName, @"[^\d]", ""));
                    if (cardFirm.ApplicationFile.Count > 0)
                    {
                        var cardFileName = Path.GetFileName(cardFirm.ApplicationFile[0]);
                        var cardVersion = int.Parse(Regex.Replace(cardFileName, @"[^\d]", ""));
                        if (softVersion > cardVersion)
                        {
                            // ソフトのアプリケーションファイルの方が新しい場合は、SDカードのアプリケーションファイルを置き換える
                            File.Delete(path + @"\" + cardFileName);
                            File.Copy(Application.StartupPath + @"\" + softFileName, path + @"\" + softFileName);
                        }
                    }
                    else
                    {
                        // SDカードにアプリケーションファイルがない場合はコピーする
                        File.Copy(Application.StartupPath + @"\" + softFileName, path + @"\" + softFileName);
                    }
                }

                if (softFirm.BootFile.Count > 0)
                {
                    var softFileName = Path.GetFileName(softFirm.BootFile[0]);
                    var softVersion = int.Parse(Regex.Replace(softFileName, @"[^\d]", ""));
                    if (cardFirm.BootFile.Count > 0)
                    {
                        var cardFileName = Path.GetFileName(cardFirm.BootFile[0]);
                        var cardVersion = int.Parse(Regex.Replace(cardFileName, @"[^\d]", ""));
                        if (softVersion > cardVersion)
                        {
                            File.Delete(path + @"\" + cardFileName);
                            File.Copy(Application.StartupPath + @"\" + softFileName, path + @"\" + softFileName);
                        }
                    }
                    else
                    {
                        File.Copy(Application.StartupPath + @"\" + softFileName, path + @"\" + softFileName);
                    }
                }

                if (softFirm.HostFile.Count > 0)
                {
                    var softFileName = Path.GetFileName(softFirm.HostFile[0]);
                    var softVersion = int.Parse(Regex.Replace(softFileName, @"[^\d]", ""));
                    if (cardFirm.HostFile.Count > 0)
                    {
                        var cardFileName = Path.GetFileName(cardFirm.HostFile[0]);
                        var cardVersion = int.Parse(Regex.Replace(cardFileName, @"[^\d]", ""));
                        if (softVersion > cardVersion)
                        {
                            File.Delete(path + @"\" + cardFileName);
                            File.Copy(Application.StartupPath + @"\" + softFileName, path + @"\" + softFileName);
                        }
                    }
                    else
                    {
                        File.Copy(Application.StartupPath + @"\" + softFileName, path + @"\" + softFileName);
                    }
                }

                if (softFirm.SlaveFile.Count > 0)
                {
                    var softFileName = Path.GetFileName(softFirm.SlaveFile[0]);
                    var softVersion = int.Parse(Regex.Replace(softFileName, @"[^\d]", ""));
                    if (cardFirm.SlaveFile.Count > 0)
                    {
                        var cardFileName = Path.GetFileName(cardFirm.SlaveFile[0]);
                        var cardVersion = int.Parse(Regex.Replace(cardFileName, @"[^\d]", ""));
                        if (softVersion > cardVersion)
                        {
                            File.Delete(path + @"\" + cardFileName);
                            File.Copy(Application.StartupPath + @"\" + softFileName, path + @"\" + softFileName);
                        }
                    }
                    else
                    {
                        File.Copy(Application.StartupPath + @"\" + softFileName, path + @"\" + softFileName);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Write(Logger.LogType.Error, e.Message.TrimEnd());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the default setting file from the program folder to the target path only when the
        /// target has none, so an existing file there is never overwritten.
        /// </summary>
        private bool CopySetting(string path)
        {
            try
            {
                var softFile = Path.Combine(Application.StartupPath, "00000000.TFC");
                var cardFile = Path.Combine(path, "00000000.TFC");
                if (File.Exists(softFile) && !File.Exists(cardFile))
                {
                    File.Copy(softFile, cardFile);
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Instance.Write(Logger.LogType.Error, e.Message.TrimEnd());
                return false;
            }
        }

        /// <summary>
        /// Gives BeginInvoke in RemotingMessage_callEvent a concrete delegate type for its lambda.
        /// </summary>
        public delegate bool RemotingDelegate();
    }
}
