/*
 * Builds the request body for fetching the list of accounting periods. It carries the login
 * contract code, user ID, password, user classification and affiliated contract code. The caller
 * sets the public typed properties. When the object is serialized, each private twin property
 * emits its value as a string under the wire name given in its DataMember attribute.
 */
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei {
    /// <summary>
    /// 会計期間一覧取得用のRESTリクエストに渡すパラメータクラス
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class GetKaikeiKikanListParam {
        /// <summary>
        /// ログイン契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "KikCd")]
        private string KikCdDataMember {
            get {
                // KikCd is held as an int but goes out as text, so the receiving side gets a
                // string value under KikCd.
                return ConvertUtil.ToString(this.KikCd);
            }
            set {
                // The setter only runs when a body is deserialized into this class; for an
                // outgoing request it is the getter that matters.
                this.KikCd = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// ログイン契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int KikCd { get; set; }
        /// <summary>
        /// ユーザーＩＤ 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "UserId")]
        private string UserIdDataMember {
            get {
                // UserId is text in both directions, normalised through ConvertUtil.ToString.
                return ConvertUtil.ToString(this.UserId);
            }
            set {
                this.UserId = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// ユーザーＩＤ 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string UserId { get; set; }
        /// <summary>
        /// パスワード 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Password")]
        private string PasswordDataMember {
            get {
                // The password is written into the request body like every other member, as text
                // under the Password name.
                return ConvertUtil.ToString(this.Password);
            }
            set {
                this.Password = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// パスワード 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Password { get; set; }
        /// <summary>
        /// ユーザー区分 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "UserClassification")]
        private string UserClassificationDataMember {
            get {
                // UserClassification is an int code converted to text for the wire.
                return ConvertUtil.ToString(this.UserClassification);
            }
            set {
                this.UserClassification = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// ユーザー区分 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int UserClassification { get; set; }
        /// <summary>
        /// 所属契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "UniKCd")]
        private string UniKCdDataMember {
            get {
                // UniKCd is kept separate from KikCd: the two codes travel under different names
                // and are set independently.
                return ConvertUtil.ToString(this.UniKCd);
            }
            set {
                this.UniKCd = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// 所属契約Ｃ 送信
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int UniKCd { get; set; }
    }
}
