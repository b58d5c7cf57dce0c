/*
 * Response envelope for password-protected API calls: an error code, an error message, a result
 * message and a fetch time, serialized under lowercase names through private wrappers. The three
 * strings pass through ToStringExt both ways. StatusCode and ErrorCodeUpdateManualy have no
 * wrappers, so they are never serialized and hold only local state that the calling code fills in.
 */
using Evnevo.VCAM.Extensions;
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Result
{
    /// <summary>
    /// 戻り値用クラス（パスワード保護API向け）
    /// </summary>
    [DataContract]
    internal class RestReturnWithProtect
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RestReturnWithProtect()
        {
            // -1 serves as the error code until a value is assigned.
            this.ErrCode = -1;
            this.ErrMessage = null;
            this.Result = null;
            this.GetTime = null;
            // -1 stays in StatusCode until the calling code records the HTTP status. It is not
            // part of the serialized body.
            this.StatusCode = -1;
            // Stays false until the calling code sets it, and it is not part of the serialized
            // body.
            this.ErrorCodeUpdateManualy = false;
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        [DataMember(Name = "errCode")]
        int ErrCodeDataMember { get { return this.ErrCode; } set { this.ErrCode = value; } }

        /// <summary>
        /// エラーコード
        /// </summary>
        [IgnoreDataMember]
        public int ErrCode { get; set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        [DataMember(Name = "errMessage")]
        string ErrMessageDataMember { get { return this.ErrMessage.ToStringExt(); } set { this.ErrMessage = value.ToStringExt(); } }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        [IgnoreDataMember]
        public string ErrMessage { get; set; }

        /// <summary>
        /// 成功時のメッセージ
        /// </summary>
        [DataMember(Name = "result")]
        string ResultDataMember { get { return this.Result.ToStringExt(); } set { this.Result = value.ToStringExt(); } }

        /// <summary>
        /// 成功時のメッセージ
        /// </summary>
        [IgnoreDataMember]
        public string Result { get; set; }

        /// <summary>
        /// 取得時刻
        /// </summary>
        [DataMember(Name = "getTime")]
        string GetTimeDataMember { get { return this.GetTime.ToStringExt(); } set { this.GetTime = value.ToStringExt(); } }

        /// <summary>
        /// 取得時刻
        /// </summary>
        [IgnoreDataMember]
        public string GetTime { get; set; }


        /// <summary>
        /// HTTPステータスコード
        /// </summary>
        [IgnoreDataMember]
        public int StatusCode { get; set; }

        /// <summary>
        /// エラーコードを手動で更新したかどうか
        /// </summary>
        [IgnoreDataMember]
        public bool ErrorCodeUpdateManualy { get; set; }
    }
}
