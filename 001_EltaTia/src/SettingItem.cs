/*
 * Plain settings holder for the search drive, data, setting, firmware and driver-master paths,
 * plus an automatic deletion period that defaults to 13.
 */
namespace EltaTia
{
	public class SettingItem
	{
		// 起動時のサーチドライブ
		public string CardDrive = string.Empty;
		// データの保存先
		public string SavePath = string.Empty;
		// データの保存先(サブ)
		public string SavePath2 = string.Empty;
		// 設定の保存先
		public string SettingPath = string.Empty;
		// ファームウェアの保存先
		public string FirmPath = string.Empty;
		// ドライバマスタの参照先
		public string DriverPath = string.Empty;
		// デジタコデータの自動削除期間
		public int AutoDelete = 13;
	}
}
