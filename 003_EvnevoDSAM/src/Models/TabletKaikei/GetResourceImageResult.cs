/*
 * Receives the result of a resource-image request. Its single text member, data, is stored in
 * Base64Data through ConvertUtil.ToString without any decoding.
 */
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei {
    /// <summary>
    /// リソース画像取得のRESTリクエストからのリザルトを格納するクラス
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class GetResourceImageResult {
        /// <summary>
        /// Base64データ
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "data")]
        private string Base64DataDataMember {
            get {
                return ConvertUtil.ToString(this.Base64Data);
            }
            set {
                // The text is kept as received, so turning it into image bytes is left to the
                // caller.
                this.Base64Data = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// Base64データ
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Base64Data { get; set; }
    }
}
