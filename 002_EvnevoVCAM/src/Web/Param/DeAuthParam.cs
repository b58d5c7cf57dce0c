/*
 * Wraps the single Token sent with a de-authentication request. It is exposed to the serializer
 * through a private DataMember that passes the value through ToStringExt in both directions, and
 * Token starts null.
 */
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class DeAuthParam
    {
        #region DataMember
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            get { return Token.ToStringExt(); }
            set { Token = value.ToStringExt(); }
        }
        #endregion

        #region Not DataMember
        [IgnoreDataMember]
        public string Token { get; set; }
        #endregion

        public DeAuthParam()
        {
            Token = null;
        }
    }
}
