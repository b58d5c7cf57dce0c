/*
 * Carries a user ID and password for an approval request as a data contract. Each value is read
 * and written on the wire through a private wrapper that passes it through ToStringExt, while
 * other code uses the public properties.
 */
namespace Evnevo.VCAM.Web.Param
{
    using Evnevo.VCAM.Extensions;
    using System.Runtime.Serialization;

    /// <summary>
    /// 承認処理パラメータクラス
    /// </summary>
    [DataContract]
    class AuthParam
    {
        [DataMember(Name = "UserId")]
        private string UserIdDataMember
        {
            get { return this.UserId.ToStringExt(); }
            set { this.UserId = value.ToStringExt(); }
        }
        [DataMember(Name = "Password")]
        private string PasswordDataMember
        {
            get { return this.Password.ToStringExt(); }
            set { this.Password = value.ToStringExt(); }
        }
        [IgnoreDataMember]
        public string UserId { get; set; }
        [IgnoreDataMember]
        public string Password { get; set; }

        /// <summary>
        /// インスタンス生成しながら各値の初期化を行うコンストラクタ
        /// </summary>
        public AuthParam()
        {
            // Both values start null, and a serializer that creates the object without running
            // constructors also leaves them null.
            this.UserId = null;
            this.Password = null;
        }
    }
}
