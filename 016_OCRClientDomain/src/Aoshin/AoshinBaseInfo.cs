/*
 * Holds the header values of one scanned page as eleven strings set once by the constructor, plus
 * a CellBoundingBoxes map that starts empty and stays writable. It matches ShushiBaseInfo field
 * for field and in argument order, yet the two are separate types with no conversion between them.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinBaseInfo
    {
        public string Year { get; }
        public string Address { get; }
        public string NameKana { get; }
        public string NameKanji { get; }
        public string Gyoshu { get; }
        public string Noen { get; }
        public string Tel { get; }
        public string ZeirishiAddress { get; }
        public string ZeirishiName { get; }
        public string ZeirishiTel { get; }
        public string SeiriNo { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        /// <summary>
        /// Arguments are copied straight into get-only properties with no null check or trimming,
        /// so any string, empty or null, is kept as passed.
        /// </summary>
        public AoshinBaseInfo(string year
            ,string address
            ,string nameKana
            ,string nameKanji
            ,string gyoshu
            ,string noen
            ,string tel
            ,string zeirishiAddress
            ,string zeirishiName
            ,string zeirishiTel
            ,string seiriNo)
        {
            this.Year = year;
            this.Address = address;
            this.NameKana = nameKana;
            this.NameKanji = nameKanji;
            this.Gyoshu = gyoshu;
            this.Noen = noen;
            this.Tel = tel;
            this.ZeirishiAddress = zeirishiAddress;
            this.ZeirishiName = zeirishiName;
            this.ZeirishiTel = zeirishiTel;
            this.SeiriNo = seiriNo;
        }
    }
}
