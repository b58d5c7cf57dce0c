/*
 * Holds one scanned page's header values as eleven strings fixed at construction, together with a
 * map of per-character bounding boxes that can still be filled or replaced after the object
 * exists. The constructor copies each argument into a get-only property in declaration order, with
 * no trimming, parsing or null checks, so empty or null text is kept as given.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Shushi
{
    public class ShushiBaseInfo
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
        /// All eleven parameters are strings, so passing two of them in swapped order still
        /// compiles and puts each value in the wrong property; callers must follow this exact
        /// order.
        /// </summary>
        public ShushiBaseInfo(string year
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
