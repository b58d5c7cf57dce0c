/*
 * Deserializes an authentication result whose user classification arrives as an encrypted string
 * and is stored as a UserClassification value.
 */
namespace Evnevo.DSAM.Web
{
    using Evnevo.DSAM.Constants;
    using System.Runtime.Serialization;

    [DataContract()]
    internal class AuthResult : ResultBase
    {
        /// <summary>
        /// ユーザ区分。
        /// </summary>
        [IgnoreDataMember]
        public UserClassification UserClassification { get; set; }
        /// <summary>
        /// The serializer only writes this property, and its getter throws.
        /// </summary>
        [DataMember(Name = "UserClassification")]
        private string EncryptedUserClassification
        {
            get { throw new System.NotSupportedException(); }
            set { this.UserClassification = PassProtectExtension.DecryptStringAES(value).ToUserClassification(); }
        }
    }
}
