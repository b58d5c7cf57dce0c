/*
 * Receives the result of a resource-data request: a data payload plus an int type code. Both
 * arrive as strings, and the private setters convert them into the public properties.
 */
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei {
    /// <summary>
    /// リソースデータ取得のRESTリクエストからのリザルトを格納するクラス
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class GetResourceDataResult {
        /// <summary>
        /// Base64データ
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "data")]
        private string DataDataMember {
            get {
                return ConvertUtil.ToString(this.Data);
            }
            set {
                // The payload is stored exactly as received text. No Base64 decoding takes place
                // in this class, so callers must decode it themselves.
                this.Data = ConvertUtil.ToString(value);
            }
        }
        /// <summary>
        /// Base64データ
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public string Data { get; set; }
        /// <summary>
        /// データタイプ
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "DataType")]
        private string DataTypeDataMember {
            get {
                return ConvertUtil.ToString(this.DataType);
            }
            set {
                // DataType is parsed to an int. This class does not interpret the value; callers
                // are expected to branch on it.
                this.DataType = ConvertUtil.ToInt32(value);
            }
        }
        /// <summary>
        /// データタイプ
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int DataType { get; set; }
    }
}
