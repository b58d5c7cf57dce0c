/*
 * Holds one tally record as read through data-contract serialization and converts it into an
 * SKModelMr2 with ToSKModel. The conversion follows the same steps as DD_MR2.ToDDModel. It takes
 * an ID from the year and month digits of Date, the version from GlobalDef.XMLVersion, and sets
 * IsSynced to true. It passes Date through ToDateTime and every long amount (the SikyuItem,
 * KoujoItem, ChoseiItem and EtcItem fields) through ToDecimal, then copies the DenSerNo values
 * from DenSerNoList. Zinin and Memo pass through unchanged.
 */
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 集計項目レコードの項目
    /// </summary>
    [DataContract]
    internal class SK_MR2
    {
        /// <summary>
        /// 診療年月日
        /// </summary>
        [DataMember(Name = "Date")]
        public int Date { get; set; }

        /// <summary>
        /// ロック
        /// </summary>
        [DataMember(Name = "Lock")]
        public int Lock { get; set; }

        /// <summary>
        /// 月レセ連携No
        /// </summary>
        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// レセ電連携No
        /// </summary>
        [DataMember(Name = "DenSerNoList")]
        public IEnumerable<DenSerNoList> DenSerNoList { get; set; }

        /// <summary>
        /// 資格値
        /// </summary>
        [DataMember(Name = "Zinin")]
        public short Zinin { get; set; }

        /// <summary>
        /// 特記事項
        /// </summary>
        [DataMember(Name = "Memo")]
        public string Memo { get; set; }

        /// <summary>
        /// 資格値
        /// </summary>
        [DataMember(Name = "SikyuItem1")]
        public long SikyuItem1 { get; set; }

        /// <summary>
        /// 一部負担金相当額（医科）
        /// </summary>
        [DataMember(Name = "KoujoItem1")]
        public long KoujoItem1 { get; set; }

        /// <summary>
        /// 公費負担医療の一部負担金相当額（医科）
        /// </summary>
        [DataMember(Name = "KoujoItem2")]
        public long KoujoItem2 { get; set; }

        /// <summary>
        /// 自己負担額（医科）
        /// </summary>
        [DataMember(Name = "KoujoItem3")]
        public long KoujoItem3 { get; set; }

        /// <summary>
        /// 保険者負担額（医科）
        /// </summary>
        [DataMember(Name = "KoujoItem4")]
        public long KoujoItem4 { get; set; }

        /// <summary>
        /// 公費負担者負担額（医科）
        /// </summary>
        [DataMember(Name = "KoujoItem5")]
        public long KoujoItem5 { get; set; }

        /// <summary>
        /// 技術料等の費用額（医科）
        /// </summary>
        [DataMember(Name = "ChoseiItem1")]
        public long ChoseiItem1 { get; set; }

        /// <summary>
        /// 医療法担当額（医科）
        /// </summary>
        [DataMember(Name = "ChoseiItem2")]
        public long ChoseiItem2 { get; set; }

        /// <summary>
        /// 患者負担額（医科）
        /// </summary>
        [DataMember(Name = "ChoseiItem3")]
        public long ChoseiItem3 { get; set; }

        /// <summary>
        /// 高額療養費の額（医科）
        /// </summary>
        [DataMember(Name = "ChoseiItem4")]
        public long ChoseiItem4 { get; set; }

        /// <summary>
        /// 保険者負担額（医科）
        /// </summary>
        [DataMember(Name = "ChoseiItem5")]
        public long ChoseiItem5 { get; set; }

        /// <summary>
        /// 公費負担者負担額（医科）
        /// </summary>
        [DataMember(Name = "ChoseiItem6")]
        public long ChoseiItem6 { get; set; }

        /// <summary>
        /// 保険請求額の額（医科）
        /// </summary>
        [DataMember(Name = "ChoseiItem7")]
        public long ChoseiItem7 { get; set; }

        /// <summary>
        /// 審査支払機関（医科）
        /// </summary>
        [DataMember(Name = "EtcItem1")]
        public long EtcItem1 { get; set; }

        /// <summary>
        /// 診療科（医科）
        /// </summary>
        [DataMember(Name = "EtcItem2")]
        public long EtcItem2 { get; set; }


        /// <summary>
        /// SKModelMr2に変換
        /// </summary>
        /// <returns></returns>
        public SKModelMr2 ToSKModel()
        {
            // year and month stay zero unless Date's text is exactly eight characters, so a Date
            // of 0 yields an ID of 0.
            int year = 0, month = 0;
            if (Date.ToString().Length == 8)
            {
                // Characters 0–3 give the year and 4–5 the month. A Date of 87654321 gives year
                // 8765 and month 43, hence ID 876543.
                year = int.Parse(Date.ToString().Substring(0, 4));
                month = int.Parse(Date.ToString().Substring(4, 2));
            }
            // Unlike the amounts, Zinin (a short) and Memo are copied as they are. The class has
            // no constructor that sets Memo, so if the input carries no Memo it reaches the model
            // as null. Lock maps to true only for the value 1.
            var dat = new SKModelMr2
            {
                ID = (year * 100) + month,
                Ver = GlobalDef.XMLVersion,
                Date = Date.ToDateTime(),
                Lock = Lock == 1,
                IsSynced = true,
                IAccDataNo = IAccDataNo,
                Zinin = Zinin,
                Memo = Memo,
                SikyuItem1 = SikyuItem1.ToDecimal(),
                KoujoItem1 = KoujoItem1.ToDecimal(),
                KoujoItem2 = KoujoItem2.ToDecimal(),
                KoujoItem3 = KoujoItem3.ToDecimal(),
                KoujoItem4 = KoujoItem4.ToDecimal(),
                KoujoItem5 = KoujoItem5.ToDecimal(),
                ChoseiItem1 = ChoseiItem1.ToDecimal(),
                ChoseiItem2 = ChoseiItem2.ToDecimal(),
                ChoseiItem3 = ChoseiItem3.ToDecimal(),
                ChoseiItem4 = ChoseiItem4.ToDecimal(),
                ChoseiItem5 = ChoseiItem5.ToDecimal(),
                ChoseiItem6 = ChoseiItem6.ToDecimal(),
                ChoseiItem7 = ChoseiItem7.ToDecimal(),
                EtcItem1 = EtcItem1.ToDecimal(),
                EtcItem2 = EtcItem2.ToDecimal()
            };
            // A missing DenSerNoList deserializes as null. Skipping it keeps whatever list
            // SKModelMr2 starts with, while an empty list simply adds nothing.
            if (this.DenSerNoList != null)
            {
                foreach (var dsn in this.DenSerNoList)
                {
                    // Appends each entry's DenSerNo in order, keeping duplicates. The model's
                    // DenSerNoList must already exist, because the initializer above does not
                    // assign it.
                    dat.DenSerNoList.Add(dsn.DenSerNo);
                }
            }
            // ToSKModel only reads this record's properties, so it can be called repeatedly; each
            // call builds and returns a new model.
            return (dat);
        }
    }
}
