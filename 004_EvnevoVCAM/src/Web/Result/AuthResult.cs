/*
 * Holds the authentication response. Serializers see Token and UserClassification only through the
 * private DataMember wrappers, while code uses the public properties. Token passes through
 * ToStringExt in both directions, and WebFacade.Authenticate converts the integer with
 * ToUserClassification.
 */
using System.Runtime.Serialization;

using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Result
{
    [DataContract]
    class AuthResult
    {
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            get { return Token.ToStringExt(); }
            set { Token = value.ToStringExt(); }
        }

        [DataMember(Name = "UserClassification")]
        private int UserClassificationDataMember
        {
            get { return UserClassification; }
            set { UserClassification = value; }
        }

        [IgnoreDataMember]
        public string Token { get; set; }

        [IgnoreDataMember]
        public int UserClassification { get; set; }

        public AuthResult()
        {
            Token = null;
            UserClassification = 0;
        }
    }
}
