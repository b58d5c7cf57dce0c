using System.Collections.Generic;
using System.Runtime.Serialization;

#nullable disable
namespace Evnevo.DSAM
{
    /// <summary>
    /// 事前チェック要検証一覧の検出データ
    /// </summary>
    [DataContract]
    internal class PrecheckFindings
    {
        /// <summary>統一機関コード</summary>
        [DataMember(Name = "uni_k_cd")]
        public long uni_k_cd { get; set; }

        /// <summary>機構コード</summary>
        [DataMember(Name = "ma1_kny_cd")]
        public string ma1_kny_cd { get; set; }

        /// <summary>名称</summary>
        [DataMember(Name = "kny_nm")]
        public string kny_nm { get; set; }

        /// <summary>期末日</summary>
        [DataMember(Name = "kimatsu_date")]
        public int kimatsu_date { get; set; }

        /// <summary>注文種別</summary>
        [DataMember(Name = "order_type")]
        public int order_type { get; set; }

        /// <summary>処理区分</summary>
        [DataMember(Name = "proc_clss")]
        public int proc_clss { get; set; }

        /// <summary>報告書種別</summary>
        [DataMember(Name = "rpt_type")]
        public int rpt_type { get; set; }

        /// <summary>指摘番号</summary>
        [DataMember(Name = "indc_cd")]
        public int indc_cd { get; set; }

        /// <summary>メッセージ</summary>
        [DataMember(Name = "message")]
        public string message { get; set; }
    }

    /// <summary>
    /// 事前チェック要検証一覧の検出結果
    /// </summary>
    [DataContract]
    class PrecheckResult
    {
        /// <summary>バッチ処理区分</summary>
        [DataMember(Name = "batch_proc_clss")]
        public int batch_proc_clss { get; set; }

        /// <summary>実行日</summary>
        [DataMember(Name = "exec_date")]
        public int exec_date { get; set; }

        /// <summary>実行時刻</summary>
        [DataMember(Name = "exec_time")]
        public int exec_time { get; set; }

        /// <summary>実行結果</summary>
        [DataMember(Name = "pre_rsp_code")]
        public int pre_rsp_code { get; set; }

        /// <summary>件数</summary>
        [DataMember(Name = "count")]
        public int count { get; set; }

        /// <summary>指摘一覧</summary>
        [DataMember(Name = "IndicationList")]
        public List<PrecheckFindings> IndicationList { get; set; }
    }
}
