/*
 * Defines the shapes of download and status data exchanged with a server. The image records
 * DownloadImageDataEx and DownloadImageData share identification, file and PDF fields; the Ex form
 * carries a list of ShiwakePresume entries where the other carries EulerForm and three string
 * lists. DownloadListExResult and DownloadListResult are plain List<T> subclasses holding those
 * records, and the smaller result classes each wrap a few counters or flags. In every class with
 * private wrappers, the wrapper carries the [DataMember] key and forwards to a public property
 * marked [IgnoreDataMember], so code reads the public side while serializers see only the
 * wrappers.
 */
namespace Evnevo.VCAM.Web.Result
{
    using Evnevo.VCAM.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// サーバー通信結果クラス
    /// </summary>
    [DataContract]
    class DownloadImageDataEx
    {
        /// <summary>
        /// Because the class is [DataContract], only [DataMember] members go on the wire, private
        /// ones included, and the key is the Name given here rather than the property name.
        /// </summary>
        [DataMember(Name = "UniCCd")]
        private long UniCCdDataMember
        {
            get { return this.UniCCd; }
            set { UniCCd = value; }
        }
        [DataMember(Name = "UniKCd")]
        private long UniKCdDataMember
        {
            get { return this.UniKCd; }
            set { UniKCd = value; }
        }
        /// <summary>
        /// Uuid, EviNo, NendoId, FileData, SeekKey and PdfSentoEviNo are copied raw in both
        /// directions, so a null or missing value stays null; only FileName and Memo pass through
        /// ToStringExt.
        /// </summary>
        [DataMember(Name = "Uuid")]
        private string UuidDataMember
        {
            get { return this.Uuid; }
            set { Uuid = value; }
        }
        [DataMember(Name = "GroupNo")]
        private long GroupNoDataMember
        {
            get { return this.GroupNo; }
            set { GroupNo = value; }
        }
        /// <summary>
        /// RelationNo, JunNo, Kind, PdfJunNo and PdfShoruiCount are 16-bit, so a number outside
        /// -32768 to 32767 cannot be read into them.
        /// </summary>
        [DataMember(Name = "RelationNo")]
        private short RelationNoDataMember
        {
            get { return this.RelationNo; }
            set { RelationNo = value; }
        }
        [DataMember(Name = "JunNo")]
        private short JunNoDataMember
        {
            get { return this.JunNo; }
            set { JunNo = value; }
        }
        [DataMember(Name = "Kind")]
        private short KindDataMember
        {
            get { return this.Kind; }
            set { Kind = value; }
        }
        [DataMember(Name = "EviNo")]
        private string EviNoDataMember
        {
            get { return this.EviNo; }
            set { EviNo = value; }
        }
        /// <summary>
        /// Edited is a byte, so only 0 to 255 fits; the class gives no meaning to particular
        /// values.
        /// </summary>
        [DataMember(Name = "Edited")]
        private byte EditedDataMember
        {
            get { return this.Edited; }
            set { Edited = value; }
        }
        [DataMember(Name = "NendoId")]
        private string NendoIdDataMember
        {
            get { return this.NendoId; }
            set { NendoId = value; }
        }
        /// <summary>
        /// The value written is what ToStringExt returns for the stored name, and the value stored
        /// on reading is ToStringExt of what arrived, not necessarily the raw text.
        /// </summary>
        [DataMember(Name = "FileName")]
        private string FileNameDataMember
        {
            get { return this.FileName.ToStringExt(); }
            set { FileName = value.ToStringExt(); }
        }
        /// <summary>
        /// FileData is a string and Length a separate long; nothing here derives one from the
        /// other, so a caller that changes FileData must set Length itself.
        /// </summary>
        [DataMember(Name = "FileData")]
        private string FileDataDataMember
        {
            get { return this.FileData; }
            set { FileData = value; }
        }
        [DataMember(Name = "Length")]
        private long LengthDataMember
        {
            get { return this.Length; }
            set { Length = value; }
        }
        /// <summary>
        /// SeekKey is not set in the constructor but, as a string, still starts null.
        /// </summary>
        [DataMember(Name = "SeekKey")]
        private string SeekKeyDataMember
        {
            get { return this.SeekKey; }
            set { SeekKey = value; }
        }
        /// <summary>
        /// The getter returns the list instance the object holds and the setter stores the one it
        /// is given, so edits through either side affect both.
        /// </summary>
        [DataMember(Name = "ShiwakeList")]
        private List<ShiwakePresume> ShiwakeListDataMember
        {
            get { return this.ShiwakeList; }
            set { ShiwakeList = value; }
        }
        [DataMember(Name = "Memo")]
        private string MemoDataMember
        {
            get { return this.Memo.ToStringExt(); }
            set { Memo = value.ToStringExt(); }
        }
        /// <summary>
        /// PdfJunNo, PdfShoruiCount and PdfSentoEviNo form a group that appears with the same keys
        /// at the end of both image record classes.
        /// </summary>
        [DataMember(Name = "PdfJunNo")]
        private short PdfJunNoDataMember
        {
            get { return this.PdfJunNo; }
            set { PdfJunNo = value; }
        }
        [DataMember(Name = "PdfShoruiCount")]
        private short PdfShoruiCountDataMember
        {
            get { return this.PdfShoruiCount; }
            set { PdfShoruiCount = value; }
        }
        [DataMember(Name = "PdfSentoEviNo")]
        private string PdfSentoEviNoDataMember
        {
            get { return this.PdfSentoEviNo; }
            set { PdfSentoEviNo = value; }
        }
        /// <summary>
        /// The public properties below are what other code uses; [IgnoreDataMember] keeps them off
        /// the wire, so each key is written once, through its wrapper.
        /// </summary>
        [IgnoreDataMember]
        public long UniCCd { get; set; }
        [IgnoreDataMember]
        public long UniKCd { get; set; }
        [IgnoreDataMember]
        public string Uuid { get; set; }
        [IgnoreDataMember]
        public long GroupNo { get; set; }
        [IgnoreDataMember]
        public Int16 RelationNo { get; set; }
        [IgnoreDataMember]
        public Int16 JunNo { get; set; }
        [IgnoreDataMember]
        public Int16 Kind { get; set; }
        [IgnoreDataMember]
        public string EviNo { get; set; }
        [IgnoreDataMember]
        public byte Edited { get; set; }
        [IgnoreDataMember]
        public string NendoId { get; set; }
        [IgnoreDataMember]
        public string FileName { get; set; }
        [IgnoreDataMember]
        public string FileData { get; set; }
        [IgnoreDataMember]
        public long Length { get; set; }
        [IgnoreDataMember]
        public string SeekKey { get; set; }
        /// <summary>
        /// Null unless the wire data or a caller supplies a list, so code that iterates it must
        /// check for null first.
        /// </summary>
        [IgnoreDataMember]
        public List<ShiwakePresume> ShiwakeList { get; set; }
        [IgnoreDataMember]
        public string Memo { get; set; }
        [IgnoreDataMember]
        public Int16 PdfJunNo { get; set; }
        [IgnoreDataMember]
        public Int16 PdfShoruiCount { get; set; }
        [IgnoreDataMember]
        public string PdfSentoEviNo { get; set; }

