/*
 * Plain data object of public fields, where every path starts as an empty string and AutoDelete
 * starts with a nonzero day count.
 */
namespace Master
{
    public class SettingItem
    {
        public string CardDrive = string.Empty;
        public string SavePath = string.Empty;
        public string SavePath2 = string.Empty;
        public string SettingPath = string.Empty;
        public string FirmPath = string.Empty;
        public string DriverPath = string.Empty;      // 車両及び運転者登録ファイルの保存場所

        // 自動消去設定（日数）　※ファイルにない場合は 13 日
        public int AutoDelete = 13;
    }
}
