/*
 * Carries one recognized row of ten text fields and the bounding boxes of its characters. It
 * matches ShushiShunyuItem except for the extra Shukaku field, and every value is stored as the
 * given string with no parsing or checks.
 */
using System.Collections.Generic;

using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinShunyuItem
    {
        public string Bunrui { get; }
        public string Kubun { get; }
        public string Menseki { get; }
        /// <summary>
        /// Shukaku sits fourth in the constructor, after menseki, so each later argument is one
        /// place further on than in ShushiShunyuItem.
        /// </summary>
        public string Shukaku { get; }
        public string KishuTanaAmount { get; }
        public string KishuTanaKin { get; }
        public string HanbaiKin { get; }
        public string KajiKin { get; }
        public string KimatuTanaAmount { get; }
        public string KimatuTanaKin { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        /// <summary>
        /// Takes ten positional strings, so a swapped pair compiles without error and lands in the
        /// wrong property.
        /// </summary>
        public AoshinShunyuItem(string bunrui
            ,string kubun
            ,string menseki
            ,string shukaku
            ,string kishuTanaAmount
            ,string kishuTanaKin
            ,string hanbaiKin
            ,string kajiKin
            ,string kimatuTanaAmount
            ,string kimatuTanaKin)
        {
            this.Bunrui = bunrui;
            this.Kubun = kubun;
            this.Menseki = menseki;
            this.Shukaku = shukaku;
            this.KishuTanaAmount = kishuTanaAmount;
            this.KishuTanaKin = kishuTanaKin;
            this.HanbaiKin = hanbaiKin;
            this.KajiKin = kajiKin;
            this.KimatuTanaAmount = kimatuTanaAmount;
            this.KimatuTanaKin = kimatuTanaKin;
        }
    }
}
