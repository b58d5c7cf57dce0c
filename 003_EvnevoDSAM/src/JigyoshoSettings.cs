using System.Runtime.Serialization;

#nullable disable
namespace Evnevo.DSAM
{
    /// <summary>
    /// 事業所設定
    /// </summary>
    [DataContract]
    class JigyoshoSettings
    {
        /// <summary>連合会一括印刷</summary>
        [DataMember(Name = "rengo_batchprint")]
        public int rengo_batchprint { get; set; }

        /// <summary>出力_総勘定元帳</summary>
        [DataMember(Name = "GL_output")]
        public int GL_output { get; set; }

        /// <summary>出力_補助科目別補助残高表</summary>
        [DataMember(Name = "BPB_output")]
        public int BPB_output { get; set; }

        /// <summary>出力_仕訳・出納帳等</summary>
        [DataMember(Name = "BRFS_output")]
        public int BRFS_output { get; set; }

        /// <summary>出力_試算表比較</summary>
        [DataMember(Name = "ITR_output")]
        public int ITR_output { get; set; }

        /// <summary>出力_CTR帳票</summary>
        [DataMember(Name = "CTR_output")]
        public int CTR_output { get; set; }

        /// <summary>出力_消費税額計算表</summary>
        [DataMember(Name = "AR_output")]
        public int AR_output { get; set; }

        /// <summary>処理区分</summary>
        [DataMember(Name = "handling_clss")]
        public int handling_clss { get; set; }

        /// <summary>決算のみフラグ</summary>
        [DataMember(Name = "ksn_only_flg")]
        public int ksn_only_flg { get; set; }
    }
}
