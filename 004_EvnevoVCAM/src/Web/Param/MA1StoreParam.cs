/*
 * Request body for the MA1Store call, carrying a token, a UniKCd and an int Require. Each is
 * serialized under its own name through a private DataMember property, and Token alone passes
 * through ToStringExt.
 */
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Param
{
    using VCAM.Extensions;

    [DataContract]
    class MA1StoreParam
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

        [DataMember(Name = "Require")]
        private int RequireDataMember
        {
            // Require is passed through unchanged, with no range check in this class.
            get { return this.Require; }
            set { this.Require = value; }
        }


        [IgnoreDataMember]
        public string Token { get; set; }

        [IgnoreDataMember]
        public long UniKCd { get; set; }

        [IgnoreDataMember]
        public int Require { get; set; }


        public MA1StoreParam()
        {
            this.Token = null;
            // UniKCd starts at -1 and Require at 0 until the caller sets them.
            this.UniKCd = -1;
            this.Require = 0;
        }
    }
}