        /// <summary>
        /// インスタンス生成しながら各値の初期化を行うコンストラクタ
        /// </summary>
        public DownloadImageDataEx()
        {
            // Numbers start at 0 and strings and the list at null; a serializer that creates the
            // object without running constructors ends with the same values, since these all match
            // the type defaults.
            this.UniCCd = (long)0;
            this.UniKCd = (long)0;
            this.Uuid = null;
            this.GroupNo = (long)0;
            this.RelationNo = (Int16)0;
            this.JunNo = (Int16)0;
            this.Kind = (Int16)0;
            this.EviNo = null;
            this.Edited = (byte)0;
            this.NendoId = null;
            this.FileName = null;
            this.FileData = null;
            this.Length = (long)0;
            this.ShiwakeList = null;
            this.Memo = null;
            this.PdfJunNo = (Int16)0;
            this.PdfShoruiCount = (Int16)0;
            this.PdfSentoEviNo = null;
        }
    }
    /// <summary>
    /// Unlike the other classes, the [DataMember] marks sit on public auto-properties with no
    /// wrapper and no constructor, so values map straight to snake_case keys identical to the
    /// property names, and absent keys leave 0 or null.
    /// </summary>
    [DataContract]
    public class ShiwakePresume
    {
        /// <summary>
        /// dent_no, gyo_no and dent_date are plain ints; nothing here checks their range or that a
        /// pair of dent_no and gyo_no is unique.
        /// </summary>
        [DataMember(Name = "dent_no")]
        public int dent_no { get; set; }

