/*
 * Carries one recognized row as a name and two text values, plus a per-character bounding-box map
 * that starts empty; only that map can change once the row is built.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Aoshin
{
    public class BSItem
    {
        public string Name { get; }
        public string Kishu { get; }
        public string Kimatsu { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        public BSItem(string name, string kishu, string kimatsu)
        {
            this.Name = name;
            this.Kishu = kishu;
            this.Kimatsu = kimatsu;
        }
    }
}
