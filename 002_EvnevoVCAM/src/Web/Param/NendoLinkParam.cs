/*
 * Carries just Token and UniCCd through private DataMember forwarders. The constructor starts
 * UniCCd at -1 and Token at null, so an unset UniCCd goes out as -1.
 */
using System;
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class NendoLinkParam
    {
        #region DataMember
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            get { return Token.ToStringExt(); }
            set { Token = value.ToStringExt(); }
        }
        [DataMember(Name = "UniCCd")]
        private Int64 UniCCdDataMember
        {
            get { return UniCCd; }
            set { UniCCd = value; }
        }
        #endregion

        #region Not DataMember
        [IgnoreDataMember]
        public string Token { get; set; }
        [IgnoreDataMember]
        public Int64 UniCCd { get; set; }
        #endregion

        #region Constructor & Destructor
        public NendoLinkParam()
        {
            Token = null;
            UniCCd = -1;
        }
        #endregion
    }
}
