/*
 * Reads and writes the driver master, a Shift_JIS CSV of driver ID and name stored in the folder
 * named by the setting's DriverPath. GetDriverList parses the file into DriverMasterItem objects
 * and left-pads IDs with zeros. It records each problem it finds as a bit flag, plus the first
 * offending ID of each kind, in static properties that hold until the next call. SaveDriverList
 * moves the old file to a .bak copy and writes a list back in the same two-column layout, keeping
 * at most MaxCountOfRecord rows. Both methods do their file work inside a Mutex created with the
 * same name string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace Master
{
    public class DriverMaster
    {
        private static readonly string MasterFileNameBody = "CF2600DriverMaster";
        private static readonly string MasterFileNameExt = ".csv";
        /// <summary>
        /// Resolves to CF2600DriverMaster.csv; the backup name appends .bak to this full name,
        /// giving CF2600DriverMaster.csv.bak.
        /// </summary>
        private static readonly string MasterFileName = MasterFileNameBody + MasterFileNameExt;
        private static readonly string BackupFileNameExt = ".bak";

        /// <summary>
        /// Reading still returns every row past this limit and only sets ExceededCount; writing
        /// stops after this many rows.
        /// </summary>
        public static readonly int MaxCountOfRecord = 2000;

        /// <summary>
        /// IDs shorter than this are left-padded with zeros when read, so only longer IDs can set
        /// ExceededLengthOfId.
        /// </summary>
        private static readonly int MaxLengthOfDriverId = 10;
        /// <summary>
        /// A name longer than this sets ExceededLengthOfName but is still stored in full.
        /// </summary>
        private static readonly int MaxLengthOfDriverName = 32;

        /// <summary>
        /// Each problem has its own bit so several can combine in ReadError; for example, a
        /// duplicated ID that is also too long gives 0x20 | 0x80 = 0xA0.
        /// </summary>
        public enum ErrorNumber : uint
        {
            None = 0x00,
            NotSet = 0x01,
            FileNotFound = 0x02,
            ExceededCount = 0x10,
            DuplicateId = 0x20,
            IrregularityId = 0x40,
            ExceededLengthOfId = 0x80,
            ExceededLengthOfName = 0x100,
        }

        public static class ErrorMessage
        {
            public static readonly string NotSet = "設定がありません。";
            public static readonly string FileNotFound = "運転者マスターファイルがありません。";
            public static readonly string ExceededCount = "運転者情報の登録数が最大件数を超えています。\r\nこのまま保存した場合、超過分は削除されます。";
            public static readonly string DuplicateId = "ドライバーIDが重複しています。";
            public static readonly string IrregularityId = "ドライバーIDに半角数字以外が使用されています。";
            public static readonly string ExceededLengthOfId = "最大文字数を超えたドライバーIDがあります。";
            public static readonly string ExceededLengthOfName = "最大文字数を超えた運転者名があります。";
        }

        /// <summary>
        /// Reset to None at the start of each GetDriverList call and then built up with |=, so
        /// callers test individual bits rather than comparing for equality.
        /// </summary>
        public static ErrorNumber ReadError { get; private set; }
        /// <summary>
        /// Each of these holds only the first ID that raised its problem, or an empty string when
        /// no row did.
        /// </summary>
        public static string ErrorIdByDuplicate { get; private set; }
        public static string ErrorIdByIrregularity { get; private set; }
        public static string ErrorIdByExceededLengthOfId { get; private set; }
        public static string ErrorIdByExceededLengthOfName { get; private set; }

        public static List<DriverMasterItem> GetDriverList()
        {
            ReadError = ErrorNumber.None;
            ErrorIdByDuplicate = string.Empty;
            ErrorIdByIrregularity = string.Empty;
            ErrorIdByExceededLengthOfId = string.Empty;
            ErrorIdByExceededLengthOfName = string.Empty;

            var setting = Setting.Instance.LoadSetting();

            // With no folder configured, the method returns an empty list with only NotSet
            // flagged, before the Mutex is created or any file is touched.
            if (string.IsNullOrEmpty(setting.DriverPath))
            {
                ReadError |= ErrorNumber.NotSet;
                return new List<DriverMasterItem>();
            }

            using (new Mutex("B721A049-BC1E-49a4-82EF-DD540E154C85"))
            {
                string fileName = Path.Combine(setting.DriverPath, MasterFileName);

                // A missing file also yields an empty list; the FileNotFound flag is what tells it
                // apart from an empty file.
                if (!File.Exists(fileName))
                {
                    ReadError |= ErrorNumber.FileNotFound;
                    return new List<DriverMasterItem>();
                }

                List<DriverMasterItem> members = new List<DriverMasterItem>();

                // Fields are split on commas; the parser's default handling of double-quoted
                // fields removes the quotes, and the doubled quotes, that SaveDriverList writes.
                using (TextFieldParser parser = new TextFieldParser(fileName, Encoding.GetEncoding("Shift_JIS")))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");

                    // A completely empty file returns an empty list with no flags set.
                    if (parser.EndOfData)
                    {
                        return members;
                    }

                    // The first row is the header and is read only to skip it, so a file holding
                    // just the header produces an empty list.
                    string[] column = parser.ReadFields();

                    Regex regex = new Regex("^[0-9a-zA-Z]*$");

                    while (!parser.EndOfData)
                    {
                        column = parser.ReadFields();

                        // Short IDs are padded before any check, so "123" becomes "0000000123" and
                        // an empty ID becomes ten zeros; this also makes "123" and "0123" count as
                        // duplicates.
                        if (column[ItemIndex.Id].Length < MaxLengthOfDriverId)
                        {
                            column[ItemIndex.Id] = column[ItemIndex.Id].PadLeft(MaxLengthOfDriverId, '0');
                        }

                        // A duplicate is flagged but the row is still added below, so the returned
                        // list can hold the same ID twice.
                        if (members.Exists(x => x.Id == column[ItemIndex.Id]))
                        {
                            ReadError |= ErrorNumber.DuplicateId;
                            if (string.IsNullOrEmpty(ErrorIdByDuplicate))
                            {
                                ErrorIdByDuplicate = column[ItemIndex.Id];
                            }
                        }

                        // The pattern accepts only ASCII letters and digits; because padding
                        // already ran, an ID is never empty when it reaches this check.
                        if (!regex.IsMatch(column[ItemIndex.Id]))
                        {
                            ReadError |= ErrorNumber.IrregularityId;
                            if (string.IsNullOrEmpty(ErrorIdByIrregularity))
                            {
                                ErrorIdByIrregularity = column[ItemIndex.Id];
                            }
                        }

                        // Only IDs already longer than ten characters reach this, because shorter
                        // ones were padded to exactly ten.
                        if (column[ItemIndex.Id].Length > MaxLengthOfDriverId)
                        {
                            ReadError |= ErrorNumber.ExceededLengthOfId;
                            if (string.IsNullOrEmpty(ErrorIdByExceededLengthOfId))
                            {
                                ErrorIdByExceededLengthOfId = column[ItemIndex.Id];
                            }
                        }

                        // Every row is added whatever flags were raised above; callers decide what
                        // to do from ReadError.
                        DriverMasterItem member = new DriverMasterItem(column[ItemIndex.Id]);

                        // A row with only an ID field keeps the empty Name set by the constructor.
                        if (column.Length > ItemIndex.Name)
                        {
                            if (!string.IsNullOrEmpty(column[ItemIndex.Name]) &&
                                column[ItemIndex.Name].Length > MaxLengthOfDriverName)
                            {
                                ReadError |= ErrorNumber.ExceededLengthOfName;
                                if (string.IsNullOrEmpty(ErrorIdByExceededLengthOfName))
                                {
                                    ErrorIdByExceededLengthOfName = column[ItemIndex.Id];
                                }
                            }
                            member.Name = column[ItemIndex.Name];
                        }

                        members.Add(member);
                    }
                }

                // The count is checked after all rows are read, so nothing is cut off here; 2100
                // rows return 2100 items with ExceededCount set.
                if (members.Count > MaxCountOfRecord)
                {
                    ReadError |= ErrorNumber.ExceededCount;
                }

                return members;
            }
        }

        /// <summary>
        /// Returns true when the file was written; on any exception it returns false and puts the
        /// exception text in message, which is left untouched on success.
        /// </summary>
        public static bool SaveDriverList(List<DriverMasterItem> driver, ref string message)
        {
            try
            {
                using (new Mutex("B721A049-BC1E-49a4-82EF-DD540E154C85"))
                {
                    var setting = Setting.Instance.LoadSetting();

                    // Unlike reading, a missing DriverPath falls back to CF2600\DriversAndCars
                    // under the user's Personal folder, and that folder is created if it does not
                    // exist.
                    if (string.IsNullOrEmpty(setting.DriverPath))
                    {
                        setting.DriverPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                            "CF2600\\DriversAndCars");
                    }

                    if (!Directory.Exists(setting.DriverPath))
                    {
                        Directory.CreateDirectory(setting.DriverPath);
                    }

                    string masterFileName = Path.Combine(setting.DriverPath, MasterFileName);

                    // The old backup is deleted first because File.Move throws when the target
                    // exists; File.Delete does nothing if there is no backup yet. If writing fails
                    // after the move, the previous contents survive only in the .bak file.
                    if (File.Exists(masterFileName))
                    {
                        string backupFileName = Path.Combine(setting.DriverPath, MasterFileName + BackupFileNameExt);
                        File.Delete(backupFileName);
                        File.Move(masterFileName, backupFileName);
                    }

                    using (StreamWriter sw = new StreamWriter(masterFileName, false, Encoding.GetEncoding("Shift_JIS")))
                    {
                        // Every field is written in quotes, with a quote inside a name doubled.
                        string sline = "\"ドライバーID\",\"運転者名\"" + "\r\n";
                        sw.Write(sline);

                        string s = string.Empty;
                        int count = 0;
                        foreach (DriverMasterItem item in driver)
                        {
                            s = "\"" + item.Id + "\",";
                            s += "\"" + item.Name.Replace("\"", "\"\"") + "\"" + "\r\n";
                            sw.Write(s);

                            count++;
                            // Stops once MaxCountOfRecord rows are written, so a 2500-item list
                            // saves its first 2000 items and drops the rest.
                            if (count >= MaxCountOfRecord)
                            {
                                break;
                            }
                        }

                        sw.Close();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return false;
        }

        /// <summary>
        /// Column positions used by GetDriverList: the ID is field 0 and the name is field 1,
        /// matching the header written by SaveDriverList.
        /// </summary>
        public static class ItemIndex
        {
            public static readonly int Id = 0;
            public static readonly int Name = 1;
        }
    }

    /// <summary>
    /// One driver row as two strings; the ID-only constructor sets the name to an empty string.
    /// </summary>
    public class DriverMasterItem
    {
        private string id = string.Empty;
        private string name = string.Empty;

        public DriverMasterItem(string id)
        {
            this.id = id;
            this.name = string.Empty;
        }

        public DriverMasterItem(string id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }
}
