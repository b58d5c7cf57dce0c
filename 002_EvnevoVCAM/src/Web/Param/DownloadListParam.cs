/*
 * Defines the request body for a DownloadList call and the NendoUuid pair type it can carry. As in
 * the other Param classes, the serializer reaches only private DataMember properties that forward
 * to public IgnoreDataMember ones. Besides a flat Uuids list, the request can carry NendoUuids,
 * each pairing a NendoId with a Uuid and an optional SiwakeSerNo. A KakunoFlag selects among the
 * modes documented on it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class DownloadListParam
    {
        #region DataMember
        /// <summary>
        /// Token is the one member passed through ToStringExt; every other member forwards its
        /// value unchanged, so both lists are handed over as the same instances.
        /// </summary>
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
        [DataMember(Name = "Pattern")]
        private int PatternDataMember
        {
            get { return Pattern; }
            set { Pattern = value; }
        }
        [DataMember(Name = "NendoId")]
        private string NendoIdDataMember
        {
            get { return NendoId; }
            set { NendoId = value; }
        }
        [DataMember(Name = "Uuids")]
        private List<string> UuidsDataMember
        {
            get { return Uuids; }
            set { Uuids = value; }
        }
        /// <summary>
        /// The elements are NendoUuid objects, a type that carries no data-contract attributes of
        /// its own.
        /// </summary>
        [DataMember(Name = "NendoUuids")]
        private List<NendoUuid> NendoUuidsDataMember
        {
            get { return NendoUuids; }
            set { NendoUuids = value; }
        }
        /// <summary>
        /// Any int passes through here; nothing in this class limits KakunoFlag to the 0, 1 and 2
        /// listed on its property.
        /// </summary>
        [DataMember(Name = "KakunoFlag")]
        private int KakunoFlagDataMember
        {
            get { return KakunoFlag; }
            set { KakunoFlag = value; }
        }
        [DataMember(Name = "SecondCall")]
        private int SecondCallDataMember
        {
            get { return SecondCall; }
            set { SecondCall = value; }
        }
        [DataMember(Name = "MaxGetFileData")]
        private int MaxGetFileDataDataMember
        {
            get { return MaxGetFileData; }
            set { MaxGetFileData = value; }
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
        /// <summary>
        /// データセットを返す
        /// </summary>
        [DataMember(Name = "Keyset")]
        private bool KeysetDataMember
        {
            get { return Keyset; }
            set { Keyset = value; }
        }
        [DataMember(Name = "Cursor")]
        private string CursorDataMember
        {
            get { return Cursor; }
            set { Cursor = value; }
        }
        #endregion

        #region Not DataMember
        [IgnoreDataMember]
        public string Token { get; set; }
        [IgnoreDataMember]
        public Int64 UniCCd { get; set; }
        [IgnoreDataMember]
        public int Pattern { get; set; }
        [IgnoreDataMember]
        public string NendoId { get; set; }
        [IgnoreDataMember]
        public List<string> Uuids { get; set; }
        /// <summary>
        /// 年度IDとUUIDの組み合わせ
        /// List<string>と並び接続
        /// </summary>
        [IgnoreDataMember]
        public List<NendoUuid> NendoUuids { get; set; }
        /// <summary>
        /// 確認連絡フラグ
        /// 0：初回取得
        /// 1：確認依頼
        /// 2：確認依頼時は取得しない
        /// </summary>
        [IgnoreDataMember]
        public int KakunoFlag { get; set; }
        [IgnoreDataMember]
        public int SecondCall { get; set; }
        [IgnoreDataMember]
        public int MaxGetFileData { get; set; }
        /// <summary>
        /// 圧縮と暗号化をしない
        /// </summary>
        [IgnoreDataMember]
        public bool RawTransfer { get; set; }
        /// <summary>
        /// データセットを返す
        /// </summary>
        [IgnoreDataMember]
        public bool Keyset { get; set; }
        [IgnoreDataMember]
        public string Cursor { get; set; }
        #endregion

        /// <summary>
        /// UniCCd is not assigned in this constructor, so it starts at the Int64 default of 0,
        /// whereas DownloadListExParam starts it at -1. RawTransfer and Keyset start false, and all
        /// strings and lists start null.
        /// </summary>
        public DownloadListParam()
        {
            Token = null;
            Uuids = null;
            Pattern = 0;
            NendoId = null;
            NendoUuids = null;
            KakunoFlag = 0;
            SecondCall = 0;
            MaxGetFileData = 0;
            RawTransfer = false;
            Keyset = false;
            Cursor = null;
        }
    }

    /// <summary>
    /// Plain holder for one NendoId and Uuid pair. Unlike the request classes, it is public and has
    /// no DataContract or DataMember attributes.
    /// </summary>
    public class NendoUuid
    {
        public string NendoId { get; set; }
        public string Uuid { get; set; }
        /// <summary>
        /// 仕訳分割II形式時のNo
        /// </summary>
        public int? SiwakeSerNo { get; set; }

        /// <summary>
        /// Both strings start as empty strings rather than null, and SiwakeSerNo stays null until
        /// set.
        /// </summary>
        public NendoUuid()
        {
            NendoId = string.Empty;
            Uuid = string.Empty;
            SiwakeSerNo = null;
        }
    }
}
