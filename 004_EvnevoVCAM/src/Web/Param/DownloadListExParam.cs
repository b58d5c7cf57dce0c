/*
 * Request body for fetching the send tray with detail rows. As in the other request classes, only
 * the private wrappers are serialized, under the same names as the public properties. Only Token
 * passes through ToStringExt. The long, int, string and list wrappers hand their values to the
 * serializer unchanged, so an unset NendoId or Uuids reaches it as null.
 */
using Evnevo.VCAM.Extensions;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Param
{
    /// <summary>
    /// 送信トレイ取得リクエスト（明細付き）
    /// </summary>
    [DataContract()]
    internal class DownloadListExParam
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DownloadListExParam()
        {
            this.Token = null;
            // Left at -1 unless the caller sets it, and the long wrapper sends it without
            // conversion.
            this.UniKCd = -1;
            // Null rather than an empty list, and the wrapper returns this same list instance, so
            // items added later go out with the request.
            this.Uuids = null;
            // Defaults to 0, the pattern that MaxGetFileData applies to.
            this.Pattern = 0;
            // No fallback is applied to NendoId, so when a caller uses the pattern it depends on,
            // the caller must fill it in.
            this.NendoId = null;
            // Defaults to 0 and is sent as a plain int.
            this.SecondCall = 0;
            // Defaults to 0 and is sent as a plain int.
            this.ShiwakeForm = 0;
            // Defaults to 0 and is sent as a plain int.
            this.MaxGetFileData = 0;
        }

        /// <summary>
        /// 認証トークン
        /// </summary>
        [DataMember(Name = "Token")]
        string TokenDataMember { get { return this.Token.ToStringExt(); } set { this.Token = value.ToStringExt(); } }

        /// <summary>
        /// 認証トークン
        /// </summary>
        [IgnoreDataMember]
        public string Token { get; set; }

        /// <summary>
        /// 管理コード
        /// </summary>
        [DataMember(Name = "UniKCd")]
        long UniKCdDataMember { get { return this.UniKCd; } set { this.UniKCd = value; } }

        /// <summary>
        /// 管理コード
        /// </summary>
        [IgnoreDataMember]
        public long UniKCd { get; set; }

        /// <summary>
        /// 取得バターン
        /// </summary>
        [DataMember(Name = "Pattern")]
        int PatternDataMember { get { return this.Pattern; } set { this.Pattern = value; } }

        /// <summary>
        /// 取得バターン
        /// </summary>
        [IgnoreDataMember]
        public int Pattern { get; set; }

        /// <summary>
        /// 年度ID（取得バターン="3"の場合に指定）
        /// </summary>
        [DataMember(Name = "NendoId")]
        string NendoIdDataMember { get { return this.NendoId; } set { this.NendoId = value; } }

        /// <summary>
        /// 年度ID（取得バターン="3"の場合に指定）
        /// </summary>
        [IgnoreDataMember]
        public string NendoId { get; set; }

        /// <summary>
        /// Uuid（取得バターン="4"の場合に指定）
        /// </summary>
        [DataMember(Name = "Uuids")]
        List<string> UuidsDataMember { get { return this.Uuids; } set { this.Uuids = value; } }

        /// <summary>
        /// Uuid（取得バターン="4"の場合に指定）
        /// </summary>
        [IgnoreDataMember]
        public List<string> Uuids { get; set; }

        /// <summary>
        /// 2回目のコール
        /// </summary>
        [DataMember(Name = "SecondCall")]
        int SecondCallDataMember { get { return this.SecondCall; } set { this.SecondCall = value; } }

        /// <summary>
        /// 2回目のコール
        /// </summary>
        [IgnoreDataMember]
        public int SecondCall { get; set; }

        /// <summary>
        /// 送信トレイデータ取得件数（取得バターン="0"の場合に指定）
        /// </summary>
        [DataMember(Name = "MaxGetFileData")]
        int MaxGetFileDataDataMember { get { return this.MaxGetFileData; } set { this.MaxGetFileData = value; } }

        /// <summary>
        /// 送信トレイデータ取得件数（取得バターン="0"の場合に指定）
        /// </summary>
        [IgnoreDataMember]
        public int MaxGetFileData { get; set; }

        /// <summary>
        /// 出力契機
        /// </summary>
        [DataMember(Name = "ShiwakeForm")]
        int ShiwakeFormDataMember { get { return this.ShiwakeForm; } set { this.ShiwakeForm = value; } }

        /// <summary>
        /// 出力契機
        /// </summary>
        [IgnoreDataMember]
        public int ShiwakeForm { get; set; }
    }
}
