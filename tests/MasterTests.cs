using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Master;
using Xunit;

namespace Tests
{
    public class MasterTests : IDisposable
    {
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        private readonly string dir = Path.Combine(Path.GetTempPath(), "MasterTests" + Guid.NewGuid().ToString("N"));

        public MasterTests()
        {
            Directory.CreateDirectory(dir);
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

            Assert.True(Setting.Instance.AddUser("user01", "管理者", "pass01"));
            Assert.True(FormLogin.CheckLogIn("user01", "pass01"));
            Assert.False(FormLogin.CheckLogIn("admin", "admin"));
            Assert.False(FormLogin.CheckLogIn("user01", "admin"));
        }

        [Fact]
        public void DriverMasterListsTheCsvAddsThroughFormDriverAndSavesWithABackup()
        {
            string csv = Path.Combine(dir, "CF2600DriverMaster.csv");
            string before = "\"ドライバーID\",\"運転者名\"\r\n\"1\",\"山田太郎\"\r\n\"0000000001\",\"鈴木花子\"\r\n\"00000-0002\",\"佐藤一郎\"\r\n";
            File.WriteAllText(csv, before, Sjis);
            List<string> shown = new List<string>();
            using (FormDriverMaster form = new FormDriverMaster())
            {
                shown.AddRange(FormHelper.Answer(form.Show));
                shown.AddRange(FormHelper.Answer(() => FormHelper.Call(form, "buttonAdd_Click", null, EventArgs.Empty), answer: dialog =>
                {
                    FormHelper.Find<TextBox>(dialog, "textName").Text = "高橋三郎";
                    FormHelper.Find<TextBox>(dialog, "textId").Text = "123456789";
                    FormHelper.Find<Button>(dialog, "buttonOk").PerformClick();
                    FormHelper.Find<TextBox>(dialog, "textId").Text = "0000000009";
                    FormHelper.Find<Button>(dialog, "buttonOk").PerformClick();
                }));
                Assert.True(form.Changed);
                shown.AddRange(FormHelper.Answer(() => Assert.True((bool)FormHelper.Call(form, "SaveDriverList"))));
                Assert.False(form.Changed);
            }

            Assert.Equal(new[] {
                DriverMaster.ErrorMessage.DuplicateId + "\r\n（0000000001）\r\n\r\n" + DriverMaster.ErrorMessage.IrregularityId + "\r\n（00000-0002）",
                "ドライバーIDは半角数字10文字で設定してください。",
                "運転者情報を保存しました。" }, shown);
            Assert.Equal(Sjis.GetBytes("\"ドライバーID\",\"運転者名\"\r\n\"0000000001\",\"山田太郎\"\r\n\"0000000001\",\"鈴木花子\"\r\n"
                + "\"00000-0002\",\"佐藤一郎\"\r\n\"0000000009\",\"高橋三郎\"\r\n"), File.ReadAllBytes(csv));
            Assert.Equal(Sjis.GetBytes(before), File.ReadAllBytes(csv + ".bak"));

            List<DriverMasterItem> read = DriverMaster.GetDriverList();
            Assert.Equal(new[] { "山田太郎", "鈴木花子", "佐藤一郎", "高橋三郎" }, read.Select(x => x.Name));
            Assert.Equal(DriverMaster.ErrorNumber.DuplicateId | DriverMaster.ErrorNumber.IrregularityId, DriverMaster.ReadError);
            Assert.Equal("0000000001", DriverMaster.ErrorIdByDuplicate);
            Assert.Equal("00000-0002", DriverMaster.ErrorIdByIrregularity);
        }
    }
}
