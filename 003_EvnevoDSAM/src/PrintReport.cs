using System.Collections.Generic;
using System.Runtime.Serialization;

#nullable disable
namespace Evnevo.DSAM
{
    /// <summary>
    /// 印刷設定-帳票設定の設定値
    /// </summary>
    [DataContract]
    class PrintReport
    {
        /// <summary>帳票</summary>
        [DataMember(Name = "tyohyo")]
        public int tyohyo { get; set; }

        /// <summary>左余白</summary>
        [DataMember(Name = "margin_left1")]
        public int margin_left1 { get; set; }

        /// <summary>上余白</summary>
        [DataMember(Name = "margin_top1")]
        public int margin_top1 { get; set; }

        /// <summary>左余白</summary>
        [DataMember(Name = "margin_left2")]
        public int margin_left2 { get; set; }

        /// <summary>上余白</summary>
        [DataMember(Name = "margin_top2")]
        public int margin_top2 { get; set; }

        /// <summary>日付印刷</summary>
        [DataMember(Name = "day_print")]
        public int day_print { get; set; }

        /// <summary>日付の種類</summary>
        [DataMember(Name = "day_type")]
        public int day_type { get; set; }

        /// <summary>ページ番号</summary>
        [DataMember(Name = "pagenum_print")]
        public int pagenum_print { get; set; }

        /// <summary>機構コード</summary>
        [DataMember(Name = "knycd_print")]
        public int knycd_print { get; set; }

        /// <summary>機構名</summary>
        [DataMember(Name = "knynm_print")]
        public int knynm_print { get; set; }

        /// <summary>機関コード</summary>
        [DataMember(Name = "kikcd_print")]
        public int kikcd_print { get; set; }

        /// <summary>機関名</summary>
        [DataMember(Name = "kiknm_print")]
        public int kiknm_print { get; set; }

        /// <summary>プリンタトレイ情報</summary>
        [DataMember(Name = "PrinterTrayList")]
        public List<PrinterTray> PrinterTrayList { get; set; }

        /// <summary>SL印刷</summary>
        [DataMember(Name = "SL_print")]
        public int SL_print { get; set; }

        /// <summary>半期決算仕訳印刷</summary>
        [DataMember(Name = "half_ksanswk_print")]
        public int half_ksanswk_print { get; set; }

        /// <summary>決算仕訳印刷</summary>
        [DataMember(Name = "ksanswk_print")]
        public int ksanswk_print { get; set; }

        /// <summary>決算のみ印刷</summary>
        [DataMember(Name = "ksanonly_print")]
        public int ksanonly_print { get; set; }

        /// <summary>選択中の印刷用紙サイズ</summary>
        [DataMember(Name = "paper_size")]
        public int paper_size { get; set; }

        /// <summary>選択中の印刷用紙の印刷方向</summary>
        [DataMember(Name = "paper_orientation")]
        public int paper_orientation { get; set; }

    }
}
