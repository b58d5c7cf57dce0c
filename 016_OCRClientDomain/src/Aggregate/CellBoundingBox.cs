namespace OCRClient.Domain.Aggregate
{
    /// <summary>
    /// 文字単位の外接矩形（Bounding Box）情報
    /// </summary>
    public class CellBoundingBox
    {
        /// <summary>
        /// 所属セクション（例：BaseInfo、Shunyu.Tabata[0]）
        /// </summary>
        public string Section { get; set; } = "";

        /// <summary>
        /// キー名（例：Nameと住所を入力.Tabata[0]）
        /// </summary>
        public string Key { get; set; } = "";

        /// <summary>
        /// ファイル名（例：XO2023240201126_26.pdf）
        /// </summary>
        public string FileName { get; set; } = "";

        /// <summary>
        /// 外接矩形の左上X座標
        /// </summary>
        public int? X { get; set; }

        /// <summary>
        /// 外接矩形の左上Y座標
        /// </summary>
        public int? Y { get; set; }

        /// <summary>
        /// 外接矩形の幅
        /// </summary>
        public int? Width { get; set; }

        /// <summary>
        /// 外接矩形の高さ
        /// </summary>
        public int? Height { get; set; }

        /// <summary>
        /// 辞書のキー生成用（FileName|Section.Key 形式）
        /// </summary>
        public string MapKey => string.IsNullOrEmpty(FileName) 
            ? $"{Section}.{Key}"
            : $"{FileName}|{Section}.{Key}";
    }
}
