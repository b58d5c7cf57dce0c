/*
 * Carries one recognized table row as eighteen text fields plus the bounding boxes of its
 * characters. Every value stays a string exactly as passed in, including those named Amount, Kin,
 * Ritu or Month, so any numeric checks or conversions must happen outside this class. Instances
 * can't change after construction apart from CellBoundingBoxes, which starts empty and can be
 * filled or replaced.
 */
using System.Collections.Generic;
using OCRClient.Domain.Aggregate;

namespace OCRClient.Domain.Shushi
{
    public class ShushiGenkaItem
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
        /// Kikan is a single string here, whereas AoshinGenkaItem holds a list of strings under the
        /// same name, so values can't be moved between the two types unchanged.
        /// </summary>
        public string Kikan { get; }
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
        /// Takes eighteen positional string parameters, so a swapped pair compiles silently and
        /// lands in the wrong property; caller argument order must stay in step with this list.
        /// </summary>
        public ShushiGenkaItem(string name
            ,string kubun
            ,string amount
            ,string shutokuMonth
            ,string kisoKin
            ,string shutokuKin
            ,string shokyaku
            ,string houhou
            ,string taiyou
            ,string ritu
            ,string kikan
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