        [DataMember(Name = "gyo_no")]
        public int gyo_no { get; set; }

        [DataMember(Name = "dent_date")]
        public int dent_date { get; set; }

        /// <summary>
        /// The dr_ group of thirteen members, from dr_kmk_code to dr_shohizei, is repeated field
        /// for field by the cr_ group below, with the same types and key patterns.
        /// </summary>
        [DataMember(Name = "dr_kmk_code")]
        public int dr_kmk_code { get; set; }

        [DataMember(Name = "dr_kmk_name")]
        public string dr_kmk_name { get; set; }

        [DataMember(Name = "dr_hoj_kmk_code")]
        public int dr_hoj_kmk_code { get; set; }

        [DataMember(Name = "dr_hoj_kmk_name")]
        public string dr_hoj_kmk_name { get; set; }

        [DataMember(Name = "dr_bmn_code")]
        public int dr_bmn_code { get; set; }

        [DataMember(Name = "dr_bmn_name")]
        public string dr_bmn_name { get; set; }

        [DataMember(Name = "dr_kazei_kubun_code")]
        public int dr_kazei_kubun_code { get; set; }

        [DataMember(Name = "dr_jigyo_bunrui_code")]
        public int dr_jigyo_bunrui_code { get; set; }

        [DataMember(Name = "dr_zei_shori_code")]
        public int dr_zei_shori_code { get; set; }

        /// <summary>
        /// keikasochi_code and zeiritsu are strings while the other codes are ints, so their wire
        /// values are kept as text and not parsed as numbers here.
        /// </summary>
        [DataMember(Name = "dr_keikasochi_code")]
        public string dr_keikasochi_code { get; set; }

        [DataMember(Name = "dr_zeiritsu")]
        public string dr_zeiritsu { get; set; }

        /// <summary>
        /// kingaku and shohizei are Int64, so amounts beyond the int range still fit.
        /// </summary>
        [DataMember(Name = "dr_kingaku")]
        public Int64 dr_kingaku { get; set; }

        [DataMember(Name = "dr_shohizei")]
        public Int64 dr_shohizei { get; set; }

        [DataMember(Name = "cr_kmk_code")]
        public int cr_kmk_code { get; set; }

        [DataMember(Name = "cr_kmk_name")]
        public string cr_kmk_name { get; set; }

        [DataMember(Name = "cr_hoj_kmk_code")]
        public int cr_hoj_kmk_code { get; set; }

        [DataMember(Name = "cr_hoj_kmk_name")]
        public string cr_hoj_kmk_name { get; set; }

        [DataMember(Name = "cr_bmn_code")]
        public int cr_bmn_code { get; set; }

        [DataMember(Name = "cr_bmn_name")]
        public string cr_bmn_name { get; set; }

        [DataMember(Name = "cr_kazei_kubun_code")]
        public int cr_kazei_kubun_code { get; set; }

        [DataMember(Name = "cr_jigyo_bunrui_code")]
        public int cr_jigyo_bunrui_code { get; set; }

        [DataMember(Name = "cr_zei_shori_code")]
        public int cr_zei_shori_code { get; set; }

        [DataMember(Name = "cr_keikasochi_code")]
        public string cr_keikasochi_code { get; set; }

        [DataMember(Name = "cr_zeiritsu")]
        public string cr_zeiritsu { get; set; }

        [DataMember(Name = "cr_kingaku")]
        public Int64 cr_kingaku { get; set; }

        [DataMember(Name = "cr_shohizei")]
        public Int64 cr_shohizei { get; set; }

        /// <summary>
        /// tekiyo, hojo_tekiyo and memo pass through unchanged, with no ToStringExt step, so null
        /// stays null.
        /// </summary>
        [DataMember(Name = "tekiyo")]
        public string tekiyo { get; set; }

        [DataMember(Name = "hojo_tekiyo")]
        public string hojo_tekiyo { get; set; }

        [DataMember(Name = "memo")]
        public string memo { get; set; }

        /// <summary>
        /// fusen1 and fusen2 are Int16 and dent_shubetsu a byte, which limits the numbers each can
        /// read.
        /// </summary>
        [DataMember(Name = "fusen1")]
        public Int16 fusen1 { get; set; }

