/*
 * Request body for the invoice upload call. Token, UniKCd, Target and Caller are each serialized
 * through a private DataMember property, and only Token passes through ToStringExt. The byte
 * members serialize as numbers.
 */
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Param
{
    using VCAM.Extensions;

    [DataContract]
    class InvoiceLinkageParam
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

        [DataMember(Name = "Target")]
        private byte TargetDataMember
        {
            // Byte type limits Target to 0 through 255.
            get { return this.Target; }
            set { this.Target = value; }
        }

        [DataMember(Name = "Caller")]
        private byte CallerDataMember
        {
            get { return this.Caller; }
            set { this.Caller = value; }
        }


        [IgnoreDataMember]
        public string Token { get; set; }

        [IgnoreDataMember]
        public long UniKCd { get; set; }

        [IgnoreDataMember]
        public byte Target { get; set; }

        [IgnoreDataMember]
        public byte Caller { get; set; }


        public InvoiceLinkageParam()
        {
            this.Token = null;
            // UniKCd starts at 0 here, while the other request bodies start it at -1.
            this.UniKCd = 0;
            this.Target = 0;
            this.Caller = 0;
        }
    }
}
