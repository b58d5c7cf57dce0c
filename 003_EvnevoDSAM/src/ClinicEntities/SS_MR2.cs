/*
 * Converts one serialized settlement record into a new SSModelMr2. The values arrive as an integer
 * date that the code reads as yyyyMMdd, an integer lock where only 1 means locked, a short Zinin,
 * a Memo string and Int64 claim, deduction, adjustment and other items. ToSSModel builds the model
 * from these values. It derives a yyyyMM ID from the date, stamps the XML version, marks the model
 * synced, converts each item to decimal and appends the slip numbers. Nothing on the entity is
 * changed by the conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 精算情報
    /// </summary>
    [DataContract]
    internal class SS_MR2
    {
        /// <summary>
        /// 診療日
        /// </summary>
        [DataMember(Name = "Date")]
        public int Date { get; set; }

        /// <summary>
        /// ロック状態
        /// </summary>
        [DataMember(Name = "Lock")]
        public int Lock { get; set; }

        /// <summary>
        /// ユーザーID
        /// </summary>
        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// 伝票番号リスト
        /// </summary>
        [DataMember(Name = "DenSerNoList")]
        public IEnumerable<DenSerNoList> DenSerNoList { get; set; }

        /// <summary>
        /// 症状詳記時間
        /// </summary>
        [DataMember(Name = "Zinin")]
        public short Zinin { get; set; }

        /// <summary>
        /// メモ
        /// </summary>
        [DataMember(Name = "Memo")]
        public string Memo { get; set; }

        /// <summary>
        /// 請求項目１ 請求一人
        /// </summary>
        [DataMember(Name = "SikyuItem1")]
        public Int64 SikyuItem1 { get; set; }

        /// <summary>
        /// 控除項目１ 標準負担（一般）
        /// </summary>
        [DataMember(Name = "KoujoItem1")]
        public Int64 KoujoItem1 { get; set; }

        /// <summary>
        /// 控除項目２ 標準負担（老人７割）
        /// </summary>
        [DataMember(Name = "KoujoItem2")]
        public Int64 KoujoItem2 { get; set; }

        /// <summary>
        /// 控除項目３ 標準負担（老人特定）
        /// </summary>
        [DataMember(Name = "KoujoItem3")]
        public Int64 KoujoItem3 { get; set; }

        /// <summary>
        /// 控除項目４ 標準負担（老人家族）
        /// </summary>
        [DataMember(Name = "KoujoItem4")]
        public Int64 KoujoItem4 { get; set; }

        /// <summary>
        /// 控除項目５ 標準負担（老人６才）
        /// </summary>
        [DataMember(Name = "KoujoItem5")]
        public Int64 KoujoItem5 { get; set; }

        /// <summary>
        /// 調整項目１ 公費＋本人
        /// </summary>
        [DataMember(Name = "ChoseiItem1")]
        public Int64 ChoseiItem1 { get; set; }

        /// <summary>
        /// 調整項目２ 公費＋公費
        /// </summary>
        [DataMember(Name = "ChoseiItem2")]
        public Int64 ChoseiItem2 { get; set; }

        /// <summary>
        /// 調整項目３ 公費一人
        /// </summary>
        [DataMember(Name = "ChoseiItem3")]
        public Int64 ChoseiItem3 { get; set; }

        /// <summary>
        /// 調整項目４ 国保　枚数
        /// </summary>
        [DataMember(Name = "ChoseiItem4")]
        public Int64 ChoseiItem4 { get; set; }

        /// <summary>
        /// 調整項目５ 国保　点数
        /// </summary>
        [DataMember(Name = "ChoseiItem5")]
        public Int64 ChoseiItem5 { get; set; }

        /// <summary>
        /// 調整項目６ 老人　枚数
        /// </summary>
        [DataMember(Name = "ChoseiItem6")]
        public Int64 ChoseiItem6 { get; set; }

        /// <summary>
        /// 調整項目７ 老人　点数
        /// </summary>
        [DataMember(Name = "ChoseiItem7")]
        public Int64 ChoseiItem7 { get; set; }

        /// <summary>
        /// その他１ 社会福祉
        /// </summary>
        [DataMember(Name = "EtcItem1")]
        public Int64 EtcItem1 { get; set; }

        /// <summary>
        /// その他２ 自賠責
        /// </summary>
        [DataMember(Name = "EtcItem2")]
        public Int64 EtcItem2 { get; set; }

        /// <summary>
        /// SS_MR2 -> SSModelMr2
        /// </summary>
        /// <returns></returns>
        public ClinicModels.SSModelMr2 ToSSModel()
        {
            // Year and month are parsed only when Date has exactly eight digits; any other length
            // leaves both at 0, and the ID becomes 0.
            Int32 year = 0;     // 年(2016) XMLへ替わる前に0が設定されたら問題
            Int32 month = 0;    // 月(   01)
            if (Date.ToString().Length == 8)
            {
                // Example: Date 20161201 gives year 2016 from the first four characters and month
                // 12 from the next two.
                year = int.Parse(Date.ToString().Substring(0, 4));
                month = int.Parse(Date.ToString().Substring(4, 2));
            }

            // For 20161201 the ID is 2016 * 100 + 12 = 201612, shared by every day of that month.
            // Zinin and Memo are assigned as they are, so a null Memo stays null. Every Int64 item
            // goes through ToDecimal, and IsSynced is set to true on every converted model.
            ClinicModels.SSModelMr2 model = new ClinicModels.SSModelMr2
            {
                ID = year * 100 + month,
                Ver = GlobalDef.XMLVersion,
                Date = Date.ToDateTime(),
                Lock = Lock == 1 ? true : false,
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
                EtcItem2 = EtcItem2.ToDecimal(),
            };

            // 伝票番号
            if (this.DenSerNoList != null)
            {
                // A null DenSerNoList is skipped. Otherwise the slip numbers are added in the
                // order the sequence yields them, during a single enumeration.
                foreach (var no in this.DenSerNoList)
                {
                    model.DenSerNoList.Add(no.DenSerNo);
                }
            }

            // The model receives only integer slip numbers, so it keeps no reference to this
            // entity's list.
            return model;
        }
    }
}
