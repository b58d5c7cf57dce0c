/*
 * Request body for the DeAuth call. It carries only a token, exposed publicly but serialized as
 * "Token" through a private DataMember property that passes the value through ToStringExt.
 */
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Param
{
    using VCAM.Extensions;

    [DataContract]
    class DeAuthParam
    {
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            // The contract member, not the public property, is what goes on the wire, so any
            // change to the serialized form belongs here.
            get { return this.Token.ToStringExt(); }
            set { this.Token = value.ToStringExt(); }
        }


        [IgnoreDataMember]
        public string Token { get; set; }


        public DeAuthParam()
        {
            this.Token = null;
        }
    }
}
