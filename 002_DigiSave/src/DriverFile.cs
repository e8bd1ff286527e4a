/*
 * Builds a 512-byte fixed-layout driver record and writes it as <Id>.TDC into a given directory.
 * Write packs the label, ID, a BCD timestamp, the name and the recovery flag into a zeroed
 * 256-word buffer, then adds a checksum word. It replaces any existing file of that name and marks
 * the result read-only, hidden and system. Failures are logged and reported as false.
 */
using System;
using System.IO;
using System.Text;

namespace DigiSave {
    public class DriverFile {
        private const string Extension = ".TDC"; // ドライバファイル拡張子
        private const int FileSize = 512; // ファイルサイズ
        private const string Label = "CLADRIVE"; // ドライブラベル
        /// <summary>
        /// These space strings are as long as the Id and Name fields, so appending one and cutting
        /// back to the field size right-pads a short value.
        /// </summary>
        private const string TemplateId = "          "; // IDテンプレート
        private const string MasterId = "0000000000"; // IDがnullの場合のマスター用ID
        private const string TemplateName = "                                "; // 名前テンプレート

        enum ItemSize {// 項目サイズ定義
            Label = 8, Id = 10, DateTime = 6, Name = 32, Recovery = 1
        }

        /// <summary>
        /// These are byte offsets, and each field starts where the previous one ends: Label 0, Id
        /// 8, DateTime 18, Name 24, Recovery 56; the bytes after 56 stay zero up to the checksum.
        /// </summary>
        enum ItemOffset {// 項目位置定義
            Label = 0, Id = Label + (int)ItemSize.Label, DateTime = Id + (int)ItemSize.Id,
                Name = DateTime + (int)ItemSize.DateTime, Recovery = Name + (int)ItemSize.Name
        }

        public DriverFile(string id, string name, bool recovery) {
            this.Id = id;
            this.Name = name;
            this.Recovery = recovery;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool Recovery { get; set; }

        public bool Write(string path) {
            try {
                // ドライバファイル名（IDを指定しなかった場合はマスター用を使用）
                string fileName = this.Id + Extension;
                // The file name uses the whole Id, not the 10-character field built below, so a
                // longer Id still gives a longer file name.
                if (string.IsNullOrEmpty(this.Id)) {
                    fileName = MasterId + Extension;
                }
                string filePath = Path.Combine(path, fileName);
                // Attributes are reset first because an earlier Write leaves the file read-only,
                // hidden and system, which would block the delete.
                if (File.Exists(filePath)) {
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    File.Delete(filePath);
                }
                // 256 words make exactly FileSize bytes; Buffer.BlockCopy counts offsets in bytes,
                // so the ItemOffset values address bytes of this array.
                ushort[] data = new ushort[256];

                // ドライブラベルを設定
                byte[] l = Encoding.GetEncoding("Shift_JIS").GetBytes(Label);
                Buffer.BlockCopy(l, 0, data, (int)ItemOffset.Label, l.Length);

                // IDを設定
                string id = string.Empty;
                if (string.IsNullOrEmpty(this.Id)) {
                    id = MasterId;
                }
                else if (this.Id.Length < (int)ItemSize.Id) {
                    id = (this.Id + TemplateId).Substring(0, (int)ItemSize.Id);
                }
                else if (this.Id.Length > (int)ItemSize.Id) {
                    id = this.Id.Substring(0, (int)ItemSize.Id);
                }
                else {
                    id = this.Id;
                }
                byte[] i = Encoding.GetEncoding("Shift_JIS").GetBytes(id);
                // Exactly 10 bytes are copied; with double-byte Shift_JIS characters the encoded
                // ID runs longer and only its first 10 bytes are kept.
                Buffer.BlockCopy(i, 0, data, (int)ItemOffset.Id, (int)ItemSize.Id);

                // 日付、時刻を設定
                DateTime dt = DateTime.Now;
                // Each byte holds two BCD digits with the tens in the high nibble, so minute 47
                // gives (4 << 4) | 7 = 0x47; the year keeps only its last two digits.
                byte[] d =
                        new byte[]{ // 日付は’下2桁を設定
                                    (byte)((dt.Year %100 / 10) << 4 | (dt.Year % 10)),
                                    (byte)((dt.Month / 10) << 4 | (dt.Month % 10)),
                                    (byte)((dt.Day / 10) << 4 | (dt.Day % 10)),
                                    (byte)((dt.Hour / 10) << 4 | (dt.Hour %10)),
                                    (byte)((dt.Minute / 10) << 4 | (dt.Minute %10)),
                                    (byte)((dt.Second / 10) << 4 | (dt.Second %10))
                                };
                Buffer.BlockCopy(d, 0, data, (int)ItemOffset.DateTime, d.Length);

                // 名前を設定
                string name = string.Empty;
                if (string.IsNullOrEmpty(this.Name)) {
                    name = TemplateName;
                }
                else if (this.Name.Length < (int)ItemSize.Name) {
                    name = (this.Name + TemplateName).Substring(0, (int)ItemSize.Name);
                }
                else if (this.Name.Length > (int)ItemSize.Name) {
                    name = this.Name.Substring(0, (int)ItemSize.Name);
                }
                else {
                    name = this.Name;
                }
                byte[] n = Encoding.GetEncoding("Shift_JIS").GetBytes(name);
                Buffer.BlockCopy(n, 0, data, (int)ItemOffset.Name, (int)ItemSize.Name);

                // リカバリデータを設定
                byte[] r = new byte[] { this.Recovery ? (byte)1 : (byte)0 };
                Buffer.BlockCopy(r, 0, data, (int)ItemOffset.Recovery, (int)ItemSize.Recovery);

                // チェックサムを計算して設定
                int sum = 0;
                for (int l1 = 0; l1 < (data.Length - 1); l1++) {
                    sum += data[l1];
                }
                // This makes the 16-bit sum of all 256 words zero: if the first 255 sum to 0x1234,
                // this word becomes 0xEDCC; a sum whose low 16 bits are 0 gives 65536, which the
                // cast turns into 0.
                data[data.Length - 1] = (ushort)(65536 - (ushort)sum);

                using (BinaryWriter writer = new BinaryWriter(File.OpenWrite(filePath), Encoding.GetEncoding("Shift_JIS"))) {
                    byte[] d1 = new byte[FileSize];
                    Buffer.BlockCopy(data, 0, d1, 0, FileSize);
                    writer.Write(d1);
                    writer.Flush();
                }
                File.SetAttributes(filePath, FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
                return true;
            }
            catch (Exception e) {
                Logger.Instance.Write(Logger.LogType.Error, e.Message.TrimEnd());
            }
            return false;
        }
    }
}
