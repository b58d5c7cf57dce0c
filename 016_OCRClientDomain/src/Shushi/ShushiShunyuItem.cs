/*
 * Carries one recognized row of nine text fields and its per-character bounding boxes. The columns
 * named Amount and Kin are strings too, so blank cells or misread digits are kept as given, and
 * nothing here adds them up or checks them against each other.
 */
using System.Collections.Generic;

using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Shushi
{
    public class ShushiShunyuItem
    {
        public string Bunrui { get; }
        public string Kubun { get; }
        public string Menseki { get; }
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
        /// Takes nine string parameters in a fixed order; unlike AoshinShunyuItem there is no
        /// Shukaku after menseki, so code moving values between the two types must shift the later
        /// arguments by one.
        /// </summary>
        public ShushiShunyuItem(string bunrui
            ,string kubun
            ,string menseki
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
            this.KishuTanaAmount = kishuTanaAmount;
            this.KishuTanaKin = kishuTanaKin;
            this.HanbaiKin = hanbaiKin;
            this.KajiKin = kajiKin;
            this.KimatuTanaAmount = kimatuTanaAmount;
            this.KimatuTanaKin = kimatuTanaKin;
        }
    }
}
