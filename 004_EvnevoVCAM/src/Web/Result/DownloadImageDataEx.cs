/*
 * Holds one downloaded evidence item as exchanged in DataContract form: identifying numbers, file
 * name and content, a ShiwakeList, a memo and PDF placement data. Each wire name is bound to a
 * private wrapper property that forwards to a public property marked IgnoreDataMember, so
 * serializers read and write only the wrappers while the rest of the code uses the public
 * properties. WebFacade.DownloadListExFile receives a sequence of these and converts it with
 * ToEvidenceImageExArray. It also writes each entry whose FileData is non-empty to disk, decoded
 * from Base64, under FileName.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Result
{
    [DataContract]
    class DownloadImageDataEx
    {
        #region "DataMember用プロパティ"

        /// <summary>
        /// The wire name in Name must match the sender's field exactly. Renaming the private
        /// property is harmless, but changing Name breaks the mapping.
        /// </summary>
        [DataMember(Name = "UniKCd")]
        private long UniKCdDataMember
        {
            get { return UniKCd; }
            set { UniKCd = value; }
        }

        [DataMember(Name = "Uuid")]
        private string UuidDataMember
        {
            get { return Uuid; }
            set { Uuid = value; }
        }

        [DataMember(Name = "GroupNo")]
        private long GroupNoDataMember
        {
            get { return GroupNo; }
            set { GroupNo = value; }
        }

        /// <summary>
        /// Declared short, as are JunNo, Kind and the two Pdf counts, so the incoming value must
        /// lie between -32768 and 32767.
        /// </summary>
        [DataMember(Name = "RelationNo")]
        private short RelationNoDataMember
        {
            get { return RelationNo; }
            set { RelationNo = value; }
        }

        [DataMember(Name = "JunNo")]
        private short JunNoDataMember
        {
            get { return JunNo; }
            set { JunNo = value; }
        }

        [DataMember(Name = "Kind")]
        private short KindDataMember
        {
            get { return Kind; }
            set { Kind = value; }
        }

        [DataMember(Name = "EviNo")]
        private string EviNoDataMember
        {
            get { return EviNo; }
            set { EviNo = value; }
        }

        /// <summary>
        /// Declared byte, so the value on the wire must lie between 0 and 255 to deserialize into
        /// this member.
        /// </summary>
        [DataMember(Name = "Edited")]
        private byte EditedDataMember
        {
            get { return Edited; }
            set { Edited = value; }
        }

        [DataMember(Name = "NendoId")]
        private string NendoIdDataMember
        {
            get { return NendoId; }
            set { NendoId = value; }
        }

        /// <summary>
        /// Both directions pass through ToStringExt, so FileName always holds the converted form.
        /// WebFacade joins it to the target directory to build the output file path.
        /// </summary>
        [DataMember(Name = "FileName")]
        private string FileNameDataMember
        {
            get { return FileName.ToStringExt(); }
            set { FileName = value.ToStringExt(); }
        }

        /// <summary>
        /// Base64 text. The file writer skips an entry whose string is empty and decodes any other
        /// string to raw bytes before writing.
        /// </summary>
        [DataMember(Name = "FileData")]
        private string FileDataDataMember
        {
            get { return FileData; }
            set { FileData = value; }
        }

        /// <summary>
        /// Passed through unchanged. If the data has no ShiwakeList member, the setter is never
        /// called and the list stays null.
        /// </summary>
        [DataMember(Name = "ShiwakeList")]
        private List<ShiwakePresume> ShiwakeListDataMember
        {
            get { return ShiwakeList; }
            set { ShiwakeList = value; }
        }

        /// <summary>
        /// Memo gets the same ToStringExt conversion on read and write as FileName.
        /// </summary>
        [DataMember(Name = "Memo")]
        private string MemoDataMember
        {
            get { return Memo.ToStringExt(); }
            set { Memo = value.ToStringExt(); }
        }

        // X-KAIKEI-10580 対応 Start
        [DataMember(Name = "PdfJunNo")]
        private short PdfJunNoDataMember
        {
            get { return PdfJunNo; }
            set { PdfJunNo = value; }
        }

        [DataMember(Name = "PdfShoruiCount")]
        private short PdfShoruiCountDataMember
        {
            get { return PdfShoruiCount; }
            set { PdfShoruiCount = value; }
        }

        [DataMember(Name = "PdfSentoEviNo")]
        private string PdfSentoEviNoDataMember
        {
            get { return PdfSentoEviNo; }
            set { PdfSentoEviNo = value; }
        }
        // X-KAIKEI-10580 対応 End

        #endregion

        //元となるテーブル：KCAM_証憑




        [IgnoreDataMember]
        public long UniKCd { get; set; }

        [IgnoreDataMember]
        public string Uuid { get; set; }

        [IgnoreDataMember]
        public long GroupNo { get; set; }

        [IgnoreDataMember]
        public short RelationNo { get; set; }

        [IgnoreDataMember]
        public short JunNo { get; set; }

        [IgnoreDataMember]
        public short Kind { get; set; }

        [IgnoreDataMember]
        public string EviNo { get; set; }

        [IgnoreDataMember]
        public byte Edited { get; set; }

        //決算期ID
        [IgnoreDataMember]
        public string NendoId { get; set; }

        //格納ファイル名
        [IgnoreDataMember]
        public string FileName { get; set; }

        //ファイルデータ
        //(text型)
        [IgnoreDataMember]
        public string FileData { get; set; }

        [IgnoreDataMember]
        public List<ShiwakePresume> ShiwakeList { get; set; }

        //備考。現状、TXT関連でのみ使用している。
        //nvarcharを使用しているので、StringExtを経由した型変換を利用」
        [IgnoreDataMember]
        public string Memo { get; set; }

        //対象PDFのファイル順
        [IgnoreDataMember]
        public short PdfJunNo { get; set; }
        //PDFドキュメント帳票コードが報告していた書類数
        [IgnoreDataMember]
        public short PdfShoruiCount { get; set; }
        //対象PDFドキュメント帳票対象外の参考書類の証憑番号(カンマ区切り)
        [IgnoreDataMember]
        public string PdfSentoEviNo { get; set; }


        /// <summary>
        /// Sets defaults only for instances built with new. DataContract deserialization does not
        /// run constructors, so members absent from the data keep their type defaults, which match
        /// the values set here.
        /// </summary>
        public DownloadImageDataEx()
        {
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
            FileData = null;
            ShiwakeList = null;
            Memo = null;
            // X-KAIKEI-10580 対応 Start
            PdfJunNo = 0;
            PdfShoruiCount = 0;
            PdfSentoEviNo = null;
            // X-KAIKEI-10580 対応 End
        }
    }
}
