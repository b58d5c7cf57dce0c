/*
 * List of GetKnyListData entries whose three constructors only forward to List's empty, copy and
 * capacity constructors.
 */
using System.Collections.Generic;

namespace Evnevo.VCAM.Web.Result
{
    internal class GetKnyListResult : List<GetKnyListData>
    {
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public GetKnyListResult() : base() { }
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public GetKnyListResult(IEnumerable<GetKnyListData> collection) : base(collection) { }
        /// <summary>
        /// 応答クラスの初期化
        /// </summary>
        public GetKnyListResult(int capacity) : base(capacity) { }
    }
}
