/*
 * Holds one record of clinic figures for data-contract serialization. It has a memo string, three
 * int fields (NinShosin, NinSaisin, NinItem1) and twenty long amounts in the Gen and Card groups.
 * Each property carries a DataMember whose Name equals the property name, so those strings, not
 * the C# identifiers, fix the wire names. The parameterless constructor is the only behavior, and
 * it puts every member into a known starting state.
 */
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// DataContract makes serialization opt-in: only members marked DataMember are written or read.
    /// A property added later without that attribute is left out of the wire format with no error.
    /// </summary>
    [DataContract]
    internal class ClinicDataMr2
    {
        /// <summary>
        /// 特記事項
        /// </summary>
        [DataMember(Name = "Memo")]
        public string Memo { get; set; }

        /// <summary>
        /// 取消区分
        /// </summary>
        [DataMember(Name = "NinShosin")]
        public int NinShosin { get; set; }

        /// <summary>
        /// 最新状態
        /// </summary>
        [DataMember(Name = "NinSaisin")]
        public int NinSaisin { get; set; }

        /// <summary>
        /// 任意項目1
        /// </summary>
        [DataMember(Name = "NinItem1")]
        public int NinItem1 { get; set; }

        /// <summary>
        /// 医科（社保）
        /// </summary>
        [DataMember(Name = "GenShaho")]
        public long GenShaho { get; set; }

        /// <summary>
        /// 医科（国保）
        /// </summary>
        [DataMember(Name = "GenKokuho")]
        public long GenKokuho { get; set; }

        /// <summary>
        /// 医科（後期高齢）
        /// </summary>
        [DataMember(Name = "GenKouki")]
        public long GenKouki { get; set; }

        /// <summary>
        /// 医科（自費）
        /// </summary>
        [DataMember(Name = "GenZihi")]
        public long GenZihi { get; set; }

        /// <summary>
        /// 医科（雑収入）
        /// </summary>
        [DataMember(Name = "GenZatu")]
        public long GenZatu { get; set; }

        /// <summary>
        /// 医科（不足）
        /// </summary>
        [DataMember(Name = "GenFusoku")]
        public long GenFusoku { get; set; }

        /// <summary>
        /// 医科（任意項目１）
        /// </summary>
        [DataMember(Name = "GenItem1")]
        public long GenItem1 { get; set; }

        /// <summary>
        /// 医科（任意項目２）
        /// </summary>
        [DataMember(Name = "GenItem2")]
        public long GenItem2 { get; set; }

        /// <summary>
        /// 医科（任意項目３）
        /// </summary>
        [DataMember(Name = "GenItem3")]
        public long GenItem3 { get; set; }

        /// <summary>
        /// 医科（任意項目４）
        /// </summary>
        [DataMember(Name = "GenItem4")]
        public long GenItem4 { get; set; }

        /// <summary>
        /// 医科（任意項目５）
        /// </summary>
        [DataMember(Name = "GenItem5")]
        public long GenItem5 { get; set; }

        /// <summary>
        /// 医科（任意項目６）
        /// </summary>
        [DataMember(Name = "GenItem6")]
        public long GenItem6 { get; set; }

        /// <summary>
        /// 医科（任意項目７）
        /// </summary>
        [DataMember(Name = "GenItem7")]
        public long GenItem7 { get; set; }

        /// <summary>
        /// 医科（任意項目８）
        /// </summary>
        [DataMember(Name = "GenItem8")]
        public long GenItem8 { get; set; }

        /// <summary>
        /// 医科（任意項目９）
        /// </summary>
        [DataMember(Name = "GenItem9")]
        public long GenItem9 { get; set; }

        /// <summary>
        /// カード（保険金）
        /// </summary>
        [DataMember(Name = "CardHoken")]
        public long CardHoken { get; set; }

        /// <summary>
        /// カード（自費）
        /// </summary>
        [DataMember(Name = "CardZihi")]
        public long CardZihi { get; set; }

        /// <summary>
        /// カード（雑）
        /// </summary>
        [DataMember(Name = "CardZatu")]
        public long CardZatu { get; set; }

        /// <summary>
        /// カード（任１）
        /// </summary>
        [DataMember(Name = "CardItem1")]
        public long CardItem1 { get; set; }

        /// <summary>
        /// カード（任２）
        /// </summary>
        [DataMember(Name = "CardItem2")]
        public long CardItem2 { get; set; }

        /// <summary>
        /// Sets the starting values for an instance created with new. A serializer that builds
        /// data-contract objects without running constructors, as DataContractSerializer does, does
        /// not apply these values. A deserialized record's members then hold whatever the input
        /// gave, or the CLR default.
        /// </summary>
        public ClinicDataMr2()
        {
            // Memo starts as an empty string rather than null, so code reading Memo on a freshly
            // constructed instance can call string methods on it without a null check.
            Memo = "";
            // The Nin fields are int and the Gen and Card fields below are long. Zero is already
            // the CLR default for both, so these assignments make the starting state explicit
            // without changing it.
            NinShosin = 0;
            NinSaisin = 0;
            NinItem1 = 0;
            GenShaho = 0;
            GenKokuho = 0;
            GenKouki = 0;
            GenZihi = 0;
            GenZatu = 0;
            GenFusoku = 0;
            GenItem1 = 0;
            GenItem2 = 0;
            GenItem3 = 0;
            GenItem4 = 0;
            GenItem5 = 0;
            GenItem6 = 0;
            GenItem7 = 0;
            GenItem8 = 0;
            GenItem9 = 0;
            CardHoken = 0;
            CardZihi = 0;
            CardZatu = 0;
            CardItem1 = 0;
            CardItem2 = 0;
        }
    }
}