        [DataMember(Name = "fusen2")]
        public Int16 fusen2 { get; set; }

        [DataMember(Name = "dent_shubetsu")]
        public byte dent_shubetsu { get; set; }

        /// <summary>
        /// predict_id and transaction_no are strings, kept exactly as given.
        /// </summary>
        [DataMember(Name = "predict_id")]
        public string predict_id { get; set; }

        [DataMember(Name = "transaction_no")]
        public string transaction_no { get; set; }

    }

    /// <summary>
    /// Uses the same keys as DownloadImageDataEx from UniCCd to SeekKey and for Memo and the three
    /// Pdf members, but in place of ShiwakeList it carries EulerForm and three string lists.
    /// </summary>
    [DataContract]
    class DownloadImageData
    {
        [DataMember(Name = "UniCCd")]
        private long UniCCdDataMember
        {
            get { return this.UniCCd; }
            set { this.UniCCd = value; }
        }
        [DataMember(Name = "UniKCd")]
        private long UniKCdDataMember
        {
            get { return this.UniKCd; }
            set { this.UniKCd = value; }
        }
        [DataMember(Name = "Uuid")]
        private string UuidDataMember
        {
            get { return this.Uuid; }
            set { this.Uuid = value; }
        }
        [DataMember(Name = "GroupNo")]
        private long GroupNoDataMember
        {
            get { return this.GroupNo; }
            set { this.GroupNo = value; }
        }
        [DataMember(Name = "RelationNo")]
        private Int16 RelationNoDataMember
        {
            get { return this.RelationNo; }
            set { this.RelationNo = value; }
        }
        [DataMember(Name = "JunNo")]
        private Int16 JunNoDataMember
        {
            get { return this.JunNo; }
            set { this.JunNo = value; }
        }
        [DataMember(Name = "Kind")]
        private Int16 KindDataMember
        {
            get { return this.Kind; }
            set { this.Kind = value; }
        }
        [DataMember(Name = "EviNo")]
        private string EviNoDataMember
        {
            get { return this.EviNo; }
            set { this.EviNo = value; }
        }
        [DataMember(Name = "Edited")]
        private byte EditedDataMember
        {
            get { return this.Edited; }
            set { this.Edited = value; }
        }
        [DataMember(Name = "NendoId")]
        private string NendoIdDataMember
        {
            get { return this.NendoId; }
            set { this.NendoId = value; }
        }
        /// <summary>
        /// As in the Ex record, only FileName and Memo are run through ToStringExt; the other
        /// strings here are copied raw.
        /// </summary>
        [DataMember(Name = "FileName")]
        private string FileNameDataMember
        {
            get { return this.FileName.ToStringExt(); }
            set { this.FileName = value.ToStringExt(); }
        }
        [DataMember(Name = "FileData")]
        private string FileDataDataMember
        {
            get { return this.FileData; }
            set { this.FileData = value; }
        }
        [DataMember(Name = "Length")]
        private long LengthDataMember
        {
            get { return this.Length; }
            set { this.Length = value; }
        }
        [DataMember(Name = "SeekKey")]
        private string SeekKeyDataMember
        {
            get { return this.SeekKey; }
            set { this.SeekKey = value; }
        }
        [DataMember(Name = "EulerForm")]
        private Int16 EulerFormDataMember
        {
            get { return this.EulerForm; }
            set { this.EulerForm = value; }
        }
        /// <summary>
        /// EulerNames, EulerDates and EulerPrices are separate lists handed over by reference;
        /// nothing in this class ties their lengths together, so code pairing them by index must
        /// check each count.
        /// </summary>
        [DataMember(Name = "EulerNames")]
        private List<string> EulerNamesDataMember
        {
            get { return this.EulerNames; }
            set { this.EulerNames = value; }
        }
        [DataMember(Name = "EulerDates")]
        private List<string> EulerDatesDataMember
        {
            get { return this.EulerDates; }
            set { this.EulerDates = value; }
        }
        [DataMember(Name = "EulerPrices")]
        private List<string> EulerPricesDataMember
        {
            get { return this.EulerPrices; }
            set { this.EulerPrices = value; }
        }
        [DataMember(Name = "Memo")]
        private string MemoDataMember
        {
            get { return this.Memo.ToStringExt(); }
            set { this.Memo = value.ToStringExt(); }
        }
        [DataMember(Name = "PdfJunNo")]
        private Int16 PdfJunNoDataMember
        {
            get { return this.PdfJunNo; }
            set { this.PdfJunNo = value; }
        }
        [DataMember(Name = "PdfShoruiCount")]
        private Int16 PdfShoruiCountDataMember
        {
            get { return this.PdfShoruiCount; }
            set { this.PdfShoruiCount = value; }
        }
        [DataMember(Name = "PdfSentoEviNo")]
        private string PdfSentoEviNoDataMember
        {
            get { return this.PdfSentoEviNo; }
            set { this.PdfSentoEviNo = value; }
        }


