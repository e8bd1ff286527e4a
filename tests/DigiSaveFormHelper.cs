using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DigiSave;

namespace Tests
{
    /// <summary>
    /// Answers DigiSave's modal boxes while a test runs: message boxes get OK (their captions are
    /// kept), FormConfirm gets the named button.
    /// </summary>
    internal sealed class DigiSaveFormHelper : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        public readonly List<string> Captions = new List<string>();

        public DigiSaveFormHelper(string confirmButton = null)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        Captions.Add(form.Text);
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form is FormConfirm)
                    {
                        Click(form, confirmButton);
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        public static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        public static void SetText(Form form, string control, string text)
        {
            form.Controls.Find(control, true)[0].Text = text;
        }

        /// <summary>
        /// Fresh folders and DigiSave.xml pointing at them; the program's card reader on the "card" folder.
        /// </summary>
        public static string NewSettings(string cardDrive)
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
            if (Program.DataCard == null)
            {
                FieldInfo[] fields = { typeof(Program).GetField("dataCard", BindingFlags.NonPublic | BindingFlags.Static), typeof(Program).GetField("autoDelete", BindingFlags.NonPublic | BindingFlags.Static) };
                fields[0].SetValue(null, new DataCardLib());
                fields[1].SetValue(null, new AutoDelete());
            }
            DataCardLib.SetDrive(Program.DataCard.Instance, Path.Combine(root, "card"));
            return root;
        }
    }
}
