/*
 * Request body for the MA1Discard call: a token passed through ToStringExt and a UniKCd. Each is
 * serialized under its name through a private DataMember property.
 */
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Param
{
    using VCAM.Extensions;

    [DataContract]
    class MA1DiscardParam
    {
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            get { return this.Token.ToStringExt(); }
            set { this.Token = value.ToStringExt(); }
        }

        [DataMember(Name = "UniKCd")]
        private long UniKCdDataMember
        {
            get { return this.UniKCd; }
            set { this.UniKCd = value; }
        }


        [IgnoreDataMember]
        public string Token { get; set; }

        [IgnoreDataMember]
        public long UniKCd { get; set; }


        public MA1DiscardParam()
        {
            // Token starts null and is turned by ToStringExt into its wire value.
            this.Token = null;
            // UniKCd starts at -1, so a caller must set it before sending.
            this.UniKCd = -1;
        }
    }
}