        [IgnoreDataMember]
        public long UniCCd { get; set; }
        [IgnoreDataMember]
        public long UniKCd { get; set; }
        [IgnoreDataMember]
        public string Uuid { get; set; }
        [IgnoreDataMember]
        public long GroupNo { get; set; }
        [IgnoreDataMember]
        public Int16 RelationNo { get; set; }
        [IgnoreDataMember]
        public Int16 JunNo { get; set; }
        [IgnoreDataMember]
        public Int16 Kind { get; set; }
        [IgnoreDataMember]
        public string EviNo { get; set; }
        [IgnoreDataMember]
        public byte Edited { get; set; }
        [IgnoreDataMember]
        public string NendoId { get; set; }
        [IgnoreDataMember]
        public string FileName { get; set; }
        [IgnoreDataMember]
        public string FileData { get; set; }
        [IgnoreDataMember]
        public long Length { get; set; }
        [IgnoreDataMember]
        public string SeekKey { get; set; }
        /// <summary>
        /// Public side of the wrappers above, ignored by the serializer so each key appears once.
        /// </summary>
        [IgnoreDataMember]
        public Int16 EulerForm { get; set; }
        [IgnoreDataMember]
        public List<string> EulerNames { get; set; }
        [IgnoreDataMember]
        public List<string> EulerDates { get; set; }
        [IgnoreDataMember]
        public List<string> EulerPrices { get; set; }
        [IgnoreDataMember]
        public string Memo { get; set; }
        [IgnoreDataMember]
        public Int16 PdfJunNo { get; set; }
        [IgnoreDataMember]
        public Int16 PdfShoruiCount { get; set; }
        [IgnoreDataMember]
        public string PdfSentoEviNo { get; set; }

        /// <summary>
        /// インスタンス生成しながら各値の初期化を行うコンストラクタ
        /// </summary>
        public DownloadImageData()
        {
            // All numbers start at 0 and all strings and lists at null, the same as the type
            // defaults, so the three lists must be null-checked before use.
            this.UniCCd = (long)0;
            this.UniKCd = (long)0;
            this.Uuid = null;
            this.GroupNo = (long)0;
            this.RelationNo = (Int16)0;
            this.JunNo = (Int16)0;
            this.Kind = (Int16)0;
            this.EviNo = null;
            this.Edited = (byte)0;
            this.NendoId = null;
            this.FileName = null;
            this.FileData = null;
            this.Length = (long)0;
            this.EulerForm = (Int16)0;
            this.EulerNames = null;
            this.EulerDates = null;
            this.EulerPrices = null;
            this.Memo = null;
            this.PdfJunNo = (Int16)0;
            this.PdfShoruiCount = (Int16)0;
            this.PdfSentoEviNo = null;
        }
    }

    /// <summary>
    /// Holds DownloadImageDataEx records; as a List&lt;T&gt; subclass with no [DataContract], it is
    /// treated as a collection and serializes as an array of records.
    /// </summary>
    class DownloadListExResult : List<DownloadImageDataEx>
    {
        public DownloadListExResult()
            : base()
        {
        }
        /// <summary>
        /// Copies the given records into the new list; as with List&lt;T&gt;, a null collection
        /// throws ArgumentNullException.
        /// </summary>
        public DownloadListExResult(IEnumerable<DownloadImageDataEx> collection)
            : base(collection)
        {
        }
        /// <summary>
        /// Capacity only reserves space and adds no records; a negative value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DownloadListExResult(int capacity)
            : base(capacity)
        {
        }
    }

