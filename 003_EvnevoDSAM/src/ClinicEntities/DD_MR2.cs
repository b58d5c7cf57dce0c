/*
 * Carries one summary record as read through data-contract serialization and turns it into a
 * DDModelMr2 through ToDDModel. In the record, dates and year-months are plain ints, amounts are
 * longs and the lock flag is an int. The conversion derives a numeric ID from the year and month
 * digits of Date, stamps the model with GlobalDef.XMLVersion and marks it as synced. It passes
 * each date through the ToDateTime extension and each amount through ToDecimal, then copies the
 * DenSerNo of every DenSerNoList entry into the model's own list. The paired fields ending in 1
 * and 2 map one-to-one onto model fields of the same name.
 */
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 国保summaryレコードの項目
    /// </summary>
    [DataContract]
    internal class DD_MR2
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
        /// 請求年月
        /// </summary>
        [DataMember(Name = "SocialDate")]
        public int SocialDate { get; set; }

        /// <summary>
        /// 療養給付（制度金）
        /// </summary>
        [DataMember(Name = "MedicService")]
        public long MedicService { get; set; }

        /// <summary>
        /// 療養給付（与薬）
        /// </summary>
        [DataMember(Name = "MedicSource")]
        public long MedicSource { get; set; }

        /// <summary>
        /// （再掲）特定保健医療費
        /// </summary>
        [DataMember(Name = "MedicSpecific")]
        public long MedicSpecific { get; set; }

        /// <summary>
        /// 療養給付（家族出産）
        /// </summary>
        [DataMember(Name = "MedicChildbirth")]
        public long MedicChildbirth { get; set; }

        /// <summary>
        /// （再掲）電子化加算額
        /// </summary>
        [DataMember(Name = "MedicEtax")]
        public long MedicEtax { get; set; }

        /// <summary>
        /// 国保請求年月（被保険者） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "NationalDate1")]
        public int NationalDate1 { get; set; }

        /// <summary>
        /// 医科請求金額（被保険者） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "NationalPay1")]
        public long NationalPay1 { get; set; }

        /// <summary>
        /// 前期高齢（再掲）（被保険者） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "NationalBusiness1")]
        public long NationalBusiness1 { get; set; }

        /// <summary>
        /// 高齢受給者等分請求金額（被保険者） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "SeniorPay1")]
        public long SeniorPay1 { get; set; }

        /// <summary>
        /// （再掲）療養（再掲）（被保険者） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "SeniorBusiness1")]
        public long SeniorBusiness1 { get; set; }

        /// <summary>
        /// 公費分（被保険者） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "NationalFixed1")]
        public long NationalFixed1 { get; set; }

        /// <summary>
        /// 国保請求年月（公費2） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "NationalDate2")]
        public int NationalDate2 { get; set; }

        /// <summary>
        /// 医科請求金額（公費2） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "NationalPay2")]
        public long NationalPay2 { get; set; }

        /// <summary>
        /// （再掲）療養（再掲）（公費2） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "NationalBusiness2")]
        public long NationalBusiness2 { get; set; }

        /// <summary>
        /// 高齢受給者等分請求金額（公費2） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "SeniorPay2")]
        public long SeniorPay2 { get; set; }

        /// <summary>
        /// （再掲）療養（再掲）（公費2） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "SeniorBusiness2")]
        public long SeniorBusiness2 { get; set; }

        /// <summary>
        /// 公費分（公費2） 1:本人,2:家族
        /// </summary>
        [DataMember(Name = "NationalFixed2")]
        public long NationalFixed2 { get; set; }

        /// <summary>
        /// 合計
        /// </summary>
        [DataMember(Name = "NationalTotal")]
        public long NationalTotal { get; set; }

        /// <summary>
        /// DDModelMr2に変換
        /// </summary>
        /// <returns></returns>
        public DDModelMr2 ToDDModel()
        {
            // Both parts default to zero, so when the text of Date is not exactly eight characters
            // long (for example 0 or a seven-digit value), the ID below comes out as 0.
            int year = 0, month = 0;
            if (Date.ToString().Length == 8)
            {
                // The first four characters are read as the year and the next two as the month;
                // the last two are ignored. For 12345678 this gives year 1234 and month 56, so the
                // ID becomes 1234 * 100 + 56 = 123456, the first six digits read as one number. No
                // range check is made on the month here.
                year = int.Parse(Date.ToString().Substring(0, 4));
                month = int.Parse(Date.ToString().Substring(4, 2));
            }
            // ID is year * 100 + month, so records whose Date has the same year and month digits
            // share one ID whatever the day. Lock becomes true only when the stored value is
            // exactly 1; any other value, such as 0 or 2, gives false. IsSynced is set to true for
            // every model built here.
            var dat = new DDModelMr2
            {
                ID = (year * 100) + month,
                Ver = GlobalDef.XMLVersion,
                Date = Date.ToDateTime(),
                Lock = Lock == 1,
                IsSynced = true,
                IAccDataNo = IAccDataNo,
                SocialDate = SocialDate.ToDateTime(),
                MedicService = MedicService.ToDecimal(),
                MedicSource = MedicSource.ToDecimal(),
                MedicSpecific = MedicSpecific.ToDecimal(),
                MedicChildbirth = MedicChildbirth.ToDecimal(),
                MedicEtax = MedicEtax.ToDecimal(),
                NationalDate1 = NationalDate1.ToDateTime(),
                NationalPay1 = NationalPay1.ToDecimal(),
                NationalBusiness1 = NationalBusiness1.ToDecimal(),
                SeniorPay1 = SeniorPay1.ToDecimal(),
                SeniorBusiness1 = SeniorBusiness1.ToDecimal(),
                NationalFixed1 = NationalFixed1.ToDecimal(),
                NationalDate2 = NationalDate2.ToDateTime(),
                NationalPay2 = NationalPay2.ToDecimal(),
                NationalBusiness2 = NationalBusiness2.ToDecimal(),
                SeniorPay2 = SeniorPay2.ToDecimal(),
                SeniorBusiness2 = SeniorBusiness2.ToDecimal(),
                NationalFixed2 = NationalFixed2.ToDecimal(),
                NationalTotal = NationalTotal.ToDecimal()
            };
            // DenSerNoList is null when the input omitted it. The check leaves the model's list as
            // DDModelMr2 created it instead of throwing on enumeration.
            if (this.DenSerNoList != null)
            {
                foreach (var dsn in this.DenSerNoList)
                {
                    // Only the DenSerNo of each entry is kept, appended in the input's order with
                    // no de-duplication. This relies on DDModelMr2 providing a non-null
                    // DenSerNoList after construction, since the initializer above does not set
                    // one.
                    dat.DenSerNoList.Add(dsn.DenSerNo);
                }
            }
            return (dat);
        }
    }
}
