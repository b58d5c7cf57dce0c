/*
 * One downloaded file entry, plus a list type that holds DownloadImageDataEx items. Each public
 * property is ignored by the serializer, and a private wrapper carries it under the same wire
 * name. Only FileName and Memo pass through ToStringExt. Every other wrapper, including the one
 * for the file content held in FileData as a string, hands its value over unchanged.
 */
using Evnevo.VCAM.Extensions;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace Evnevo.VCAM.Web.Result
{
    /// <summary>
    /// Entry for one file: identifiers such as UniKCd, Uuid, GroupNo, RelationNo and JunNo, the
    /// file name and content, the Euler fields, a memo and the PDF fields.
    /// </summary>
    [DataContract]
    internal class DownloadImageData
    {
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public DownloadImageData()
        {
            // Numeric fields start at 0 here, unlike the -1 defaults in the request classes, so an
            // unset UniKCd reads as 0.
            UniKCd = 0;
            Uuid = null;
            GroupNo = 0;
            RelationNo = 0;
            JunNo = 0;
            Kind = 0;
            EviNo = null;
            Edited = 0;
            NendoId = null;
            FileName = null;
            // FileData stays null until a response fills it.
            FileData = null;
            EulerForm = 0;
            EulerNames = null;
            EulerDates = null;
            EulerPrices = null;
            Memo = null;
            PdfJunNo = 0;
            PdfShoruiCount = 0;
            PdfSentoEviNo = null;
        }

        /// <summary>
        /// Serialized under "UniKCd". The public UniKCd property is ignored, so this wrapper is the
        /// only member written under that key.
        /// </summary>
        [DataMember(Name = "UniKCd")]
        long UniKCdDataMember { get { return UniKCd; } set { UniKCd = value; } }

        [IgnoreDataMember]
        public long UniKCd { get; set; }

        [DataMember(Name = "Uuid")]
        string UuidDataMember { get { return Uuid; } set { Uuid = value; } }

        [IgnoreDataMember]
        public string Uuid { get; set; }

        /// <summary>
        /// GroupNo is a long, while RelationNo and JunNo below are shorts, so each wrapper's type
        /// fixes the range the value can hold.
        /// </summary>
        [DataMember(Name = "GroupNo")]
        long GroupNoDataMember { get { return GroupNo; } set { GroupNo = value; } }

        [IgnoreDataMember]
        public long GroupNo { get; set; }

        [DataMember(Name = "RelationNo")]
        short RelationNoDataMember { get { return RelationNo; } set { RelationNo = value; } }

        [IgnoreDataMember]
        public short RelationNo { get; set; }

        [DataMember(Name = "JunNo")]
        short JunNoDataMember { get { return JunNo; } set { JunNo = value; } }

        [IgnoreDataMember]
        public short JunNo { get; set; }

        [DataMember(Name = "Kind")]
        short KindDataMember { get { return Kind; } set { Kind = value; } }

        [IgnoreDataMember]
        public short Kind { get; set; }

        [DataMember(Name = "EviNo")]
        string EviNoDataMember { get { return EviNo; } set { EviNo = value; } }

        [IgnoreDataMember]
        public string EviNo { get; set; }

        /// <summary>
        /// Edited is a byte, so values outside 0 to 255 cannot be held.
        /// </summary>
        [DataMember(Name = "Edited")]
        byte EditedDataMember { get { return Edited; } set { Edited = value; } }

        [IgnoreDataMember]
        public byte Edited { get; set; }

        [DataMember(Name = "NendoId")]
        string NendoIdDataMember { get { return NendoId; } set { NendoId = value; } }

        [IgnoreDataMember]
        public string NendoId { get; set; }

        /// <summary>
        /// FileName goes through ToStringExt both ways, unlike FileData just below.
        /// </summary>
        [DataMember(Name = "FileName")]
        string FileNameDataMember { get { return FileName.ToStringExt(); } set { FileName = value.ToStringExt(); } }


        [IgnoreDataMember]
        public string FileName { get; set; }

        /// <summary>
        /// Content is passed through untouched, so whatever text form the server sends is kept
        /// exactly.
        /// </summary>
        [DataMember(Name = "FileData")]
        string FileDataDataMember { get { return FileData; } set { FileData = value; } }

        [IgnoreDataMember]
        public string FileData { get; set; }

        /// <summary>
        /// EulerForm is a short, and the three Euler lists below are separate string lists.
        /// </summary>
        [DataMember(Name = "EulerForm")]
        short EulerFormDataMember { get { return EulerForm; } set { EulerForm = value; } }

        [IgnoreDataMember]
        public short EulerForm { get; set; }

        /// <summary>
        /// Returns the same list instance rather than a copy, so changes to EulerNames show up in
        /// what is serialized.
        /// </summary>
        [DataMember(Name = "EulerNames")]
        List<string> EulerNamesDataMember { get { return EulerNames; } set { EulerNames = value; } }

        [IgnoreDataMember]
        public List<string> EulerNames { get; set; }

        [DataMember(Name = "EulerDates")]
        List<string> EulerDatesDataMember { get { return EulerDates; } set { EulerDates = value; } }

        [IgnoreDataMember]
        public List<string> EulerDates { get; set; }

        [DataMember(Name = "EulerPrices")]
        List<string> EulerPricesDataMember { get { return EulerPrices; } set { EulerPrices = value; } }

        [IgnoreDataMember]
        public List<string> EulerPrices { get; set; }

        /// <summary>
        /// Memo passes through ToStringExt in both directions, like FileName.
        /// </summary>
        [DataMember(Name = "Memo")]
        string MemoDataMember { get { return Memo.ToStringExt(); } set { Memo = value.ToStringExt(); } }

        [IgnoreDataMember]
        public string Memo { get; set; }

        /// <summary>
        /// The PDF fields start at 0 or null and are copied through without conversion.
        /// </summary>
        [DataMember(Name = "PdfJunNo")]
        short PdfJunNoDataMember { get { return PdfJunNo; } set { PdfJunNo = value; } }

        [IgnoreDataMember]
        public short PdfJunNo { get; set; }

        [DataMember(Name = "PdfShoruiCount")]
        short PdfShoruiCountDataMember { get { return PdfShoruiCount; } set { PdfShoruiCount = value; } }

        [IgnoreDataMember]
        public short PdfShoruiCount { get; set; }

        [DataMember(Name = "PdfSentoEviNo")]
        string PdfSentoEviNoDataMember { get { return PdfSentoEviNo; } set { PdfSentoEviNo = value; } }

        [IgnoreDataMember]
        public string PdfSentoEviNo { get; set; }
    }

    /// <summary>
    /// Typed list of DownloadImageDataEx items. The three constructors only forward to the matching
    /// List constructors: empty, copy from a sequence, or preset capacity.
    /// </summary>
    internal class DownloadListExResult : List<DownloadImageDataEx>
    {
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public DownloadListExResult() : base() { }
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public DownloadListExResult(IEnumerable<DownloadImageDataEx> collection) : base(collection) { }
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public DownloadListExResult(int capacity) : base(capacity) { }
    }
}