    /// <summary>
    /// Describes a single file: FileName goes through ToStringExt, FileData is copied raw and
    /// Length is a long, with no link between FileData and Length enforced here.
    /// </summary>
    [DataContract]
    class DownloadResult
    {
        [DataMember(Name="FileName")]
        private string FileNameDataMember
        {
            get { return this.FileName.ToStringExt(); }
            set { this.FileName = value.ToStringExt(); }
        }
        [DataMember(Name = "FileData")]
        private string FileDataDataMember
        {
            get { return this.FileData; }
            set { this.FileData = value; }
        }
        [DataMember(Name = "Length")]
        private long LengthDataMember
        {
            get { return this.Length; }
            set { this.Length = value; }
        }
        [IgnoreDataMember]
        public string FileName { get; set; }
        [IgnoreDataMember]
        public string FileData { get; set; }
        [IgnoreDataMember]
        public long Length { get; set; }

        public DownloadResult()
        {
            this.FileName = null;
            this.FileData = null;
            this.Length = (long)0;
        }

    }

    /// <summary>
    /// Holds DownloadImageData records and behaves as DownloadListExResult does: a List&lt;T&gt;
    /// subclass with the same three constructors.
    /// </summary>
    class DownloadListResult : List<DownloadImageData>
    {
        public DownloadListResult()
            : base()
        {

        }
        public DownloadListResult(IEnumerable<DownloadImageData> collection)
            : base(collection)
        {
        }
        public DownloadListResult(int capacity)
            : base(capacity)
        {

        }
    }

    [DataContract]
    class ConnectIDResult
    {
        /// <summary>
        /// The wrapper is named UniSCdDataMember but its wire key is UniCCd, which is what
        /// serialization uses; here the value is an int, so a number beyond the int range cannot be
        /// read, unlike the long UniCCd of the image records.
        /// </summary>
        [DataMember(Name = "UniCCd")]
        private int UniSCdDataMember
        {
            get { return this.UniCCd; }
            set { this.UniCCd = value; }
        }
        /// <summary>
        /// Status is an int starting at 0; the class attaches no meaning to its values.
        /// </summary>
        [DataMember(Name = "Status")]
        private int StatusDataMember
        {
            get { return this.Status; }
            set { this.Status = value; }
        }
        [IgnoreDataMember]
        public int UniCCd { get; set; }
        [IgnoreDataMember]
        public int Status { get; set; }

        public ConnectIDResult()
        {
            this.UniCCd = 0;
            this.Status = 0;
        }
    }

    [DataContract]
    class FeedbackShiwakeResult
    {
        /// <summary>
        /// Count is the only key, and it starts at 0, so a reply without it reads as 0.
        /// </summary>
        [DataMember(Name="Count")]
        private int CountDataMember
        {
            get { return this.Count; }
            set { this.Count = value; }
        }
        [IgnoreDataMember]
        public int Count { get; set; }

        public FeedbackShiwakeResult()
        {
            this.Count = 0;
        }
    }
    [DataContract]
    class InvoiceLinkageResult
    {
        /// <summary>
        /// Keys here are lower case, and flg_add_request maps to flgaddrequest; both flags start
        /// false and count starts at 0.
        /// </summary>
        [DataMember(Name = "notification")]
        private Boolean notificationDataMember
        {
            get { return this.notification; }
            set { this.notification = value; }
        }
        [DataMember(Name = "flg_add_request")]
        private Boolean flgaddrequestDataMember
        {
            get { return this.flgaddrequest; }
            set { this.flgaddrequest = value; }
        }

        [DataMember(Name = "count")]
        private int countDataMember
        {
            get { return this.count; }
            set { this.count = value; }
        }

        [IgnoreDataMember]
        public Boolean notification { get; set; }
        [IgnoreDataMember]
        public Boolean flgaddrequest { get; set; }
        [IgnoreDataMember]
        public int count { get; set; }

        public InvoiceLinkageResult()
        {
            this.notification = false;
            this.flgaddrequest = false;
            this.count = 0;
        }
    }

    [DataContract]
    class ReplaceDattIDResult
    {
        /// <summary>
        /// Same shape as FeedbackShiwakeResult: a single Count key, starting at 0.
        /// </summary>
        [DataMember(Name = "Count")]
        private int CountDataMember
        {
            get { return this.Count; }
            set { this.Count = value; }
        }
        [IgnoreDataMember]
        public int Count { get; set; }

        public ReplaceDattIDResult()
        {
            this.Count = 0;
        }
    }
}
