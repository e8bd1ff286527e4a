// Stand-in for the SD card reader library (a device) that DigiSave's FormMain, FormInitialize and
// FormProgress call. The card is a folder: the path given to SetDrive. Data files on the card are
// DL*.tmp and EL*.tmp (three-element data) and *.TOF (service data); the names already saved are
// kept on the card in SAVED.LST, so that CheckData then reports nothing left to save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DigiSave
{
    public class DataCardLib : IDisposable
    {
        private const string SavedList = "SAVED.LST";
        private GCHandle handle;
        private string drive = string.Empty;

        /// <summary>
        /// 進捗コールバック（負：エラー HRESULT、0～100：進捗％、200：上書き確認）
        /// </summary>
        public delegate bool DataCardCallback(int param, string fileName);

        [StructLayout(LayoutKind.Sequential)]
        public struct SaveDataParam
        {
            public string ServicePath;
            public string ThreeElementsPath;
            public string BootFile;
            public string HostFile;
            public string SlaveFile;
            public string ApplicationFile;
            public string CarSettingFile;
            public string ActionSettingFile;
            public string MasterInfoFile;
            public DataCardCallback Callback;
            public byte Recovery;
        }

        public DataCardLib()
        {
            this.handle = GCHandle.Alloc(this);
        }

        public IntPtr Instance
        {
            get { return GCHandle.ToIntPtr(this.handle); }
        }

        public void Dispose()
        {
            if (this.handle.IsAllocated)
            {
                this.handle.Free();
            }
        }

        private static string Card(IntPtr instance)
        {
            return ((DataCardLib)GCHandle.FromIntPtr(instance).Target).drive;
        }

        public static void SetDrive(IntPtr instance, string drive)
        {
            // "E:\" names the folder "E:" here, where the separator is '/'
            ((DataCardLib)GCHandle.FromIntPtr(instance).Target).drive = drive.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 未保存のデータファイル数を返し、運転者名と期間（開始・終了の年-2000,月,日,時,分,秒）を設定する
        /// </summary>
        public static int CheckData(IntPtr instance, StringBuilder name, IntPtr buf)
        {
            string card = Card(instance);
            try
            {
                List<string> files = DataFiles(card, false);
                name.Clear();
                string tdc = Directory.GetFiles(card).FirstOrDefault(f => Regex.IsMatch(Path.GetFileName(f), @"^[0-9a-zA-Z]{10}\.TDC$", RegexOptions.IgnoreCase));
                if (tdc != null)
                {
                    name.Append(Encoding.GetEncoding("Shift_JIS").GetString(File.ReadAllBytes(tdc), 24, 32).TrimEnd(' ', '\0'));
                }
                byte[] period = new byte[12];
                List<string> dl = files.Where(f => Path.GetFileName(f).StartsWith("DL", StringComparison.OrdinalIgnoreCase)).ToList();
                if (dl.Count > 0)
                {
                    byte[] first = File.ReadAllBytes(dl[0]);
                    byte[] last = File.ReadAllBytes(dl[dl.Count - 1]);
                    if (first.Length >= 129 && last.Length >= 129)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            period[i] = Bcd(first[111 + i]);
                            period[6 + i] = Bcd(last[111 + (last.Length - 111) / 18 * 18 - 18 + i]);
                        }
                    }
                }
                Marshal.Copy(period, 0, buf, period.Length);
                return files.Count;
            }
            catch (Exception e)
            {
                return e.HResult < 0 ? e.HResult : Win32.HresultFromWin32(Win32.ERROR.PATH_NOT_FOUND);
            }
        }

        /// <summary>
        /// 設定フォルダにマスター情報ファイル 00000000.TMC を作成する
        /// </summary>
        public static int CreateMasterInfoFile(IntPtr instance, string settingPath)
        {
            try
            {
                byte[] data = new byte[32];
                Encoding.ASCII.GetBytes("CLAMASTER").CopyTo(data, 0);
                Encoding.ASCII.GetBytes(DateTime.Now.ToString("yyMMddHHmmss")).CopyTo(data, 10);
                string path = Path.Combine(settingPath, "00000000.TMC");
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                }
                File.WriteAllBytes(path, data);
                return 0;
            }
            catch (Exception e)
            {
                return e.HResult < 0 ? e.HResult : 1;
            }
        }

        /// <summary>
        /// カードのデータを別スレッドで保存する。結果はコールバックで返す。
        /// </summary>
        public static int SaveData(IntPtr instance, ref SaveDataParam p)
        {
            string card = Card(instance);
            if (p.Callback == null || !Directory.Exists(card))
            {
                return Win32.HresultFromWin32(Win32.ERROR.PATH_NOT_FOUND);
            }
            SaveDataParam param = p;
            new Thread(() => Save(card, param)) { IsBackground = true }.Start();
            return 0;
        }

        private static void Save(string card, SaveDataParam p)
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            try
            {
                // ファームウェア・設定ファイルをカードへ書き込む
                foreach (string file in new[] { p.BootFile, p.HostFile, p.SlaveFile, p.ApplicationFile, p.CarSettingFile, p.ActionSettingFile, p.MasterInfoFile })
                {
                    if (!string.IsNullOrEmpty(file))
                    {
                        string target = Path.Combine(card, Path.GetFileName(file));
                        if (File.Exists(target))
                        {
                            File.SetAttributes(target, FileAttributes.Normal);
                        }
                        File.Copy(file, target, true);
                    }
                }

                List<string> files = DataFiles(card, p.Recovery != 0);
                string listPath = Path.Combine(card, SavedList);
                HashSet<string> saved = new HashSet<string>(File.Exists(listPath) ? File.ReadAllLines(listPath) : new string[0]);
                for (int i = 0; i < files.Count; i++)
                {
                    string fileName = Path.GetFileName(files[i]);
                    if (!p.Callback(i * 100 / files.Count, fileName))
                    {
                        return;
                    }
                    string dir = Path.Combine(fileName.EndsWith(".TOF", StringComparison.OrdinalIgnoreCase) ? p.ServicePath : p.ThreeElementsPath, today);
                    Directory.CreateDirectory(dir);
                    string target = Path.Combine(dir, fileName);
                    if (!File.Exists(target) || p.Callback(200, null))
                    {
                        File.Copy(files[i], target, true);
                    }
                    saved.Add(fileName);
                    File.WriteAllLines(listPath, saved);
                }
                p.Callback(100, null);
            }
            catch (Exception e)
            {
                p.Callback(e.HResult < 0 ? e.HResult : unchecked((int)0x80004005), null);
            }
        }

        private static List<string> DataFiles(string card, bool recovery)
        {
            string listPath = Path.Combine(card, SavedList);
            HashSet<string> saved = new HashSet<string>(File.Exists(listPath) && !recovery ? File.ReadAllLines(listPath) : new string[0]);
            return Directory.GetFiles(card)
                .Where(f => Regex.IsMatch(Path.GetFileName(f), @"^((DL|EL).*\.tmp|.*\.TOF)$", RegexOptions.IgnoreCase) && !saved.Contains(Path.GetFileName(f)))
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToList();
        }

        private static byte Bcd(byte b)
        {
            return (byte)((b >> 4) * 10 + (b & 0x0F));
        }
    }
}
