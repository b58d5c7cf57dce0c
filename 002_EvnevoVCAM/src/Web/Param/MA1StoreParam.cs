/*
 * Holds the Token, UniCCd and Require values for a request. The serializer reads them only through
 * private DataMember properties that forward to the public ones, with Token passed through
 * ToStringExt.
 */
using System;
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class MA1StoreParam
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
        [DataMember(Name = "Require")]
        private int RequireDataMember
        {
            get { return Require; }
            set { Require = value; }
        }
        #endregion

        #region Not DataMember
        [IgnoreDataMember]
        public string Token { get; set; }
        [IgnoreDataMember]
        public Int64 UniCCd { get; set; }
        [IgnoreDataMember]
        public int Require { get; set; }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// UniCCd starts at -1 and Require at 0, so a request built without setting them sends
        /// those values.
        /// </summary>
        public MA1StoreParam()
        {
            Token = null;
            UniCCd = -1;
            Require = 0;
        }
        #endregion
    }
}
