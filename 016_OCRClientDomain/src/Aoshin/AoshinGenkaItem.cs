/*
 * Carries one recognized table row as seventeen strings and one list of strings, plus the bounding
 * boxes of its characters. Values are neither parsed nor checked, so blank or misread cells are
 * kept as given. All properties are fixed after construction except CellBoundingBoxes.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Aoshin
{
    public class AoshinGenkaItem
    {
        public string Name { get; }
        public string Kubun { get; }
        public string Amount { get; }
        public string ShutokuMonth { get; }
        public string KisoKin { get; }
        public string ShutokuKin { get; }
        public string Shokyaku { get; }
        public string Houhou { get; }
        public string Taiyou { get; }
        public string Ritu { get; }
        /// <summary>
        /// Kikan holds a list where ShushiGenkaItem holds one string; the constructor stores the
        /// caller's reference, so a mutable list passed in keeps showing later changes, and a null
        /// argument leaves Kikan null.
        /// </summary>
        public IReadOnlyList<string> Kikan { get; }
        public string FutsuKin { get; }
        public string WarimashiKin { get; }
        public string GokeiKin { get; }
        public string Wariai { get; }
        public string KeihiKin { get; }
        public string Zandaka { get; }
        public string Tekiyo { get; }

        /// <summary>
        /// 文字ごとに外接矩形を検出（Section.Key = BoundingBox）
        /// </summary>
        public Dictionary<string, CellBoundingBox> CellBoundingBoxes { get; set; } = new Dictionary<string, CellBoundingBox>();

        /// <summary>
        /// The kikan parameter sits eleventh, and the seventeen strings around it can be swapped
        /// without any compile error, so argument order must be kept by hand.
        /// </summary>
        public AoshinGenkaItem(string name
            ,string kubun
            ,string amount
            ,string shutokuMonth
            ,string kisoKin
            ,string shutokuKin
            ,string shokyaku
            ,string houhou
            ,string taiyou
            ,string ritu
            ,IReadOnlyList<string> kikan
            ,string futsuKin
            ,string warimashiKin
            ,string gokeiKin
            ,string wariai
            ,string keihiKin
            ,string zandaka
            ,string tekiyo)
        {
            this.Name = name;
            this.Kubun = kubun;
            this.Amount = amount;
            this.ShutokuMonth = shutokuMonth;
            this.KisoKin = kisoKin;
            this.ShutokuKin = shutokuKin;
            this.Shokyaku = shokyaku;
            this.Houhou = houhou;
            this.Taiyou = taiyou;
            this.Ritu = ritu;
            this.Kikan = kikan;
            this.FutsuKin = futsuKin;
            this.WarimashiKin = warimashiKin;
            this.GokeiKin = gokeiKin;
            this.Wariai = wariai;
            this.KeihiKin = keihiKin;
            this.Zandaka = zandaka;
            this.Tekiyo = tekiyo;
        }
    }
}
