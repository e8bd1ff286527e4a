/*
 * Each instance builds its own folder under the temp path and fills it in a fixed order. First
 * come driver and car master CSVs in Shift_JIS, then settings whose SavePath and DriverPath point
 * there. Last, the program's static fields are set through SetProgram from LoadSetting and
 * ClsMaster.ReadMaster. WriteDL and WriteEL add binary files under subfolders of SavePath, and
 * Dispose removes the folder and the settings files beside the test host.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using EltaTia;

namespace Tests
{
    /// <summary>
    /// Writes DigiSave.xml, master CSVs and DL/EL files in the layouts of DESIGN.md under a temporary
    /// folder, and sets EvlaVex's Program state the way its Main does.
    /// </summary>
    public class EvlaVexTestData : IDisposable
    {
        private static readonly Type ProgramType = typeof(ClsFileSearch).Assembly.GetType("EltaTia.Program");
        private static readonly Encoding ShiftJis = Encoding.GetEncoding("shift_jis");
        /// <summary>
        /// The "N" format gives 32 hex digits appended straight to the name, so every instance has
        /// its own root.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "EvlaVexTests" + Guid.NewGuid().ToString("N"));
        public string SavePath { get { return Path.Combine(Root, "save"); } }

        static EvlaVexTestData()
        {
            // As Program.Main begins: Program.Log.Initial() makes the log folder before anything logs.
            ((ClsWriteLog)ProgramType.GetProperty("Log").GetValue(null)).Initial();
        }

        public EvlaVexTestData()
        {
            Directory.CreateDirectory(SavePath);
            // The first driver ID has two digits and the second ten; the car row leaves areas 2 to
            // 4 empty and fills area 5.
            File.WriteAllText(Path.Combine(Root, "CF2600DriverMaster.csv"),
                "\"ドライバーID\",\"運転者名\"\r\n\"11\",\"山田太郎\"\r\n\"0000000012\",\"佐藤花子\"\r\n", ShiftJis);
            File.WriteAllText(Path.Combine(Root, "CF2600CarMaster.csv"),
                "\"車両ID\",\"車両番号\",\"運行区域1\",\"運行区域2\",\"運行区域3\",\"運行区域4\",\"運行区域5\"\r\n"
                + "\"0000000001\",\"品川500あ1234\",\"東京\",\"\",\"\",\"\",\"千葉\"\r\n", ShiftJis);
            Setting.Instance.SaveSetting(new SettingItem { SavePath = SavePath, DriverPath = Root });
            SetProgram("mSetItem", Setting.Instance.LoadSetting());
            SetProgram("mUser", null);
            SetProgram("mDriverMaster", ClsMaster.ReadMaster(ClsMaster.MasterType.Driver));
            SetProgram("mCarMaster", ClsMaster.ReadMaster(ClsMaster.MasterType.Car));
        }

        public static void SetProgram(string field, object value)
        {
            ProgramType.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        public static bool CheckLogIn(string id, string password)
        {
            return (bool)ProgramType.GetMethod("CheckLogIn").Invoke(null, new object[] { id, password });
        }

        /// <summary>
        /// A DL file of count one-second records at 50.0 km/h, distance i (0.1 km) at record i, or
        /// record i's Speed1, Speed2, Distance1, Distance2 from values.
        /// </summary>
        public string WriteDL(string folder, DateTime start, int count, string carId, string driverId, string name = "", byte maxSpeed = 0, Func<int, int[]> values = null)
        {
            string dir = Path.Combine(SavePath, folder);
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "DL" + start.ToString("yyyyMMddHHmmss") + ".tmp");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // A header of 10+10+10+12+32+32 bytes, two ushorts and one byte makes 111. Each
                // record is 6 BCD time bytes and six ushorts, 18 bytes, so 3 records give 165
                // bytes.
                w.Write(Text("TACO000001", 10)); w.Write(Text(driverId, 10)); w.Write(Text(carId, 10)); w.Write(new byte[12]);
                w.Write(Text("", 32)); w.Write(Text(name, 32)); w.Write((ushort)90); w.Write((ushort)45); w.Write(maxSpeed);
                for (int i = 0; i < count; i++)
                {
                    w.Write(Bcd(start.AddSeconds(i)));
                    // values must return exactly four numbers from 0 to 65535: more would lengthen
                    // the record past 18 bytes, and the ushort cast wraps anything outside that
                    // range.
                    foreach (int v in (values ?? (n => new[] { 500, 500, n, n }))(i).Concat(new[] { 0, 0 })) w.Write((ushort)v);
                }
            }
            return path;
        }

        /// <summary>An EL file: 42-byte header, then per event its id, time after and time before.</summary>
        public void WriteEL(string folder, DateTime month, params (int id, DateTime after, DateTime before)[] events)
        {
            // The folder is not created here, so it must already exist or File.Create throws. Each
            // event is a 4-byte int id, 6 BCD bytes, 68 zeros, 6 BCD bytes and 16 zeros: 100
            // bytes, so two events give 242 bytes.
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(SavePath, folder, "EL" + month.ToString("yyyyMM") + ".tmp"))))
            {
                w.Write(new byte[42]);
                foreach (var e in events)
                {
                    w.Write(e.id); w.Write(Bcd(e.after)); w.Write(new byte[68]); w.Write(Bcd(e.before)); w.Write(new byte[16]);
                }
            }
        }

        private static byte[] Text(string s, int size)
        {
            byte[] b = new byte[size];
            // Zero-padded to size; a string whose Shift_JIS bytes exceed size makes GetBytes
            // throw.
            ShiftJis.GetBytes(s, 0, s.Length, b, 0);
            return b;
        }

        private static byte[] Bcd(DateTime t)
        {
            // For 2024-01-05 08:00:00 the text "240105080000" becomes 0x24 0x01 0x05 0x08 0x00
            // 0x00.
            string s = t.ToString("yyMMddHHmmss");
            byte[] b = new byte[6];
            for (int i = 0; i < 6; i++) b[i] = (byte)((s[2 * i] - '0') * 16 + (s[2 * i + 1] - '0'));
            return b;
        }

        public void Dispose()
        {
            // Deletes the whole tree; the settings files beside the test host are removed too, so
            // the next fixture starts from what it saves.
            Directory.Delete(Root, true);
            foreach (string file in new[] { "DigiSave.xml", "DigiSave.user" })
                File.Delete(Path.Combine(System.Windows.Forms.Application.StartupPath, file));
        }
    }
}
