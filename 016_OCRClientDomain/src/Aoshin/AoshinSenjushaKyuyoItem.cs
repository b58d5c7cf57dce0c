/*
 * Carries one recognized row of eight text fields plus per-character bounding boxes; its first
 * four fields match ShushiSenjushaKyuyoItem in name and order.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinSenjushaKyuyoItem
    {
        public string Shimei { get; }
        public string Tsuzukigara { get; }
        public string Nenrei { get; }
        public string Juugigetsusuu { get; }
        public string Kyuryo { get; }
        public string Shouyo { get; }
        /// <summary>
        /// Goukei is stored as recognized and is not computed from Kyuryo and Shouyo, so a misread
        /// value is not corrected here.
        /// </summary>
        public string Goukei { get; }
        public string Gensen { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        /// <summary>
        /// Takes eight string parameters in order, so swapping two of them compiles without any
        /// warning.
        /// </summary>
        public AoshinSenjushaKyuyoItem(string shimei
            ,string tsuzukigara
            ,string nenrei
            ,string juugigetsusuu
            ,string kyuryo
            ,string shouyo
            ,string goukei
            ,string gensen)
        {
            this.Shimei = shimei;
            this.Tsuzukigara = tsuzukigara;
            this.Nenrei = nenrei;
            this.Juugigetsusuu = juugigetsusuu;
            this.Kyuryo = kyuryo;
            this.Shouyo = shouyo;
            this.Goukei = goukei;
            this.Gensen = gensen;
        }
    }
}
