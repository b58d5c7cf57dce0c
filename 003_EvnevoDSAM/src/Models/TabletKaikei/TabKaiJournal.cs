/*
 * Maps one journal line (one debit side, one credit side, text fields and identifiers) between
 * typed properties and a data contract in which every member travels as a string. Each public
 * typed property is excluded from serialization and paired with a private string property carrying
 * the wire name. The getter of that string property formats the typed value for writing, and the
 * setter converts the incoming string back through ConvertUtil. The debit (DR) and credit (CR)
 * fields mirror each other. The two tax category fields also map the wire value "-1" to 255 and
 * back.
 */
using System.Runtime.Serialization;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// DataContract serialization is opt-in, so only members marked DataMember are written,
    /// including private ones, each under its Name. Renaming a C# property leaves the wire format
    /// unchanged, but editing a Name breaks compatibility with the other side.
    /// </summary>
    [DataContract]
    public class TabKaiJournal
    {
        /// <summary>内部伝票番号</summary>
        [DataMember(Name = "IACCDataNo")]
        private string IAccDataNoDataMember
        {
            // On serialization this getter turns the int into its string form. On deserialization
            // the setter below converts the received string to int, so all parsing for this field
            // goes through ConvertUtil.ToInt32.
            get { return ConvertUtil.ToString(IAccDataNo); }
            set { IAccDataNo = ConvertUtil.ToInt32(value); }
        }

        /// <summary>
        /// Application code should read and write this typed property, which the serializer skips.
        /// The private string member above exists only to shape the wire value.
        /// </summary>
        [IgnoreDataMember]
        public int IAccDataNo { get; set; }

        /// <summary>イベント番号</summary>
        [DataMember(Name = "ZEROEventId")]
        private string TabKaiEventIdDataMember
        {
            // The wire name ZEROEventId differs from the property name, so search by the Name
            // string when tracing this field in payloads.
            get { return ConvertUtil.ToString(TabKaiEventId); }
            set { TabKaiEventId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabKaiEventId { get; set; }

        /// <summary>仕訳番号</summary>
        [DataMember(Name = "ZEROJournalId")]
        private string TabKaiJournalIdDataMember
        {
            get { return ConvertUtil.ToString(TabKaiJournalId); }
            set { TabKaiJournalId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabKaiJournalId { get; set; }

        /// <summary>仕訳明細番号</summary>
        [DataMember(Name = "ZEROJournalDetailId")]
        private string TabKaiJournalDetailIdDataMember
        {
            get { return ConvertUtil.ToString(TabKaiJournalDetailId); }
            set { TabKaiJournalDetailId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabKaiJournalDetailId { get; set; }

        /// <summary>行番号</summary>
        [DataMember(Name = "GyoNo")]
        private string GyoNoDataMember
        {
            get { return ConvertUtil.ToString(GyoNo); }
            set { GyoNo = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int GyoNo { get; set; }

        /// <summary>月区分</summary>
        [DataMember(Name = "DENT_MK")]
        private string MonthKindDataMember
        {
            get { return ConvertUtil.ToString(MonthKind); }
            // The month category is held as a byte, so only 0 to 255 can be represented.
            set { MonthKind = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte MonthKind { get; set; }

        /// <summary>取引年月日</summary>
        [DataMember(Name = "DENT_TorihikiDate")]
        private string TorihikiDateDataMember
        {
            get { return ConvertUtil.ToString(TorihikiDate); }
            // The transaction date is held as an int rather than a DateTime, so no date validation
            // happens here.
            set { TorihikiDate = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TorihikiDate { get; set; }

        /// <summary>同一取引番号</summary>
        [DataMember(Name = "DENT_DoitsuTorihikibinaiJun")]
        private string DoitsuTorihikibinaiJunDataMember
        {
            get { return ConvertUtil.ToString(DoitsuTorihikibinaiJun); }
            // This field is held as a short (Int16), unlike the int identifiers around it, so its
            // range is -32768 to 32767.
            set { DoitsuTorihikibinaiJun = ConvertUtil.ToInt16(value); }
        }
        [IgnoreDataMember]
        public short DoitsuTorihikibinaiJun { get; set; }

        /// <summary>借方科目コード</summary>
        [DataMember(Name = "DRKnj_KMKT_Code")]
        private string DRKnjKmkCodeDataMember
        {
            get { return ConvertUtil.ToString(DRKnjKmkCode); }
            set { DRKnjKmkCode = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int DRKnjKmkCode { get; set; }

        /// <summary>借方口座ID</summary>
        [DataMember(Name = "DRKnj_Account_Id")]
        private string DRKozIdDataMember
        {
            get { return ConvertUtil.ToString(DRKozId); }
            set { DRKozId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int DRKozId { get; set; }

        /// <summary>借方金額</summary>
        [DataMember(Name = "DRKin")]
        private string DRKinDataMember
        {
            get { return ConvertUtil.ToString(DRKin); }
            // Amounts use decimal, so digits converted from the string are not subject to binary
            // floating-point rounding.
            set { DRKin = ConvertUtil.ToDecimal(value); }
        }
        [IgnoreDataMember]
        public decimal DRKin { get; set; }

        /// <summary>借方消費税金額</summary>
        [DataMember(Name = "DRShohizeiKin")]
        private string DRShohizeiKinDataMember
        {
            get { return ConvertUtil.ToString(DRShohizeiKin); }
            set { DRShohizeiKin = ConvertUtil.ToDecimal(value); }
        }
        [IgnoreDataMember]
        public decimal DRShohizeiKin { get; set; }

        /// <summary>借方課税区分</summary>
        [DataMember(Name = "DRKazeiKubun")]
        private string DRKazeiKubunDataMember
        {
            // A byte cannot hold -1, so 255 stands in for the wire value "-1". For example, a
            // stored 3 is written as "3" and a stored 255 is written as "-1". Any wire value that
            // ends up as 255 is therefore written back as "-1".
            get { return DRKazeiKubun == 255 ? "-1" : ConvertUtil.ToString(DRKazeiKubun); }
            // The check is an exact string comparison: only "-1" takes the 255 branch, and any
            // other text, such as " -1", goes to ConvertUtil.ToByte.
            set { if (value == "-1") DRKazeiKubun = 255; else DRKazeiKubun = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte DRKazeiKubun { get; set; }

        /// <summary>借方税処理</summary>
        [DataMember(Name = "DRZeiShori")]
        private string DRZeiShoriDataMember
        {
            get { return ConvertUtil.ToString(DRZeiShori); }
            set { DRZeiShori = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte DRZeiShori { get; set; }

        /// <summary>借方適用消費税率</summary>
        [DataMember(Name = "DRShohizeiRate")]
        private string DRShohizeiRateDataMember
        {
            get { return ConvertUtil.ToString(DRShohizeiRate); }
            // The applied tax rate is an int, not a decimal, so whatever scale the rate uses must
            // already be an integer on the wire.
            set { DRShohizeiRate = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int DRShohizeiRate { get; set; }

        /// <summary>貸方科目コード</summary>
        [DataMember(Name = "CRKnj_KMKT_Code")]
        private string CRKnjKmkCodeDataMember
        {
            // The credit fields from here on mirror the debit fields above, with the same types
            // and conversions. A change to one side usually needs the same change on the other.
            get { return ConvertUtil.ToString(CRKnjKmkCode); }
            set { CRKnjKmkCode = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int CRKnjKmkCode { get; set; }

        /// <summary>貸方口座ID</summary>
        [DataMember(Name = "CRKnj_Account_Id")]
        private string CRKozIdDataMember
        {
            get { return ConvertUtil.ToString(CRKozId); }
            set { CRKozId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int CRKozId { get; set; }

        /// <summary>貸方金額</summary>
        [DataMember(Name = "CRKin")]
        private string CRKinDataMember
        {
            get { return ConvertUtil.ToString(CRKin); }
            set { CRKin = ConvertUtil.ToDecimal(value); }
        }
        [IgnoreDataMember]
        public decimal CRKin { get; set; }

        /// <summary>貸方消費税金額</summary>
        [DataMember(Name = "CRShohizeiKin")]
        private string CRShohizeiKinDataMember
        {
            get { return ConvertUtil.ToString(CRShohizeiKin); }
            set { CRShohizeiKin = ConvertUtil.ToDecimal(value); }
        }
        [IgnoreDataMember]
        public decimal CRShohizeiKin { get; set; }

        /// <summary>貸方課税区分</summary>
        [DataMember(Name = "CRKazeiKubun")]
        private string CRKazeiKubunDataMember
        {
            // This mirrors the debit tax category mapping: stored 255 is written as "-1", and
            // other values are written as their number.
            get { return CRKazeiKubun == 255 ? "-1" : ConvertUtil.ToString(CRKazeiKubun); }
            // The "-1" to 255 mapping must stay identical to the debit side so that both
            // categories round-trip the same way.
            set { if (value == "-1") CRKazeiKubun = 255; else CRKazeiKubun = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte CRKazeiKubun { get; set; }

        /// <summary>貸方税処理</summary>
        [DataMember(Name = "CRZeiShori")]
        private string CRZeiShoriDataMember
        {
            get { return ConvertUtil.ToString(CRZeiShori); }
            set { CRZeiShori = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte CRZeiShori { get; set; }

        /// <summary>貸方適用消費税率</summary>
        [DataMember(Name = "CRShohizeiRate")]
        private string CRShohizeiRateDataMember
        {
            get { return ConvertUtil.ToString(CRShohizeiRate); }
            set { CRShohizeiRate = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int CRShohizeiRate { get; set; }

        /// <summary>摘要</summary>
        [DataMember(Name = "Tekiyo")]
        private string TekiyoDataMember
        {
            // For text fields both directions pass through ConvertUtil.ToString, so what a null
            // value becomes on either side is decided there, not here.
            get { return ConvertUtil.ToString(Tekiyo); }
            set { Tekiyo = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Tekiyo { get; set; }

        /// <summary>メモ</summary>
        [DataMember(Name = "Memo")]
        private string MemoDataMember
        {
            get { return ConvertUtil.ToString(Memo); }
            set { Memo = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Memo { get; set; }

        /// <summary>取引先（従来 関連会社）の略称を入れる</summary>
        [DataMember(Name = "torihiki")]
        private string TorihikisakiDataMember
        {
            // The wire name is the lowercase "torihiki" and must match the sender exactly. It is
            // also unlike the neighbouring names, which use a different casing style.
            get { return ConvertUtil.ToString(Torihikisaki); }
            set { Torihikisaki = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Torihikisaki { get; set; }

        /// <summary>品目（従来 目的規定）の略称を入れる</summary>
        [DataMember(Name = "item")]
        private string HinmokuDataMember
        {
            // Like torihiki, the wire name "item" shares no spelling with the property Hinmoku, so
            // look it up by Name when mapping payloads.
            get { return ConvertUtil.ToString(Hinmoku); }
            set { Hinmoku = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Hinmoku { get; set; }

        /// <summary>借方部門ID</summary>
        [DataMember(Name = "DRResourceID")]
        private string DRResIdDataMember
        {
            get { return ConvertUtil.ToString(DRResId); }
            // The debit department ID converts like the other integer identifiers. A matching
            // credit field follows, so each side of the entry can carry its own department.
            set { DRResId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int DRResId { get; set; }

        /// <summary>貸方部門ID</summary>
        [DataMember(Name = "CRResourceID")]
        private string CRResIdDataMember
        {
            get { return ConvertUtil.ToString(CRResId); }
            set { CRResId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int CRResId { get; set; }

        /// <summary>作業区分</summary>
        [DataMember(Name = "ZeroWorkKubun")]
        private string SwkUpdateStatusDataMember
        {
            // The wire name ZeroWorkKubun does not match the property name SwkUpdateStatus. The
            // value is stored as an int with no range check here.
            get { return ConvertUtil.ToString(SwkUpdateStatus); }
            set { SwkUpdateStatus = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int SwkUpdateStatus { get; set; }

        /// <summary>更新日時</summary>
        [DataMember(Name = "Zero_UpdateDate")]
        private string TabKaiUpdateDateDataMember
        {
            get { return ConvertUtil.ToString(TabKaiUpdateDate); }
            // The update timestamp is carried as an int, like TorihikiDate, so any date meaning is
            // applied by the code that reads it, not by this model.
            set { TabKaiUpdateDate = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabKaiUpdateDate { get; set; }
    }
}
