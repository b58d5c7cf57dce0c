/*
 * Deserializes a file description: its type, its total length and the list of chunks it is split
 * into.
 */
namespace Evnevo.DSAM.Web
{
    using Evnevo.DSAM.Constants;
    using System.Runtime.Serialization;

    [DataContract()]
    internal class DsamFile
    {
        /// <summary>
        /// ファイル種別。
        /// </summary>
        [IgnoreDataMember]
        public DsamFileType IAccFileType { get; set; }
        /// <summary>
        /// ToDsamFileType turns the serialized integer into a DsamFileType as the value is set. The
        /// getter throws, so the property serves only as a deserialization target.
        /// </summary>
        [DataMember(Name = "IAccFileType")]
        private int InternalIAccFileType
        {
            get { throw new System.NotSupportedException(); }
            set { this.IAccFileType = value.ToDsamFileType(); }
        }

        /// <summary>
        /// ファイルのサイズ。
        /// </summary>
        [DataMember(Name = "FileLength")]
        public int FileLength { get; set; }
        /// <summary>
        /// チャンクファイル数。
        /// </summary>
        [DataMember(Name = "ChunkFileCount")]
        public int ChunkFileCount { get; set; }

        /// <summary>
        /// チャンクファイルリスト。
        /// </summary>
        [DataMember(Name = "ChunkFileList")]
        public ChunkFile[] ChunkFileList { get; set; }
    }
}
