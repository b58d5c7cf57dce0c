/*
 * Carries one recognized row of six text fields plus the bounding boxes of its characters; the
 * constructor stores every argument unchanged, and only the box map can change later.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinKojinhiItem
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
        /// Takes six string parameters by position, so a swapped pair compiles silently and callers
        /// must keep this order.
        /// </summary>
        public AoshinKojinhiItem(string koumokumei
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
