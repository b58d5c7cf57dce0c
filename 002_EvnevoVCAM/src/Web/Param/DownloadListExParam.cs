/*
 * Holds the request body for DownloadListEx. Each public IgnoreDataMember property is mirrored by
 * a private DataMember property that the serializer reads and writes. Renaming a public property
 * leaves the wire name unchanged, while changing a Name value changes the payload.
 * DownloadListExClient.SendRequest overwrites RawTransfer from configuration before posting, so a
 * value set here for that flag does not reach the server.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evnevo.VCAM.Extensions;

namespace Evnevo.VCAM.Web.Param
{
    [DataContract]
    internal class DownloadListExParam
    {
        #region DataMember
        /// <summary>
        /// Only Token is routed through ToStringExt; the other members hand their values over
        /// unchanged.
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
        /// <summary>
        /// The getter returns the same list instance Uuids holds, with no copy, and a null Uuids is
        /// handed over as null.
        /// </summary>
        [DataMember(Name = "Uuids")]
        private List<string> UuidsDataMember
        {
            get { return Uuids; }
            set { Uuids = value; }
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
        /// StDで自動処理分を財務申告エントリーの仕訳形式にしたもの
        /// </summary>
        [DataMember(Name = "ShiwakeForm")]
        private int ShiwakeFormDataMember
        {
            get { return ShiwakeForm; }
            set { ShiwakeForm = value; }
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
        /// <summary>
        /// Unlike Token, Cursor is not run through ToStringExt, so its value is forwarded exactly
        /// as set.
        /// </summary>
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
        /// <summary>
        /// Signed Int64 on both sides, so the full 64-bit code is carried and the -1 default fits.
        /// </summary>
        [IgnoreDataMember]
        public Int64 UniCCd { get; set; }
        [IgnoreDataMember]
        public int Pattern { get; set; }
        [IgnoreDataMember]
        public string NendoId { get; set; }
        [IgnoreDataMember]
        public List<string> Uuids { get; set; }
        [IgnoreDataMember]
        public int SecondCall { get; set; }
        [IgnoreDataMember]
        public int MaxGetFileData { get; set; }
        /// <summary>
        /// StDで自動処理分を財務申告エントリーの仕訳形式にしたもの/// </summary>
        [IgnoreDataMember]
        public int ShiwakeForm { get; set; }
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
        /// UniCCd defaults to -1, the other numeric fields to 0, both flags to false, and the
        /// strings and Uuids to null. A request built without setting UniCCd therefore sends -1.
        /// </summary>
        public DownloadListExParam()
        {
            Token = null;
            UniCCd = -1;
            Uuids = null;
            Pattern = 0;
            NendoId = null;
            SecondCall = 0;
            ShiwakeForm = 0;
            MaxGetFileData = 0;
            RawTransfer = false;
            Keyset = false;
            Cursor = null;
        }
    }
}
