/*
 * Converts one month's clinic summary record, read in through a data contract, into a BHDModelMr2
 * model object. The record holds per-insurance-category slot values (ten social-insurance slots,
 * five national-health-insurance slots and two other slots), visit and appointment tallies, a lock
 * flag, an import number and an optional list of serial-number entries. ToBHDModel holds all the
 * logic. It derives a year-month key from the eight-digit Date, copies the tallies field by field
 * and converts the 64-bit income amounts. It then marks the result as synced and flattens the
 * serial-number entries into the model's own list.
 */
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// Every member is serialized under a DataMember name equal to its property name, so the wire
    /// name stays fixed even if a property is renamed, unless the Name argument is changed with it.
    /// Day counts and most tallies are Int32. Social-insurance and national-health-insurance income
    /// slots are Int64, while the two other-income slots are Int32. The initializers only repeat
    /// the CLR default values (zero, or null for the list), so an instance looks the same whether
    /// or not a serializer runs them.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class BHD_MR2
    {
        /// <summary>
        /// 年月日
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "Date")]
        public int Date { get; set; } = 0;
        /// <summary>
        /// 明細ロック
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "Lock")]
        public int Lock { get; set; } = 0;
        /// <summary>
        /// 取込連番(エクセルからの取込識別用）
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; } = 0;
        /// <summary>
        /// Holds no value when the input carries no serial-number entries; ToBHDModel treats null
        /// as an empty set and adds nothing. It is typed as IEnumerable, so the conversion
        /// enumerates it once through ToArray rather than assuming a list.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "DenSerNoList")]
        public IEnumerable<DenSerNoList> DenSerNoList { get; set; } = null;
        /// <summary>
        /// 診療日数計
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "SinryoDayKei")]
        public Int32 SinryoDayKei { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数1/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu1")]
        public Int32 ShaJitusu1 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数2/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu2")]
        public Int32 ShaJitusu2 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数3/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu3")]
        public Int32 ShaJitusu3 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数4/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu4")]
        public Int32 ShaJitusu4 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数5/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu5")]
        public Int32 ShaJitusu5 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数6/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu6")]
        public Int32 ShaJitusu6 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数7/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu7")]
        public Int32 ShaJitusu7 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数8/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu8")]
        public Int32 ShaJitusu8 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数9/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu9")]
        public Int32 ShaJitusu9 { get; set; } = 0;
        /// <summary>
        /// 社会保険実日数10/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaJitusu10")]
        public Int32 ShaJitusu10 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数1/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu1")]
        public Int32 ShaNobesu1 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数2/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu2")]
        public Int32 ShaNobesu2 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数3/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu3")]
        public Int32 ShaNobesu3 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数4/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu4")]
        public Int32 ShaNobesu4 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数5/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu5")]
        public Int32 ShaNobesu5 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数6/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu6")]
        public Int32 ShaNobesu6 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数7/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu7")]
        public Int32 ShaNobesu7 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数8/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu8")]
        public Int32 ShaNobesu8 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数9/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu9")]
        public Int32 ShaNobesu9 { get; set; } = 0;
        /// <summary>
        /// 社会保険延べ日数10/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaNobesu10")]
        public Int32 ShaNobesu10 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu1")]
        public Int64 ShaShunyu1 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu2")]
        public Int64 ShaShunyu2 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu3")]
        public Int64 ShaShunyu3 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu4")]
        public Int64 ShaShunyu4 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu5")]
        public Int64 ShaShunyu5 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu6")]
        public Int64 ShaShunyu6 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu7")]
        public Int64 ShaShunyu7 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu8")]
        public Int64 ShaShunyu8 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu9")]
        public Int64 ShaShunyu9 { get; set; } = 0;
        /// <summary>
        /// 社会保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShaShunyu10")]
        public Int64 ShaShunyu10 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険実日数1/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokJitusu1")]
        public Int32 KokJitusu1 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険実日数2/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokJitusu2")]
        public Int32 KokJitusu2 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険実日数3/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokJitusu3")]
        public Int32 KokJitusu3 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険実日数4/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokJitusu4")]
        public Int32 KokJitusu4 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険実日数5/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokJitusu5")]
        public Int32 KokJitusu5 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険延べ日数1/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokNobesu1")]
        public Int32 KokNobesu1 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険延べ日数2/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokNobesu2")]
        public Int32 KokNobesu2 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険延べ日数3/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokNobesu3")]
        public Int32 KokNobesu3 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険延べ日数4/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokNobesu4")]
        public Int32 KokNobesu4 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険延べ日数5/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokNobesu5")]
        public Int32 KokNobesu5 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokShunyu1")]
        public Int64 KokShunyu1 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokShunyu2")]
        public Int64 KokShunyu2 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokShunyu3")]
        public Int64 KokShunyu3 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokShunyu4")]
        public Int64 KokShunyu4 { get; set; } = 0;
        /// <summary>
        /// 国民健康保険収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "KokShunyu5")]
        public Int64 KokShunyu5 { get; set; } = 0;
        /// <summary>
        /// その他実日数1/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "EtcJitusu1")]
        public Int32 EtcJitusu1 { get; set; } = 0;
        /// <summary>
        /// その他実日数2/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "EtcJitusu2")]
        public Int32 EtcJitusu2 { get; set; } = 0;
        /// <summary>
        /// その他延べ日数1/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "EtcNobesu1")]
        public Int32 EtcNobesu1 { get; set; } = 0;
        /// <summary>
        /// その他延べ日数2/件数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "EtcNobesu2")]
        public Int32 EtcNobesu2 { get; set; } = 0;
        /// <summary>
        /// その他収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "EtcShunyu1")]
        public Int32 EtcShunyu1 { get; set; } = 0;
        /// <summary>
        /// その他収入/金額
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "EtcShunyu2")]
        public Int32 EtcShunyu2 { get; set; } = 0;
        /// <summary>
        /// コマ数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "Komasu")]
        public Int32 Komasu { get; set; } = 0;
        /// <summary>
        /// 初診後
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "JunShosin")]
        public Int32 JunShosin { get; set; } = 0;
        /// <summary>
        /// 再初診
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "SaiShosin")]
        public Int32 SaiShosin { get; set; } = 0;
        /// <summary>
        /// 患者数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "Kanjasu")]
        public Int32 Kanjasu { get; set; } = 0;
        /// <summary>
        /// 予約数
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "Yoyakusu")]
        public Int32 Yoyakusu { get; set; } = 0;
        /// <summary>
        /// ｷｬﾝｾﾙ無断
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "CancelMudan")]
        public Int32 CancelMudan { get; set; } = 0;
        /// <summary>
        /// ｷｬﾝｾﾙ連絡
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "CancelRenraku")]
        public Int32 CancelRenraku { get; set; } = 0;
        /// <summary>
        /// 休憩
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "Kyukan")]
        public Int32 Kyukan { get; set; } = 0;
        /// <summary>
        /// 終了看視
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShuryoKansu")]
        public Int32 ShuryoKansu { get; set; } = 0;
        /// <summary>
        /// 紹介看視
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "ShokaiKansu")]
        public Int32 ShokaiKansu { get; set; } = 0;
        /// <summary>
        /// 定期検診
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "TeikiKensinsu")]
        public Int32 TeikiKensinsu { get; set; } = 0;
        /// <summary>
        /// 収入/入力用：診療時間,拡張：社入時期
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "Shasu")]
        public Int32 Shasu { get; set; } = 0;
        /// <summary>
        /// 収入/入力用：提出日,拡張：国入時期
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "Koksu")]
        public Int32 Koksu { get; set; } = 0;
        /// <summary>
        /// 未使用
        /// </summary>	
        [global::System.Runtime.Serialization.DataMember(Name = "Koukisu")]
        public Int32 Koukisu { get; set; } = 0;

        /// <summary>
        /// Builds and returns a new BHDModelMr2 on each call and leaves this record unchanged, so
        /// it can be called repeatedly. Only the members named in the object initializer below are
        /// carried over; Shasu, Koksu and Koukisu are not assigned here, so any change that needs
        /// them in the model has to add them to the initializer. The model's DenSerNoList must
        /// already exist once it is constructed, because entries are added to it directly without
        /// creating it.
        /// </summary>
        public BHDModelMr2 ToBHDModel()
        {
            // Both parts start at zero, so any Date that fails the length check below yields an ID
            // of 0.
            int year = 0;
            int month = 0;
            // Only the length of the decimal text is checked, so any integer from 10000000 to
            // 99999999 passes and smaller values, including the default 0 whose text is "0", skip
            // parsing. The digits are read by position, as in yyyymmdd, with no check that they
            // form a real calendar date.
            if (Date.ToString().Length == 8)
            {
                // The first four characters become the year, for example 2021 from 20210315.
                year = (int)(int.Parse(Date.ToString().Substring(0, 4)));
                // Characters five and six become the month, 3 from 20210315; the last two digits,
                // the day, play no part in the ID. The two digits are used as they stand, with no
                // range check.
                month = int.Parse(Date.ToString().Substring(4, 2));
            }

            // ID packs year and month as year * 100 + month, so 20210315 gives 2021 * 100 + 3 =
            // 202103, and a Date that failed the length check gives 0. Date itself is converted
            // separately through ToDateTime and does not depend on the parsed parts. Lock becomes
            // true only for the value 1; 0, 2 or any other value gives false. IsSynced is always
            // set to true, and Ver always takes GlobalDef.XMLVersion. The Int64 income slots pass
            // through ToDecimal, while EtcShunyu1 and EtcShunyu2 are Int32 and are assigned
            // directly.
            var bhd = new BHDModelMr2
            {
                ID = year * 100 + month,

                Ver = GlobalDef.XMLVersion,
                Date = Date.ToDateTime(),
                Lock = Lock == 1,
                IsSynced = true,
                IAccDataNo = IAccDataNo,
                SinryoDayKei = SinryoDayKei,
                ShaJitusu1 = ShaJitusu1,
                ShaJitusu2 = ShaJitusu2,
                ShaJitusu3 = ShaJitusu3,
                ShaJitusu4 = ShaJitusu4,
                ShaJitusu5 = ShaJitusu5,
                ShaJitusu6 = ShaJitusu6,
                ShaJitusu7 = ShaJitusu7,
                ShaJitusu8 = ShaJitusu8,
                ShaJitusu9 = ShaJitusu9,
                ShaJitusu10 = ShaJitusu10,
                ShaNobesu1 = ShaNobesu1,
                ShaNobesu2 = ShaNobesu2,
                ShaNobesu3 = ShaNobesu3,
                ShaNobesu4 = ShaNobesu4,
                ShaNobesu5 = ShaNobesu5,
                ShaNobesu6 = ShaNobesu6,
                ShaNobesu7 = ShaNobesu7,
                ShaNobesu8 = ShaNobesu8,
                ShaNobesu9 = ShaNobesu9,
                ShaNobesu10 = ShaNobesu10,
                ShaShunyu1 = ShaShunyu1.ToDecimal(),
                ShaShunyu2 = ShaShunyu2.ToDecimal(),
                ShaShunyu3 = ShaShunyu3.ToDecimal(),
                ShaShunyu4 = ShaShunyu4.ToDecimal(),
                ShaShunyu5 = ShaShunyu5.ToDecimal(),
                ShaShunyu6 = ShaShunyu6.ToDecimal(),
                ShaShunyu7 = ShaShunyu7.ToDecimal(),
                ShaShunyu8 = ShaShunyu8.ToDecimal(),
                ShaShunyu9 = ShaShunyu9.ToDecimal(),
                ShaShunyu10 = ShaShunyu10.ToDecimal(),
                KokJitusu1 = KokJitusu1,
                KokJitusu2 = KokJitusu2,
                KokJitusu3 = KokJitusu3,
                KokJitusu4 = KokJitusu4,
                KokJitusu5 = KokJitusu5,
                KokNobesu1 = KokNobesu1,
                KokNobesu2 = KokNobesu2,
                KokNobesu3 = KokNobesu3,
                KokNobesu4 = KokNobesu4,
                KokNobesu5 = KokNobesu5,
                KokShunyu1 = KokShunyu1.ToDecimal(),
                KokShunyu2 = KokShunyu2.ToDecimal(),
                KokShunyu3 = KokShunyu3.ToDecimal(),
                KokShunyu4 = KokShunyu4.ToDecimal(),
                KokShunyu5 = KokShunyu5.ToDecimal(),
                EtcJitusu1 = EtcJitusu1,
                EtcJitusu2 = EtcJitusu2,
                EtcNobesu1 = EtcNobesu1,
                EtcNobesu2 = EtcNobesu2,
                EtcShunyu1 = EtcShunyu1,
                EtcShunyu2 = EtcShunyu2,
                Komasu = Komasu,
                JunShosin = JunShosin,
                SaiShosin = SaiShosin,
                Kanjasu = Kanjasu,
                Yoyakusu = Yoyakusu,
                CancelMudan = CancelMudan,
                CancelRenraku = CancelRenraku,
                Kyukan = Kyukan,
                ShuryoKansu = ShuryoKansu,
                ShokaiKansu = ShokaiKansu,
                TeikiKensinsu = TeikiKensinsu,
            };
            // A null list is skipped, so the model keeps whatever its own list held at
            // construction. Otherwise each entry's DenSerNo is appended in enumeration order, and
            // duplicates and zero values are kept as they are. ToArray takes a snapshot, so the
            // source is enumerated only once.
            if (this.DenSerNoList != null)
                foreach(var item in this.DenSerNoList.ToArray())
                    bhd.DenSerNoList.Add(item.DenSerNo);
            // Returns the populated model; nothing is written back to this record.
            return bhd;
        }
    }
}
