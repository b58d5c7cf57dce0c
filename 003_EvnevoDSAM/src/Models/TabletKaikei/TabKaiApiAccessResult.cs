/*
 * Holds an API error code and message for data contract serialization. The code travels as a plain
 * int, while the message is written encrypted and read decrypted through a private wrapper, so
 * callers see only plain text in Result.
 */
using System.Runtime.Serialization;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// タブレット会計APIデータ連携サービス１コール用
    /// </summary>
    [DataContractAttribute]
    public class TabKaiApiAccessResult
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        [DataMemberAttribute(Name = "ErrCode")]
        public int ErrCode { get; set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        [IgnoreDataMember]
        public string Result { get; set; }

        /// <summary>
        /// エラーメッセージ（公開値）
        /// </summary>
        [DataMember(Name = "Result")]
        private string EncryptedResult
        {
            get
            {
                // Null and empty both encrypt string.Empty, so the two are written identically and
                // a reader cannot tell them apart.
                if (string.IsNullOrEmpty(Result))
                {
                    return EncryptUtil.Encrypt(string.Empty);
                }
                else
                {
                    return EncryptUtil.Encrypt(Result);
                }
            }
            set
            {
                // Null or empty incoming text skips Decrypt and becomes string.Empty. If the
                // Result element is absent altogether, the setter is never called and Result stays
                // null.
                if (string.IsNullOrEmpty(value))
                {
                    Result = string.Empty;
                }
                else
                {
                    Result = EncryptUtil.Decrypt(value);
                }
            }
        }
    }
}
