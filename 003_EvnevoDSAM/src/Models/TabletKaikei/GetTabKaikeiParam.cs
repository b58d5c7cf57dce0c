/*
 * Declares the request-parameter classes and data records that are exchanged as data contracts.
 * Each scalar field exists twice. A private string property carries the wire name and the text,
 * and a public typed property, marked ignored, holds the value that code uses. When a message is
 * read, the string setter converts through ConvertUtil into the typed property; when one is
 * written, the getter turns the typed value back into text. The four request classes repeat the
 * same credential and company members, two of them add a record list, and the three record classes
 * share several wire names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{

    /// <summary>
    /// 帳票用情報表示要求API
    /// </summary>
    [DataContract]
    public class GetResourceImageParam
    {
        /// <summary>
        /// 基幹会社コード
        /// </summary>
        [DataMember(Name = "KikCd")]
        private string KikCdDataMember
        {
            // KikCd travels as text under the wire name "KikCd" but is held as an int. On read,
            // this getter's partner setter parses the incoming string with ConvertUtil.ToInt32; on
            // write, the getter renders the int with ConvertUtil.ToString. For example, "15"
            // arrives, KikCd becomes 15, and "15" goes out again. Only the parsed number is kept,
            // so other formatting of the received text is not reproduced.
            get { return ConvertUtil.ToString(KikCd); }
            set { KikCd = ConvertUtil.ToInt32(value); }
        }
        /// <summary>
        /// Ignored so the contract exposes only the string member above; code works with this typed
        /// property, and that private accessor pair is its only path to and from the wire.
        /// </summary>
        [IgnoreDataMember]
        public int KikCd { get; set; }

        /// <summary>
        /// ユーザID
        /// </summary>
        [DataMember(Name = "UserId")]
        private string UserIdDataMember
        {
            // UserId is a string on both sides, yet it still passes through ConvertUtil.ToString
            // in each direction. Whatever that helper does with a null value therefore applies
            // both when reading and when writing.
            get { return ConvertUtil.ToString(UserId); }
            set { UserId = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string UserId { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        [DataMember(Name = "Password")]
        private string PasswordDataMember
        {
            // Password takes the same string-to-string path as UserId; the typed property and the
            // wire text stay in step only through this accessor pair.
            get { return ConvertUtil.ToString(Password); }
            set { Password = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Password { get; set; }

        /// <summary>
        /// ユーザー区分（定数：UserClassification）
        /// </summary>
        [DataMember(Name = "UserClassification")]
        private string UserClassificationDataMember
        {
            // UserClassification is held as an int whose values come from the constants named in
            // its summary. Changing the Name "UserClassification" changes the contract, while
            // renaming this private property does not.
            get { return ConvertUtil.ToString(UserClassification); }
            set { UserClassification = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int UserClassification { get; set; }

        /// <summary>
        /// 法人コード
        /// </summary>
        [DataMember(Name = "UniKCd")]
        private string UniKCdDataMember
        {
            // UniKCd is converted exactly like KikCd: text to int on read, int to text on write.
            get { return ConvertUtil.ToString(UniKCd); }
            set { UniKCd = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int UniKCd { get; set; }

        /// <summary>
        /// 取得対象帳票区分
        /// </summary>
        [DataMember(Name = "ResourceID")]
        private string ResIdDataMember
        {
            // The wire name is "ResourceID" while the property is ResId; only the DataMember Name
            // ties them together. Received text is parsed with ConvertUtil.ToInt32, so the
            // resource selector is numeric in code even though it is a string on the wire.
            get { return ConvertUtil.ToString(ResId); }
            set { ResId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int ResId { get; set; }
    }

    /// <summary>
    /// 課目チェックリスト取込API
    /// </summary>
    [DataContract]
    public class GetKamokuListParam
    {
        /// <summary>
        /// 会社基幹コード
        /// </summary>
        [DataMember(Name = "KikCd")]
        private string KikCdDataMember
        {
            // These five credential and company members repeat GetResourceImageParam with the same
            // wire names and conversions, minus ResourceID. No base type is shared, so a change to
            // one class's accessors does not reach the others.
            get { return ConvertUtil.ToString(KikCd); }
            set { KikCd = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int KikCd { get; set; }

        /// <summary>
        /// ユーザID
        /// </summary>
        [DataMember(Name = "UserId")]
        private string UserIdDataMember
        {
            get { return ConvertUtil.ToString(UserId); }
            set { UserId = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string UserId { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        [DataMember(Name = "Password")]
        private string PasswordDataMember
        {
            get { return ConvertUtil.ToString(Password); }
            set { Password = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Password { get; set; }

        /// <summary>
        /// ユーザー区分（定数：UserClassification）
        /// </summary>
        [DataMember(Name = "UserClassification")]
        private string UserClassificationDataMember
        {
            get { return ConvertUtil.ToString(UserClassification); }
            set { UserClassification = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int UserClassification { get; set; }

        /// <summary>
        /// 法人コード
        /// </summary>
        [DataMember(Name = "UniKCd")]
        private string UniKCdDataMember
        {
            get { return ConvertUtil.ToString(UniKCd); }
            set { UniKCd = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int UniKCd { get; set; }
    }

    /// <summary>
    /// 会計公開課目送信要求API
    /// </summary>
    [DataContract]
    public class SendKamokuListParam
    {
        /// <summary>
        /// 会社基幹コード
        /// </summary>
        [DataMember(Name = "KikCd")]
        private string KikCdDataMember
        {
            // SendKamokuListParam repeats the same five converted members; what it adds is the
            // KMKList collection further down.
            get { return ConvertUtil.ToString(KikCd); }
            set { KikCd = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int KikCd { get; set; }

        /// <summary>
        /// ユーザID
        /// </summary>
        [DataMember(Name = "UserId")]
        private string UserIdDataMember
        {
            get { return ConvertUtil.ToString(UserId); }
            set { UserId = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string UserId { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        [DataMember(Name = "Password")]
        private string PasswordDataMember
        {
            get { return ConvertUtil.ToString(Password); }
            set { Password = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Password { get; set; }

        /// <summary>
        /// ユーザー区分（定数：UserClassification）
        /// </summary>
        [DataMember(Name = "UserClassification")]
        private string UserClassificationDataMember
        {
            get { return ConvertUtil.ToString(UserClassification); }
            set { UserClassification = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int UserClassification { get; set; }

        /// <summary>
        /// 法人コード
        /// </summary>
        [DataMember(Name = "UniKCd")]
        private string UniKCdDataMember
        {
            get { return ConvertUtil.ToString(UniKCd); }
            set { UniKCd = ConvertUtil.ToInt32(value); }
        }
        /// <summary>
        /// UniKCd stays off the wire here as elsewhere. Unlike every scalar in these classes, the
        /// list member that follows is a public typed property serialized directly, with no string
        /// twin and no ConvertUtil step.
        /// </summary>
        [IgnoreDataMember]
        public int UniKCd { get; set; }

        /// <summary>
        /// 勘定科目配列
        /// </summary>
        [DataMember(Name = "KMKList")]
        public List<AccKamoku> KamokuList { get; set; }
    }


    /// <summary>
    /// 仕訳データ送信要求API
    /// </summary>
    [DataContract]
    public class SendJournalListParam
    {
        /// <summary>
        /// 会社基幹コード
        /// </summary>
        [DataMember(Name = "KikCd")]
        private string KikCdDataMember
        {
            // SendJournalListParam again repeats the five credential and company members, each
            // with its own copy of the string-to-typed conversion.
            get { return ConvertUtil.ToString(KikCd); }
            set { KikCd = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int KikCd { get; set; }

        /// <summary>
        /// ユーザID
        /// </summary>
        [DataMember(Name = "UserId")]
        private string UserIdDataMember
        {
            get { return ConvertUtil.ToString(UserId); }
            set { UserId = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string UserId { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        [DataMember(Name = "Password")]
        private string PasswordDataMember
        {
            get { return ConvertUtil.ToString(Password); }
            set { Password = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Password { get; set; }

        /// <summary>
        /// ユーザー区分（定数：UserClassification）
        /// </summary>
        [DataMember(Name = "UserClassification")]
        private string UserClassificationDataMember
        {
            get { return ConvertUtil.ToString(UserClassification); }
            set { UserClassification = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int UserClassification { get; set; }

        /// <summary>
        /// 法人コード
        /// </summary>
        [DataMember(Name = "UniKCd")]
        private string UniKCdDataMember
        {
            get { return ConvertUtil.ToString(UniKCd); }
            set { UniKCd = ConvertUtil.ToInt32(value); }
        }
        /// <summary>
        /// As in SendKamokuListParam, the typed UniKCd is hidden while the SWKList collection below
        /// is serialized as its element type dictates, with no conversion in this class.
        /// </summary>
        [IgnoreDataMember]
        public int UniKCd { get; set; }

        /// <summary>
        /// 仕訳配列
        /// </summary>
        [DataMember(Name = "SWKList")]
        public List<AccSiwake> SiwakeList { get; set; }
    }

    /// <summary>
    /// 【受け取り用】 課目情報同期
    /// </summary>
    [DataContract]
    public class TabKaiKamoku
    {
        /// <summary>
        /// (会計公開サーバ) 課目使用データ識別番号
        /// </summary>
        [DataMember(Name = "IACCDataNo")]
        private string IAccDataNoDataMember
        {
            // The wire name "IACCDataNo" differs in case from the property IAccDataNo; the Name
            // string must match the sender's spelling exactly for the value to be picked up.
            get { return ConvertUtil.ToString(IAccDataNo); }
            set { IAccDataNo = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// 課目ID
        /// </summary>
        [DataMember(Name = "Zero_KMKID")]
        private string TabkaiKmkIdDataMember
        {
            // The wire name "Zero_KMKID" maps to TabkaiKmkId with the same int conversion in all
            // three record classes, so the same incoming text yields the same int in each.
            get { return ConvertUtil.ToString(TabkaiKmkId); }
            set { TabkaiKmkId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabkaiKmkId { get; set; }

        /// <summary>
        /// 課目作業区分
        /// </summary>
        [DataMember(Name = "ZeroWorkKubun")]
        private string KmkUpdateStatusDataMember
        {
            // "ZeroWorkKubun" feeds KmkUpdateStatus here, while the same wire name feeds
            // KozUpdateStatus in TabkaiAccount; the meaning depends on which class is being
            // deserialized.
            get { return ConvertUtil.ToString(KmkUpdateStatus); }
            set { KmkUpdateStatus = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int KmkUpdateStatus { get; set; }

        /// <summary>
        /// 並び順
        /// </summary>
        [DataMember(Name = "Zero_Sequence")]
        private string OrderDataMember
        {
            // "Zero_Sequence" becomes the int Order; any ordering of records by this value happens
            // outside this class, which only converts it.
            get { return ConvertUtil.ToString(Order); }
            set { Order = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int Order { get; set; }

        /// <summary>
        /// 課目コード
        /// </summary>
        [DataMember(Name = "KMKCode")]
        private string KmkCodeDataMember
        {
            // KmkCode is held as an int, so a code with leading zeros cannot survive the round
            // trip. "0100" would be stored as 100 and written back as "100".
            get { return ConvertUtil.ToString(KmkCode); }
            set { KmkCode = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int KmkCode { get; set; }

        /// <summary>
        /// 階層レベル
        /// </summary>
        [DataMember(Name = "KaisoLevel")]
        private string KaisoLevelDataMember
        {
            get { return ConvertUtil.ToString(KaisoLevel); }
            // KaisoLevel is a byte and can only hold 0 through 255, so what ConvertUtil.ToByte
            // does with larger or non-numeric text decides the stored level.
            set { KaisoLevel = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte KaisoLevel { get; set; }

        /// <summary>
        /// 課目名
        /// </summary>
        [DataMember(Name = "Name")]
        private string NameDataMember
        {
            // Name, ShortName, RensoName and GokeiTitle stay strings; they pass through
            // ConvertUtil.ToString only, with no parsing.
            get { return ConvertUtil.ToString(Name); }
            set { Name = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string Name { get; set; }

        /// <summary>
        /// 短縮名
        /// </summary>
        [DataMember(Name = "ShortName")]
        private string ShortNameDataMember
        {
            get { return ConvertUtil.ToString(ShortName); }
            set { ShortName = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string ShortName { get; set; }

        /// <summary>
        /// 連想表示名
        /// </summary>
        [DataMember(Name = "RensoName")]
        private string RensoNameDataMember
        {
            get { return ConvertUtil.ToString(RensoName); }
            set { RensoName = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string RensoName { get; set; }

        /// <summary>
        /// 合計タイトル
        /// </summary>
        [DataMember(Name = "GokeiTitle")]
        private string GokeiTitleDataMember
        {
            get { return ConvertUtil.ToString(GokeiTitle); }
            set { GokeiTitle = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string GokeiTitle { get; set; }

        /// <summary>
        /// 見出しフラグ
        /// </summary>
        [DataMember(Name = "MidashiFlag")]
        private string MidashiFlagDataMember
        {
            get { return ConvertUtil.ToString(MidashiFlag); }
            // The flag arrives as text and is parsed with ConvertUtil.ToBoolean. On write, the
            // text comes from ConvertUtil.ToString of the bool, so the sent spelling may differ
            // from the received one.
            set { MidashiFlag = ConvertUtil.ToBoolean(value); }
        }
        [IgnoreDataMember]
        public bool MidashiFlag { get; set; }

        /// <summary>
        /// 合計フラグ
        /// </summary>
        [DataMember(Name = "GokeiFlag")]
        private string GokeiFlagDataMember
        {
            get { return ConvertUtil.ToString(GokeiFlag); }
            // GokeiFlag uses the same text-to-bool conversion as MidashiFlag.
            set { GokeiFlag = ConvertUtil.ToBoolean(value); }
        }
        [IgnoreDataMember]
        public bool GokeiFlag { get; set; }

        /// <summary>
        /// 課目種類
        /// </summary>
        [DataMember(Name = "KamokuType")]
        private string KamokuTypeDataMember
        {
            get { return ConvertUtil.ToString(KamokuType); }
            // KamokuType, TaishakuKubun, DRKazeiKubun and CRKazeiKubun are all narrowed to byte
            // through ConvertUtil.ToByte, with the same 0 to 255 limit as KaisoLevel.
            set { KamokuType = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte KamokuType { get; set; }

        /// <summary>
        /// 貸借区分
        /// </summary>
        [DataMember(Name = "TaishakuKubun")]
        private string TaishakuKubunDataMember
        {
            get { return ConvertUtil.ToString(TaishakuKubun); }
            set { TaishakuKubun = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte TaishakuKubun { get; set; }

        /// <summary>
        /// 借方課税区分
        /// </summary>
        [DataMember(Name = "DRKazeiKubun")]
        private string DRKazeiKubunDataMember
        {
            get { return ConvertUtil.ToString(DRKazeiKubun); }
            set { DRKazeiKubun = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte DRKazeiKubun { get; set; }

        /// <summary>
        /// 貸方課税区分
        /// </summary>
        [DataMember(Name = "CRKazeiKubun")]
        private string CRKazeiKubunDataMember
        {
            get { return ConvertUtil.ToString(CRKazeiKubun); }
            set { CRKazeiKubun = ConvertUtil.ToByte(value); }
        }
        [IgnoreDataMember]
        public byte CRKazeiKubun { get; set; }

        /// <summary>
        /// 課目情報最終更新日
        /// </summary>
        [DataMember(Name = "Zero_UpdateDate")]
        private string TabKaiUpdateDateDataMember
        {
            get { return ConvertUtil.ToString(TabKaiUpdateDate); }
            // The last-update value is kept as an int, not a date type. No date validation or
            // parsing happens here, only an integer conversion of the text.
            set { TabKaiUpdateDate = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabKaiUpdateDate { get; set; }
    }

    /// <summary>
    /// 【受け取り用】 課目期首残高情報
    /// </summary>
    [DataContract]
    public class TabKaiKisyuZandaka
    {
        /// <summary>
        /// 課目ID
        /// </summary>
        [DataMember(Name = "Zero_KMKID")]
        private string TabkaiKmkIdDataMember
        {
            // TabKaiKisyuZandaka identifies each balance row by the two converted ids,
            // "Zero_KMKID" and "Zero_Account_Id", followed by four amounts.
            get { return ConvertUtil.ToString(TabkaiKmkId); }
            set { TabkaiKmkId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabkaiKmkId { get; set; }

        /// <summary>
        /// 口座ID
        /// </summary>
        [DataMember(Name = "Zero_Account_Id")]
        private string TabkaiKozIdDataMember
        {
            get { return ConvertUtil.ToString(TabkaiKozId); }
            set { TabkaiKozId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabkaiKozId { get; set; }

        /// <summary>
        /// 借方繰越合計
        /// </summary>
        [DataMember(Name = "DRKinZ")]
        private string DRKinZDataMember
        {
            get { return ConvertUtil.ToString(DRKinZ); }
            // Amounts are parsed into decimal, which holds base-10 digits exactly. For example,
            // "1234.50" becomes 1234.50 without binary rounding, and the outgoing text depends on
            // ConvertUtil.ToString of that decimal.
            set { DRKinZ = ConvertUtil.ToDecimal(value); }
        }
        [IgnoreDataMember]
        public decimal DRKinZ { get; set; }

        /// <summary>
        /// 借方発生金額
        /// </summary>
        [DataMember(Name = "DRKin")]
        private string DRKinDataMember
        {
            get { return ConvertUtil.ToString(DRKin); }
            // DRKin is converted like DRKinZ; the pair holds the debit side.
            set { DRKin = ConvertUtil.ToDecimal(value); }
        }
        [IgnoreDataMember]
        public decimal DRKin { get; set; }

        /// <summary>
        /// 貸方繰越合計
        /// </summary>
        [DataMember(Name = "CRKinZ")]
        private string CRKinZDataMember
        {
            get { return ConvertUtil.ToString(CRKinZ); }
            // CRKinZ and CRKin mirror the two debit fields for the credit side, with the same
            // decimal conversion.
            set { CRKinZ = ConvertUtil.ToDecimal(value); }
        }
        [IgnoreDataMember]
        public decimal CRKinZ { get; set; }

        /// <summary>
        /// 貸方発生金額
        /// </summary>
        [DataMember(Name = "CRKin")]
        private string CRKinDataMember
        {
            get { return ConvertUtil.ToString(CRKin); }
            set { CRKin = ConvertUtil.ToDecimal(value); }
        }
        [IgnoreDataMember]
        public decimal CRKin { get; set; }
    }

    /// <summary>
    /// 【受け取り用】 口座情報
    /// </summary>
    [DataContract]
    public class TabkaiAccount
    {

        /// <summary>
        /// 課目ID
        /// </summary>
        [DataMember(Name = "Zero_KMKID")]
        private string TabkaiKmkIdDataMember
        {
            // TabkaiAccount reuses the "Zero_KMKID" and "Zero_Account_Id" wire names and int
            // conversions seen in TabKaiKisyuZandaka.
            get { return ConvertUtil.ToString(TabkaiKmkId); }
            set { TabkaiKmkId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabkaiKmkId { get; set; }

        /// <summary>
        /// 口座ID
        /// </summary>
        [DataMember(Name = "Zero_Account_Id")]
        private string TabkaiKozIdDataMember
        {
            get { return ConvertUtil.ToString(TabkaiKozId); }
            set { TabkaiKozId = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabkaiKozId { get; set; }

        /// <summary>
        /// 口座作業区分
        /// </summary>
        [DataMember(Name = "ZeroWorkKubun")]
        private string KozUpdateStatusDataMember
        {
            get { return ConvertUtil.ToString(KozUpdateStatus); }
            // KozUpdateStatus reads the same "ZeroWorkKubun" wire field that TabKaiKamoku maps to
            // KmkUpdateStatus, converted to int in the same way.
            set { KozUpdateStatus = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int KozUpdateStatus { get; set; }

        /// <summary>
        /// 口座名
        /// </summary>
        [DataMember(Name = "Zero_Account_Nm")]
        private string TabkaiKozNameDataMember
        {
            get { return ConvertUtil.ToString(TabkaiKozName); }
            // The account name remains a string; "Zero_Account_Nm" is the only wire name tying it
            // to TabkaiKozName.
            set { TabkaiKozName = ConvertUtil.ToString(value); }
        }
        [IgnoreDataMember]
        public string TabkaiKozName { get; set; }

        /// <summary>
        /// 課目情報最終更新日
        /// </summary>
        [DataMember(Name = "Zero_UpdateDate")]
        private string TabKaiUpdateDateDataMember
        {
            get { return ConvertUtil.ToString(TabKaiUpdateDate); }
            // As in TabKaiKamoku, "Zero_UpdateDate" is parsed to a plain int, and the same
            // conversion runs in both directions.
            set { TabKaiUpdateDate = ConvertUtil.ToInt32(value); }
        }
        [IgnoreDataMember]
        public int TabKaiUpdateDate { get; set; }
    }
}
