/*
 * Carries the fields of a ConnectID request. The serializer sees only the private members marked
 * DataMember, which forward to the public IgnoreDataMember properties. Code sets the public
 * properties, and the wire names come from the DataMember Name values.
 */
using System;
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class ConnectIDParam
    {
        #region DataMember
        /// <summary>
        /// Token goes through ToStringExt both when written out and when read back, so the public
        /// value is never handed over unconverted.
        /// </summary>
        [DataMember(Name = "Token")]
        private string TokenDataMember
        {
            get { return Token.ToStringExt(); }
            set { Token = value.ToStringExt(); }
        }
        [DataMember(Name = "UserUniCd")]
        private Int64 UserUniCdDataMember
        {
            get { return UserUniCd; }
            set { UserUniCd = value; }
        }
        [DataMember(Name = "UniCCd")]
        private Int64 UniCCdDataMember
        {
            get { return UniCCd; }
            set { UniCCd = value; }
        }
        [DataMember(Name = "UniSCd")]
        private Int64 UniSCdDataMember
        {
            get { return UniSCd; }
            set { UniSCd = value; }
        }
        [DataMember(Name = "Check")]
        private int CheckDataMember
        {
            get { return Check; }
            set { Check = value; }
        }
        #endregion

        #region Not DataMember
        [IgnoreDataMember]
        public string Token { get; set; }
        [IgnoreDataMember]
        public Int64 UserUniCd { get; set; }
        [IgnoreDataMember]
        public Int64 UniCCd { get; set; }
        [IgnoreDataMember]
        public Int64 UniSCd { get; set; }
        [IgnoreDataMember]
        public int Check { get; set; }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Every numeric field starts at -1 and Token at null, so any field left unset is sent as
        /// -1 rather than 0.
        /// </summary>
        public ConnectIDParam()
        {
            Token = null;
            UserUniCd = -1;
            UniCCd = -1;
            UniSCd = -1;
            Check = -1;
        }
        #endregion
    }
}
