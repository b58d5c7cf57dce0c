/*
 * Models the GetNendoLink response as a list of entries, each pairing a fiscal year ID with a
 * UUID. NendoLinkImageResult is a List of NendoLinkImageData marked as a collection data contract,
 * so the response array deserializes straight into it. Callers can then use List members such as
 * ToArray on it. Each entry maps the wire keys "NendoId" and "Uuid" through private DataMember
 * properties, which forward unchanged to public properties that are excluded from serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Web.Result
{
    /// <summary>
    /// (GetNendoLink)会計年度別構成情報ファイル取得のレスポンスの詳細結果情報
    /// </summary>
    [CollectionDataContract]
    internal class NendoLinkImageResult : List<NendoLinkImageData>
    {
        #region コンストラクタ

        /// <summary>
        /// (GetNendoLink)会計年度別構成情報ファイル取得のレスポンスの詳細結果情報
        /// </summary>
        public NendoLinkImageResult() { }

        /// <summary>
        /// (GetNendoLink)会計年度別構成情報ファイル取得のレスポンスの詳細結果情報
        /// </summary>
        /// <param name="collection">コンストラクタに渡すコレクション</param>
        public NendoLinkImageResult(IEnumerable<NendoLinkImageData> collection) : base(collection) { }

        /// <summary>
        /// (GetNendoLink)会計年度別構成情報ファイル取得のレスポンスの詳細結果情報
        /// </summary>
        /// <param name="capacity">プレ確保するサイズ</param>
        public NendoLinkImageResult(int capacity) : base(capacity) { }

        #endregion
    }

    /// <summary>
    /// (GetNendoLink)会計年度別構成情報ファイル取得のレスポンスの詳細結果情報
    /// </summary>
    [DataContract]
    internal class NendoLinkImageData
    {
        #region リフレクション用内部プロパティ

        /// <summary>
        /// (GetNendoLink)会計年度ID
        /// </summary>
        [DataMember(Name = "NendoId")]
        private string NendoIdDataMember
        {
            // Forwards to NendoId with no conversion; because the public property is ignored by
            // the serializer, this is the only route for the "NendoId" key.
            get
            {
                return NendoId;
            }
            set
            {
                NendoId = value;
            }
        }

        /// <summary>
        /// (GetNendoLink)UUID
        /// </summary>
        [DataMember(Name = "Uuid")]
        private string UuidDataMember
        {
            // Same pass-through for the "Uuid" key, with no normalisation of the value.
            get
            {
                return Uuid;
            }
            set
            {
                Uuid = value;
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// (GetNendoLink)会計年度ID
        /// </summary>
        [IgnoreDataMember]
        public string NendoId { get; set; }

        /// <summary>
        /// (GetNendoLink)UUID
        /// </summary>
        [IgnoreDataMember]
        public string Uuid { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// (GetNendoLink)会計年度別構成情報ファイル取得のレスポンスの詳細結果情報
        /// </summary>
        public NendoLinkImageData()
        {
            // Both values start as null; a deserialized entry also keeps null for any key missing
            // from the response, since constructors do not run then.
            NendoId = null;
            Uuid = null;
        }

        #endregion
    }
}
