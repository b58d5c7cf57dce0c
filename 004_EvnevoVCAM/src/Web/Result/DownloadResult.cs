/*
 * Holds a single downloaded file, with its name passed through ToStringExt and its content passed
 * as a string without conversion, plus a typed list of DownloadImageData entries.
 */
using Evnevo.VCAM.Extensions;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace Evnevo.VCAM.Web.Result
{
    /// <summary>
    /// Single-file response where the private wrappers are the serialized members and the public
    /// properties are ignored.
    /// </summary>
    [DataContract]
    internal class DownloadResult
    {
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public DownloadResult()
        {
            FileName = null;
            FileData = null;
        }

        /// <summary>
        /// FileName goes through ToStringExt both ways, but FileData does not.
        /// </summary>
        [DataMember(Name = "FileName")]
        string FileNameDataMember { get { return FileName.ToStringExt(); } set { FileName = value.ToStringExt(); } }

        [IgnoreDataMember]
        public string FileName { get; set; }

        [DataMember(Name = "FileData")]
        string FileDataDataMember { get { return FileData; } set { FileData = value; } }

        [IgnoreDataMember]
        public string FileData { get; set; }
    }

    /// <summary>
    /// List of DownloadImageData whose constructors only forward to List's empty, copy and capacity
    /// constructors.
    /// </summary>
    internal class DownloadListResult : List<DownloadImageData>
    {
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public DownloadListResult() : base() { }
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public DownloadListResult(IEnumerable<DownloadImageData> collection) : base(collection) { }
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public DownloadListResult(int capacity) : base(capacity) { }
    }
}
