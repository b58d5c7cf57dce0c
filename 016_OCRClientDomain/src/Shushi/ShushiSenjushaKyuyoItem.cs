/*
 * Carries one recognized row of four text fields plus per-character bounding boxes, all fixed at
 * construction except the box map.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Shushi
{
    /// <summary>
    /// Its four fields are the first four of AoshinSenjushaKyuyoItem's eight, in the same order.
    /// </summary>
    public class ShushiSenjushaKyuyoItem
    {
        public string Shimei { get; }
        public string Tsuzukigara { get; }
        public string Nenrei { get; }
        public string Juugigetsusuu { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        public ShushiSenjushaKyuyoItem(string shimei
            ,string tsuzukigara
            ,string nenrei
            ,string juugigetsusuu)
        {
            this.Shimei = shimei;
            this.Tsuzukigara = tsuzukigara;
            this.Nenrei = nenrei;
            this.Juugigetsusuu = juugigetsusuu;
        }
    }
}
