/*
 * Holds a request body carrying Token, UniCCd and two year IDs, SrcNendoId and DstNendoId. The
 * serializer reaches all of them through private DataMember forwarders.
 */
using System;
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class ReplaceDattIDParam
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
        /// <summary>
        /// Unlike Token, the two NendoId strings skip ToStringExt and are forwarded as they are,
        /// null included.
        /// </summary>
        [DataMember(Name = "SrcNendoId")]
        private string SrcNendoIdDataMember
        {
            get { return SrcNendoId; }
            set { SrcNendoId = value; }
        }
        [DataMember(Name = "DstNendoId")]
        private string DstNendoIdDataMember
        {
            get { return DstNendoId; }
            set { DstNendoId = value; }
        }
        #endregion

        #region Not DataMember
        [IgnoreDataMember]
        public string Token { get; set; }
        [IgnoreDataMember]
        public Int64 UniCCd { get; set; }
        [IgnoreDataMember]
        public string SrcNendoId { get; set; }
        [IgnoreDataMember]
        public string DstNendoId { get; set; }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// UniCCd defaults to -1, and both NendoId values stay null until the caller sets them.
        /// </summary>
        public ReplaceDattIDParam()
        {
            Token = null;
            UniCCd = -1;
            SrcNendoId = null;
            DstNendoId = null;
        }
        #endregion
    }
}
