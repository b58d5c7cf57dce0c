/*
 * Carries one recognized row of six text fields with the bounding boxes of its characters; the
 * constructor stores each argument as is, and the fields never change afterwards.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Shushi
{
    public class ShushiKojinhiItem
    {
        public string Koumokumei { get; }
        public string Nissuu { get; }
        public string Genkin { get; }
        public string Genbutsu { get; }
        public string Goukei { get; }
        public string Gensen { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        /// <summary>
        /// Uses the same six fields in the same order as AoshinKojinhiItem, but the two are
        /// separate classes and nothing converts one into the other.
        /// </summary>
        public ShushiKojinhiItem(string koumokumei
            ,string nissuu
            ,string genkin
            ,string genbutsu
            ,string goukei
            ,string gensen)
        {
            this.Koumokumei = koumokumei;
            this.Nissuu = nissuu;
            this.Genkin = genkin;
            this.Genbutsu = genbutsu;
            this.Goukei = goukei;
            this.Gensen = gensen;
        }
    }
}
