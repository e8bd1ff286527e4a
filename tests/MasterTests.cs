/*
 * Tests the Master program's login check, the driver and car master forms, its mutex wrapper and
 * the car list limit. The files are Shift_JIS CSVs in a temporary folder that the constructor
 * saves as both DriverPath and SettingPath. Forms are shown and their Add and Save handlers
 * invoked through FormHelper, whose timer collects each message box's text and fills in the Add
 * dialog. Dispose removes DigiSave.xml and DigiSave.user beside the application, along with the
 * folder, so each test starts without saved settings or users.
 */
extern alias MasterExe;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Master;
using Xunit;

namespace Tests
{
    public class MasterTests : IDisposable
    {
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// A new GUID per test instance keeps each test's folder apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "MasterTests" + Guid.NewGuid().ToString("N"));

        public MasterTests()
        {
            Directory.CreateDirectory(dir);
            // Saving the settings here points every master file at the temporary folder before any
            // form reads them.
            Setting.Instance.SaveSetting(new SettingItem { DriverPath = dir, SettingPath = dir });
        }

        public void Dispose()
        {
            File.Delete(Path.Combine(Application.StartupPath, "DigiSave.xml"));
            File.Delete(Path.Combine(Application.StartupPath, "DigiSave.user"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LoginTakesAdminWhileNoUserIsStoredThenOnlyTheStoredPair()
        {
            Assert.True(FormLogin.CheckLogIn("admin", "admin"));
            Assert.False(FormLogin.CheckLogIn("admin", "wrong"));

            // A first user with empty ID and password counts as none.
            Assert.True(Setting.Instance.AddUser("", "", ""));
            Assert.True(FormLogin.CheckLogIn("admin", "admin"));

            // After a real user is stored, only that ID with its own password logs in, and the
            // built-in pair stops working.
            Assert.True(Setting.Instance.AddUser("user01", "管理者", "pass01"));
            Assert.True(FormLogin.CheckLogIn("user01", "pass01"));
            Assert.False(FormLogin.CheckLogIn("admin", "admin"));
            Assert.False(FormLogin.CheckLogIn("user01", "admin"));
        }

        [Fact]
        public void DriverMasterListsTheCsvAddsThroughFormDriverAndSavesWithABackup()
        {
            string csv = Path.Combine(dir, "CF2600DriverMaster.csv");
            // The ID "1" is read as 0000000001, which makes the next row a duplicate. The ID with
            // a hyphen breaks the format. Both rows are still kept and listed.
            string before = "\"ドライバーID\",\"運転者名\"\r\n\"1\",\"山田太郎\"\r\n\"0000000001\",\"鈴木花子\"\r\n\"00000-0002\",\"佐藤一郎\"\r\n";
            File.WriteAllText(csv, before, Sjis);
            List<string> shown = new List<string>();
            using (FormDriverMaster form = new FormDriverMaster())
            {
                // Loading the list shows one message box that joins the duplicate and format
                // errors, each followed by its ID in brackets.
                shown.AddRange(FormHelper.Answer(form.Show));
                // The first OK, with only nine digits, is refused with the format message and
                // leaves the dialog open. The second OK, with ten digits, adds the driver.
                shown.AddRange(FormHelper.Answer(() => FormHelper.Call(form, "buttonAdd_Click", null, EventArgs.Empty), answer: dialog =>
                {
                    FormHelper.Find<TextBox>(dialog, "textName").Text = "高橋\"三郎\"";
                    FormHelper.Find<TextBox>(dialog, "textId").Text = "123456789";
                    FormHelper.Find<Button>(dialog, "buttonOk").PerformClick();
                    FormHelper.Find<TextBox>(dialog, "textId").Text = "0000000009";
                    FormHelper.Find<Button>(dialog, "buttonOk").PerformClick();
                }));
                Assert.True(form.Changed);
                // Saving shows its own message and clears Changed.
                shown.AddRange(FormHelper.Answer(() => Assert.True((bool)FormHelper.Call(form, "SaveDriverList"))));
                Assert.False(form.Changed);
            }

            Assert.Equal(new[] {
                DriverMaster.ErrorMessage.DuplicateId + "\r\n（0000000001）\r\n\r\n" + DriverMaster.ErrorMessage.IrregularityId + "\r\n（00000-0002）",
                "ドライバーIDは半角数字10文字で設定してください。",
                "運転者情報を保存しました。" }, shown);
            // The rewritten file pads the short ID to ten digits and doubles the quotes inside the
            // new name.
            Assert.Equal(Sjis.GetBytes("\"ドライバーID\",\"運転者名\"\r\n\"0000000001\",\"山田太郎\"\r\n\"0000000001\",\"鈴木花子\"\r\n"
                + "\"00000-0002\",\"佐藤一郎\"\r\n\"0000000009\",\"高橋\"\"三郎\"\"\"\r\n"), File.ReadAllBytes(csv));
            // The backup holds the file as it was before saving, byte for byte.
            Assert.Equal(Sjis.GetBytes(before), File.ReadAllBytes(csv + ".bak"));

            List<DriverMasterItem> read = DriverMaster.GetDriverList();
            Assert.Equal(new[] { "山田太郎", "鈴木花子", "佐藤一郎", "高橋\"三郎\"" }, read.Select(x => x.Name));
            // Both error kinds are set together as flags, and each keeps the ID that raised it.
            Assert.Equal(DriverMaster.ErrorNumber.DuplicateId | DriverMaster.ErrorNumber.IrregularityId, DriverMaster.ReadError);
            Assert.Equal("0000000001", DriverMaster.ErrorIdByDuplicate);
            Assert.Equal("00000-0002", DriverMaster.ErrorIdByIrregularity);
        }

        [Fact]
        public void CarMasterAddsThroughFormCarAndSavesTheCsvAndTheCarConfigFile()
        {
            // SettingPath does not exist yet, as on a first start.
            string settingPath = Path.Combine(dir, "Setting");
            // Saving the car list is expected to create the missing folder before writing the car
            // config file into it.
            Setting.Instance.SaveSetting(new SettingItem { DriverPath = dir, SettingPath = settingPath });
            string csv = Path.Combine(dir, "CF2600CarMaster.csv");
            string header = "\"車両ID\",\"車両番号\",\"運行区域1\",\"運行区域2\",\"運行区域3\",\"運行区域4\",\"運行区域5\"\r\n";
            // The ID "101" is padded to 0000000101 when saved.
            File.WriteAllText(csv, header + "\"101\",\"品川 500 あ 1234\",\"東京\",\"神奈川\",\"\",\"\",\"\"\r\n", Sjis);
            List<string> shown = new List<string>();
            using (FormCarMaster form = new FormCarMaster())
            {
                shown.AddRange(FormHelper.Answer(form.Show));
                shown.AddRange(FormHelper.Answer(() => FormHelper.Call(form, "buttonAdd_Click", null, EventArgs.Empty), answer: dialog =>
                {
                    FormHelper.Find<TextBox>(dialog, "textId").Text = "0000000201";
                    FormHelper.Find<TextBox>(dialog, "textNumber").Text = "足立 500 か 1111";
                    FormHelper.Find<TextBox>(dialog, "textArea1").Text = "埼玉\"南\"";
                    FormHelper.Find<Button>(dialog, "buttonOk").PerformClick();
                }));
                shown.AddRange(FormHelper.Answer(() => Assert.True((bool)FormHelper.Call(form, "SaveCarList"))));
            }

            // The CSV loads without errors, so the only message box is the save message.
            Assert.Equal(new[] { "車両情報を保存しました。" }, shown);
            Assert.Equal(Sjis.GetBytes(header + "\"0000000101\",\"品川 500 あ 1234\",\"東京\",\"神奈川\",\"\",\"\",\"\"\r\n"
                + "\"0000000201\",\"足立 500 か 1111\",\"埼玉\"\"南\"\"\",\"\",\"\",\"\",\"\"\r\n"), File.ReadAllBytes(csv));
            Assert.Equal("埼玉\"南\"", CarMaster.GetCarList()[1].Area1);
            Assert.Equal(new[] { "0000000101", "0000000201" }, CarMaster.GetCarList().Select(x => x.Id));
            Assert.Equal(CarMaster.ErrorNumber.None, CarMaster.ReadError);

            // The file starts with an eight-byte tag. Each car takes 48 bytes, so the second car's
            // ID and number sit 48 bytes after the first's, with the number space-padded to 32
            // bytes.
            byte[] tcc = File.ReadAllBytes(Path.Combine(settingPath, "00000000.TCC"));
            Assert.Equal(48016, tcc.Length);
            Assert.Equal("CLACAR  ", Sjis.GetString(tcc, 0, 8));
            Assert.Equal("0000000101", Sjis.GetString(tcc, 14, 10));
            Assert.Equal("品川 500 あ 1234", Sjis.GetString(tcc, 25, 32).TrimEnd());
            Assert.Equal("0000000201", Sjis.GetString(tcc, 14 + 48, 10));
            Assert.Equal("足立 500 か 1111", Sjis.GetString(tcc, 25 + 48, 32).TrimEnd());
            int sum = 0;
            // The length is even, so the loop adds every two-byte word. Their sum must come to
            // zero in its low 16 bits.
            for (int i = 0; i < tcc.Length; i += 2)
            {
                sum += BitConverter.ToUInt16(tcc, i);
            }
            Assert.Equal(0, sum & 0xFFFF);
        }

        [Fact]
        public void MutexMadeWithoutWaitingReleasesOnlyWhenItOwnsTheMutex()
        {
            string name = Guid.NewGuid().ToString();
            bool first, second = true;
            Exception error = null;
            // The first instance takes the new name and reports true. On another thread the same
            // name reports false, and disposing that instance must not throw. Record.Exception
            // catches anything it does throw, so the test can check it.
            using (new MasterExe::Master.Mutex(name, out first))
            {
                Thread other = new Thread(() => error = Record.Exception(() => new MasterExe::Master.Mutex(name, out second).Dispose()));
                other.Start();
                other.Join();
            }
            Assert.True(first);
            Assert.False(second);
            Assert.Null(error);
        }

        [Fact]
        public void SaveCarListDropsTheRowsPastTheMaximum()
        {
            // One car more than the maximum, with IDs formatted as ten digits.
            List<CarMasterItem> cars = Enumerable.Range(1, CarMaster.MaxCountOfRecord + 1).Select(i => new CarMasterItem(i.ToString("D10"))).ToList();
            string message = string.Empty;
            Assert.True(CarMaster.SaveCarList(cars, ref message));

            // The extra row is dropped on save, and the file reads back without an error.
            Assert.Equal(CarMaster.MaxCountOfRecord, CarMaster.GetCarList().Count);
            Assert.Equal(CarMaster.ErrorNumber.None, CarMaster.ReadError);
        }
    }
}
