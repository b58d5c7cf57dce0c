using System.Runtime.Serialization;

namespace Evnevo.DSAM
{
    /// <summary>
    /// 評価用会員情報クラス
    /// </summary>
    [DataContract]
    public class TrialInfo
    {
        /// <summary>
        /// 医療法人コード
        /// </summary>
        [DataMember(Name = "tdf_cd")]
        public int tdf_cd { get; set; }

        /// <summary>
        /// 医療法人名
        /// </summary>
        [DataMember(Name = "shokokai_name")]
        public string shokoka_name { get; set; }

        /// <summary>
        /// 事業所名
        /// </summary>
        [DataMember(Name = "jigyosyo_name")]
        public string jigyosyo_name { get; set; }

        /// <summary>
        /// 製品バージョン
        /// </summary>
        [DataMember(Name = "version")]
        public string version { get; set; }

        /// <summary>
        /// MacAddress
        /// </summary>
        [DataMember(Name = "MacAddress")]
        public string MacAddress { get; set; }

        /// <summary>
        /// PCs名
        /// </summary>
        [DataMember(Name = "PcName")]
        public string PcName { get; set; }

        /// <summary>
        /// OS名
        /// </summary>
        [DataMember(Name = "OS")]
        public string OS { get; set; }

        /// <summary>
        /// コメント
        /// </summary>
        [DataMember(Name = "Comment")]
        public string Comment { get; set; }
    }
}
