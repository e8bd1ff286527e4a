/*
 * Reads and writes the car master, a Shift_JIS CSV file with one header row and one row per car
 * holding an ID, a number and five operating areas, kept in the folder named by the loaded
 * setting's DriverPath. GetCarList resets the static error state, parses every data row into
 * CarMasterItem objects and records problems as bits in ReadError, together with the first
 * offending car ID for each kind of problem, so callers read those properties after the call.
 * SaveCarList moves any existing file aside as a backup, then writes a header and at most
 * MaxCountOfRecord rows. Rows with errors are still loaded and returned, so checking and saving
 * are separate steps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic.FileIO;

namespace Master
{
    public class CarMaster
    {
        /// <summary>
        /// The master file is CF2600CarMaster.csv inside the DriverPath folder, and the backup
        /// appends .bak to the full name, giving CF2600CarMaster.csv.bak.
        /// </summary>
        private static readonly string MasterFileNameBody = "CF2600CarMaster";
        private static readonly string MasterFileNameExt = ".csv";
        private static readonly string MasterFileName = MasterFileNameBody + MasterFileNameExt;
        // バックアップ用ファイル拡張子
        private static readonly string BackupFileNameExt = ".bak";

        // 最大車両登録数
        public static readonly int MaxCountOfRecord = 2000;

        // 車両IDの文字数の上限
        public static readonly int MaxLengthOfCarId = 10;
        // 車両番号の文字数の上限
        public static readonly int MaxLengthOfCarNumber = 32;
        // 運行区域の文字数の上限
        public static readonly int MaxLengthOfArea = 16;

        // エラー番号
        [FlagsAttribute]
        public enum ErrorNumber : uint
        {
            /// <summary>
            /// None is 0, NotSet is 1 and FileNotFound is 2, while the row-level errors start at
            /// 0x10; each member is a distinct bit, so ReadError can hold several at once, e.g.
            /// DuplicateId | ExceededLengthOfArea is 0x220.
            /// </summary>
            [System.ComponentModel.Description("")]
            None,
            [System.ComponentModel.Description("PC設定")]
            NotSet,
            [System.ComponentModel.Description("ファイルなし")]
            FileNotFound,
            [System.ComponentModel.Description("レコード数，件数超過")]
            ExceededCount = 0x0010,
            [System.ComponentModel.Description("重複")]
            DuplicateId = 0x0020,
            [System.ComponentModel.Description("Id，半角数字のみ")]
            IrregularityId = 0x0040,
            [System.ComponentModel.Description("Id，超過")]
            ExceededLengthOfId = 0x0080,
            [System.ComponentModel.Description("Number，超過")]
            ExceededLengthOfNumber = 0x0100,
            [System.ComponentModel.Description("Area，超過")]
            ExceededLengthOfArea = 0x0200
        }

        /// <summary>
        /// Each message pairs with the ErrorNumber member of the same name; the ExceededCount text
        /// warns that extra rows are dropped on save, which SaveCarList does by stopping at
        /// MaxCountOfRecord.
        /// </summary>
        public static class ErrorMessage
        {
            public static readonly string NotSet = "設定がありません。";
            public static readonly string FileNotFound = "車両マスターファイルがありません。";
            public static readonly string ExceededCount = "車両情報の登録数が最大件数を超えています。\r\n"
                                                         +"このまま保存した場合、超過分は削除されます。";
            public static readonly string DuplicateId = "車両IDが重複しています。";
            public static readonly string IrregularityId = "車両IDに半角数字以外が使用されています。";
            public static readonly string ExceededLengthOfId = "最大文字数を超えた車両IDがあります。";
            public static readonly string ExceededLengthOfNumber = "最大文字数を超えた車両番号があります。";
            public static readonly string ExceededLengthOfArea = "最大文字数を超えた運行区域があります。";
        }

        // 設定アイテムインデックス
        public static class ItemIndex
        {
            /// <summary>
            /// Column positions within a CSV row; Area1 to Area5 are consecutive, so GetCarList can
            /// loop over them and subtract Area1 to get the item's area index 0 to 4.
            /// </summary>
            public static readonly int Id = 0;      // 車両ID
            public static readonly int Number = 1;  // 車両番号
            public static readonly int Area1 = 2;   // 運行区域1
            public static readonly int Area2 = 3;   // 運行区域2
            public static readonly int Area3 = 4;   // 運行区域3
            public static readonly int Area4 = 5;   // 運行区域4
            public static readonly int Area5 = 6;   // 運行区域5
        }

        /// <summary>
        /// Set by each GetCarList call and valid until the next one; each ErrorIdBy property holds
        /// the first car ID that raised its flag, or the empty string when that flag was not
        /// raised.
        /// </summary>
        public static ErrorNumber ReadError { get; private set; }
        public static string ErrorIdByDuplicate { get; private set; }
        public static string ErrorIdByIrregularity { get; private set; }
        public static string ErrorIdByExceededLengthOfId { get; private set; }
        public static string ErrorIdByExceededLengthOfNumber { get; private set; }
        public static string ErrorIdByExceededLengthOfArea { get; private set; }

        /// <summary>
        /// 登録中の車両リストを取得する
        /// </summary>
        public static List<CarMasterItem> GetCarList()
        {
            // Clearing all error state first keeps results of an earlier call from carrying over
            // into this one.
            ReadError = ErrorNumber.None;
            ErrorIdByDuplicate = string.Empty;
            ErrorIdByIrregularity = string.Empty;
            ErrorIdByExceededLengthOfId = string.Empty;
            ErrorIdByExceededLengthOfNumber = string.Empty;
            ErrorIdByExceededLengthOfArea = string.Empty;

            SettingItem setting = Setting.Instance.LoadSetting();

            // Without a configured folder there is nothing to read, so NotSet is the only flag and
            // an empty list is returned.
            if (string.IsNullOrEmpty(setting.DriverPath))
            {
                ReadError |= ErrorNumber.NotSet;
                return (new List<CarMasterItem>());
            }

            using (Mutex mutex = new Mutex("B721A049-BC1E-49a4-82EF-DD540E154C85"))
            {
                string path = Path.Combine(setting.DriverPath, MasterFileName);
                // A missing file yields FileNotFound with an empty list, which callers can tell
                // apart from an empty file, whose result carries no flag.
                if (!File.Exists(path))
                {
                    ReadError |= ErrorNumber.FileNotFound;
                    return (new List<CarMasterItem>());
                }

                List<CarMasterItem> car = new List<CarMasterItem>();

                using (TextFieldParser parser = new TextFieldParser(path, Encoding.GetEncoding("Shift_JIS")))
                {
                    parser.TextFieldType = FieldType.Delimited;     // 区切り
                    parser.SetDelimiters(",");                      // ","
                    if (parser.EndOfData) { return car; }           // 空の場合は終了

                    // The first line is always taken as the header and discarded, so a file
                    // holding only a header returns an empty list.
                    string[] column = parser.ReadFields();          // ヘッダー取得

                    // The pattern accepts only ASCII letters and digits across the whole ID.
                    Regex regex = new Regex("^[0-9a-zA-Z]*$");      // 車両IDの半角数字チェック用正規表現

                    while (!parser.EndOfData)                       // 終端まで取得
                    {
                        column = parser.ReadFields();

                        // 車両IDは10桁固定なので桁数が不足していればゼロパディングする
                        while (column[ItemIndex.Id].Length < MaxLengthOfCarId)
                        {
                            // Example: "4521" becomes "0000004521" and an empty ID becomes ten
                            // zeros, while IDs of ten or more characters are unchanged.
                            column[ItemIndex.Id] = "0" + column[ItemIndex.Id];
                        }
                        // 重複チェック
                        if (car.Exists(x => x.Id == column[ItemIndex.Id]))
                        {
                            // Padding runs before this check, so "4521" and "0000004521" are
                            // compared in the same padded form; only the first duplicate found is
                            // kept in ErrorIdByDuplicate, and the row is still added below.
                            ReadError |= ErrorNumber.DuplicateId;
                            if (string.IsNullOrEmpty(ErrorIdByDuplicate))
                            {
                                ErrorIdByDuplicate = column[ItemIndex.Id];
                            }
                        }
                        // 車両IDの半角数字チェック
                        if (!regex.IsMatch(column[ItemIndex.Id]))
                        {
                            ReadError |= ErrorNumber.IrregularityId;
                            if (string.IsNullOrEmpty(ErrorIdByIrregularity))
                            {
                                ErrorIdByIrregularity = column[ItemIndex.Id];
                            }
                        }
                        // 文字の長さチェック（Id）
                        if (column[ItemIndex.Id].Length > MaxLengthOfCarId)
                        {
                            // Only IDs longer than ten characters reach here, since shorter ones
                            // were already padded to exactly ten.
                            ReadError |= ErrorNumber.ExceededLengthOfId;
                            if (string.IsNullOrEmpty(ErrorIdByExceededLengthOfId))
                            {
                                ErrorIdByExceededLengthOfId = column[ItemIndex.Id];
                            }
                        }

                        // The item is created and added even when the checks above flagged it, so
                        // the returned list follows the file row for row.
                        CarMasterItem item = new CarMasterItem(column[ItemIndex.Id]);

                        // A row may have fewer than seven fields; a field missing from the row is
                        // not assigned, leaving the item's own default.
                        if (column.Length > ItemIndex.Number)
                        {
                            // 文字の長さチェック（Number）
                            if (!string.IsNullOrEmpty(column[ItemIndex.Number]))
                            {
                                if (column[ItemIndex.Number].Length > MaxLengthOfCarNumber)
                                {
                                    ReadError |= ErrorNumber.ExceededLengthOfNumber;
                                    if (string.IsNullOrEmpty(ErrorIdByExceededLengthOfNumber))
                                    {
                                        // The stored value is the row's car ID rather than the
                                        // long number itself.
                                        ErrorIdByExceededLengthOfNumber = column[ItemIndex.Id];
                                    }
                                }
                            }
                            item.Number = column[ItemIndex.Number];
                        }

                        // 運行区域 1~5
                        for (int i = ItemIndex.Area1; i <= ItemIndex.Area5; i++ )
                        {
                            if (column.Length > i)
                            {
                                // 文字の長さチェック（Area）
                                if (!string.IsNullOrEmpty(column[i]))
                                {
                                    if (column[i].Length > MaxLengthOfArea)
                                    {
                                        ReadError |= ErrorNumber.ExceededLengthOfArea;
                                        if (string.IsNullOrEmpty(ErrorIdByExceededLengthOfArea))
                                        {
                                            ErrorIdByExceededLengthOfArea = column[ItemIndex.Id];
                                        }
                                    }
                                }
                                // Column 2 maps to area index 0 and column 6 to index 4; an area
                                // longer than 16 characters is flagged but still stored in full.
                                item[i - ItemIndex.Area1] = column[i];
                            }
                        }

                        car.Add(item);                              // 順に追加
                    }
                }
                // The count is checked only after all rows are read, so the returned list can
                // exceed 2000 entries; the flag warns that SaveCarList will drop the rest.
                if (car.Count > MaxCountOfRecord)
                {
                    ReadError |= ErrorNumber.ExceededCount;
                }
                return car;
            }
        }

        /// <summary>
        /// 車両一覧を保存する
        /// </summary>
        public static bool SaveCarList(List<CarMasterItem> car, ref string message)
        {
            try
            {
                using (Mutex mutex = new Mutex("B721A049-BC1E-49a4-82EF-DD540E154C85"))
                {
                    SettingItem setting = Setting.Instance.LoadSetting();
                    // Unlike GetCarList, which stops with NotSet, saving falls back to
                    // CF2600\DriversAndCars under the user's Personal folder.
                    if (string.IsNullOrEmpty(setting.DriverPath))
                        setting.DriverPath = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "CF2600\\DriversAndCars");
                    // CreateDirectory also creates any missing parent folders.
                    if (!Directory.Exists(setting.DriverPath))
                        Directory.CreateDirectory(setting.DriverPath);
                    string path = Path.Combine(setting.DriverPath, MasterFileName);
                    if (File.Exists(path))
                    {
                        // バックアップ
                        string bak = Path.Combine(setting.DriverPath, MasterFileName + BackupFileNameExt);
                        // File.Delete does nothing when no backup exists, and it must run before
                        // Move because Move fails when the target already exists, so only one
                        // previous version is kept.
                        File.Delete(bak);
                        File.Move(path, bak);
                    }

                    // The original file was just moved away, so if writing throws from here on,
                    // the previous list survives only in the .bak file.
                    using (StreamWriter writer = new StreamWriter(path, false, Encoding.GetEncoding("Shift_JIS")))
                    {
                        //　ヘッダーの取得
                        string text = "\"車両ID\","
                                    + "\"車両番号\","
                                    + "\"運行区域1\","
                                    + "\"運行区域2\","
                                    + "\"運行区域3\","
                                    + "\"運行区域4\","
                                    + "\"運行区域5\""
                                    + "\r\n";
                        // The header lists the seven columns in ItemIndex order, and GetCarList
                        // skips this first line when reading the file back.
                        writer.Write(text);

                        // 設定一覧の取得
                        text = string.Empty;
                        // Rows are written in list order and the limit is checked after each
                        // write, so with 2005 items the loop breaks right after the 2000th row is
                        // written.
                        int count = 0;
                        foreach (CarMasterItem item in car)
                        {
                            // Every field is wrapped in double quotes and the lines end in CRLF.
                            // A quote inside a number or area is doubled.
                            text = "\"" + item.Id + "\",";
                            text += "\"" + item.Number.Replace("\"", "\"\"") + "\",";
                            text += "\"" + item.Area1.Replace("\"", "\"\"")  + "\",";
                            text += "\"" + item.Area2.Replace("\"", "\"\"")  + "\",";
                            text += "\"" + item.Area3.Replace("\"", "\"\"")  + "\",";
                            text += "\"" + item.Area4.Replace("\"", "\"\"")  + "\",";
                            text += "\"" + item.Area5.Replace("\"", "\"\"")  + "\"\r\n";
                            writer.Write(text);

                            // 最大登録数を超えた分は保存しない
                            count++;
                            if (count >= MaxCountOfRecord)
                            {
                                break;
                            }
                        }
                        writer.Close();
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure, from folder creation to writing, returns false with the exception
                // text in message; on success message is left untouched.
                message = e.Message;
            }
            return false;
        }
    }
}
