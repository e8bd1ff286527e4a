/*
 * Builds the fixed-size binary car configuration file 00000000.TCC in the settings folder from a
 * list of CarConfigItem entries, first moving any existing file to a .bak copy. The image is
 * assembled in a ushort buffer: an 8-byte label, a 6-byte BCD timestamp, one 48-byte record per
 * item, and a final 16-bit checksum word. Failures are reported by returning false with the
 * exception message in the ref parameter rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Master
{
    public class CarConfig
    {
        private const string Extension = ".TCC";
        private const string MasterId = "00000000";
        private const string Label = "CLACAR  ";
        /// <summary>
        /// Total image size in bytes; it is even, so the buffer holds exactly 24008 ushort words,
        /// and the last word is the checksum.
        /// </summary>
        private const int FileSize = 48016;

        public string CarId { get; set; }

        public string CarNumber { get; set; }

        public char Group { get; set; }

        /// <summary>
        /// Byte widths of the header fields and of the four record fields; Id, Group, Name and
        /// Preserve together make the 48-byte record.
        /// </summary>
        private enum ItemSize
        {
            Label = 8,
            DateTime = 6,
            Id = 10,
            Group = 1,
            Name = 32,
            Preserve = 5
        }
        /// <summary>
        /// Offsets derived from the sizes are DateTime 8, Id 14, Group 24, Name 25 and Preserve 57;
        /// the record offsets locate the first record and shift by 48 bytes for each later one.
        /// </summary>
        private enum ItemOffset
        {
            Label = 0,
            DateTime = ItemOffset.Label + (int)ItemSize.Label,
            Id = ItemOffset.DateTime + (int)ItemSize.DateTime,
            Group = ItemOffset.Id + (int)ItemSize.Id,
            Name = ItemOffset.Group + (int)ItemSize.Group,
            Preserve = ItemOffset.Name + (int)ItemSize.Name
        }

        public CarConfig()
        {

        }

        /// <summary>説　明: 車両コンフィグファイルを書き込みます。
        /// </summary>
        public static bool Write(List<CarConfigItem> car, ref string message)
        {
            // Settings are reloaded on every call, and an empty SettingPath falls back to
            // CF2600\Setting under the user's Personal folder.
            try
            {
                SettingItem setting = Setting.Instance.LoadSetting();
                if (string.IsNullOrEmpty(setting.SettingPath))
                {
                    setting.SettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CF2600\\Setting");
                }
                if (!Directory.Exists(setting.SettingPath))
                    Directory.CreateDirectory(setting.SettingPath);
                string fileName = MasterId + Extension;
                string filePath = Path.Combine(setting.SettingPath, fileName);
                if (File.Exists(filePath) == true)
                {
                    // The old backup is deleted first because File.Move fails when the target
                    // already exists.
                    string backupFilePath = Path.Combine(setting.SettingPath, fileName + ".bak");
                    File.Delete(backupFilePath);
                    // ファイルを退避
                    File.Move(filePath, backupFilePath);
                }
                // 新規ファイルを作成して書き込み
                ushort[] rssi = new ushort[FileSize / 2];
                byte[] label = Encoding.GetEncoding("Shift_JIS").GetBytes(Label);
                // BlockCopy offsets and counts are in bytes even though the destination is a
                // ushort array.
                Buffer.BlockCopy(label, 0, rssi, 0, (int)ItemSize.Label);

                // 日時を設定
                DateTime now = DateTime.Now;
                // Each part becomes two BCD digits with the tens in the high nibble: hour 13 gives
                // 0x13 and minute 5 gives 0x05; only the last two year digits are kept.
                byte[] time = new byte[]
                {
                    (byte)((now.Year % 100 / 10 << 4) | now.Year % 10),
                    (byte)((now.Month / 10 << 4) | now.Month % 10),
                    (byte)((now.Day / 10 << 4) | now.Day % 10),
                    (byte)((now.Hour / 10 << 4) | now.Hour % 10),
                    (byte)((now.Minute / 10 << 4) | now.Minute % 10),
                    (byte)((now.Second / 10 << 4) | now.Second % 10)
                };
                Buffer.BlockCopy(time, 0, rssi, (int)ItemSize.Label, (int)ItemSize.DateTime);

                // 書き込み
                int writeOffset = 0;
                int writeUnit = (int)ItemSize.Id + (int)ItemSize.Group + (int)ItemSize.Name + (int)ItemSize.Preserve;
                foreach (CarConfigItem target in car)
                {
                    // ID
                    string id = string.Empty;
                    // IDs are forced to exactly 10 characters: an empty ID becomes the master ID
                    // padded with spaces, shorter IDs are space-padded, and longer ones are cut.
                    // Only the first 10 Shift_JIS bytes are copied, so double-byte characters can
                    // shorten the stored text.
                    if (string.IsNullOrEmpty(target.Id))
                    {
                        id = (MasterId + "          ").Substring(0, (int)ItemSize.Id);
                    }
                    else if (target.Id.Length < (int)ItemSize.Id)
                    {
                        string temp = target.Id + "          ";
                        id = temp.Substring(0, (int)ItemSize.Id);
                    }
                    else if (target.Id.Length > (int)ItemSize.Id)
                    {
                        id = target.Id.Substring(0, (int)ItemSize.Id);
                    }
                    else
                    {
                        id = target.Id;
                    }

                    // 車両ID
                    byte[] id10 = Encoding.GetEncoding("Shift_JIS").GetBytes(id);
                    Buffer.BlockCopy(id10, 0, rssi, (int)ItemOffset.Id + writeOffset, (int)ItemSize.Id);

                    // BlockCopy copies only the first in-memory byte of the two-byte char.
                    Buffer.BlockCopy(new char[1] { target.Group }, 0, rssi, (int)ItemOffset.Group + writeOffset, (int)ItemSize.Group);

                    // 車両名
                    string number = string.Empty;
                    // Names follow the same fit-to-width rule at 32 characters, and an empty name
                    // is written as 32 spaces.
                    if (string.IsNullOrEmpty(target.Number))
                    {
                        number = "                                "; // 実装用ファイルとヘッダが違うので、実装用に合わせる
                    }
                    else if (target.Number.Length < (int)ItemSize.Name)
                    {
                        string temp = target.Number + "                                ";
                        number = temp.Substring(0, (int)ItemSize.Name);
                    }
                    else if (target.Number.Length > (int)ItemSize.Name)
                    {
                        number = target.Number.Substring(0, (int)ItemSize.Name);
                    }
                    else
                    {
                        number = target.Number;
                    }
                    byte[] number32 = Encoding.GetEncoding("Shift_JIS").GetBytes(number);
                    Buffer.BlockCopy(number32, 0, rssi, (int)ItemOffset.Name + writeOffset, (int)ItemSize.Name);

                    // The Preserve bytes are never written, so they stay zero.
                    writeOffset += writeUnit;
                    // The loop stops after 1000 items. After item k the offset is 48(k+1), and the
                    // break fires once 48(k+2) exceeds 48016, which first happens at k = 999.
                    // Remaining items are ignored, and the last record ends just before the
                    // checksum word.
                    if ((writeOffset + writeUnit) > FileSize)
                    {
                        break;
                    }
                }

                int sum = 0;
                // Every word except the last is summed as an int, which cannot overflow for 24007
                // words. The checksum is the 16-bit two's complement of the sum's low half, so all
                // words add to zero modulo 65536: a low half of 0x1234 gives 0xEDCC, and 0 gives
                // 0.
                for (int i = 0; i < rssi.Length - 1; i++)
                {
                    sum += rssi[i];
                }
                // チェックサム
                rssi[rssi.Length - 1] = (ushort)(0x0000FFFF - (ushort)sum + 0x00000001);

                // The words are copied back to bytes in host byte order and written as one block,
                // so the writer's encoding plays no part.
                using (BinaryWriter writer = new BinaryWriter(File.OpenWrite(filePath), Encoding.GetEncoding("Shift_JIS")))
                {
                    byte[] data = new byte[FileSize];
                    Buffer.BlockCopy(rssi, 0, data, 0, FileSize);
                    writer.Write(data);
                    writer.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                // A failure after the move leaves the previous file only under its .bak name.
                message = e.Message;
            }
            return false;
        }
    }
}
