using System.Collections.Generic;
using System.Runtime.Serialization;

#nullable disable
namespace Evnevo.DSAM
{
    /// <summary>
    /// 一括出力Classの件数情報
    /// </summary>
    [DataContract]
    class OrderStates
    {
        /// <summary>統一機関コード</summary>
        [DataMember(Name = "uni_k_cd")]
        public int uni_k_cd { get; set; }

        /// <summary>会計年度_START</summary>
        [DataMember(Name = "kai_day_s")]
        public int kai_day_s { get; set; }

        /// <summary>会計年度_END</summary>
        [DataMember(Name = "kai_day_e")]
        public int kai_day_e { get; set; }

        /// <summary>4月帳票出力状態</summary>
        [DataMember(Name = "order_status_1")]
        public int order_status_1 { get; set; }

        /// <summary>5月帳票出力状態</summary>
        [DataMember(Name = "order_status_2")]
        public int order_status_2 { get; set; }

        /// <summary>6月帳票出力状態</summary>
        [DataMember(Name = "order_status_3")]
        public int order_status_3 { get; set; }

        /// <summary>7月帳票出力状態</summary>
        [DataMember(Name = "order_status_4")]
        public int order_status_4 { get; set; }

        /// <summary>8月帳票出力状態</summary>
        [DataMember(Name = "order_status_5")]
        public int order_status_5 { get; set; }

        /// <summary>9月帳票出力状態</summary>
        [DataMember(Name = "order_status_6")]
        public int order_status_6 { get; set; }

        /// <summary>10月帳票出力状態</summary>
        [DataMember(Name = "order_status_7")]
        public int order_status_7 { get; set; }

        /// <summary>11月帳票出力状態</summary>
        [DataMember(Name = "order_status_8")]
        public int order_status_8 { get; set; }

        /// <summary>12月帳票出力状態</summary>
        [DataMember(Name = "order_status_9")]
        public int order_status_9 { get; set; }

        /// <summary>1月帳票出力状態</summary>
        [DataMember(Name = "order_status_10")]
        public int order_status_10 { get; set; }

        /// <summary>2月帳票出力状態</summary>
        [DataMember(Name = "order_status_11")]
        public int order_status_11 { get; set; }

        /// <summary>3月帳票出力状態</summary>
        [DataMember(Name = "order_status_12")]
        public int order_status_12 { get; set; }

        /// <summary>決算帳票出力状態</summary>
        [DataMember(Name = "order_status_ksan")]
        public int order_status_ksan { get; set; }

        /// <summary>分析出力状態</summary>
        [DataMember(Name = "order_status_analys")]
        public int order_status_analys { get; set; }
    }
    /// <summary>
    /// 一括出力Classの件数情報
    /// </summary>
    [DataContract]
    class OrderStatesUnit
    {
        /// <summary>会計年度_START</summary>
        [DataMember(Name = "kai_day_s")]
        public int kai_day_s { get; set; }

        /// <summary>会計年度_END</summary>
        [DataMember(Name = "kai_day_e")]
        public int kai_day_e { get; set; }

        /// <summary>4月帳票出力状態</summary>
        [DataMember(Name = "order_status_1")]
        public int order_status_1 { get; set; }

        /// <summary>5月帳票出力状態</summary>
        [DataMember(Name = "order_status_2")]
        public int order_status_2 { get; set; }

        /// <summary>6月帳票出力状態</summary>
        [DataMember(Name = "order_status_3")]
        public int order_status_3 { get; set; }

        /// <summary>7月帳票出力状態</summary>
        [DataMember(Name = "order_status_4")]
        public int order_status_4 { get; set; }

        /// <summary>8月帳票出力状態</summary>
        [DataMember(Name = "order_status_5")]
        public int order_status_5 { get; set; }

        /// <summary>9月帳票出力状態</summary>
        [DataMember(Name = "order_status_6")]
        public int order_status_6 { get; set; }

        /// <summary>10月帳票出力状態</summary>
        [DataMember(Name = "order_status_7")]
        public int order_status_7 { get; set; }

        /// <summary>11月帳票出力状態</summary>
        [DataMember(Name = "order_status_8")]
        public int order_status_8 { get; set; }

