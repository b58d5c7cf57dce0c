/*
 * Holds the number of records the server processed for a journal feedback request, serialized as
 * "Count" through a private wrapper. It starts at 0.
 */
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Result
{
    /// <summary>
    /// 仕訳フィードバック結果（取得結果）
    /// </summary>
    [DataContract()]
    internal class FeedbackShiwakeResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FeedbackShiwakeResult()
        {
            this.Count = 0;
        }

        /// <summary>
        /// 処理データ件数
        /// </summary>
        [DataMember(Name = "Count")]
        int CountDataMember { get { return this.Count; } set { this.Count = value; } }

        /// <summary>
        /// 処理データ件数
        /// </summary>
        [IgnoreDataMember]
        public int Count { get; set; }

    }
}
