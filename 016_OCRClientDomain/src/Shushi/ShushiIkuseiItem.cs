/*
 * Carries one recognized table row as eleven strings plus a per-character bounding-box map. The
 * constructor stores each value unchanged, so null, empty or misread text passes straight through,
 * and only CellBoundingBoxes can change after construction.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Shushi
{
    public class ShushiIkuseiItem
    {
        public string Name { get; }
        public string Kubun { get; }
        /// <summary>
        /// ShutokuDate is kept as raw text, and no date format is enforced here.
        /// </summary>
        public string ShutokuDate { get; }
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

        /// <summary>
        /// All eleven arguments are strings, so their order is the only thing that ties each value
        /// to its property.
        /// </summary>
        public ShushiIkuseiItem(string name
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
