/*
 * Holds the outcome of a server call. errCode, errMessage, result and getTime are mapped to and
 * from the wire through private wrappers, with the three strings passing through ToStringExt.
 * StatusCode, ErrorCodeUpdateManualy and RawBody live only in memory and must be set by code
 * outside this class.
 */
namespace Evnevo.VCAM.Web.Result
{
    using System.Runtime.Serialization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Evnevo.VCAM.Extensions;
    using Newtonsoft.Json;

    /// <summary>
    /// サーバー通信結果クラス
    /// </summary>
    [DataContract]
    class RestReturnWithProtect
    {
        [DataMember(Name="errCode")]
        private int ErrCodeDataMember
        {
            get { return this.ErrCode; }
            set { this.ErrCode = value; }
        }
        [DataMember(Name="errMessage")]
        private string ErrMessageDataMember
        {
            get { return this.ErrMessage.ToStringExt(); }
            set { this.ErrMessage = value.ToStringExt(); }
        }
        [DataMember(Name = "result")]
        private string ResultDataMember
        {
            get { return this.Result.ToStringExt(); }
            set { this.Result = value.ToStringExt(); }
        }
        [DataMember(Name="getTime")]
        private string GetTimeDataMember
        {
            get { return this.GetTime.ToStringExt(); }
            set { this.GetTime = value.ToStringExt(); }
        }
        [IgnoreDataMember]
        public int ErrCode { get; set; }
        [IgnoreDataMember]
        public string ErrMessage { get; set; }
        [IgnoreDataMember]
        public string Result { get; set; }
        [IgnoreDataMember]
        public string GetTime { get; set; }
        /// <summary>
        /// These three are outside the data contract, so deserializing a response never sets them;
        /// they keep their constructor values or whatever the caller assigns.
        /// </summary>
        [IgnoreDataMember]
        public int StatusCode { get; set; }
        [IgnoreDataMember]
        public bool ErrorCodeUpdateManualy { get; set; }
        [IgnoreDataMember]
        public byte[] RawBody { get; set; }
        

        /// <summary>
        /// インスタンス生成しながら各値の初期化を行うコンストラクタ
        /// </summary>
        public RestReturnWithProtect()
        {
            // ErrCode and StatusCode start at -1, so an instance whose values were never set
            // differs from one reporting 0.
            this.ErrCode = (int)-1;
            this.ErrMessage = null;
            this.Result = null;
            this.GetTime = null;
            this.StatusCode = -1;
            this.ErrorCodeUpdateManualy = false;
            this.RawBody = null;
        }
    }
}
