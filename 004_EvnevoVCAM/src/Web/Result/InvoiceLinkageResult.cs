/*
 * Invoice linkage status with two flags and a count. The wrappers map the serialized names to the
 * properties: "notification" and "count" match, but "flg_add_request" is carried by the property
 * flgaddrequest.
 */
using Evnevo.VCAM.Datas;
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Result
{
    /// <summary>
    /// インボイス連携ステータス（取得結果）
    /// </summary>
    [DataContract()]
    internal class InvoiceLinkageResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InvoiceLinkageResult()
        {
            this.notification = false;
            // Defaults to false, so a request counts as not allowed until this is set to true.
            this.flgaddrequest = false;
            this.count = 0;
        }

        /// <summary>
        /// 通知必要有無
        /// </summary>
        [DataMember(Name = "notification")]
        bool notificationDataMember { get { return this.notification; } set { this.notification = value; } }

        /// <summary>
        /// 通知必要有無
        /// </summary>
        [IgnoreDataMember]
        public bool notification { get; set; }

        /// <summary>
        /// 依頼可否
        /// </summary>
        [DataMember(Name = "flg_add_request")]
        bool flgaddrequestDataMember { get { return this.flgaddrequest; } set { this.flgaddrequest = value; } }

        /// <summary>
        /// 依頼可否
        /// </summary>
        [IgnoreDataMember]
        public bool flgaddrequest { get; set; }

        /// <summary>
        /// 件数
        /// </summary>
        [DataMember(Name = "count")]
        int countDataMember { get { return this.count; } set { this.count = value; } }

        /// <summary>
        /// 件数
        /// </summary>
        [IgnoreDataMember]
        public int count { get; set; }
    }
}
