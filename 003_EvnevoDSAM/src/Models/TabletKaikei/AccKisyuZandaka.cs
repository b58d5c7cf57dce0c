/*
 * Holds one opening-balance row, keyed by a table row number, a main subject code and a
 * sub-subject code, with debit and credit figures and an account id. Every value travels as a
 * string through a private DataMember wrapper and is parsed into int or decimal for the public
 * property. The typed properties are excluded, so each value is serialized only once.
 */
using System.Runtime.Serialization;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// 会計期首残高情報（AccKisyuZandaka）
    /// </summary>
    [DataContractAttribute]
    public class AccKisyuZandaka
    {
        /// <summary>
        /// テーブルデータ番号
        /// </summary>
        [DataMemberAttribute(Name = "IACCDataNo")]
        private string IAccDataNoDataMember
        {
            get => ConvertUtil.ToString(IAccDataNo);
            set => IAccDataNo = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// 勘定科目ｺｰﾄﾞ
        /// </summary>
        [DataMemberAttribute(Name = "Knj_KMKT_Code")]
        private string KnjKmkCodeDataMember
        {
            get => ConvertUtil.ToString(KnjKmkCode);
            // The main code here and HojKmkCode below are separate ints. If either element is
            // absent, its property stays 0 because the serializer never calls that setter.
            set => KnjKmkCode = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int KnjKmkCode { get; set; }

        /// <summary>
        /// 補助科目コード
        /// </summary>
        [DataMemberAttribute(Name = "Hoj_KMKT_Code")]
        private string HojKmkCodeDataMember
        {
            get => ConvertUtil.ToString(HojKmkCode);
            set => HojKmkCode = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int HojKmkCode { get; set; }

        /// <summary>
        /// 借方残高
        /// </summary>
        [DataMemberAttribute(Name = "DRKinZ")]
        private string DRKinZDataMember
        {
            get => ConvertUtil.ToString(DRKinZ);
            // Amounts use decimal, so a value such as 1234.50 keeps its exact digits rather than
            // picking up binary rounding; the text written out is whatever ConvertUtil.ToString
            // gives for a decimal.
            set => DRKinZ = ConvertUtil.ToDecimal(value);
        }
        [IgnoreDataMember]
        public decimal DRKinZ { get; set; }

        /// <summary>
        /// 借方金額
        /// </summary>
        [DataMemberAttribute(Name = "DRKin")]
        private string DRKinDataMember
        {
            get => ConvertUtil.ToString(DRKin);
            set => DRKin = ConvertUtil.ToDecimal(value);
        }
        [IgnoreDataMember]
        public decimal DRKin { get; set; }

        /// <summary>
        /// 貸方残高
        /// </summary>
        [DataMemberAttribute(Name = "CRKinZ")]
        private string CRKinZDataMember
        {
            get => ConvertUtil.ToString(CRKinZ);
            // Each side has a balance (the KinZ members) and an amount (the Kin members). All four
            // are set independently, and nothing in this class checks that they agree.
            set => CRKinZ = ConvertUtil.ToDecimal(value);
        }
        [IgnoreDataMember]
        public decimal CRKinZ { get; set; }

        /// <summary>
        /// 貸方金額
        /// </summary>
        [DataMemberAttribute(Name = "CRKin")]
        private string CRKinDataMember
        {
            get => ConvertUtil.ToString(CRKin);
            set => CRKin = ConvertUtil.ToDecimal(value);
        }
        [IgnoreDataMember]
        public decimal CRKin { get; set; }

        /// <summary>
        /// 口座ＩＤ  
        /// </summary>
        [DataMemberAttribute(Name = "Zero_Account_Id")]
        private string KozIdDataMember
        {
            get => ConvertUtil.ToString(KozId);
            // KozId is exchanged under the wire name Zero_Account_Id and parsed as an int like the
            // codes above.
            set => KozId = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int KozId { get; set; }

    }
}
