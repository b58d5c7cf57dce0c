/*
 * Converts one serialized daily settlement record into a new BHDModel. The data-contract
 * properties hold the values as received: the date is an integer that the code reads as yyyyMMdd,
 * the lock is an integer where only 1 means locked, and the amounts are Int64. ToBHDModel builds
 * the model from these values. It derives a yyyyMM ID from the date, stamps the current XML
 * version, marks the model synced, converts every amount to decimal and appends the slip numbers.
 * The entity itself is not changed by the conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 精算情報(日別)
    /// </summary>
    [DataContract]
    internal class BHD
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
        /// 標準負担（一般）
        /// </summary>
        [DataMember(Name = "MedicGeneral")]
        public Int64 MedicGeneral { get; set; }

        /// <summary>
        /// 標準負担（老人７割）
        /// </summary>
        [DataMember(Name = "Medic7Rate")]
        public Int64 Medic7Rate { get; set; }

        /// <summary>
        /// 標準負担（老人特定）
        /// </summary>
        [DataMember(Name = "MedicPerson")]
        public Int64 MedicPerson { get; set; }

        /// <summary>
        /// 標準負担（老人家族）
        /// </summary>
        [DataMember(Name = "MedicFamily")]
        public Int64 MedicFamily { get; set; }

        /// <summary>
        /// 標準負担（老人６才）
        /// </summary>
        [DataMember(Name = "Medic6Age")]
        public Int64 Medic6Age { get; set; }

        /// <summary>
        /// 公費＋本人
        /// </summary>
        [DataMember(Name = "PublicAndMedic")]
        public Int64 PublicAndMedic { get; set; }

        /// <summary>
        /// 公費＋公費
        /// </summary>
        [DataMember(Name = "PublicAndPublic")]
        public Int64 PublicAndPublic { get; set; }

        /// <summary>
        /// 公費一人
        /// </summary>
        [DataMember(Name = "PublicOnly")]
        public Int64 PublicOnly { get; set; }

        /// <summary>
        /// 合計
        /// </summary>
        [DataMember(Name = "AllCount")]
        public Int64 AllCount { get; set; }

        /// <summary>
        /// 国保　枚数
        /// </summary>
        [DataMember(Name = "NationalCount")]
        public Int64 NationalCount { get; set; }

        /// <summary>
        /// 国保　点数
        /// </summary>
        [DataMember(Name = "NationalPoint")]
        public Int64 NationalPoint { get; set; }

        /// <summary>
        /// 老人　枚数
        /// </summary>
        [DataMember(Name = "SeniorCount")]
        public Int64 SeniorCount { get; set; }

        /// <summary>
        /// 老人　点数
        /// </summary>
        [DataMember(Name = "SeniorPoint")]
        public Int64 SeniorPoint { get; set; }

        /// <summary>
        /// 標準負担（一般）　(公費あり)
        /// </summary>
        [DataMember(Name = "MedicGeneralAndPublic")]
        public Int64 MedicGeneralAndPublic { get; set; }

        /// <summary>
        /// 標準負担（老人７割）(公費あり)
        /// </summary>
        [DataMember(Name = "Medic7RateAndPublic")]
        public Int64 Medic7RateAndPublic { get; set; }

        /// <summary>
        /// 標準負担（老人特定）(公費あり)
        /// </summary>
        [DataMember(Name = "MedicPersonAndPublic")]
        public Int64 MedicPersonAndPublic { get; set; }

        /// <summary>
        /// 標準負担（老人家族）(公費あり)
        /// </summary>
        [DataMember(Name = "MedicFamilyAndPublic")]
        public Int64 MedicFamilyAndPublic { get; set; }

        /// <summary>
        /// 標準負担（老人６才）(公費あり)
        /// </summary>
        [DataMember(Name = "Medic6AgeAndPublic")]
        public Int64 Medic6AgeAndPublic { get; set; }

        /// <summary>
        /// BHD -> BHDModel
        /// </summary>
        /// <returns></returns>
        public BHDModel ToBHDModel()
        {
            // Year and month stay 0 unless Date has exactly eight digits, so a six- or nine-digit
            // Date yields an ID of 0 instead of throwing.
            Int32 year = 0;     // 年(2016) XMLへ替わる前に0が設定されたら問題
            Int32 month = 0;    // 月(   01)
            if (Date.ToString().Length == 8)
            {
                // Example: Date 20160315 takes year 2016 from characters one to four and month 3
                // from characters five and six.
                year = int.Parse(Date.ToString().Substring(0, 4));
                month = int.Parse(Date.ToString().Substring(4, 2));
            }

            // For 20160315 the ID is 2016 * 100 + 3 = 201603, so every day of a month shares one
            // ID. Ver is read from GlobalDef.XMLVersion at call time, and IsSynced is set to true
            // on every converted model. Lock maps to true only for exactly 1; 0, 2 or a negative
            // value all give false.
            BHDModel model = new BHDModel
            {
                ID = year * 100 + month,
                Ver = GlobalDef.XMLVersion,
                Date = Date.ToDateTime(),
                Lock = Lock == 1 ? true : false,
                IsSynced = true,
                IAccDataNo = IAccDataNo,
                MedicGeneral = MedicGeneral.ToDecimal(),
                Medic7Rate = Medic7Rate.ToDecimal(),
                MedicPerson = MedicPerson.ToDecimal(),
                MedicFamily = MedicFamily.ToDecimal(),
                Medic6Age = Medic6Age.ToDecimal(),
                PublicAndMedic = PublicAndMedic.ToDecimal(),
                PublicAndPublic = PublicAndPublic.ToDecimal(),
                PublicOnly = PublicOnly.ToDecimal(),
                AllCount = AllCount.ToDecimal(),
                NationalCount = NationalCount.ToDecimal(),
                NationalPoint = NationalPoint.ToDecimal(),
                SeniorCount = SeniorCount.ToDecimal(),
                SeniorPoint = SeniorPoint.ToDecimal(),
                MedicGeneralAndPublic = MedicGeneralAndPublic.ToDecimal(),
                Medic7RateAndPublic = Medic7RateAndPublic.ToDecimal(),
                MedicPersonAndPublic = MedicPersonAndPublic.ToDecimal(),
                MedicFamilyAndPublic = MedicFamilyAndPublic.ToDecimal(),
                Medic6AgeAndPublic = Medic6AgeAndPublic.ToDecimal(),
            };

            // 伝票番号
            if (this.DenSerNoList != null)
            {
                // A null DenSerNoList is skipped, and the model's list is left untouched.
                // Otherwise each DenSerNo is added in the order the sequence yields them, and the
                // sequence is enumerated once.
                foreach (var no in this.DenSerNoList)
                {
                    model.DenSerNoList.Add(no.DenSerNo);
                }
            }

            // Only the integer slip numbers are added, so the returned model keeps no reference to
            // this entity's DenSerNoList.
            return model;
        }
    }
}
