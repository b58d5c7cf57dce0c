/*
 * Carries one recognized row of six text fields plus per-character bounding boxes, with every
 * field fixed once the row is built.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Aoshin
{
    public class NonsanIgaiTanaItem
    {
        public string Bunrui { get; }
        public string Seihinmei { get; }
        public string KishuSuuryou { get; }
        public string KishuKingaku { get; }
        public string KimatuSuuryou { get; }
        public string KimatuKingaku { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        /// <summary>
        /// Values are kept as given, and nothing here parses the Suuryou or Kingaku text, so a
        /// blank or misread cell stays as recognized and is never checked against the other fields.
        /// </summary>
        public NonsanIgaiTanaItem(string bunrui
            ,string seihinmei
            ,string kishuSuuryou
            ,string kishuKingaku
            ,string kimatuSuuryou
            ,string kimatuKingaku)
        {
            this.Bunrui = bunrui;
            this.Seihinmei = seihinmei;
            this.KishuSuuryou = kishuSuuryou;
            this.KishuKingaku = kishuKingaku;
            this.KimatuSuuryou = kimatuSuuryou;
            this.KimatuKingaku = kimatuKingaku;
        }
    }
}
