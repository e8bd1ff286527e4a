/*
 * Login dialog that checks the ID and password against the users in Setting.Instance. The result
 * is exposed through Login rather than DialogResult. Cancel just closes, leaving Login false, and
 * the password box blocks copy and cut.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DigiSave
{
    /// <summary>
    /// ログイン画面
    /// </summary>
    public class FormLogin : Form
    {
        private Label label1;
        private Label label2;
        private TextBox textBoxId;
        private TextBoxEx textBoxPassword;
        private Button buttonLogin;
        private Button buttonCancel;

        public FormLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ログインに成功したらtrue
        /// </summary>
        public bool Login { get; private set; }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBoxId = new TextBox();
            this.textBoxPassword = new TextBoxEx();
            this.buttonLogin = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "ログインID";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(20, 50);
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "パスワード";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxId
            // 
            this.textBoxId.Location = new System.Drawing.Point(110, 20);
            this.textBoxId.Name = "textBoxId";
            this.textBoxId.Size = new System.Drawing.Size(180, 19);
            this.textBoxId.TabIndex = 0;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.AllowCopy = false;
            this.textBoxPassword.AllowCut = false;
            this.textBoxPassword.Location = new System.Drawing.Point(110, 50);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(180, 19);
            this.textBoxPassword.TabIndex = 1;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new System.Drawing.Point(134, 85);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(75, 23);
            this.buttonLogin.TabIndex = 2;
            this.buttonLogin.Text = "ログイン";
            this.buttonLogin.Click += new EventHandler(this.buttonLogin_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(215, 85);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // FormLogin
            // 
            this.AcceptButton = this.buttonLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(310, 125);
            this.Controls.AddRange(new Control[] { this.label1, this.label2, this.textBoxId, this.textBoxPassword, this.buttonLogin, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "運行データ保存ソフトウェア ログイン";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// ログインボタン：登録ユーザーと照合する（ユーザー未登録時は既定のID/パスワード）
        /// </summary>
        private void buttonLogin_Click(object sender, EventArgs e)
        {
            string id = this.textBoxId.Text;
            string password = this.textBoxPassword.Text;
            // The user list is fetched again on every click, so changes to the users take effect
            // without reopening the form.
            List<UserData> users = Setting.Instance.GetAllUsers();

            // The default ID and password work only when no users exist, or when the first user's
            // ID and password are both empty. Otherwise login falls through to the user list
            // below.
            if ((users.Count == 0 || (users[0].LoginId == "" && users[0].Password == ""))
                && id == Setting.DefaultLoginId && password == Setting.DefaultPassword)
            {
                this.Login = true;
            }
            else
            {
                // Any user in the list can log in, and both comparisons are exact and
                // case-sensitive.
                this.Login = users.Exists(u => u.LoginId == id && u.Password == password);
            }

            if (!this.Login)
            {
                // A failed attempt keeps the dialog open and selects the password so it can be
                // retyped.
                MessageBox.Show(this, "ログインIDまたはパスワードが正しくありません。", "ログイン", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.textBoxPassword.SelectAll();
                this.textBoxPassword.Focus();
                return;
            }
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
