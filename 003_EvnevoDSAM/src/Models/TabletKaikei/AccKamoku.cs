/*
 * Holds one accounting-subject record for data contract serialization, where every value is
 * written and read as a string. Each typed public property is marked IgnoreDataMember. A private
 * string property carries the DataMember name in its place; its getter formats the typed value
 * through ConvertUtil and its setter parses the incoming text back into int, byte, bool or string.
 * Other code uses only the typed properties, and the serializer touches only the private wrappers.
 * The members do not depend on each other, so no call order is needed.
 */
using System.Runtime.Serialization;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// 会計科目情報（AccKamoku）
    /// </summary>
    [DataContractAttribute]
    public class AccKamoku
    {
        /// <summary>
        /// テーブルデータ番号
        /// </summary>
        [DataMemberAttribute(Name = "IACCDataNo")]
        private string IAccDataNoDataMember
        {
            // DataContractSerializer reads and writes private members that carry DataMember, so
            // this wrapper is what appears as IACCDataNo. The getter turns the int into text and
            // the setter parses text back, so IAccDataNo never holds raw strings.
            get => ConvertUtil.ToString(IAccDataNo);
            // If the IACCDataNo element is absent, the serializer does not call this setter, and
            // IAccDataNo keeps its default of 0; every other wrapper in this class behaves the
            // same way.
            set => IAccDataNo = ConvertUtil.ToInt32(value);
        }
        /// <summary>
        /// Excluding the typed property stops each value from being written twice, once as text and
        /// once as a number. Without this attribute the contract would gain a second element named
        /// IAccDataNo.
        /// </summary>
        [IgnoreDataMember]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// 科目更新ステータス
        /// </summary>
        [DataMemberAttribute(Name = "ACCWorkKubun")]
        private string KmkUpdateStatusDataMember
        {
            get => ConvertUtil.ToString(KmkUpdateStatus);
            set => KmkUpdateStatus = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int KmkUpdateStatus { get; set; }

        /// <summary>
        /// 会計科目コード
        /// </summary>
        [DataMemberAttribute(Name = "KMKCode")]
        private string KmkCodeDataMember
        {
            get => ConvertUtil.ToString(KmkCode);
            // The wire name KMKCode differs from the property name. Renaming the property leaves
            // the contract unchanged, but changing the Name argument alters what the other side
            // must send.
            set => KmkCode = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int KmkCode { get; set; }

        /// <summary>
        /// 旧科目コード 
        /// </summary>
        [DataMemberAttribute(Name = "OldKMKCode")]
        private string OldKmkCodeDataMember
        {
            get => ConvertUtil.ToString(OldKmkCode);
            set => OldKmkCode = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int OldKmkCode { get; set; }

        /// <summary>
        /// 自治科目コード 
        /// </summary>
        [DataMemberAttribute(Name = "Zero_KMKID")]
        private string TabkaiKmkIdDataMember
        {
            get => ConvertUtil.ToString(TabkaiKmkId);
            // TabkaiKmkId travels under Zero_KMKID, and Order below under Zero_Sequence; the Zero_
            // prefix exists only in the wire names.
            set => TabkaiKmkId = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int TabkaiKmkId { get; set; }

        /// <summary>
        /// 表示順
        /// </summary>
        [DataMemberAttribute(Name = "Zero_Sequence")]
        private string OrderDataMember
        {
            get => ConvertUtil.ToString(Order);
            set => Order = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int Order { get; set; }

        /// <summary>
        /// 会計科目階層レベル
        /// </summary>
        [DataMemberAttribute(Name = "KaisoLevel")]
        private string KaisoLevelDataMember
        {
            get => ConvertUtil.ToString(KaisoLevel);
            // KaisoLevel is parsed with ToByte, so the text has to fit the 0–255 range of a byte;
            // what happens to text outside it is decided inside ConvertUtil.
            set => KaisoLevel = ConvertUtil.ToByte(value);
        }
        [IgnoreDataMember]
        public byte KaisoLevel { get; set; }

        /// <summary>
        /// 科目名称
        /// </summary>
        [DataMemberAttribute(Name = "Name")]
        private string NameDataMember
        {
            get => ConvertUtil.ToString(Name);
            // String members go through ConvertUtil.ToString on both write and read, so the stored
            // Name is whatever that method returns for the incoming text, not necessarily the raw
            // text itself.
            set => Name = ConvertUtil.ToString(value);
        }
        [IgnoreDataMember]
        public string Name { get; set; }

        /// <summary>
        /// 短縮科目名称
        /// </summary>
        [DataMemberAttribute(Name = "ShortName")]
        private string ShortNameDataMember
        {
            get => ConvertUtil.ToString(ShortName);
            set => ShortName = ConvertUtil.ToString(value);
        }
        [IgnoreDataMember]
        public string ShortName { get; set; }

        /// <summary>
        /// 連想科目名称
        /// </summary>
        [DataMemberAttribute(Name = "RensoName")]
        private string RensoNameDataMember
        {
            get => ConvertUtil.ToString(RensoName);
            set => RensoName = ConvertUtil.ToString(value);
        }
        [IgnoreDataMember]
        public string RensoName { get; set; }

        /// <summary>
        /// 合計見出し文字列
        /// </summary>
        [DataMemberAttribute(Name = "GokeiTitle")]
        private string GokeiTitleDataMember
        {
            get => ConvertUtil.ToString(GokeiTitle);
            set => GokeiTitle = ConvertUtil.ToString(value);
        }
        [IgnoreDataMember]
        public string GokeiTitle { get; set; }

        /// <summary>
        /// 見出し印刷フラグ
        /// </summary>
        [DataMemberAttribute(Name = "MidashiFlag")]
        private string MidashiFlagDataMember
        {
            get => ConvertUtil.ToString(MidashiFlag);
            // The flag is written as the text ConvertUtil.ToString produces for a bool and parsed
            // back with ToBoolean. The two must agree on that format for a value to survive a
            // write followed by a read.
            set => MidashiFlag = ConvertUtil.ToBoolean(value);
        }
        [IgnoreDataMember]
        public bool MidashiFlag { get; set; }

        /// <summary>
        /// 合計印刷フラグ
        /// </summary>
        [DataMemberAttribute(Name = "GokeiFlag")]
        private string GokeiFlagDataMember
        {
            get => ConvertUtil.ToString(GokeiFlag);
            set => GokeiFlag = ConvertUtil.ToBoolean(value);
        }
        [IgnoreDataMember]
        public bool GokeiFlag { get; set; }

        /// <summary>
        /// 会計分類区分
        /// </summary>
        [DataMemberAttribute(Name = "KamokuType")]
        private string KamokuTypeDataMember
        {
            get => ConvertUtil.ToString(KamokuType);
            // KamokuType, TaishakuKubun and the two tax-calculation kinds below are all held as
            // byte, unlike the int codes earlier in the class.
            set => KamokuType = ConvertUtil.ToByte(value);
        }
        [IgnoreDataMember]
        public byte KamokuType { get; set; }

        /// <summary>
        /// 貸借区分
        /// </summary>
        [DataMemberAttribute(Name = "TaishakuKubun")]
        private string TaishakuKubunDataMember
        {
            get => ConvertUtil.ToString(TaishakuKubun);
            set => TaishakuKubun = ConvertUtil.ToByte(value);
        }
        [IgnoreDataMember]
        public byte TaishakuKubun { get; set; }

        /// <summary>
        /// 集計度差
        /// </summary>
        [DataMemberAttribute(Name = "ShukeiDosa")]
        private string ShukeiDosaDataMember
        {
            get => ConvertUtil.ToString(ShukeiDosa);
            // ShukeiDosa is an int here but a byte in AccKamokuLink, so the same wire name accepts
            // a wider range in this class.
            set => ShukeiDosa = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int ShukeiDosa { get; set; }

        /// <summary>
        /// 消費税計算区分（借方） 
        /// </summary>
        [DataMemberAttribute(Name = "DRKazeiKubun")]
        private string DRKazeiKubunDataMember
        {
            get => ConvertUtil.ToString(DRKazeiKubun);
            set => DRKazeiKubun = ConvertUtil.ToByte(value);
        }
        [IgnoreDataMember]
        public byte DRKazeiKubun { get; set; }

        /// <summary>
        /// 消費税計算区分（貸方） 
        /// </summary>
        [DataMemberAttribute(Name = "CRKazeiKubun")]
        private string CRKazeiKubunDataMember
        {
            get => ConvertUtil.ToString(CRKazeiKubun);
            set => CRKazeiKubun = ConvertUtil.ToByte(value);
        }
        [IgnoreDataMember]
        public byte CRKazeiKubun { get; set; }

        /// <summary>
        /// 制確コード
        /// </summary>
        [DataMemberAttribute(Name = "SeikakuCode")]
        private string SeikakuCodeDataMember
        {
            get => ConvertUtil.ToString(SeikakuCode);
            set => SeikakuCode = ConvertUtil.ToInt32(value);
        }
        [IgnoreDataMember]
        public int SeikakuCode { get; set; }

    }
}