        /// <summary>12月帳票出力状態</summary>
        [DataMember(Name = "order_status_9")]
        public int order_status_9 { get; set; }

        /// <summary>1月帳票出力状態</summary>
        [DataMember(Name = "order_status_10")]
        public int order_status_10 { get; set; }

        /// <summary>2月帳票出力状態</summary>
        [DataMember(Name = "order_status_11")]
        public int order_status_11 { get; set; }

        /// <summary>3月帳票出力状態</summary>
        [DataMember(Name = "order_status_12")]
        public int order_status_12 { get; set; }

        /// <summary>決算帳票出力状態</summary>
        [DataMember(Name = "order_status_ksan")]
        public int order_status_ksan { get; set; }

        /// <summary>分析出力状態</summary>
        [DataMember(Name = "order_status_analys")]
        public int order_status_analys { get; set; }
    }
    /// <summary>
    /// 仕訳件数情報
    /// </summary>
    [DataContract]
    class SwkCountsUnit
    {
        /// <summary>会計年度_START</summary>
        [DataMember(Name = "kai_day_s")]
        public int kai_day_s { get; set; }

        /// <summary>会計年度_END</summary>
        [DataMember(Name = "kai_day_e")]
        public int kai_day_e { get; set; }

        /// <summary>4月仕訳件数</summary>
        [DataMember(Name = "swk_count_1")]
        public int swk_count_1 { get; set; }

        /// <summary>5月仕訳件数</summary>
        [DataMember(Name = "swk_count_2")]
        public int swk_count_2 { get; set; }

        /// <summary>6月仕訳件数</summary>
        [DataMember(Name = "swk_count_3")]
        public int swk_count_3 { get; set; }

        /// <summary>7月仕訳件数</summary>
        [DataMember(Name = "swk_count_4")]
        public int swk_count_4 { get; set; }

        /// <summary>8月仕訳件数</summary>
        [DataMember(Name = "swk_count_5")]
        public int swk_count_5 { get; set; }

        /// <summary>9月仕訳件数</summary>
        [DataMember(Name = "swk_count_6")]
        public int swk_count_6 { get; set; }

        /// <summary>10月仕訳件数</summary>
        [DataMember(Name = "swk_count_7")]
        public int swk_count_7 { get; set; }

        /// <summary>11月仕訳件数</summary>
        [DataMember(Name = "swk_count_8")]
        public int swk_count_8 { get; set; }

        /// <summary>12月仕訳件数</summary>
        [DataMember(Name = "swk_count_9")]
        public int swk_count_9 { get; set; }

        /// <summary>1月仕訳件数</summary>
        [DataMember(Name = "swk_count_10")]
        public int swk_count_10 { get; set; }

        /// <summary>2月仕訳件数</summary>
        [DataMember(Name = "swk_count_11")]
        public int swk_count_11 { get; set; }

        /// <summary>3月仕訳件数</summary>
        [DataMember(Name = "swk_count_12")]
        public int swk_count_12 { get; set; }

        /// <summary>決算仕訳件数</summary>
        [DataMember(Name = "swk_count_ksan")]
        public int swk_count_ksan { get; set; }

        /// <summary>ダミー仕訳件数</summary>
        [DataMember(Name = "swk_count_dummy")]
        public int swk_count_dummy { get; set; }
    }

    /// <summary>
    /// 一括出力状態と仕訳件数の情報
    /// </summary>
    [DataContract(Name = "BPSMList")]
    class OrderStatesAndSwkCounts
    {
        /// <summary>統一機関コード</summary>
        [DataMember(Name = "uni_k_cd")]
        public int uni_k_cd { get; set; }

        /// <summary>一括出力情報</summary>
        [DataMember(Name = "BatchPrintList")]
        public List<OrderStatesUnit> BatchPrintList { get; set; }

        /// <summary>仕訳件数情報</summary>
        [DataMember(Name = "SWKMonthList")]
        public List<SwkCountsUnit> SWKMonthList { get; set; }
    }

    /// <summary>
    /// 一括出力情報の一覧
    /// </summary>
    [DataContract]
    class OrderStatesList
    {
        /// <summary>一括出力情報</summary>
        [DataMember(Name = "BatchPrintList")]
        public List<OrderStates> BatchPrintList { get; set; }
    }
}
