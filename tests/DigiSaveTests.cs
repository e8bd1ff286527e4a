/*
 * xUnit tests that drive DigiSave's forms and classes inside the test process, plus one run of the
 * built program as a child process. Setting.Instance and Program's fields are static and shared,
 * so every test first calls NewSettings. NewSettings saves settings pointing at new temp folders
 * and points the card at that run's card folder. WriteCard fills that folder with files whose
 * contents the assertions trace. SaveThroughFormData clicks through a FormData save and returns
 * the messages FormHelper.Answer collected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DigiSave;
using DigiSaveRemoting;
using Xunit;

namespace Tests
{
    public class DigiSaveTests
    {
        /// <summary>
        /// Same yyyyMMdd form as the dated folder DataCardLib.Save creates under the service and
        /// three-element paths, so expected targets are built from it.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");
        /// <summary>
        /// Text of the single message a successful FormData save is expected to show; several tests
        /// compare the collected texts with exactly this one.
        /// </summary>
        private const string Saved = "データの保存が完了しました。\n安全に取り外せる状態にしてからSDカードを抜いてください。";

        /// <summary>
        /// Each case starts the program as a separate mono process with the given arguments and an
        /// empty card drive in its settings, then checks only the exit code.
        /// </summary>
        [Theory]
        [InlineData("-Xfoo", 160)]
        [InlineData("-Ifoo -Pbar", 160)]
        [InlineData("-X0000000001 -N山田太郎", 1170)]
        public void StartArgumentsEndWithTheirExitCode(string args, int exitCode)
        {
            NewSettings("");
            // The program beside this test assembly reads DigiSave.xml beside itself.
            string exe = new Uri(typeof(Program).Assembly.CodeBase).LocalPath;
            // The source is the DigiSave.xml under Application.StartupPath, which this test
            // expects NewSettings to have just written with an empty card drive.
            File.Copy(Path.Combine(Application.StartupPath, "DigiSave.xml"), Path.Combine(Path.GetDirectoryName(exe), "DigiSave.xml"), true);
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false };
            using (Process process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(30000));
                // Linux keeps the low 8 bits of an exit code (1170 arrives as 146).
                Assert.Equal(exitCode & 0xFF, process.ExitCode);
            }
        }

        [Fact]
        public void SettingsSavedByFormSetupAreReadBackAndItsAccountReplacesAdmin()
        {
            string root = NewSettings("");
            // With the user file gone, the admin/admin login is expected to work; once FormSetup
            // saves user01, that account is expected to replace it.
            File.Delete(Path.Combine(Application.StartupPath, "DigiSave.user"));
            List<string> shown = FormHelper.Answer(() =>
            {
                Assert.True(LogIn("admin", "admin"));

                FormSetup setup = new FormSetup();
                setup.Show();
                FormHelper.Find<ComboBox>(setup, "comboCardDrive").SelectedItem = "F";
                FormHelper.Find<Control>(setup, "textSavePath").Text = Path.Combine(root, "a");
                FormHelper.Find<Control>(setup, "textSavePath2").Text = Path.Combine(root, "b");
                FormHelper.Find<Control>(setup, "textSettingPath").Text = Path.Combine(root, "c");
                FormHelper.Find<Control>(setup, "textFirmPath").Text = Path.Combine(root, "d");
                FormHelper.Find<Control>(setup, "textDriverPath").Text = Path.Combine(root, "e");
                FormHelper.Find<NumericUpDown>(setup, "numericAutoDelete").Value = 3;
                FormHelper.Find<Control>(setup, "textLoginId").Text = "user01";
                FormHelper.Find<Control>(setup, "textUserName").Text = "管理者";
                FormHelper.Find<Control>(setup, "textPassword").Text = "pass01";
                FormHelper.Find<Button>(setup, "buttonSave").PerformClick();

                Assert.True(setup.CardDriveChanged);
                Assert.Equal("F", setup.NewCardDrive);
                SettingItem item = Setting.Instance.LoadSetting();
                Assert.Equal(new[] { "F", "a", "b", "c", "d", "e" }, new[] { item.CardDrive, Path.GetFileName(item.SavePath), Path.GetFileName(item.SavePath2),
                    Path.GetFileName(item.SettingPath), Path.GetFileName(item.FirmPath), Path.GetFileName(item.DriverPath) });
                Assert.Equal(3, item.AutoDelete);
                Assert.Equal("管理者", Setting.Instance.GetUser("user01").UserName);
                Assert.True(LogIn("user01", "pass01"));
                Assert.False(LogIn("admin", "admin"));
            });
            // The one expected message comes from the rejected admin login at the end of the
            // action; the two successful logins show nothing.
            Assert.Equal(new[] { "ログインIDまたはパスワードが正しくありません。" }, shown);

            // While another thread holds the settings mutex, saving waits for it.
            bool released = false;
            using (ManualResetEvent held = new ManualResetEvent(false))
            {
                Thread holder = new Thread(() =>
                {
                    // This proves waiting only if the name is the mutex Setting takes while
                    // saving: SaveSetting then blocks until the 500 ms sleep ends, and released is
                    // already true.
                    using (System.Threading.Mutex mutex = new System.Threading.Mutex(false, "54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                    {
                        mutex.WaitOne();
                        // Signalled only after the mutex is held, so the save below cannot slip in
                        // first and see released still false.
                        held.Set();
                        Thread.Sleep(500);
                        released = true;
                        mutex.ReleaseMutex();
                    }
                });
                holder.Start();
                held.WaitOne();
                Assert.True(Setting.Instance.SaveSetting(new SettingItem()));
                Assert.True(released);
                holder.Join();
            }
        }

        [Fact]
        public void FormDataSavesTheCardIntoTodaysFoldersAndNothingIsLeftToSave()
        {
            // The settings name drive E, while DataCardLib reads whatever folder was last passed
            // to SetDrive, here this run's card folder.
            string root = NewSettings("E");
            string card = WriteCard(root);
            using (FormMain main = new FormMain())
            {
                // Where OnDeviceArrival goes once the card of drive E is seen.
                Assert.Equal(4, FormHelper.Call(main, "ExistsServiceData", @"E:\"));
                string name = (string)FormHelper.Field(main, "driverName");
                DateTime[] period = (DateTime[])FormHelper.Field(main, "dataPeriod");
                Assert.Equal("山田太郎", name);
                // The end time is the last record of the last DL file: 20 records from 09:00:00
                // end at 09:00:19, which DataCardLib reads at offset 111 + 18 × 19 = 453.
                Assert.Equal(new[] { new DateTime(2024, 1, 5, 8, 0, 0), new DateTime(2024, 1, 6, 9, 0, 19) }, period);

                FormData form = new FormData { DriverName = name, BeginOfPeriod = period[0], EndOfPeriod = period[1], StartCondition = Program.StartCondition.Normal };
                Label shownPeriod = FormHelper.Find<Label>(form, "labelPeriod");
                Assert.Equal(new[] { Saved }, SaveThroughFormData(false, null, form));
                Assert.Equal("期間：2024/01/05 08:00:00 ～ 2024/01/06 09:00:19", shownPeriod.Text);
                Assert.Equal(new[] { "DL20240105080000.tmp", "DL20240106090000.tmp", "EL202401.tmp" },
                    Directory.GetFiles(Path.Combine(root, "three", Today)).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
                Assert.Equal(new[] { "01.TOF" }, Directory.GetFiles(Path.Combine(root, "service", Today)).Select(Path.GetFileName));
                Assert.Equal(File.ReadAllBytes(Path.Combine(card, "DL20240106090000.tmp")), File.ReadAllBytes(Path.Combine(root, "three", Today, "DL20240106090000.tmp")));
                // After the save, all four names are in SAVED.LST on the card, so DataCardLib
                // finds nothing left.
                Assert.Equal(0, FormHelper.Call(main, "ExistsServiceData", @"E:\"));
            }
        }

        [Fact]
        public void AnExistingTargetIsKeptWhenFormConfirmAnswersDoNotOverWrite()
        {
            string root = NewSettings("E");
            string card = WriteCard(root);
            // The first save writes service/<today>/01.TOF with the text "service 01", which the
            // final assertion expects to survive.
            SaveThroughFormData(false, null);
            string saved = Path.Combine(root, "service", Today, "01.TOF");
            File.WriteAllText(Path.Combine(card, "01.TOF"), "changed on the card");

            // Recovery makes DataCardLib ignore SAVED.LST and offer every file again. Each target
            // now exists, so it asks to overwrite, and the FormConfirm answer is expected to keep
            // the earlier copy.
            Assert.Equal(new[] { Saved }, SaveThroughFormData(true, "buttonDoNotOverWrite"));
            Assert.Equal("service 01", File.ReadAllText(saved));
        }

        [Fact]
        public void AutoDeleteRemovesOnlyDateFoldersOlderThanTheMonthsSetting()
        {
            string root = NewSettings("");
            // NewSettings keeps 6 months, so the folder from 7 months ago is expected to go and
            // the one from 5 months ago to stay.
            string old = DateTime.Now.AddMonths(-7).ToString("yyyyMMdd");
            string recent = DateTime.Now.AddMonths(-5).ToString("yyyyMMdd");
            foreach (string dir in new[] { "three", "service" })
            {
                // 19990101x is older than both but is not a bare date name, and the test expects
                // it to survive.
                foreach (string sub in new[] { old, recent, "19990101x" })
                {
                    Directory.CreateDirectory(Path.Combine(root, dir, sub));
                }
            }

            FormHelper.Call(new AutoDelete(), "DeleteDirectories");

            foreach (string dir in new[] { "three", "service" })
            {
                Assert.Equal(new[] { "19990101x", recent }, Directory.GetDirectories(Path.Combine(root, dir)).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            }
        }

        [Fact]
        public void DriverFileWritesThe512ByteTdcWithItsChecksum()
        {
            string dir = Path.Combine(NewSettings(""), "card");
            Assert.True(new DriverFile("0000000001", "山田太郎", true).Write(dir));
            // With no ID, the file is expected to be named with ten zeros, as checked at the end.
            Assert.True(new DriverFile(null, null, false).Write(dir));

            byte[] b = File.ReadAllBytes(Path.Combine(dir, "0000000001.TDC"));
            Encoding sjis = Encoding.GetEncoding("Shift_JIS");
            int yy = DateTime.Now.Year % 100;
            Assert.Equal(512, b.Length);
            Assert.Equal("CLADRIVE0000000001", sjis.GetString(b, 0, 18));
            // The two-digit year in packed BCD: for yy = 25, (2 << 4) | 5 gives 0x25. Division
            // binds tighter than the shift, and the shift tighter than the or.
            Assert.Equal((byte)(yy / 10 << 4 | yy % 10), b[18]);
            // Four full-width characters take 8 Shift_JIS bytes, so 24 spaces pad the 32-byte name
            // field.
            Assert.Equal("山田太郎" + new string(' ', 24), sjis.GetString(b, 24, 32));
            Assert.Equal(1, b[56]);
            // Summing all 256 little-endian 16-bit words modulo 65536 must give 0, so the file
            // carries a value that cancels the rest.
            Assert.Equal(0, Enumerable.Range(0, 256).Sum(i => BitConverter.ToUInt16(b, i * 2)) % 65536);
            Assert.Equal("CLADRIVE0000000000", sjis.GetString(File.ReadAllBytes(Path.Combine(dir, "0000000000.TDC")), 0, 18));
        }

        [Fact]
        public void FirmwareSortsFilesByKindAndSeesMultipleOnes()
        {
            string dir = Path.Combine(NewSettings(""), "firm");
            // CF2600123.TFA has a nine-character base name and the .TXT file has no firmware
            // extension; the Single calls expect neither to be picked.
            foreach (string file in new[] { "CF26000001.TFB", "CF26000002.TFK", "CF26000003.TFS", "CF26000004.TFA", "CF2600123.TFA", "CF26000005.TXT" })
            {
                File.WriteAllText(Path.Combine(dir, file), file);
            }
            Firmware firmware = new Firmware(dir);
            Assert.Equal(new[] { "CF26000001.TFB", "CF26000002.TFK", "CF26000003.TFS", "CF26000004.TFA" },
                new[] { firmware.BootFile, firmware.HostFile, firmware.SlaveFile, firmware.ApplicationFile }.Select(l => Path.GetFileName(l.Single())));
            Assert.False(firmware.ExistsMultipleFiles());

            File.WriteAllText(Path.Combine(dir, "CF26000006.TFA"), "newer");
            Assert.True(new Firmware(dir).ExistsMultipleFiles());
        }

        [Fact]
        public void RemoteRequestAnswers1170Then0WithTheDialogPresetThen170()
        {
            // NewSettings("") leaves no card drive set when the first call is made.
            NewSettings("");
            FormMain main = new FormMain { StartCondition = Program.StartCondition.Normal };
            try
            {
                main.Show();
                Request request = new Request { driverId = "0000000001", driverName = "山田太郎" };
                DigiSaveRemoting.Message proxy = main.RemotingMessage;
                Assert.Equal(1170, proxy.Call(request).data);

                // A driver ID twice in the master lists its first name.
                File.WriteAllText(Path.Combine(NewSettings("E"), "drivers", "CF2600DriverMaster.csv"),
                    "\"ドライバーID\",\"運転者名\"\r\n\"0000000001\",\"山田太郎\"\r\n\"0000000001\",\"山田次郎\"\r\n", Encoding.GetEncoding("Shift_JIS"));
                // Saving settings with drive E and a driver master in the drivers folder is
                // expected to turn the answer to 0 and open FormInitialize.
                Assert.Equal(0, proxy.Call(request).data);
                Application.DoEvents();
                FormInitialize dialog = Application.OpenForms.OfType<FormInitialize>().Single();
                ComboBox combo = (ComboBox)dialog.Controls.Find("comboDriver", true)[0];
                Assert.Equal(new[] { "山田太郎 (0000000001)" }, combo.Items.Cast<string>());
                Assert.Equal("山田太郎 (0000000001)", combo.Text);
                Assert.Equal(170, proxy.Call(request).data);
                dialog.Close();
                Assert.True(main.IsDisposed);
            }
            finally
            {
                // Disconnecting the object and unregistering the IPC server channels lets another
                // test register a channel of the same name again.
                RemotingServices.Disconnect(main.RemotingMessage);
                foreach (IChannel channel in ChannelServices.RegisteredChannels.Where(c => c is IpcServerChannel))
                {
                    ChannelServices.UnregisterChannel(channel);
                }
                Environment.ExitCode = 0;
            }
        }

        private static bool LogIn(string id, string password)
        {
            using (FormLogin login = new FormLogin())
            {
                login.Show();
                FormHelper.Find<Control>(login, "textBoxId").Text = id;
                FormHelper.Find<Control>(login, "textBoxPassword").Text = password;
                FormHelper.Find<Button>(login, "buttonLogin").PerformClick();
                return login.Login;
            }
        }

        private static string[] SaveThroughFormData(bool recovery, string confirmButton, FormData form = null)
        {
            using (form = form ?? new FormData { DriverName = "山田太郎", StartCondition = Program.StartCondition.Normal })
            {
                form.Show();
                FormHelper.Find<CheckBox>(form, "checkRecovery").Checked = recovery;
                // Any FormConfirm is answered by clicking the button named confirmButton; other
                // dialogs get no click from this callback.
                List<string> texts = FormHelper.Answer(() => FormHelper.Find<Button>(form, "buttonSave").PerformClick(), answer: dialog =>
                {
                    if (dialog is FormConfirm)
                    {
                        FormHelper.Find<Button>(dialog, confirmButton).PerformClick();
                    }
                });
                Assert.False(form.UnderRead);
                Assert.False(form.Visible);
                return texts.ToArray();
            }
        }

        /// <summary>
        /// A card with two DL files (10 and 20 one-second records), an EL file, a TOF file and the driver file.
        /// </summary>
        private static string WriteCard(string root)
        {
            string card = Path.Combine(root, "card");
            WriteDL(Path.Combine(card, "DL20240105080000.tmp"), new DateTime(2024, 1, 5, 8, 0, 0), 10);
            WriteDL(Path.Combine(card, "DL20240106090000.tmp"), new DateTime(2024, 1, 6, 9, 0, 0), 20);
            // All zeros: DataCardLib only copies EL files and reads dates from DL files alone.
            File.WriteAllBytes(Path.Combine(card, "EL202401.tmp"), new byte[142]);
            File.WriteAllText(Path.Combine(card, "01.TOF"), "service 01");
            // CheckData takes the driver name from bytes 24 to 55 of this .TDC file.
            new DriverFile("0000000001", "山田太郎", false).Write(card);
            return card;
        }

        private static void WriteDL(string path, DateTime start, int records)
        {
            // A zero 111-byte header comes first, then 18-byte records whose first six bytes are
            // the record's time as packed BCD yyMMddHHmmss. DataCardLib needs at least one record
            // (129 bytes) to read a period.
            byte[] data = new byte[111 + 18 * records];
            for (int i = 0; i < records; i++)
            {
                string time = start.AddSeconds(i).ToString("yyMMddHHmmss");
                for (int k = 0; k < 6; k++)
                {
                    // Each digit pair becomes one byte: 2024-01-05 08:00:00 gives "240105080000"
                    // and the bytes 0x24 0x01 0x05 0x08 0x00 0x00.
                    data[111 + 18 * i + k] = (byte)((time[2 * k] - '0') << 4 | (time[2 * k + 1] - '0'));
                }
            }
            File.WriteAllBytes(path, data);
        }

        /// <summary>
        /// Fresh folders and DigiSave.xml pointing at them; the program's card reader on the "card" folder.
        /// </summary>
        private static string NewSettings(string cardDrive)
        {
            string root = Path.Combine(Path.GetTempPath(), "DigiSaveTests", Guid.NewGuid().ToString("N"));
            foreach (string dir in new[] { "card", "three", "service", "setting", "firm", "drivers" })
            {
                Directory.CreateDirectory(Path.Combine(root, dir));
            }
            Setting.Instance.SaveSetting(new SettingItem
            {
                CardDrive = cardDrive,
                SavePath = Path.Combine(root, "three"),
                SavePath2 = Path.Combine(root, "service"),
                SettingPath = Path.Combine(root, "setting"),
                FirmPath = Path.Combine(root, "firm"),
                DriverPath = Path.Combine(root, "drivers"),
                AutoDelete = 6
            });
            // While Program.DataCard is still null, the private dataCard and autoDelete fields are
            // set by reflection; later calls reuse the same DataCardLib and AutoDelete.
            if (Program.DataCard == null)
            {
                FieldInfo[] fields = { typeof(Program).GetField("dataCard", BindingFlags.NonPublic | BindingFlags.Static), typeof(Program).GetField("autoDelete", BindingFlags.NonPublic | BindingFlags.Static) };
                fields[0].SetValue(null, new DataCardLib());
                fields[1].SetValue(null, new AutoDelete());
            }
            // Repointed on every call, so the card is always this run's folder, whatever drive
            // letter the settings name.
            DataCardLib.SetDrive(Program.DataCard.Instance, Path.Combine(root, "card"));
            return root;
        }
    }
}
