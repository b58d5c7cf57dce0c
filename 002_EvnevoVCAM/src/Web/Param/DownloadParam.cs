/*
 * Holds a download request body carrying Token, the UniCCd and UniKCd codes, a Uuid and the
 * RawTransfer flag. Private DataMember properties forward to the public IgnoreDataMember ones.
 * Both Token and Uuid pass through ToStringExt on the way in and out.
 */
using System;
using System.Runtime.Serialization;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class DownloadParam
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
        [DataMember(Name = "UniKCd")]
        private Int64 UniKCdDataMember
        {
            get { return UniKCd; }
            set { UniKCd = value; }
        }
        /// <summary>
        /// Uuid is treated like Token and converted through ToStringExt in both directions, while
        /// the numeric codes and the flag pass through unchanged.
        /// </summary>
        [DataMember(Name = "Uuid")]
        private string UuidDataMember
        {
            get {return Uuid.ToStringExt();}
            set {Uuid = value.ToStringExt();}
        }
        /// <summary>
        /// 圧縮と暗号化をしない
        /// </summary>
        [DataMember(Name = "RawTransfer")]
        private bool RawTransferDataMember
        {
            get { return RawTransfer; }
            set { RawTransfer = value; }
        }
        #endregion

        #region Not DataMember
        [IgnoreDataMember]
        public string Token { get; set; }
        [IgnoreDataMember]
        public Int64 UniCCd { get; set; }
        [IgnoreDataMember]
        public Int64 UniKCd { get; set; }
        [IgnoreDataMember]
        public string Uuid { get; set; }
        /// <summary>
        /// 圧縮と暗号化をしない
        /// </summary>
        [IgnoreDataMember]
        public bool RawTransfer { get; set; }
        #endregion

        /// <summary>
        /// Both numeric codes default to -1, the strings to null and RawTransfer to false.
        /// </summary>
        public DownloadParam()
        {
            Token = null;
            UniCCd = -1;
            UniKCd = -1;
            Uuid = null;
            RawTransfer = false;
        }
    }
}
