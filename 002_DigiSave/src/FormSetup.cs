/*
 * Shows an edit form for the saved settings and the first user account, filled from
 * Setting.Instance when the form loads. Save writes the settings and then the account back through
 * Setting.Instance. Callers read CardDriveChanged and NewCardDrive after the form closes. Both are
 * set only after a successful save, so after Cancel or a failed save they keep their defaults of
 * false and null.
 */
using System;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// 設定画面
    /// </summary>
    public class FormSetup : Form
    {
        /// <summary>SDカードドライブラベル</summary>
        private Label label1;
        /// <summary>SDカードドライブ選択</summary>
        private ComboBox comboCardDrive;
        /// <summary>三要素データ保存先ラベル</summary>
        private Label label2;
        /// <summary>三要素データ保存先入力</summary>
        private TextBox textSavePath;
        /// <summary>サービスデータ保存先ラベル</summary>
        private Label label3;
        /// <summary>サービスデータ保存先入力</summary>
        private TextBox textSavePath2;
        /// <summary>設定ファイルフォルダラベル</summary>
        private Label label4;
        /// <summary>設定ファイルフォルダ入力</summary>
        private TextBox textSettingPath;
        /// <summary>ファームウェアフォルダラベル</summary>
        private Label label5;
        /// <summary>ファームウェアフォルダ入力</summary>
        private TextBox textFirmPath;
        /// <summary>運転者・車両マスターフォルダラベル</summary>
        private Label label6;
        /// <summary>運転者・車両マスターフォルダ入力</summary>
        private TextBox textDriverPath;
        /// <summary>自動削除（か月）ラベル</summary>
        private Label label7;
        /// <summary>自動削除期間（か月）入力</summary>
        private NumericUpDown numericAutoDelete;
        /// <summary>ログインIDラベル</summary>
        private Label label8;
        /// <summary>ログインID入力</summary>
        private TextBox textLoginId;
        /// <summary>ユーザー名ラベル</summary>
        private Label label9;
        /// <summary>ユーザー名入力</summary>
        private TextBox textUserName;
        /// <summary>パスワードラベル</summary>
        private Label label10;
        /// <summary>パスワード入力</summary>
        private TextBoxEx textPassword;
        /// <summary>保存ボタン</summary>
        private Button buttonSave;
        /// <summary>キャンセルボタン</summary>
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
            this.label1 = new Label();
            this.comboCardDrive = new ComboBox();
            this.label2 = new Label();
            this.textSavePath = new TextBox();
            this.label3 = new Label();
            this.textSavePath2 = new TextBox();
            this.label4 = new Label();
            this.textSettingPath = new TextBox();
            this.label5 = new Label();
            this.textFirmPath = new TextBox();
            this.label6 = new Label();
            this.textDriverPath = new TextBox();
            this.label7 = new Label();
            this.numericAutoDelete = new NumericUpDown();
            this.label8 = new Label();
            this.textLoginId = new TextBox();
            this.label9 = new Label();
            this.textUserName = new TextBox();
            this.label10 = new Label();
            this.textPassword = new TextBoxEx();
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericAutoDelete)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(15, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 20);
            this.label1.TabIndex = 12;
            this.label1.Text = "SDカードドライブ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboCardDrive
            // 
            this.comboCardDrive.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCardDrive.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.comboCardDrive.Location = new System.Drawing.Point(190, 15);
            this.comboCardDrive.Name = "comboCardDrive";
            this.comboCardDrive.Size = new System.Drawing.Size(180, 19);
            this.comboCardDrive.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(170, 20);
            this.label2.TabIndex = 13;
            this.label2.Text = "三要素データ保存先";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textSavePath
            // 
            this.textSavePath.Location = new System.Drawing.Point(190, 43);
            this.textSavePath.Name = "textSavePath";
            this.textSavePath.Size = new System.Drawing.Size(380, 19);
            this.textSavePath.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(15, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(170, 20);
            this.label3.TabIndex = 14;
            this.label3.Text = "サービスデータ保存先";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textSavePath2
            // 
            this.textSavePath2.Location = new System.Drawing.Point(190, 71);
            this.textSavePath2.Name = "textSavePath2";
            this.textSavePath2.Size = new System.Drawing.Size(380, 19);
            this.textSavePath2.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(15, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(170, 20);
            this.label4.TabIndex = 15;
            this.label4.Text = "設定ファイルフォルダ";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textSettingPath
            // 
            this.textSettingPath.Location = new System.Drawing.Point(190, 99);
            this.textSettingPath.Name = "textSettingPath";
            this.textSettingPath.Size = new System.Drawing.Size(380, 19);
            this.textSettingPath.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(15, 127);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(170, 20);
            this.label5.TabIndex = 16;
            this.label5.Text = "ファームウェアフォルダ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textFirmPath
            // 
            this.textFirmPath.Location = new System.Drawing.Point(190, 127);
            this.textFirmPath.Name = "textFirmPath";
            this.textFirmPath.Size = new System.Drawing.Size(380, 19);
            this.textFirmPath.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(15, 155);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(170, 20);
            this.label6.TabIndex = 17;
            this.label6.Text = "運転者・車両マスターフォルダ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textDriverPath
            // 
            this.textDriverPath.Location = new System.Drawing.Point(190, 155);
            this.textDriverPath.Name = "textDriverPath";
            this.textDriverPath.Size = new System.Drawing.Size(380, 19);
            this.textDriverPath.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(15, 183);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(170, 20);
            this.label7.TabIndex = 18;
            this.label7.Text = "自動削除（か月）";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericAutoDelete
            // 
            this.numericAutoDelete.Location = new System.Drawing.Point(190, 183);
            this.numericAutoDelete.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericAutoDelete.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericAutoDelete.Name = "numericAutoDelete";
            this.numericAutoDelete.Size = new System.Drawing.Size(180, 19);
            this.numericAutoDelete.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(15, 223);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(170, 20);
            this.label8.TabIndex = 19;
            this.label8.Text = "ログインID";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textLoginId
            // 
            this.textLoginId.Location = new System.Drawing.Point(190, 223);
            this.textLoginId.Name = "textLoginId";
            this.textLoginId.Size = new System.Drawing.Size(180, 19);
            this.textLoginId.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(15, 251);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(170, 20);
            this.label9.TabIndex = 20;
            this.label9.Text = "ユーザー名";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textUserName
            // 
            this.textUserName.Location = new System.Drawing.Point(190, 251);
            this.textUserName.Name = "textUserName";
            this.textUserName.Size = new System.Drawing.Size(180, 19);
            this.textUserName.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(15, 279);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(170, 20);
            this.label10.TabIndex = 21;
            this.label10.Text = "パスワード";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textPassword
            // 
            this.textPassword.AllowCopy = false;
            this.textPassword.AllowCut = false;
            this.textPassword.Location = new System.Drawing.Point(190, 279);
            this.textPassword.Name = "textPassword";
            this.textPassword.Size = new System.Drawing.Size(180, 19);
            this.textPassword.TabIndex = 9;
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
            this.Controls.AddRange(new Control[] { this.label1, this.comboCardDrive, this.label2, this.textSavePath, this.label3, this.textSavePath2, this.label4, this.textSettingPath, this.label5, this.textFirmPath, this.label6, this.textDriverPath, this.label7, this.numericAutoDelete, this.label8, this.textLoginId, this.label9, this.textUserName, this.label10, this.textPassword, this.buttonSave, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "設定";
            this.Load += new EventHandler(this.FormSetup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericAutoDelete)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 現在の設定とログインアカウントを表示する
        /// </summary>
        private void FormSetup_Load(object sender, EventArgs e)
        {
            // Load the current values into the controls each time the form loads, so the form
            // always starts from what is stored.
            SettingItem item = Setting.Instance.LoadSetting();
            // A null drive is stored as empty so the comparison in buttonSave_Click treats "no
            // drive" the same way both times.
            this.oldCardDrive = item.CardDrive ?? string.Empty;
            // Any value not exactly equal to one of the items (the blank item or "A" to "Z")
            // selects the blank item. For example, "d" or "DE" shows as blank.
            this.comboCardDrive.SelectedItem = this.comboCardDrive.Items.Contains(this.oldCardDrive) ? this.oldCardDrive : string.Empty;
            this.textSavePath.Text = item.SavePath;
            this.textSavePath2.Text = item.SavePath2;
            this.textSettingPath.Text = item.SettingPath;
            this.textFirmPath.Text = item.FirmPath;
            this.textDriverPath.Text = item.DriverPath;
            // NumericUpDown throws ArgumentOutOfRangeException if the stored value is outside its
            // 1 to 120 range.
            this.numericAutoDelete.Value = item.AutoDelete;

            // Only the first account returned is shown and edited. Indexing [0] throws if the list
            // is empty.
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
            // If nothing is selected, SelectedItem is null, so the drive is saved as an empty
            // string.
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

            // The || short-circuits: AddUser runs only if SaveSetting succeeded. If AddUser fails,
            // the settings file has already been written when the error is shown, and the form
            // stays open.
            if (!Setting.Instance.SaveSetting(item) ||
                !Setting.Instance.AddUser(this.textLoginId.Text, this.textUserName.Text, this.textPassword.Text))
            {
                MessageBox.Show(this, "設定の保存に失敗しました。", "設定", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The log entry is written only after both saves succeed.
            Logger.Instance.Write(Logger.LogType.Setting, string.Empty);

            this.NewCardDrive = item.CardDrive;
            // For example, if the old drive was "D" and "E" is now selected, the result is true.
            // If the old drive was null (kept as "") and the blank item is saved, the result is
            // false.
            this.CardDriveChanged = (item.CardDrive != this.oldCardDrive);
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing here leaves CardDriveChanged false and NewCardDrive null, so callers see no
            // drive change.
            this.Close();
        }
    }
}
