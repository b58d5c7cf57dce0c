/*
 * Holds one month of per-day clinic data in the Mr2 layout, received under the contract name
 * ClinicMonthListMr2, and turns it into an MRModelMr2 with one KomaModelMr2 for each DataList
 * entry. The month-level Date, Lock, IAccDataNo and the whole slip-number list are copied onto
 * every koma. Each entry's own memo, counts and amounts are copied per koma, with amounts going
 * through ToDecimal. BatchFlg and the month ID stay on the MRModelMr2 itself.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 日別一覧（Mr2）
    /// </summary>
    [DataContract(Name = "ClinicMonthListMr2")]
    internal class MRMonthMr2
    {
        /// <summary>
        /// 日付
        /// </summary>
        [DataMember(Name = "Date")]
        public int Date { get; set; }

        /// <summary>
        /// ロック状態
        /// </summary>
        [DataMember(Name = "Lock")]
        public int Lock { get; set; }

        /// <summary>
        /// 未払一括登録済み
        /// </summary>
        [DataMember(Name = "BatchFlg")]
        public int BatchFlg { get; set; }

        /// <summary>
        /// 月レセ連携No
        /// </summary>
        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// 伝票番号リスト
        /// </summary>
        [DataMember(Name = "DenSerNoList")]
        public List<DenSerNoList> DenSerNoList { get; set; }

        /// <summary>
        /// 日毎のデータ
        /// </summary>
        [DataMember(Name = "DataList")]
        public List<ClinicDataMr2> DataList { get; set; }

        /// <summary>
        /// init
        /// </summary>
        public MRMonthMr2()
        {
            // Both lists start empty for objects built with new. A data-contract serializer does
            // not run this constructor, so after deserialization either list can still be null,
            // which is why ToMRModel checks before looping.
            DenSerNoList = new List<DenSerNoList>();
            DataList = new List<ClinicDataMr2>();
        }

        /// <summary>
        /// ClinicMonthListMr2 -> MRModelMr2
        /// </summary>
        /// <returns></returns>
        public MRModelMr2 ToMRModel()
        {
            // The first six characters of Date form the month ID: 20240415 gives 202404. A Date
            // shorter than six digits, such as 0, makes Substring throw
            // ArgumentOutOfRangeException.
            int year = int.Parse(Date.ToString().Substring(0, 6));
            // Lock and IAccDataNo are not set on the month model; they are copied onto each koma
            // below. BatchFlg is true only for the value 1.
            MRModelMr2 model = new MRModelMr2
            {
                ID = year,
                Date = Date.ToDateTime(),
                BatchFlg = BatchFlg == 1,
                IsSynced = true,
            };

            if (DataList != null)
            {
                foreach (var data in DataList)
                {
                    // Every koma gets the month-level Date, Lock and IAccDataNo, not a value from
                    // its own data entry, so all komas of one month carry the same Date.
                    KomaModelMr2 koma = new KomaModelMr2
                    {
                        Date = Date.ToDateTime(),
                        Lock = Lock == 1,
                        IsSynced = true,
                        IAccDataNo = IAccDataNo,
                        Memo = data.Memo,
                        NinShosin = data.NinShosin,
                        NinSaisin = data.NinSaisin,
                        NinItem1 = data.NinItem1,
                        GenShaho = data.GenShaho.ToDecimal(),
                        GenKokuho = data.GenKokuho.ToDecimal(),
                        GenKouki = data.GenKouki.ToDecimal(),
                        GenZihi = data.GenZihi.ToDecimal(),
                        GenZatu = data.GenZatu.ToDecimal(),
                        GenFusoku = data.GenFusoku.ToDecimal(),
                        GenItem1 = data.GenItem1.ToDecimal(),
                        GenItem2 = data.GenItem2.ToDecimal(),
                        GenItem3 = data.GenItem3.ToDecimal(),
                        GenItem4 = data.GenItem4.ToDecimal(),
                        GenItem5 = data.GenItem5.ToDecimal(),
                        GenItem6 = data.GenItem6.ToDecimal(),
                        GenItem7 = data.GenItem7.ToDecimal(),
                        GenItem8 = data.GenItem8.ToDecimal(),
                        GenItem9 = data.GenItem9.ToDecimal(),
                        CardHoken = data.CardHoken.ToDecimal(),
                        CardZihi = data.CardZihi.ToDecimal(),
                        CardZatu = data.CardZatu.ToDecimal(),
                        CardItem1 = data.CardItem1.ToDecimal(),
                        CardItem2 = data.CardItem2.ToDecimal(),
                    };

                    // 伝票番号
                    if (this.DenSerNoList != null)
                    {
                        // The full month list goes into every koma: three day entries and two slip
                        // numbers make six Add calls in total, two per koma.
                        foreach (var no in this.DenSerNoList)
                        {
                            koma.DenSerNoList.Add(no.DenSerNo);
                        }
                    }

                    // Komas are added in DataList order, so their positions follow the server's
                    // list.
                    model.Koma.Add(koma);
                }
            }

            // A null or empty DataList yields a model with an empty Koma collection, not null.
            return model;
        }
    }
}
