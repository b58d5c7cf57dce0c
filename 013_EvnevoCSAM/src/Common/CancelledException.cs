using System;
using System.Runtime.Serialization;

namespace Evnevo.CSAM.Common
{
    /// <summary>
    /// キャンセルされた時に投げられる例外.
    /// </summary>
    internal class CancelledException : Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CancelledException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">例外メッセージ</param>
        public CancelledException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected CancelledException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">例外メッセージ</param>
        /// <param name="innerException">内部例外</param>
        public CancelledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
