/*
 * Keeps the application's settings and its login users in files beside the executable. One shared
 * instance, created by the static field through the private constructor, builds the SQLite
 * connection string once. LoadSetting and SaveSetting move a SettingItem to and from an XML file
 * under a lock, and LoadSetting falls back to defaults when reading fails. Each user method opens
 * its own connection and first asks CheckUserTable whether the user table exists; only AddUser
 * creates it. SQLite errors are logged and turned into defaults or false, while other exceptions
 * from the user methods propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using System.Data.SQLite;
using Master;

namespace EltaTia
{
    public class Setting
    {
        public const string DefaultLoginId = "admin";
        public const string DefaultPassword = "admin";
        /// <summary>
        /// Both file names are resolved against the application's startup folder, not the working
        /// directory.
        /// </summary>
        private const string SettingFile = "DigiSave.xml";
        private const string UserFile = "DigiSave.user";
        private const string Key = "YOUR_DATABASE_PASSWORD";

        private string databasePath = string.Empty;
        private string connectionString = string.Empty;
        /// <summary>
        /// Lock object that serialises LoadSetting and SaveSetting within this process; the user
        /// methods do not take it.
        /// </summary>
        private object syncObject = new object();

        /// <summary>
        /// Private, so the static instance below is the only object, and the paths are fixed when
        /// that instance is created.
        /// </summary>
        Setting()
        {
            databasePath = System.Windows.Forms.Application.StartupPath +
                                                    "\\" + UserFile;

            // Every user method builds its connection from this one string, so all of them open
            // the same file with the same options.
            connectionString = "Data Source=" + databasePath + ";password=" + Key;

        }

        #region プロパティ
        /// <summary>
        /// Created by the static initializer, which the runtime runs once, so every caller shares
        /// this object and its lock.
        /// </summary>
        private static Setting instance = new Setting();
        public static Setting Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        #region メソッド
		/// <summary>
		/// 設定の読み込み
		/// </summary>
		/// <returns>設定値（読込失敗時はデフォルト設定値）</returns>
		public SettingItem LoadSetting()
		{
			// Any failure, such as a missing or malformed file, is logged, and the defaults below
			// are returned instead of null.
			try
			{
				lock( syncObject )
				{
					string filePath = System.Windows.Forms.Application.StartupPath;
					filePath += @"\";
					filePath += SettingFile;

					XmlSerializer serializer = new XmlSerializer( typeof( SettingItem ) );
					// FileMode.Open throws when the file is absent, which leads to the catch and
					// the defaults.
					using( FileStream fs = new FileStream( filePath, FileMode.Open ) )
					{
						SettingItem item = serializer.Deserialize( fs ) as SettingItem;

						return item;
					}
				}
			}
			catch ( Exception ex )
			{
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
			}

			// These defaults are not written to disk; they persist only if the caller passes them
			// to SaveSetting.
			return
				new SettingItem()
				{
					SavePath = Environment.GetFolderPath( Environment.SpecialFolder.MyDocuments ),
					SavePath2 = Environment.GetFolderPath( Environment.SpecialFolder.MyDocuments ),
	                SettingPath = Environment.GetFolderPath( Environment.SpecialFolder.MyDocuments ),
					FirmPath = Environment.GetFolderPath( Environment.SpecialFolder.MyDocuments ),
					DriverPath = Environment.GetFolderPath( Environment.SpecialFolder.MyDocuments ),
					AutoDelete = 13
				};
		}

		/// <summary>
		/// 設定の保存
		/// </summary>
		/// <param name="setting">設定値</param>
		/// <returns>true:成功　false:失敗</returns>
		public bool SaveSetting( SettingItem setting )
		{
			try
			{
				lock( syncObject )
				{
					string filePath = System.Windows.Forms.Application.StartupPath;
					filePath += @"\";
					filePath += SettingFile;

					XmlSerializer serializer = new XmlSerializer( typeof( SettingItem ) );
					// FileMode.Create replaces any existing file with the newly serialized
					// content.
					using( FileStream fs = new FileStream( filePath, FileMode.Create ) )
					{
						serializer.Serialize( fs, setting );
					}
				}

				return true;
			}
			catch( Exception ex )
			{
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
			}

			return false;
		}

        /// <summary>
        /// すべてのユーザー情報を取得する
        /// </summary>
        /// <returns></returns>
        public List<UserData> GetAllUsers()
        {
            // Unless a non-SQLite exception escapes, the caller gets at least one element: a
            // default UserData is used when the table is missing, the query fails or no rows
            // exist.
            List<UserData> datas = new List<UserData>();
            if (!CheckUserTable())
            {
                datas.Add(new UserData());
                return datas;
            }
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Columns are read by name, so the table must have the loginid, name and
                        // password columns that CreateUserTable defines.
                        cmd.CommandText = "select * from user";
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                datas.Add(
                                    new UserData(
                                        reader["loginid"].ToString(),
                                        reader["name"].ToString(),
                                        reader["password"].ToString()
                                        )
                                    );
                            }
                        }
                    }
                    conn.Close();
                }
            }
            catch (SQLiteException e)
            {
                // Rows read before the failure are dropped, so a partial list is never returned.
                datas.Clear();
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            if (datas.Count == 0)
                datas.Add(new UserData());
            return datas;
        }


        /// <summary>
        /// ユーザー情報を取得する
        /// </summary>
        /// <param name="id">ログインID</param>
        /// <returns></returns>
        public UserData GetUser(string id)
        {
            UserData data = new UserData();
            // CheckUser opens its own connection first. An unknown ID, a missing table or a lookup
            // error all give an empty UserData.
            if (!CheckUser(id))
            {
                return data;
            }

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "select * from user where loginid=@loginid";
                        cmd.Parameters.AddWithValue("@loginid", id);
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            // Only the first matching row is read, since the schema does not make
                            // loginid unique.
                            if (reader.Read())
                            {
                                data.LoginId = reader["loginid"].ToString();
                                data.UserName = reader["name"].ToString();
                                data.Password = reader["password"].ToString();
                            }
                        }
                    }
                    conn.Close();
                }
            }
            catch (SQLiteException e)
            {
                // A failure during the read replaces any partly filled object with an empty one.
                data = new UserData();
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }

            return data;
        }

        /// <summary>
        /// ユーザーを追加する
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool AddUser(string id, string name, string password)
        {
            // This is the only place the table is created; the other user methods treat a missing
            // table as having no users.
            if (!CheckUserTable())
                CreateUserTable();

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            // ８／２」再登録するためすべてのアカウントを削除（追加と同じトランザクション）
                            cmd.CommandText = "delete from user";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "insert into user (loginid,name,password) values (@loginid,@name,@password)";
                            cmd.Parameters.AddWithValue("@loginid", id);
                            cmd.Parameters.AddWithValue("@name", name);
                            cmd.Parameters.AddWithValue("@password", password);

                            cmd.ExecuteNonQuery();
                        }
                        // If either statement throws, the transaction is disposed without a commit
                        // and rolled back, so the previous users remain.
                        tran.Commit();
                    }
                    conn.Close();
                }
            }
            catch (SQLiteException e)
            {
                // CreateUserTable logs and swallows its own errors, so a table that still does not
                // exist shows up here as a SQLiteException and a false result.
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
                return false;
            }

            return true;
        }

        /// <summary>
        /// ユーザー情報を編集する
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool EditUser(string id, string name, string password)
        {
            // A missing table means there is no user to edit, so the result is false.
            if (!CheckUserTable())
                return false;

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "update user set name=@name, password=@password where loginid=@loginid";
                            cmd.Parameters.AddWithValue("@name", name);
                            cmd.Parameters.AddWithValue("@password", password);
                            cmd.Parameters.AddWithValue("@loginid", id);
                            // A login ID with no row updates nothing, and the method still returns
                            // true.
                            cmd.ExecuteNonQuery();
                        }
                        tran.Commit();
                    }
                    conn.Close();
                }
            }
            catch (SQLiteException e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
                return false;
            }

            return true;
        }

        /// <summary>
        /// ユーザー情報を削除する
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteUser(string id)
        {
            // A missing table counts as success because there is nothing to delete; an ID with no
            // row also returns true.
            if (!CheckUserTable())
            {
                return true;
            }

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "delete from user where loginid=@loginid";
                            cmd.Parameters.AddWithValue("@loginid", id);
                            cmd.ExecuteNonQuery();
                        }
                        tran.Commit();
                    }
                    conn.Close();
                }
            }
            catch (SQLiteException e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
                return false;
            }

            return true;
        }

        /// <summary>
        /// すべてのユーザーを削除する
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllUsers()
        {
            // A missing table counts as success, as in DeleteUser.
            if (!CheckUserTable())
            {
                return true;
            }

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            // Removes every row but keeps the table, so later CheckUserTable calls
                            // still report it as present.
                            cmd.CommandText = "delete from user";
                            cmd.ExecuteNonQuery();
                        }
                        tran.Commit();
                    }
                    conn.Close();
                }
            }
            catch (SQLiteException e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
                return false;
            }

            return true;
        }

        /// <summary>
        /// ユーザーが存在するか確認をする
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CheckUser(string id)
        {
            if (!CheckUserTable())
            {
                return false;
            }

            try
            {
                bool find = false;
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // SQLite names the result column after the expression text, which is why
                        // the reader looks it up as count(loginid).
                        cmd.CommandText = "select count(loginid) from user where loginid=@loginid";
                        cmd.Parameters.AddWithValue("@loginid", id);
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                find = (Convert.ToInt64(reader["count(loginid)"]) != 0);
                            }
                        }
                    }
                    conn.Close();
                }

                // True when at least one row has this login ID; duplicates are not reported
                // separately.
                return find;
            }
            catch (SQLiteException e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
                return false;
            }
        }

        /// <summary>
        /// ユーザーテーブルを作成する
        /// </summary>
        private void CreateUserTable()
        {
            // This guard keeps the create statement from failing on a table that already exists.
            if (CheckUserTable())
            {
                return;
            }

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // loginid has no unique constraint; AddUser keeps a single row by clearing
                        // the table before each insert.
                        cmd.CommandText = "create table user(id INTEGER PRIMARY KEY AUTOINCREMENT, loginid TEXT, name TEXT, password TEXT)";
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
            catch (SQLiteException e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
        }

        /// <summary>
        /// ユーザーテーブルが存在するか確認をする
        /// </summary>
        /// <returns></returns>
        private bool CheckUserTable()
        {
            try
            {
                bool exist = false;
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Looks the table up in sqlite_master instead of querying it, so a missing
                        // table gives false rather than an error. An open or query failure also
                        // returns false, which callers read as no table.
                        cmd.CommandText = "select count(tbl_name) from sqlite_master where type='table' and tbl_name='user'";
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                exist = !(int.Parse(reader["count(tbl_name)"].ToString()) == 0);
                            }
                        }
                    }
                    conn.Close();
                }

                return exist;
            }
            catch (SQLiteException e)
            {
                Program.Log.WriteError(e.Message, System.Reflection.MethodInfo.GetCurrentMethod());
                return false;
            }
        }

		#endregion
	}
}
