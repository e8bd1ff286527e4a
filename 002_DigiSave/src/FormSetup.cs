using System;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// 設定画面
    /// </summary>
    public class FormSetup : Form
    {
        private ComboBox comboCardDrive;
        private TextBox textSavePath;
        private TextBox textSavePath2;
        private TextBox textSettingPath;
        private TextBox textFirmPath;
        private TextBox textDriverPath;
        private NumericUpDown numericAutoDelete;
        private TextBox textLoginId;
        private TextBox textUserName;
        private TextBoxEx textPassword;
        private Button buttonSave;
        private Button buttonCancel;

        /// <summary>変更前のSDカードドライブ</summary>
        private string oldCardDrive = string.Empty;

        public FormSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SDカードドライブが変更されたらtrue
        /// </summary>
        public bool CardDriveChanged { get; private set; }

        /// <summary>
        /// 新しいSDカードドライブ（ドライブ文字のみ）
        /// </summary>
        public string NewCardDrive { get; private set; }

        private void InitializeComponent()
        {
            this.comboCardDrive = new ComboBox();
            this.textSavePath = new TextBox();
            this.textSavePath2 = new TextBox();
            this.textSettingPath = new TextBox();
            this.textFirmPath = new TextBox();
            this.textDriverPath = new TextBox();
            this.numericAutoDelete = new NumericUpDown();
            this.textLoginId = new TextBox();
            this.textUserName = new TextBox();
            this.textPassword = new TextBoxEx();
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();

            // 項目名と入力欄を一行ずつ並べる
            string[] labels = { "SDカードドライブ", "三要素データ保存先", "サービスデータ保存先", "設定ファイルフォルダ", "ファームウェアフォルダ",
                "運転者・車両マスターフォルダ", "自動削除（か月）", "ログインID", "ユーザー名", "パスワード" };
            Control[] inputs = { this.comboCardDrive, this.textSavePath, this.textSavePath2, this.textSettingPath, this.textFirmPath,
                this.textDriverPath, this.numericAutoDelete, this.textLoginId, this.textUserName, this.textPassword };
            for (int i = 0; i < inputs.Length; i++)
            {
                int y = 15 + i * 28 + (i >= 7 ? 12 : 0);
                this.Controls.Add(new Label { Location = new System.Drawing.Point(15, y), Size = new System.Drawing.Size(170, 20), Text = labels[i], TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
                inputs[i].Location = new System.Drawing.Point(190, y);
                inputs[i].Size = new System.Drawing.Size(i >= 1 && i <= 5 ? 380 : 180, 19);
                inputs[i].TabIndex = i;
                this.Controls.Add(inputs[i]);
            }
            // 
            // comboCardDrive
            // 
            this.comboCardDrive.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCardDrive.Items.Add(string.Empty);
            for (char c = 'A'; c <= 'Z'; c++)
            {
                this.comboCardDrive.Items.Add(c.ToString());
            }
            this.comboCardDrive.Name = "comboCardDrive";
            this.textSavePath.Name = "textSavePath";
            this.textSavePath2.Name = "textSavePath2";
            this.textSettingPath.Name = "textSettingPath";
            this.textFirmPath.Name = "textFirmPath";
            this.textDriverPath.Name = "textDriverPath";
            this.textLoginId.Name = "textLoginId";
            this.textUserName.Name = "textUserName";
            // 
            // numericAutoDelete
            // 
            this.numericAutoDelete.Minimum = 1;
            this.numericAutoDelete.Maximum = 120;
            this.numericAutoDelete.Name = "numericAutoDelete";
            // 
            // textPassword
            // 
            this.textPassword.AllowCopy = false;
            this.textPassword.AllowCut = false;
            this.textPassword.Name = "textPassword";
            this.textPassword.UseSystemPasswordChar = true;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(414, 310);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 10;
            this.buttonSave.Text = "保存";
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(495, 310);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // FormSetup
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(590, 350);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "設定";
            this.Load += new EventHandler(this.FormSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 現在の設定とログインアカウントを表示する
        /// </summary>
        private void FormSetup_Load(object sender, EventArgs e)
        {
            SettingItem item = Setting.Instance.LoadSetting();
            this.oldCardDrive = item.CardDrive ?? string.Empty;
            this.comboCardDrive.SelectedItem = this.comboCardDrive.Items.Contains(this.oldCardDrive) ? this.oldCardDrive : string.Empty;
            this.textSavePath.Text = item.SavePath;
            this.textSavePath2.Text = item.SavePath2;
            this.textSettingPath.Text = item.SettingPath;
            this.textFirmPath.Text = item.FirmPath;
            this.textDriverPath.Text = item.DriverPath;
            this.numericAutoDelete.Value = Math.Max(this.numericAutoDelete.Minimum, Math.Min(this.numericAutoDelete.Maximum, item.AutoDelete));

            UserData user = Setting.Instance.GetAllUsers()[0];
            this.textLoginId.Text = user.LoginId;
            this.textUserName.Text = user.UserName;
            this.textPassword.Text = user.Password;
        }

        /// <summary>
        /// 保存ボタン：設定ファイルとログインアカウントを保存する
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            SettingItem item = new SettingItem()
            {
                CardDrive = (string)this.comboCardDrive.SelectedItem ?? string.Empty,
                SavePath = this.textSavePath.Text,
                SavePath2 = this.textSavePath2.Text,
                SettingPath = this.textSettingPath.Text,
                FirmPath = this.textFirmPath.Text,
                DriverPath = this.textDriverPath.Text,
                AutoDelete = (int)this.numericAutoDelete.Value
            };

            if (!Setting.Instance.SaveSetting(item) ||
                !Setting.Instance.AddUser(this.textLoginId.Text, this.textUserName.Text, this.textPassword.Text))
            {
                MessageBox.Show(this, "設定の保存に失敗しました。", "設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Logger.Instance.Write(Logger.LogType.Setting, string.Empty);

            this.NewCardDrive = item.CardDrive;
            this.CardDriveChanged = (item.CardDrive != this.oldCardDrive);
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
