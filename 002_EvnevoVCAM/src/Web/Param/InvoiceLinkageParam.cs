/*
 * Holds a request body with Token, a 64-bit code and two byte selectors, Target and Caller. All of
 * them reach the serializer through private DataMember properties that forward to the public ones.
 */
using System;
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class InvoiceLinkageParam
    {
        #region DataMember
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            get { return Token.ToStringExt(); }
            set { Token = value.ToStringExt(); }
        }
        /// <summary>
        /// The public UniCCd property is sent under the wire name UniKCd, so the receiving side
        /// sees this value as UniKCd.
        /// </summary>
        [DataMember(Name = "UniKCd")]
        private Int64 UniCCdDataMember
        {
            get { return UniCCd; }
            set { UniCCd = value; }
        }
        [DataMember(Name = "Target")]
        private byte TargetDataMember
        {
            get { return Target; }
            set { Target = value; }
        }
        [DataMember(Name = "Caller")]
        private byte CallerDataMember
        {
            get { return Caller; }
            set { Caller = value; }
        }
        #endregion

        #region Not DataMember
        [IgnoreDataMember]
        public string Token { get; set; }
        [IgnoreDataMember]
        public Int64 UniCCd { get; set; }
        [IgnoreDataMember]
        public byte Target { get; set; }
        [IgnoreDataMember]
        public byte Caller { get; set; }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Every numeric field defaults to 0 here, not -1 as in most sibling Param classes, and
        /// Token starts null.
        /// </summary>
        public InvoiceLinkageParam()
        {
            Token = null;
            UniCCd = 0;
            Target = 0;
            Caller = 0;
        }
        #endregion
    }
}
