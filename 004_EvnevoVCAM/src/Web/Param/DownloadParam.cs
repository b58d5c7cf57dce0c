/*
 * Request body for the Download call. It holds a token, a UniKCd and one Uuid, each serialized
 * through a private DataMember property under the name shown. Token and Uuid are both passed
 * through ToStringExt.
 */
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Param
{
    using VCAM.Extensions;

    [DataContract]
    class DownloadParam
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

        [DataMember(Name = "Uuid")]
        private string UuidDataMember
        {
            // Uuid is passed through ToStringExt like Token, so both string members are handled
            // the same way on the wire.
            get { return this.Uuid.ToStringExt(); }
            set { this.Uuid = value.ToStringExt(); }
        }


        [IgnoreDataMember]
        public string Token { get; set; }

        [IgnoreDataMember]
        public long UniKCd { get; set; }

        [IgnoreDataMember]
        public string Uuid { get; set; }


        public DownloadParam()
        {
            this.Token = null;
            // -1 is the starting value before a caller sets UniKCd.
            this.UniKCd = -1;
            this.Uuid = null;
        }
    }
}
