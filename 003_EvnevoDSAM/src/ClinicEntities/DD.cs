/*
 * Holds one month of deposit data in the shape the JSON carries it, with each DataMember name
 * matching its wire key, and turns it into a DDModel for local use. ToDDModel derives the model ID
 * from the eight-digit Date and turns each int date into a DateTime through ToDateTime. Each long
 * amount goes through ToDecimal. The model is marked as synced and stamped with
 * GlobalDef.XMLVersion, and the slip numbers are copied last. The month's figures fall into three
 * payer groups, each with its own payment date and amounts: social insurance (Medic*), national
 * health insurance (National*) and late-stage elderly (Senior*).
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 入金情報(月別)
    /// </summary>
    [DataContract]
    internal class DD
    {
        /// <summary>
        /// 診療年月
        /// </summary>
        [DataMember(Name = "Date")]
        public int Date { get; set; }

        /// <summary>
        /// ロック状態
        /// </summary>
        [DataMember(Name = "Lock")]
        public int Lock { get; set; }

        /// <summary>
        /// 月レセ連携No
        /// </summary>
        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// 伝票番号
        /// </summary>
        [DataMember(Name = "DenSerNoList")]
        public IEnumerable<DenSerNoList> DenSerNoList { get; set; }

        /// <summary>
        /// 社保振込日
        /// </summary>
        [DataMember(Name = "SocialDate")]
        public int SocialDate { get; set; }

        /// <summary>
        /// 社保：診療報酬確定額
        /// </summary>
        [DataMember(Name = "MedicService")]
        public long MedicService { get; set; }

        /// <summary>
        /// 社保：源泉徴収税額
        /// </summary>
        [DataMember(Name = "MedicSource")]
        public long MedicSource { get; set; }

        /// <summary>
        /// 社保：特定健診確定額
        /// </summary>
        [DataMember(Name = "MedicSpecific")]
        public long MedicSpecific { get; set; }

        /// <summary>
        /// 社保：出産育児一時金確定額
        /// </summary>
        [DataMember(Name = "MedicChildbirth")]
        public long MedicChildbirth { get; set; }

        /// <summary>
        /// 社保：電子証明書発行更新料
        /// </summary>
        [DataMember(Name = "MedicEtax")]
        public long MedicEtax { get; set; }

        /// <summary>
        /// 国保振込日
        /// </summary>
        [DataMember(Name = "NationalDate")]
        public int NationalDate { get; set; }

        /// <summary>
        /// 国保：支払額
        /// </summary>
        [DataMember(Name = "NationalPay")]
        public long NationalPay { get; set; }

        /// <summary>
        /// 国保：事務処理費加算金
        /// </summary>
        [DataMember(Name = "NationalBusiness")]
        public long NationalBusiness { get; set; }

        /// <summary>
        /// 後期高齢者：支払額
        /// </summary>
        [DataMember(Name = "SeniorPay")]
        public long SeniorPay { get; set; }

        /// <summary>
        /// 後期高齢者：事務処理費加算金
        /// </summary>
        [DataMember(Name = "SeniorBusiness")]
        public long SeniorBusiness { get; set; }

        /// <summary>
        /// DD -> DDModel
        /// </summary>
        /// <returns></returns>
        public DDModel ToDDModel()
        {
            // year and month stay 0 unless Date has exactly eight digits, so ID then comes out as
            // 0.
            int year = 0, month = 0;
            // The string is split by position as yyyymmdd: Date 20240415 gives year 2024 and month
            // 4. A seven-digit or negative value fails this length check, and the month-sized ID
            // is not built.
            if (Date.ToString().Length == 8)
            {
                year = int.Parse(Date.ToString().Substring(0, 4));
                month = int.Parse(Date.ToString().Substring(4, 2));
            }
            // ID = year * 100 + month, so 2024 and 4 give 202404, one ID per month. Lock becomes
            // true only for the value 1; 0, 2 or any other number gives false.
            var model = new DDModel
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
                NationalDate = NationalDate.ToDateTime(),
                NationalPay = NationalPay.ToDecimal(),
                NationalBusiness = NationalBusiness.ToDecimal(),
                SeniorPay = SeniorPay.ToDecimal(),
                SeniorBusiness = SeniorBusiness.ToDecimal()
            };

            // 伝票番号
            if (this.DenSerNoList != null)
            {
                // Only each entry's DenSerNo is kept, in input order; duplicate numbers are added
                // again, not merged. A null list leaves the model's list as DDModel created it.
                foreach (var no in this.DenSerNoList)
                {
                    model.DenSerNoList.Add(no.DenSerNo);
                }
            }

            // The model returned is always marked IsSynced, so it counts as already matching the
            // server.
            return model;
        }
    }
}
