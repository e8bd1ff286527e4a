/*
 * Keeps the application's general settings in an XML file and a single-user login table in a
 * password-protected SQLite database, both beside the executable. One shared instance, created
 * when the class is first used, builds the database path and connection string once. Every
 * database method opens and closes its own connection. Each file or database operation runs inside
 * a Master.Mutex scope named by MutexName. The user methods first ask CheckUserTable whether the
 * user table exists and return a fixed fallback when it does not; only AddUser creates the table.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading;
using System.Data.SQLite;

namespace DigiSave
{
    public class Setting
    {
        public const string DefaultLoginId = "admin";
        public const string DefaultPassword = "admin";

        /// <summary>
        /// Both file names are joined to the executable's folder, not to the working directory.
        /// </summary>
        private const string SettingFile = "DigiSave.xml";
        private const string UserFile = "DigiSave.user";
        /// <summary>
        /// Password part of the SQLite connection string.
        /// </summary>
        private const string Key = "YOUR_DATABASE_PASSWORD";
        /// <summary>
        /// Shared name for the Master.Mutex scopes of the settings file and the database.
        /// CheckUserTable and the public method calling it each take their own scope in turn, not
        /// nested.
        /// </summary>
        private const string MutexName = "54589148-7DC8-4f7b-A0F2-F0A65B9ED698";

        /// <summary>
        /// Created during type initialization, so the paths below are fixed from the first use of
        /// Setting.
        /// </summary>
        private static Setting instance = new Setting();
        private string databasePath = string.Empty;
        private string connectionString = string.Empty;
        private object syncObject = new object();

        private Setting()
        {
            // StartupPath plus a backslash and DigiSave.user, so C:\App gives
            // C:\App\DigiSave.user.
            databasePath =
                System.Windows.Forms.Application.StartupPath + "\\" + UserFile;
            // The password travels in the connection string, so every connection opened by this
            // class uses the same database password.
            connectionString =
                "Data Source=" + databasePath + ";password=" + Key;
        }

        /// <summary>
        /// インスタンス
        /// </summary>
        public static Setting Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 全般設定を読み込む
        /// </summary>
        /// <returns>設定情報</returns>
        public SettingItem LoadSetting()
        {
            // Any failure here, such as a missing file or XML that does not match SettingItem, is
            // logged and answered with the defaults below. Nothing is written back, so the file
            // stays missing until SaveSetting runs.
            try
            {
                using (new Master.Mutex(MutexName))
                {
                    string filePath =
                        System.Windows.Forms.Application.StartupPath;
                    filePath += "\\";
                    filePath += SettingFile;

                    XmlSerializer serializer =
                        new XmlSerializer(typeof(SettingItem));
                    // FileMode.Open throws if DigiSave.xml does not exist, which sends a first run
                    // to the defaults.
                    using (FileStream fs =
                        new FileStream(filePath, FileMode.Open))
                    {
                        SettingItem item = (SettingItem)serializer.Deserialize(fs);
                        // Returning inside the using blocks still closes the stream and disposes
                        // the mutex scope before the caller gets the item.
                        return item;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
            } 
            // The defaults put five folders in a CF2600 subfolder of the user's Personal
            // (Documents) folder. If that folder is D:\Docs, SavePath becomes
            // D:\Docs\CF2600\ThreeElements. AutoDelete defaults to 13.
            SettingItem Setting = new SettingItem()
            {
                SavePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"CF2600\ThreeElements"),
                SavePath2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"CF2600\Service"),
                SettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"CF2600\Setting"),
                FirmPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"CF2600\Firmware"),
                DriverPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"CF2600\DriversAndCars"),
                AutoDelete = 13
            };
            return Setting;

        }

        /// <summary>
        /// 全般設定を保存する
        /// </summary>
        /// <param name="setting">設定情報</param>
        /// <returns>保存成功/失敗</returns>
        public bool SaveSetting(SettingItem setting)
        {
            try
            {
                using (new Master.Mutex(MutexName))
                {
                   
                    string filePath =
                        System.Windows.Forms.Application.StartupPath;
                    filePath += "\\";
                    filePath += SettingFile;

                    XmlSerializer serializer =
                        new XmlSerializer(typeof(SettingItem));
                    using (FileStream fs =
                        new FileStream(filePath, FileMode.Create))
                    {
                        serializer.Serialize(fs, setting);
                    }
                }
                // Reached only after the stream is closed. Any exception, not just I/O errors, is
                // logged and gives false.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
            }
            return false;
        }

        /// <summary>
        /// 全ユーザー情報取得
        /// </summary>
        /// <returns></returns>
        public List<UserData> GetAllUsers()
        {
            List<UserData> list = new List<UserData>();

            // A missing table, or a failed check, yields one blank UserData instead of an empty
            // list.
            if (CheckUserTable() == false)
            {
                list.Add(new UserData());
                return list;
            }

            try
            {
                using (new Master.Mutex(MutexName))
                {
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            // AddUser keeps the table to a single row, so normally one user comes
                            // back.
                            command.CommandText = "select * from user";
                            using (SQLiteDataReader dataReader = command.ExecuteReader())
                            {
                                while (dataReader.Read())
                                {
                                    // Columns are read by name and turned into strings; a NULL
                                    // column becomes an empty string through DBNull's ToString.
                                    list.Add(
                                        new UserData(
                                            dataReader["loginid"].ToString(),
                                            dataReader["name"].ToString(),
                                            dataReader["password"].ToString()));
                                }
                            }
                        }


                        con.Close();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                // A database error discards rows already read, so the caller never gets a partial
                // list. Only SQLiteException is caught; other exceptions propagate.
                list.Clear();
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
            }

            // Guarantees at least one element, because an empty table also produces a single blank
            // UserData. Callers should test LoginId for empty rather than rely on the count.
            if (list.Count == 0)
            {
                list.Add(new UserData());
            }

            return list;
        }

        /// <summary>
        /// ユーザー情報取得
        /// </summary>
        /// <param name="id">loginId</param>
        /// <returns></returns>
        public UserData GetUser(string id)
        {
            UserData data = new UserData();

            // CheckUser returns false both when the table is missing and when the id is unknown,
            // so this one check covers both cases, and each gives a blank UserData.
            if (CheckUser(id) == false)
            {
                return data;
            }

            try
            {
                using (new Master.Mutex(MutexName))
                {
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            command.CommandText = "select * from user where loginid=@loginid";
                            // The id is bound as a parameter, so any characters in it are matched
                            // literally.
                            command.Parameters.AddWithValue("@loginid", id);
                            using (SQLiteDataReader dataReader = command.ExecuteReader())
                            {
                                // Only the first matching row is used. loginid has no unique
                                // constraint, so further rows with the same id are ignored.
                                if (dataReader.Read())
                                {
                                    data.LoginId = dataReader["loginid"].ToString();
                                    data.UserName = dataReader["name"].ToString();
                                    data.Password = dataReader["password"].ToString();
                                }
                            }
                        }



                        con.Close();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                // On error a fresh blank object replaces any fields already filled.
                data = new UserData();
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
            }

            return data;
        }

        /// <summary>
        /// ユーザー情報追加
        /// </summary>
        /// <param name="id">loginId</param>
        /// <param name="name">userName</param>
        /// <param name="password">password</param>
        /// <returns></returns>
        public bool AddUser(string id, string name, string password)
        {
            //Userテーブルが存在しない場合は作成
            if (CheckUserTable() == false)
            {
                // CreateUserTable logs its own failure. If creation fails, the delete below throws
                // SQLiteException and the method returns false.
                CreateUserTable();
            }

            try
            {
                using (new Master.Mutex(MutexName))
                {
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();

                        // Disposing the transaction without Commit rolls it back, so an error in
                        // the insert leaves the old rows in place rather than an empty table.
                        using (SQLiteTransaction tran = con.BeginTransaction())
                        {
                            using (SQLiteCommand command = con.CreateCommand())
                            {
                                //既存のユーザー情報を全て削除する（追加と同じトランザクション）
                                command.CommandText = "delete from user";
                                // Clears every existing row first, so after success the table
                                // holds exactly the one user passed in; adding a second user
                                // replaces the first.
                                command.ExecuteNonQuery();
                                // Values are stored as given, including the password text.
                                command.CommandText = "insert into user (loginid,name,password) values (@loginid,@name,@password)";
                                command.Parameters.AddWithValue("@loginid", id);
                                command.Parameters.AddWithValue("@name", name);
                                command.Parameters.AddWithValue("@password", password);
                                command.ExecuteNonQuery();
                            }

                            tran.Commit();
                        }

                        con.Close();
                    }

                    // True only after Commit. Exceptions other than SQLiteException are not caught
                    // and reach the caller.
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
                return false;
            }
        }

        /// <summary>
        /// ユーザー情報を変更
        /// </summary>
        /// <param name="id">loginId</param>
        /// <param name="name">userName</param>
        /// <param name="password">password</param>
        /// <returns></returns>
        public bool EditUser(string id, string name, string password)
        {
            //Userテーブルが存在しない場合は終了
            if (CheckUserTable() == false)
            {
                // Unlike DeleteUser, a missing table is reported as failure.
                return false;
            }

            try
            {
                using (new Master.Mutex(MutexName))
                {
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();

                        using (SQLiteTransaction tran = con.BeginTransaction())
                        {
                            using (SQLiteCommand command = con.CreateCommand())
                            {
                                command.CommandText = "update user set name=@name, password=@password where loginid=@loginid";
                                command.Parameters.AddWithValue("@name", name);
                                command.Parameters.AddWithValue("@password", password);
                                command.Parameters.AddWithValue("@loginid", id);
                                // The number of changed rows is ignored. An unknown id still
                                // returns true, and every row sharing the id is updated.
                                command.ExecuteNonQuery();
                            }

                            tran.Commit();
                        }

                        con.Close();
                    }

                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
                return false;
            }
        }

        /// <summary>
        /// 指定したユーザー情報を削除
        /// </summary>
        /// <param name="id">削除するユーザーのID</param>
        /// <returns></returns>
        public bool DeleteUser(string id)
        {
            //Userテーブルが存在しない場合は終了
            if (CheckUserTable() == false)
            {
                // No table means nothing to delete, which counts as success.
                return true;
            }

            try
            {
                using (new Master.Mutex(MutexName))
                {
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();
                        using (SQLiteTransaction tran = con.BeginTransaction())
                        {
                            using (SQLiteCommand command = con.CreateCommand())
                            {
                                command.CommandText = "delete from user where loginid=@loginid";
                                command.Parameters.AddWithValue("@loginid", id);
                                // Removes every row with this id; an id that is absent changes
                                // nothing and still returns true.
                                command.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                        con.Close();
                    }
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
                return false;
            }
        }

        /// <summary>
        /// 全てのユーザー情報を削除
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllUsers()
        {
            //Userテーブルが存在しない場合は終了
            if (CheckUserTable() == false)
            {
                return true;
            }

            try
            {
                using (new Master.Mutex(MutexName))
                {
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();
                        using (SQLiteTransaction tran = con.BeginTransaction())
                        {
                            using (SQLiteCommand command = con.CreateCommand())
                            {
                                // Empties the table but keeps its structure, so later calls still
                                // find the table and AddUser does not recreate it.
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
            catch (SQLiteException ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
                return false;
            }
        }

        /// <summary>
        /// Userが存在しているかどうか
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CheckUser(string id)
        {
            //Userテーブルが存在しない場合は終了
            if (CheckUserTable() == false)
            {
                return false;
            }

            try
            {
                using (new Master.Mutex(MutexName))
                {
                    bool flag = false;
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            // Counts matches instead of fetching rows. The reader names the single
                            // column after the expression text, which is why the key below is
                            // count(loginid).
                            command.CommandText = "select count(loginid) from user where loginid=@loginid";
                            command.Parameters.AddWithValue("@loginid", id);
                            using (SQLiteDataReader dataReader = command.ExecuteReader())
                            {
                                if (dataReader.Read())
                                {
                                    // SQLite returns the count as a 64-bit integer, hence
                                    // Convert.ToInt64. Any count above zero, such as 2 for a
                                    // duplicated id, gives true.
                                    flag = !(Convert.ToInt64(dataReader["count(loginid)"]) == 0);
                                }
                            }
                        }
                        con.Close();
                    }
                    return flag;
                }
            }
            catch (SQLiteException ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
                // A database error reads as no such user, so GetUser then returns a blank
                // UserData.
                return false;
            }
        }

        /// <summary>
        /// テーブル構造を作成
        /// </summary>
        private void CreateUserTable()
        {
            //Userテーブルが存在する場合は終了
            if (CheckUserTable() == true)
            {
                // Avoids the error a plain create table raises when the table already exists.
                return;
            }

            try
            {
                using (new Master.Mutex(MutexName))
                {
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            // id is an autoincrement key; loginid is plain TEXT with no unique
                            // constraint, so keeping one row per id depends on AddUser clearing
                            // the table.
                            command.CommandText = "create table user(" +
                                "id INTEGER PRIMARY KEY AUTOINCREMENT, " +
                                "loginid TEXT, name TEXT, password TEXT)";
                            command.ExecuteNonQuery();
                        }
                        con.Close();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                // Failure is only logged; the caller carries on and meets the error at its next
                // statement.
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
            }
        }

        /// <summary>
        /// ユーザーテーブルが存在しているかどうか
        /// </summary>
        /// <returns></returns>
        private bool CheckUserTable()
        {
            try
            {
                using (new Master.Mutex(MutexName))
                {
                    bool flag = false;
                    using (SQLiteConnection con =
                        new SQLiteConnection(connectionString))
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            // sqlite_master lists the database's schema objects, so the count is 1
                            // when a table named user exists and 0 otherwise.
                            command.CommandText = "select count(tbl_name) from sqlite_master where type='table' and tbl_name='user'";
                            using (SQLiteDataReader dataReader = command.ExecuteReader())
                            {
                                if (dataReader.Read())
                                {
                                    // The count is parsed from its string form, so the check works
                                    // whatever numeric type the reader returns.
                                    flag = !(int.Parse(dataReader["count(tbl_name)"].ToString()) == 0);
                                }
                            }
                        }
                        con.Close();
                    }
                    return flag;
                }
            }
            catch (SQLiteException ex)
            {
                Logger.Instance.Write(Logger.LogType.Error, ex.Message.TrimEnd());
                // A database error, such as a wrong password or an unreadable file, is reported as
                // a missing table. Callers then return their fallback results, or, in AddUser, try
                // to create the table.
                return false;
            }
        }
    }
}
