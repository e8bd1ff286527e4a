/*
 * Holds one login record as three strings, an id, a display name and a password, passed between
 * the user table and its callers. Every field starts as an empty string, so a UserData built with
 * no arguments has an empty LoginId; Setting returns such an object to mean no user was found.
 */
using System.Xml.Serialization;
using System.Windows;
using System.Security;
using System.Security.Cryptography;
using System.Data.SQLite;

namespace DigiSave
{
    public class UserData
    {
        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public UserData()
        {
        }

        /// <summary>
        /// ユーザーデータ
        /// </summary>
        /// <param name="id">従業員ID</param>
        /// <param name="name">名前</param>
        /// <param name="pass">パスワード</param>
        public UserData(string id, string name, string pass)
        {
            // Values are kept as passed, with no check for null or empty.
            this.loginId = id;
            this.userName = name;
            this.password = pass;
        }

        private string loginId = string.Empty;
        /// <summary>
        /// 従業員ID
        /// </summary>
        public string LoginId
        {
            get { return loginId; }
            set { loginId = value; }
        }

        private string userName = string.Empty;
        /// <summary>
        /// 名前を取得
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private string password = string.Empty;
        /// <summary>
        /// パスワード
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
    }
}
