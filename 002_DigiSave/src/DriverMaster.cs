/*
 * Reads a two-column Shift_JIS CSV named CF2600DriverMaster.csv from the driver folder in the
 * settings. Find answers whether an ID appears in it, and GetDriverList builds a sorted ID-to-name
 * table from it. Both reload the settings on every call and give up quietly, returning false or an
 * empty table, when the folder setting is empty or the file is absent.
 */
using Microsoft.VisualBasic.FileIO;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DigiSave
{
    /// <summary>
    /// ドライバーマスターに関する処理のクラス
    /// </summary>
    public class DriverMaster
    {
        /// <summary>
        /// ドライバーマスターにIDが登録されているか確認する。
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>true:登録 false:未登録。ファイルアクセスエラー時も含む。</returns>
        public static bool Find(string id)
        {
            // The settings are loaded fresh on each call, so a changed DriverPath takes effect
            // without a restart.
            SettingItem item = Setting.Instance.LoadSetting();
            if (string.IsNullOrEmpty(item.DriverPath))
            {
                return false;
            }
            var path = Path.Combine(item.DriverPath, @"CF2600DriverMaster.csv");
            if (!File.Exists(path))
            {
                return false;
            }
            using (TextFieldParser reader = new TextFieldParser(path, Encoding.GetEncoding(@"Shift_JIS")))
            {
                reader.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                reader.SetDelimiters(@",");
                while (!reader.EndOfData)
                {
                    var fields = reader.ReadFields();
                    // Every row is checked, the first one included, and only rows with exactly two
                    // fields count. The ID must match the first field exactly, including case,
                    // with no format check.
                    if (fields.Length == 2 && fields[0] == id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// ドライバーマスター設定ファイルを読み込み、ドライバー番号とドライバー名の一覧を取得する。
        /// </summary>
        /// <returns>ドライバー番号とドライバー名が格納されたDictionary</returns>
        public static SortedDictionary<string, string> GetDriverList()
        {
            SettingItem item = Setting.Instance.LoadSetting();
            if (string.IsNullOrEmpty(item.DriverPath))
            {
                return new SortedDictionary<string, string>(); ;
            }
            // The whole lookup and read run inside a Master.Mutex built from a fixed name string.
            // Find reads the same file without it.
            using (var mutex = new Master.Mutex(@"B721A049-BC1E-49a4-82EF-DD540E154C85"))
            {
                var path = Path.Combine(item.DriverPath, @"CF2600DriverMaster.csv");
                if (!File.Exists(path))
                {
                    return new SortedDictionary<string, string>(); ;
                }
                var dict = new SortedDictionary<string, string>();
                using (TextFieldParser reader = new TextFieldParser(path, Encoding.GetEncoding(@"Shift_JIS")))
                {

                    reader.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                    reader.SetDelimiters(@",");
                    if (reader.EndOfData)
                    {
                        return dict;
                    }
                    // The first row is read and thrown away, so it is never a candidate entry. A
                    // file with only that row yields an empty table.
                    var fields = reader.ReadFields();
                    var re = new Regex(@"^[0-9a-zA-Z]{10}$");
                    while (!reader.EndOfData)
                    {
                        fields = reader.ReadFields();
                        // 重複したIDは先の行を採る
                        if (fields.Length == 2 && re.IsMatch(fields[0]) && fields[1].Length <= 32 && !dict.ContainsKey(fields[0]))
                        {
                            // A row is kept only if it has two fields, its ID is exactly 10 ASCII
                            // letters or digits, and its name is at most 32 characters. For
                            // example, rows "AB12345678,A" then "AB12345678,B" keep "A", and
                            // "AB1234567,C" is dropped for having nine characters.
                            dict.Add(fields[0], fields[1]);
                        }
                    }
                }
                return dict;
            }
        }
    }
}
