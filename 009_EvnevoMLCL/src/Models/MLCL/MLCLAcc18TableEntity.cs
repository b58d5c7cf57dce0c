/*
 * Defines the record written out by data-contract serialization and the COM-visible structs that
 * carry the same data in from unmanaged callers, matching the parameters of IMLCLAcc18Model.Send.
 * MLCLAcc18TableEntity holds passbook, journal and master fields side by side, keyed by
 * PartitionKey and RowKey. Each Guid and long value lives in a public property the serializer
 * ignores. For each of these, a pair of private properties writes the value as a string plus an
 * OData type annotation named "<field>@odata.type". Int and string members are serialized
 * directly. The three structs use the default sequential layout, so their field order and
 * MarshalAs types are the contract with the COM side.
 */
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.Models.MLCL
{
    /// <summary>
    /// Only members marked DataMember are serialized, so the public Guid and long properties marked
    /// IgnoreDataMember never appear under their own names; their private wrappers take those names
    /// instead.
    /// </summary>
    [DataContract]
    public class MLCLAcc18TableEntity
    {
        /// <summary>
        /// OData type name written beside every Guid value, so a reader parses the string as a Guid
        /// rather than as plain text.
        /// </summary>
        private const string EdmGuid = "Edm.Guid";
        /// <summary>
        /// OData type name written beside every long value; the value itself is sent as a string,
        /// so a 64-bit amount such as 9007199254740993 is not rounded by a reader that treats JSON
        /// numbers as doubles.
        /// </summary>
        private const string EdmInt64 = "Edm.Int64";

        /// <summary>
        /// Every string starts as empty, every number as 0 and every Guid as Guid.Empty, so a
        /// freshly built entity never serializes a null member and the Guid wrappers always have a
        /// value to format.
        /// </summary>
        public MLCLAcc18TableEntity()
        {
            this.PartitionKey = string.Empty;
            this.RowKey = string.Empty;
            this.PassbookName = string.Empty;
            this.AccountDisplayName = string.Empty;
            this.PassbookType = 0;
            this.IndustryCode = string.Empty;
            this.CompanyCode = string.Empty;
            this.BranchCode = string.Empty;
            this.ServiceCode = string.Empty;
            this.GoodsCode = string.Empty;
            this.AccountNo = string.Empty;
            this.CompanyName = string.Empty;
            this.BranchName = string.Empty;
            this.ServiceName = string.Empty;
            this.AccountKindName = string.Empty;
            this.OfflineBankCode = 0;
            this.DatId = System.Guid.Empty;
            this.OwnerId = System.Guid.Empty;
            this.PassbookId = System.Guid.Empty;
            this.IBMeisaiId = System.Guid.Empty;
            this.AddNo = 0;
            this.DealingType = 0;
            this.DealingRemarks = string.Empty;
            this.TorihikiDate = 0;
            this.DRKnjKmkName = string.Empty;
            this.DRHojKmkName = string.Empty;
            this.DRBmnName = string.Empty;
            this.DRKazeiKubun = 0;
            this.DRKin = 0;
            this.DRShohizeiKin = 0;
            this.DRZeishori = 0;
            this.DRShohizeiRate = 0;
            this.DRJigyoBunrui = 0;
            this.CRKnjKmkName = string.Empty;
            this.CRHojKmkName = string.Empty;
            this.CRBmnName = string.Empty;
            this.CRKazeiKubun = 0;
            this.CRKin = 0;
            this.CRShohizeiKin = 0;
            this.CRZeishori = 0;
            this.CRShohizeiRate = 0;
            this.CRJigyoBunrui = 0;
            this.Tekiyo = string.Empty;
            this.Fusen1 = 0;
            this.Fusen2 = 0;
            this.TorihikiKubun = 0;
            this.Memo = string.Empty;
            this.KishuDate = 0;
            this.KimatsuDate = 0;
            this.Kessanki = 0;
            this.CostKomokuYN = 0;
            this.ChukanKessan = 0;
            this.Gyoshu = 0;
            this.HojinKojinKubun = 0;
            this.KaishahouTaiou = 0;
            this.KojinSinkokuType = 0;
            this.NpoDataType = 0;
            this.CarDataType = 0;
            this.SaishinPostcode = string.Empty;
            this.KaishaSetsuritsuDate = 0;
            this.ShinkokuKubun = 0;
            this.JigyoBunrui = 0;
            this.Zeishori = 0;
            this.HasuShori = 0;
            this.KazeiShiireKojo = 0;
            this.KeiriHoshiki = 0;
            this.SendDateTime = string.Empty;
        }

        #region PartitionKey/RowKey

        /// <summary>
        /// Together with RowKey this forms the record's key; it stays empty unless the caller sets
        /// it before serializing.
        /// </summary>
        [DataMember]
        public string PartitionKey { get; set; }

        [DataMember]
        public string RowKey { get; set; }

        #endregion

        #region 基本レイアウト

        // ----- 口座情報 -----@1

        [DataMember]
        public string PassbookName { get; set; }

        [DataMember]
        public string AccountDisplayName { get; set; }

        [DataMember]
        public int PassbookType { get; set; }

        [DataMember]
        public string IndustryCode { get; set; }

        [DataMember]
        public string CompanyCode { get; set; }

        [DataMember]
        public string BranchCode { get; set; }

        [DataMember]
        public string ServiceCode { get; set; }

        [DataMember]
        public string GoodsCode { get; set; }

        [DataMember]
        public string AccountNo { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string BranchName { get; set; }

        [DataMember]
        public string ServiceName { get; set; }

        [DataMember]
        public string AccountKindName { get; set; }

        /// <summary>
        /// Holds the real value; the serializer reads and writes it only through
        /// OfflineBankCode_Type and OfflineBankCode_Value.
        /// </summary>
        [IgnoreDataMember]
        public long OfflineBankCode { get; set; }

        /// <summary>
        /// The getter always returns EdmInt64 whatever the field holds.
        /// </summary>
        [DataMember(Name = "OfflineBankCode@odata.type")]
        private string OfflineBankCode_Type
        {
            get
            {
                return EdmInt64;
            }
            // Left empty so the serializer has a setter to call when reading; the incoming
            // annotation is discarded because the type is fixed.
            set
            {
            }
        }

        [DataMember(Name = "OfflineBankCode")]
        private string OfflineBankCode_Value
        {
            get
            {
                return OfflineBankCode.ToString();
            }
            set
            {
                // Convert.ToInt64 turns a null string into 0 but throws FormatException on
                // non-numeric text and OverflowException beyond the long range, so a bad stored
                // value stops deserialization here.
                OfflineBankCode = System.Convert.ToInt64(value);
            }
        }

        /// <summary>
        /// Backing value for the DatId wrappers below; the same Guid pattern repeats for OwnerId,
        /// PassbookId and IBMeisaiId.
        /// </summary>
        [IgnoreDataMember]
        public System.Guid DatId { get; set; }

        [DataMember(Name = "DatId@odata.type")]
        private string DatId_Type
        {
            get
            {
                return EdmGuid;
            }
            set
            {
            }
        }

        [DataMember(Name = "DatId")]
        private string DatId_Value
        {
            get
            {
                // The "D" format gives the 36-character hyphenated form, in lower case, with no
                // braces.
                return DatId.ToString("D");
            }
            set
            {
                // new Guid accepts the hyphenated form and other standard layouts, throws
                // ArgumentNullException on null and FormatException on anything else.
                DatId = new System.Guid(value);
            }
        }

        // ----- 口座情報 -----@2

        [IgnoreDataMember]
        public System.Guid OwnerId { get; set; }

        [DataMember(Name = "OwnerId@odata.type")]
        private string OwnerId_Type
        {
            get
            {
                return EdmGuid;
            }
            set
            {
            }
        }

        [DataMember(Name = "OwnerId")]
        private string OwnerId_Value
        {
            get
            {
                return OwnerId.ToString("D");
            }
            set
            {
                OwnerId = new System.Guid(value);
            }
        }

        // ----- 口座情報 -----@2

        [IgnoreDataMember]
        public System.Guid PassbookId { get; set; }

        [DataMember(Name = "PassbookId@odata.type")]
        private string PassbookId_Type
        {
            get
            {
                return EdmGuid;
            }
            set
            {
            }
        }

        [DataMember(Name = "PassbookId")]
        private string PassbookId_Value
        {
            get
            {
                return PassbookId.ToString("D");
            }
            set
            {
                PassbookId = new System.Guid(value);
            }
        }

        // ------ 仕訳情報 -----@3

        [IgnoreDataMember]
        public System.Guid IBMeisaiId { get; set; }

        [DataMember(Name = "IBMeisaiId@odata.type")]
        private string IBMeisaiId_Type
        {
            get
            {
                return EdmGuid;
            }
            set
            {
            }
        }

        [DataMember(Name = "IBMeisaiId")]
        private string IBMeisaiId_Value
        {
            get
            {
                return IBMeisaiId.ToString("D");
            }
            set
            {
                IBMeisaiId = new System.Guid(value);
            }
        }

        /// <summary>
        /// From AddNo through Memo the names and types match MLCLAcc18ShiwakeInfo field for field,
        /// apart from DRKin, DRShohizeiKin, CRKin and CRShohizeiKin. Those four are longs and go
        /// through string wrappers here.
        /// </summary>
        [DataMember]
        public int AddNo { get; set; }

        [DataMember]
        public int DealingType { get; set; }

        [DataMember]
        public string DealingRemarks { get; set; }

        [DataMember]
        public int TorihikiDate { get; set; }

        [DataMember]
        public string DRKnjKmkName { get; set; }

        [DataMember]
        public string DRHojKmkName { get; set; }

        [DataMember]
        public string DRBmnName { get; set; }

        [DataMember]
        public int DRKazeiKubun { get; set; }

        /// <summary>
        /// Backing value for the DRKin pair; DRShohizeiKin, CRKin and CRShohizeiKin below follow
        /// the identical long-as-string pattern with EdmInt64.
        /// </summary>
        [IgnoreDataMember]
        public long DRKin { get; set; }

        [DataMember(Name = "DRKin@odata.type")]
        private string DRKin_Type
        {
            get
            {
                return EdmInt64;
            }
            set
            {
            }
        }

        [DataMember(Name = "DRKin")]
        private string DRKin_Value
        {
            get
            {
                // long.ToString() gives plain digits with a leading minus for negatives, so -1500
                // is sent as "-1500".
                return DRKin.ToString();
            }
            set
            {
                // Same Convert.ToInt64 rules as for OfflineBankCode: null becomes 0, while
                // malformed or out-of-range text throws.
                DRKin = System.Convert.ToInt64(value);
            }
        }

        [IgnoreDataMember]
        public long DRShohizeiKin { get; set; }

        [DataMember(Name = "DRShohizeiKin@odata.type")]
        private string DRShohizeiKin_Type
        {
            get
            {
                return EdmInt64;
            }
            set
            {
            }
        }

        [DataMember(Name = "DRShohizeiKin")]
        private string DRShohizeiKin_Value
        {
            get
            {
                return DRShohizeiKin.ToString();
            }
            set
            {
                DRShohizeiKin = System.Convert.ToInt64(value);
            }
        }

        [DataMember]
        public int DRZeishori { get; set; }

        [DataMember]
        public int DRShohizeiRate { get; set; }

        [DataMember]
        public int DRJigyoBunrui { get; set; }

        [DataMember]
        public string CRKnjKmkName { get; set; }

        [DataMember]
        public string CRHojKmkName { get; set; }

        [DataMember]
        public string CRBmnName { get; set; }

        [DataMember]
        public int CRKazeiKubun { get; set; }

        /// <summary>
        /// The CR members mirror the DR members one to one; a new field on one side needs its twin
        /// and, if it is a long or Guid, its own pair of wrappers.
        /// </summary>
        [IgnoreDataMember]
        public long CRKin { get; set; }

        [DataMember(Name = "CRKin@odata.type")]
        private string CRKin_Type
        {
            get
            {
                return EdmInt64;
            }
            set
            {
            }
        }

        [DataMember(Name = "CRKin")]
        private string CRKin_Value
        {
            get
            {
                return CRKin.ToString();
            }
            set
            {
                CRKin = System.Convert.ToInt64(value);
            }
        }

        [IgnoreDataMember]
        public long CRShohizeiKin { get; set; }

        [DataMember(Name = "CRShohizeiKin@odata.type")]
        private string CRShohizeiKin_Type
        {
            get
            {
                return EdmInt64;
            }
            set
            {
            }
        }

        [DataMember(Name = "CRShohizeiKin")]
        private string CRShohizeiKin_Value
        {
            get
            {
                return CRShohizeiKin.ToString();
            }
            set
            {
                CRShohizeiKin = System.Convert.ToInt64(value);
            }
        }

        [DataMember]
        public int CRZeishori { get; set; }

        [DataMember]
        public int CRShohizeiRate { get; set; }

        [DataMember]
        public int CRJigyoBunrui { get; set; }

        [DataMember]
        public string Tekiyo { get; set; }

        [DataMember]
        public int Fusen1 { get; set; }

        [DataMember]
        public int Fusen2 { get; set; }

        [DataMember]
        public int TorihikiKubun { get; set; }

        [DataMember]
        public string Memo { get; set; }

        #endregion

        #region マスター情報
        /// <summary>
        /// From KishuDate through KeiriHoshiki the names and types match MLCLAcc18DataInfo one to
        /// one.
        /// </summary>
        [DataMember]
        public int KishuDate { get; set; }

        [DataMember]
        public int KimatsuDate { get; set; }

        [DataMember]
        public int Kessanki { get; set; }

        [DataMember]
        public int CostKomokuYN { get; set; }

        [DataMember]
        public int ChukanKessan { get; set; }

        [DataMember]
        public int Gyoshu { get; set; }

        [DataMember]
        public int HojinKojinKubun { get; set; }

        [DataMember]
        public int KaishahouTaiou { get; set; }

        [DataMember]
        public int KojinSinkokuType { get; set; }

        [DataMember]
        public int NpoDataType { get; set; }

        [DataMember]
        public int CarDataType { get; set; }

        [DataMember]
        public string SaishinPostcode { get; set; }

        [DataMember]
        public int KaishaSetsuritsuDate { get; set; }

        [DataMember]
        public int ShinkokuKubun { get; set; }

        [DataMember]
        public int JigyoBunrui { get; set; }

        [DataMember]
        public int Zeishori { get; set; }

        [DataMember]
        public int HasuShori { get; set; }

        [DataMember]
        public int KazeiShiireKojo { get; set; }

        [DataMember]
        public int KeiriHoshiki { get; set; }

        /// <summary>
        /// SendDateTime has no counterpart in any of the three structs, so it must be set on the
        /// entity itself; otherwise it stays empty.
        /// </summary>
        [DataMember]
        public string SendDateTime { get; set; }
        #endregion

    }
}

#region COMIF用構造体
namespace Evnevo.MLCL.ComDef
{
    /// <summary>
    /// Passed by ref to Send, so changes made to its fields during the call are visible to the
    /// caller afterwards.
    /// </summary>
    [ComVisible(true)]
    public struct MLCLAcc18DataInfo
    {
        #region マスター系
        /// <summary>
        /// Each int is marshaled as a 4-byte signed integer, matching the C# int exactly, so no
        /// value is narrowed or widened at the COM boundary.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int KishuDate;

        [MarshalAs(UnmanagedType.I4)]
        public int KimatsuDate;

        [MarshalAs(UnmanagedType.I4)]
        public int Kessanki;

        [MarshalAs(UnmanagedType.I4)]
        public int CostKomokuYN;

        [MarshalAs(UnmanagedType.I4)]
        public int ChukanKessan;

        [MarshalAs(UnmanagedType.I4)]
        public int Gyoshu;

        [MarshalAs(UnmanagedType.I4)]
        public int HojinKojinKubun;

        [MarshalAs(UnmanagedType.I4)]
        public int KaishahouTaiou;

        [MarshalAs(UnmanagedType.I4)]
        public int KojinSinkokuType;

        [MarshalAs(UnmanagedType.I4)]
        public int NpoDataType;

        [MarshalAs(UnmanagedType.I4)]
        public int CarDataType;

        /// <summary>
        /// Strings cross the boundary as BSTRs; adding, removing or reordering fields in this
        /// struct shifts the sequential layout the COM caller was built against.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string SaishinPostcode;

        [MarshalAs(UnmanagedType.I4)]
        public int KaishaSetsuritsuDate;

        [MarshalAs(UnmanagedType.I4)]
        public int ShinkokuKubun;

        [MarshalAs(UnmanagedType.I4)]
        public int JigyoBunrui;

        [MarshalAs(UnmanagedType.I4)]
        public int Zeishori;

        [MarshalAs(UnmanagedType.I4)]
        public int HasuShori;

        [MarshalAs(UnmanagedType.I4)]
        public int KazeiShiireKojo;

        [MarshalAs(UnmanagedType.I4)]
        public int KeiriHoshiki;
        #endregion
    }

    /// <summary>
    /// Sent to Send as an array, one element per passbook.
    /// </summary>
    [ComVisible(true)]
    public struct MLCLAcc18PassbookInfo
    {
        #region 基本レイアウト
        // ----- 口座情報 -----@1
        public System.Guid PassbookSid;

        /// <summary>
        /// The identifier fields PassbookSid and OwnerSid have no MarshalAs and use the default
        /// Guid marshaling as a 16-byte GUID structure.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string PassbookName;

        [MarshalAs(UnmanagedType.BStr)]
        public string AccountDisplayName;

        [MarshalAs(UnmanagedType.I4)]
        public int PassbookType;

        /// <summary>
        /// The entity has no member named OwnerSid or PassbookSid; its Guid members are OwnerId and
        /// PassbookId.
        /// </summary>
        public System.Guid OwnerSid;

        [MarshalAs(UnmanagedType.BStr)]
        public string IndustryCode;

        [MarshalAs(UnmanagedType.BStr)]
        public string CompanyCode;

        [MarshalAs(UnmanagedType.BStr)]
        public string BranchCode;

        [MarshalAs(UnmanagedType.BStr)]
        public string ServiceCode;

        [MarshalAs(UnmanagedType.BStr)]
        public string GoodsCode;

        [MarshalAs(UnmanagedType.BStr)]
        public string AccountNo;

        [MarshalAs(UnmanagedType.BStr)]
        public string CompanyName;

        [MarshalAs(UnmanagedType.BStr)]
        public string BranchName;

        [MarshalAs(UnmanagedType.BStr)]
        public string ServiceName;

        [MarshalAs(UnmanagedType.BStr)]
        public string AccountKindName;

        /// <summary>
        /// I8 keeps the full 64-bit range, matching the long OfflineBankCode on the entity.
        /// </summary>
        [MarshalAs(UnmanagedType.I8)]
        public long OfflineBankCode;
        #endregion
    }

    /// <summary>
    /// Sent to Send as an array, one element per journal row; its four Guid fields match DatId,
    /// OwnerId, PassbookId and IBMeisaiId on the entity.
    /// </summary>
    [ComVisible(true)]
    public struct MLCLAcc18ShiwakeInfo
    {
        #region 基本レイアウト
        // ----- 口座情報 -----@1
        public System.Guid DatId;

        // ----- 口座情報 -----@2

        public System.Guid OwnerId;

        // ----- 口座情報 -----@2

        public System.Guid PassbookId;

        // ------ 仕訳情報 -----@3
        public System.Guid IBMeisaiId;

        /// <summary>
        /// Fields from here keep the same order as the entity's journal section; as with the other
        /// structs, the sequential layout means order here matters to the COM caller while order on
        /// the entity does not.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int AddNo;

        [MarshalAs(UnmanagedType.I4)]
        public int DealingType;

        [MarshalAs(UnmanagedType.BStr)]
        public string DealingRemarks;

        [MarshalAs(UnmanagedType.I4)]
        public int TorihikiDate;

        [MarshalAs(UnmanagedType.BStr)]
        public string DRKnjKmkName;

        [MarshalAs(UnmanagedType.BStr)]
        public string DRHojKmkName;

        [MarshalAs(UnmanagedType.BStr)]
        public string DRBmnName;

        [MarshalAs(UnmanagedType.I4)]
        public int DRKazeiKubun;

        /// <summary>
        /// The four amount fields are I8 here and reach the entity as longs, where they are
        /// serialized as strings with an Edm.Int64 annotation.
        /// </summary>
        [MarshalAs(UnmanagedType.I8)]
        public long DRKin;

        [MarshalAs(UnmanagedType.I8)]
        public long DRShohizeiKin;

        [MarshalAs(UnmanagedType.I4)]
        public int DRZeishori;

        [MarshalAs(UnmanagedType.I4)]
        public int DRShohizeiRate;

        [MarshalAs(UnmanagedType.I4)]
        public int DRJigyoBunrui;

        [MarshalAs(UnmanagedType.BStr)]
        public string CRKnjKmkName;

        [MarshalAs(UnmanagedType.BStr)]
        public string CRHojKmkName;

        [MarshalAs(UnmanagedType.BStr)]
        public string CRBmnName;

        [MarshalAs(UnmanagedType.I4)]
        public int CRKazeiKubun;

        [MarshalAs(UnmanagedType.I8)]
        public long CRKin;

        [MarshalAs(UnmanagedType.I8)]
        public long CRShohizeiKin;

        [MarshalAs(UnmanagedType.I4)]
        public int CRZeishori;

        [MarshalAs(UnmanagedType.I4)]
        public int CRShohizeiRate;

        [MarshalAs(UnmanagedType.I4)]
        public int CRJigyoBunrui;

        [MarshalAs(UnmanagedType.BStr)]
        public string Tekiyo;

        [MarshalAs(UnmanagedType.I4)]
        public int Fusen1;

        [MarshalAs(UnmanagedType.I4)]
        public int Fusen2;

        [MarshalAs(UnmanagedType.I4)]
        public int TorihikiKubun;

        /// <summary>
        /// Memo is the last field of the sequential layout, so new fields appended after it leave
        /// the offsets of all earlier fields unchanged.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Memo;
        #endregion
    }
}
#endregion
