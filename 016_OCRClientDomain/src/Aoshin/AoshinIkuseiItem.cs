/*
 * Carries one recognized table row as eleven strings plus a per-character bounding-box map, with
 * the same fields and argument order as ShushiIkuseiItem. The constructor keeps each value as
 * passed, so null or misread text reaches readers unchanged, and only CellBoundingBoxes can be
 * changed later.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinIkuseiItem
    {
        public string Name { get; }
        public string Kubun { get; }
        public string ShutokuDate { get; }
        /// <summary>
        /// KishuKin through KimatsuKin are plain strings, and nothing here ties them together
        /// arithmetically, so a row whose values don't add up is accepted.
        /// </summary>
        public string KishuKin { get; }
        public string PurchaseKin { get; }
        public string CostKin { get; }
        public string IkuseiKin { get; }
        public string ShunyuKin { get; }
        public string KasanKin { get; }
        public string SeijukuKin { get; }
        public string KimatsuKin { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        public AoshinIkuseiItem(string name
            ,string kubun
            ,string shutokuDate
            ,string kishuKin
            ,string purchaseKin
            ,string costKin
            ,string ikuseiKin
            ,string shunyuKin
            ,string kasanKin
            ,string seijukuKin
            ,string kimatsuKin)
        {
            this.Name = name;
            this.Kubun = kubun;
            this.ShutokuDate = shutokuDate;
            this.KishuKin = kishuKin;
            this.PurchaseKin = purchaseKin;
            this.CostKin = costKin;
            this.IkuseiKin = ikuseiKin;
            this.ShunyuKin = shunyuKin;
            this.KasanKin = kasanKin;
            this.SeijukuKin = seijukuKin;
            this.KimatsuKin = kimatsuKin;
        }
    }
}
