namespace DigiSave
{
    /// <summary>
    /// 設定項目
    /// </summary>
    public class SettingItem
    {
        /// <summary>
        /// CFドライブ
        /// </summary>
        public string CardDrive = string.Empty;

        /// <summary>
        /// 差替元（規定）
        /// </summary>
        public string SavePath = string.Empty;

        /// <summary>
        /// 差替元（任意）
        /// </summary>
        public string SavePath2 = string.Empty;

        /// <summary>
        /// 動態管理基本設定
        /// </summary>
        public string SettingPath = string.Empty;

        /// <summary>
        /// 各種ファームインストールツールのフォルダ
        /// </summary>
        public string FirmPath = string.Empty;

        /// <summary>
        /// ドライバーマスター
        /// </summary>
        public string DriverPath = string.Empty;

        /// <summary>
        /// 自動削除期間
        /// </summary>
        public int AutoDelete = 13;
    }
}
