/*
 * Implements a login dialog that checks the entered ID and password against users from Setting.
 * The defaults are accepted when there are no users or the first user is blank. Login is set only
 * on success, so the caller can read it after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Master
{
    /// <summary>
    /// ログインフォーム
    /// </summary>
    public partial class FormLogin : Form
    {
        public FormLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ログインに成功したかいなか
        /// </summary>
        public bool Login { get; private set; }

        /// <summary>
        /// ログインIDとパスワードのチェックメソッド
        /// </summary>
        /// <returns>true：OK false：NG</returns>
        public static bool CheckLogIn(string id, string password)
        {
            List<UserData> users = Setting.Instance.GetAllUsers();

            // ユーザ情報が無い場合は規定のID/パスワードを許可する
            if (users.Count == 0 || (users[0].LoginId == "" && users[0].Password == ""))
            {
                // If the defaults do not match, the check still falls through to the user loop
                // below.
                if (id == Setting.DefaultLoginId && password == Setting.DefaultPassword)
                {
                    return true;
                }
            }

            // IDとパスワードが一致したら成功
            foreach (UserData user in users)
            {
                // Both fields are compared as exact, case-sensitive strings.
                if (user.LoginId == id && user.Password == password)
                {
                    return true;
                }
            }
            return false;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (!CheckLogIn(this.textLoginId.Text, this.textPassword.Text))
            {
                MessageBox.Show("ログインIDまたはパスワードが違います。", "ログイン", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textPassword.Focus();
                return;
            }
            // Login stays false when the dialog is cancelled or closed without a successful check.
            this.Login = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
