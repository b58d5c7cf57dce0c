/*
 * Describes one piece of a file split into chunks: its index, its size and the URL given for it,
 * each mapped to a serialized member of the same name.
 */
namespace Evnevo.DSAM.Web
{
    using System.Runtime.Serialization;

    [DataContract()]
    internal class ChunkFile
    {
        /// <summary>
        /// チャンクファイルインデックス。
        /// </summary>
        [DataMember(Name = "ChunkFileIndex")]
        public int ChunkFileIndex { get; set; }

        /// <summary>
        /// チャンクファイルサイズ。
        /// </summary>
        [DataMember(Name = "ChunkFileSize")]
        public int ChunkFileSize { get; set; }

        /// <summary>
        /// チャンクファイルのURL。
        /// </summary>
        [DataMember(Name = "ChunkFileURL")]
        public string ChunkFileURL { get; set; }
    }
}
