namespace Master
{
    /// <summary>
    /// 車両コンフィグファイルに書き込む車両1台分の情報
    /// </summary>
    public class CarConfigItem
    {
        // 車両ID
        public string Id { get; set; }
        // 車両番号
        public string Number { get; set; }
        // グループ
        public char Group { get; set; }
    }
}
