/*
 * Carries a device code, user ID, password and JWT token as a data contract request. Each public
 * property is marked IgnoreDataMember, so the serializer reads and writes the private wrapper
 * above it instead, under the same wire name. The wrappers pass the string values through
 * ToStringExt both ways, and KikCd goes out as a string through ToStringExt and comes back through
 * ToInt32Ext.
 */
using Evnevo.VCAM.Extensions;
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Param
{
    /// <summary>
    /// 認証サーバー認証・情報取得要求クラス
    /// </summary>
    [DataContract]
    internal class AuthParam
    {
        /// <summary>コンストラクタ</summary>
        public AuthParam()
        {
            // Starts at -1 rather than 0 until a caller assigns a device code.
            this.KikCd = -1;
            this.UserId = null;
            this.Password = null;
            this.JwtToken = null;
        }

        /// <summary>機器コード</summary>
        [DataMember(Name = "KikCd")]
        string KikCdDataMember { get { return this.KikCd.ToStringExt(); } set { this.KikCd = value.ToInt32Ext(); } }

        /// <summary>
        /// 機器コード
        /// </summary>
        [IgnoreDataMember]
        public int KikCd { get; set; }

        /// <summary>UserID</summary>
        [DataMember(Name = "UserId")]
        string UserIdDataMember { get { return this.UserId.ToStringExt(); } set { this.UserId = value.ToStringExt(); } }

        /// <summary>
        /// UserID
        /// </summary>
        [IgnoreDataMember]
        public string UserId { get; set; }

        /// <summary>Password</summary>
        [DataMember(Name = "Password")]
        string PasswordDataMember { get { return this.Password.ToStringExt(); } set { this.Password = value.ToStringExt(); } }

        /// <summary>
        /// Password
        /// </summary>
        [IgnoreDataMember]
        public string Password { get; set; }

        /// <summary>JWTトークン</summary>
        [DataMember(Name = "JwtToken")]
        string JwtTokenDataMember { get { return this.JwtToken.ToStringExt(); } set { this.JwtToken = value.ToStringExt(); } }

        /// <summary>
        /// JWT token
        /// </summary>
        [IgnoreDataMember]
        public string JwtToken { get; set; }
    }
}
