/*
 * Holds the detail result of an account authentication response: the auth token and the user
 * internal code. Serialization goes through private DataMember properties named "Token" and
 * "UserUniCd", which forward to the public properties. The public properties are marked
 * IgnoreDataMember, so each value is read or written once, under its wire name.
 */
using System;
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Result
{
    /// <summary>
    /// (Auth)アカウント認証のレスポンスの詳細結果情報
    /// </summary>
    [DataContract]
    internal class AuthResult
    {
        #region リフレクション用内部プロパティ

        /// <summary>
        /// (Auth)認証トークン
        /// </summary>
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            get
            {
                return Token.ToStringExt();
            }
            set
            {
                // The received value goes through ToStringExt before it is stored, as it does on
                // the way out.
                Token = value.ToStringExt();
            }
        }

        /// <summary>
        /// (Auth)ユーザ内部コード
        /// </summary>
        [DataMember(Name = "UserUniCd")]
        private Int64 UserUniCdDataMember
        {
            get
            {
                return UserUniCd;
            }
            set
            {
                UserUniCd = value;
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// (Auth)認証トークン
        /// </summary>
        [IgnoreDataMember]
        public string Token { get; set; }

        /// <summary>
        /// (Auth)ユーザ内部コード
        /// </summary>
        [IgnoreDataMember]
        public Int64 UserUniCd { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// (Auth)アカウント認証のレスポンスの詳細結果情報
        /// </summary>
        public AuthResult()
        {
            // DataContractSerializer does not run constructors when it deserializes, so these
            // defaults apply only to instances created in code.
            Token = null;
            UserUniCd = 0;
        }

        #endregion
    }
}
