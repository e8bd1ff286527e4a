/*
 * Keeps application settings in an XML file and a small user list in a password-keyed SQLite file,
 * both in the executable's folder, behind one shared instance. LoadSetting and SaveSetting
 * round-trip a SettingItem through XmlSerializer, and loading falls back to default folders under
 * the user's documents folder whenever reading fails. The account methods first check for the user
 * table, then each opens its own connection for one query or one transaction and closes it, so no
 * connection is kept between calls. Each method catches its own errors and reports them as default
 * objects or a false result. Every file and database method wraps its work in a named Mutex built
 * from the same name string.
 */
using System.Xml.Serialization;
using System.IO;
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Master
{
    /// <summary>
    /// 設定情報クラス
    /// </summary>
    public class Setting
    {
        #region クラス変数

        /// <summary>
        /// シングルトン
        /// </summary>
        private static Setting instance = new Setting();

        /// <summary>
        /// 規定のログインID
        /// </summary>
        public const string DefaultLoginId = "admin";

        /// <summary>
        /// 規定のパスワード
        /// </summary>
        public const string DefaultPassword = "admin";

        /// <summary>
        /// 設定XMLファイル名
        /// </summary>
        private const string SettingFile = "DigiSave.xml";

        /// <summary>
        /// ユーザーDBファイル名
        /// </summary>
        private const string UserFile = "DigiSave.user";

        /// <summary>
        /// 暗号化キー
        /// </summary>
        private const string Key = "YOUR_DATABASE_PASSWORD";

        #endregion

        #region インスタンス変数

        /// <summary>
        /// DBのファイルパス
        /// </summary>
        private string databasePath = string.Empty;

        /// <summary>
        /// DBと接続するためのパス
        /// </summary>
        private string connectionString = string.Empty;

        /// <summary>
        /// スレッド間で排他制御を行うためのオブジェクト
        /// </summary>
        private object syncObject = new object();

        #endregion

        #region インスタンスプロパティ

        /// <summary>
        /// 唯一のインスタンスを返します。
        /// </summary>
        public static Setting Instance
        {
            // Returns the object created by the static field initializer; because the constructor
            // is private, every caller shares one database path and connection string.
            get
            {
                return Setting.instance;
            }
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Setting()
        {
            // Builds the database path by plain concatenation, adding the backslash here; a
            // startup folder X gives X\DigiSave.user.
            this.databasePath = Application.StartupPath + @"\" + UserFile;
            // Every connection opened by this class uses this string, so the Key constant is the
            // database password for all reads and writes; a file keyed differently fails when
            // queried, and the catch blocks below then treat it as having no user table.
            this.connectionString = "Data Source=" + this.databasePath + ";password=" + Key;
        }
        #endregion

        #region 共通記憶関係

        /// <summary>
        /// 設定を読み込みます。
        /// </summary>
        /// <returns>保存された設定</returns>
        public SettingItem LoadSetting()
        {
            // Any failure below, such as a missing file or XML that does not fit SettingItem,
            // lands in the catch block and yields default settings instead of an exception.
            try
            {
                // The same mutex name is used in every file and database method here; the mutex is
                // disposed when the block ends.
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    // The settings file sits in the executable's folder, next to the user database
                    // file.
                    string filePath = Application.StartupPath;
                    filePath += @"\";
                    filePath += SettingFile;
                    XmlSerializer serializer = new XmlSerializer(typeof(SettingItem));
                    // FileMode.Open throws when the file does not exist, which is the usual route
                    // to the defaults before the first save.
                    using (FileStream fs = new FileStream(filePath, FileMode.Open))
                    {
                        SettingItem ret = (SettingItem)serializer.Deserialize(fs);

                        // Returning inside the using blocks still disposes the stream and the
                        // mutex before the caller receives the settings.
                        return ret;
                    }
                }
            }
            catch
            {
                // エラーの場合は規定値を返す。
                SettingItem item = new SettingItem();

                // The five default folders share one subfolder of the user's documents folder;
                // these defaults are only returned, not written, so the XML file still does not
                // exist until SaveSetting runs.
                item.SavePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CF2600\\ThreeElements");
                item.SavePath2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CF2600\\Service");
                item.SettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CF2600\\Setting");
                item.FirmPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CF2600\\Firmware");
                item.DriverPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CF2600\\DriversAndCars");
                item.AutoDelete = 13;

                return item;
            }
        }

        /// <summary>
        /// 設定をアプリケーションのパス内に保存します。
        /// </summary>
        /// <param name="setting">保存する設定</param>
        public bool SaveSetting(SettingItem setting)
        {
            try
            {
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    string savePath = Application.StartupPath;
                    savePath += @"\";
                    savePath += SettingFile;
                    XmlSerializer serializer = new XmlSerializer(typeof(SettingItem));
                    // FileMode.Create truncates an existing file or creates a new one, so each
                    // save rewrites the whole settings file rather than merging into it.
                    using (FileStream fs = new FileStream(savePath, FileMode.Create))
                    {
                        serializer.Serialize(fs, setting);
                    }
                }
                // Reached only after Serialize finished and the stream was closed.
                return true;
            }
            catch
            {
            }
            // Reached only after a caught exception, such as an unwritable folder; because Create
            // truncates before writing, a failure during Serialize leaves the previous contents
            // gone.
            return false;
        }
        #endregion

        #region アカウント関係

        #region 外部アクセス用

        /// <summary>
        /// 全てのユーザー情報をリストで返します。
        /// </summary>
        /// <returns>全てのユーザー情報</returns>
        public List<UserData> GetAllUsers()
        {
            // The list returned is never empty: each path below adds one default UserData when
            // nothing was read.
            List<UserData> item = new List<UserData>();

            // テーブルの存在チェック
            if (this.CheckUserTable() == false)
            {
                // With no user table, or a database CheckUserTable could not query, the caller
                // gets a one-element list holding a default UserData.
                item.Add(new UserData());
                return item;
            }

            try
            {
                // ユーザーがいるか確認
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            // Columns are read by name below; the id key column is selected but
                            // not used.
                            command.CommandText = "select * from user";
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // A NULL column comes back as DBNull, whose ToString is an
                                    // empty string, so no field of UserData is given null here.
                                    item.Add(new UserData(reader["loginid"].ToString(), reader["name"].ToString(), reader["password"].ToString()));
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }
            catch
            {
                // Rows read before a failure are discarded so a partial list is never returned;
                // the count check below then adds the default entry.
                item.Clear();
            }

            // Covers both an existing but empty table and the error case above.
            if (item.Count == 0)
            {
                item.Add(new UserData());
            }
            return item;
        }

        /// <summary>
        /// 指定したユーザー情報を返します。
        /// </summary>
        /// <returns>指定したユーザー情報</returns>
        public UserData GetUser(string id)
        {
            // Callers get this default object for an unknown id, a missing table or any error.
            UserData ret = new UserData();

            // ユーザーの存在チェック
            if (this.CheckUser(id) == false)
            {
                // CheckUser opens its own connection first, so a found user costs two queries; a
                // null id is looked up as an empty string there too.
                return ret;
            }

            try
            {
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            command.CommandText = "select * from user where loginid=@id";
                            // The id is bound as a parameter, so its text is not spliced into the
                            // SQL; null becomes an empty string.
                            command.Parameters.AddWithValue("@id", id ?? string.Empty);
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // Only the first matching row is read; loginid has no unique
                                // constraint, so duplicate ids are possible, though after AddUser
                                // the table holds a single row.
                                if (reader.Read())
                                {
                                    ret.LoginId = reader["loginid"].ToString();
                                    ret.UserName = reader["name"].ToString();
                                    ret.Password = reader["password"].ToString();
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }
            catch
            {
                // Replacing the whole object drops any fields filled before the exception.
                ret = new UserData();
            }
            return ret;
        }

        /// <summary>
        /// ユーザーを追加する
        /// </summary>
        /// <param name="id">登録するユーザーのID</param>
        /// <param name="name">登録するユーザーの名前</param>
        /// <param name="password">登録するユーザーのパスワード</param>
        /// <returns>トランザクション結果</returns>
        public bool AddUser(string id, string name, string password)
        {
            // テーブルの存在チェック
            if (this.CheckUserTable() == false)
            {
                // 無ければ登録する。
                this.CreateUserTable();
            }

            // If CreateUserTable failed without a sign, the statements below throw and the method
            // returns false.
            try
            {
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteTransaction tran = con.BeginTransaction())
                        {
                            using (SQLiteCommand command = con.CreateCommand())
                            {
                                // 一旦全て削除する（追加時は古いデータは不要、追加と同じトランザクション）
                                command.CommandText = "delete from user";
                                command.ExecuteNonQuery();
                                // The command object is reused; the delete had no parameters, and
                                // the three added here serve only the insert.
                                command.CommandText = "insert into user (loginid,name,password) values (@id,@name,@password)";
                                command.Parameters.AddWithValue("@id", id ?? string.Empty);
                                command.Parameters.AddWithValue("@name", name ?? string.Empty);
                                command.Parameters.AddWithValue("@password", password ?? string.Empty);
                                // After this the table holds exactly one row: AddUser("a", …)
                                // followed by AddUser("b", …) leaves only user b.
                                command.ExecuteNonQuery();
                            }
                            // Nothing is kept until Commit; an exception before it disposes the
                            // transaction uncommitted, so the earlier delete is undone and the old
                            // users remain.
                            tran.Commit();
                        }
                        con.Close();
                    }
                    return true;
                }
            }
            catch
            {
                // Errors from opening, from either statement or from the commit all end here.
                return false;
            }
        }

        /// <summary>
        /// ユーザーを変更する
        /// </summary>
        /// <param name="id">変更するユーザーのID</param>
        /// <param name="name">変更するユーザーの名前</param>
        /// <param name="password">変更するユーザーのパスワード</param>
        /// <returns>トランザクション結果</returns>
        public bool EditUser(string id, string name, string password)
        {
            // テーブルの存在チェック
            if (this.CheckUserTable() == false)
            {
                // Unlike DeleteUser and DeleteAllUsers, a missing table counts as failure here.
                return false;
            }

            try
            {
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteTransaction tran = con.BeginTransaction())
                        {
                            using (SQLiteCommand command = con.CreateCommand())
                            {
                                command.CommandText = "update user set name=@name, password=@password where loginid=@id";
                                command.Parameters.AddWithValue("@name", name ?? string.Empty);
                                command.Parameters.AddWithValue("@password", password ?? string.Empty);
                                command.Parameters.AddWithValue("@id", id ?? string.Empty);
                                // An id that matches no row updates nothing and the method still
                                // returns true, since the affected-row count is not checked.
                                command.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                        con.Close();
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 指定したユーザーを削除する
        /// </summary>
        /// <param name="id">削除するユーザーのID</param>
        /// <returns>トランザクション結果</returns>
        public bool DeleteUser(string id)
        {
            // テーブルの存在チェック
            if (this.CheckUserTable() == false)
            {
                // With no table there is nothing to delete, so this counts as success.
                return true;
            }

            try
            {
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteTransaction tran = con.BeginTransaction())
                        {
                            using (SQLiteCommand command = con.CreateCommand())
                            {
                                command.CommandText = "delete from user where loginid=@id";
                                command.Parameters.AddWithValue("@id", id ?? string.Empty);
                                // An unknown id deletes nothing and still returns true.
                                command.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                        con.Close();
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 全てユーザーを削除する
        /// </summary>
        /// <returns>トランザクション結果</returns>
        public bool DeleteAllUsers()
        {
            // テーブルの存在チェック
            if (this.CheckUserTable() == false)
            {
                // With no table there is nothing to delete, so this counts as success.
                return true;
            }

            try
            {
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteTransaction tran = con.BeginTransaction())
                        {
                            using (SQLiteCommand command = con.CreateCommand())
                            {
                                // Unlike AddUser, no insert follows, so the table stays present
                                // but empty and GetAllUsers then returns its single default entry.
                                command.CommandText = "delete from user";
                                command.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                        con.Close();
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 指定したユーザーが存在するかチェックします
        /// </summary>
        /// <param name="id">チェックするユーザーのID</param>
        /// <returns>存在しているなら true、存在して無い場合は false</returns>
        public bool CheckUser(string id)
        {
            // テーブルの存在チェック
            if (this.CheckUserTable() == false)
            {
                // Without the table no user can exist, so this is the answer rather than an error.
                return false;
            }

            try
            {
                // ユーザーがいるか確認
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    // Stays false if the query yields no row.
                    bool ret = false;
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            // With duplicate ids the count can exceed one; any count other than
                            // zero gives true.
                            command.CommandText = "select count(loginid) from user where loginid=@id";
                            command.Parameters.AddWithValue("@id", id ?? string.Empty);
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    // The column is looked up by its expression text
                                    // "count(loginid)", the name SQLite gives an unaliased
                                    // expression, so editing the select text requires editing this
                                    // key too.
                                    ret = !(long.Parse(reader["count(loginid)"].ToString()) == 0);
                                }
                            }
                        }
                        con.Close();
                    }
                    return ret;
                }
            }
            catch
            {
                // Errors, including a failed parse, report the user as absent, so callers cannot
                // tell a database fault from an unknown id.
                return false;
            }
        }

        #endregion

        #region 内部アクセス用

        /// <summary>
        /// DBのユーザーテーブルを作成する
        /// </summary>
        private void CreateUserTable()
        {
            // テーブルの存在チェック
            if (this.CheckUserTable() == true)
            {
                // The create statement below has no "if not exists" clause, so this check keeps it
                // from failing on an existing table.
                return;
            }

            try
            {
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            // loginid has no unique or not-null constraint, so one row per login
                            // id is kept only because AddUser clears the table before inserting.
                            command.CommandText = "create table user(id INTEGER PRIMARY KEY AUTOINCREMENT, loginid TEXT, name TEXT, password TEXT)";
                            command.ExecuteNonQuery();
                        }
                        con.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// DBのユーザーテーブルがあるかどうかを確認する
        /// </summary>
        /// <returns>存在しているなら true、存在して無い場合は false</returns>
        private bool CheckUserTable()
        {
            // Called before the account methods' own work (by GetUser through CheckUser) and again
            // inside CreateUserTable; each call opens its own connection.
            try
            {
                using (Mutex mutex = new Mutex("54589148-7DC8-4f7b-A0F2-F0A65B9ED698"))
                {
                    bool ret = false;
                    using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            // Matches a table named exactly user in sqlite_master, so the count
                            // here is 0 or 1.
                            command.CommandText = "select count(tbl_name) from sqlite_master where type='table' and tbl_name='user'";
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    // Read by its expression text like CheckUser's count, but
                                    // parsed as int here rather than long.
                                    ret = !(int.Parse(reader["count(tbl_name)"].ToString()) == 0);
                                }
                            }
                        }
                        con.Close();
                    }
                    return ret;
                }
            }
            catch
            {
                // Any error, including a database that cannot be read with the key, reads as no
                // table, which makes AddUser try to create one and the delete methods report
                // success.
                return false;
            }
        }
        #endregion
        #endregion
    }
}
