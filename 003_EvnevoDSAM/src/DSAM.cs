using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.DSAM
{
    #region データクラスの定義
    /// <summary>
    /// 一覧データ定義クラス
    /// </summary>
    [DataContract(Name = "BPOList")]
    class BPOList
    {
        #region プロパティ定義
        /// <summary>
        /// 注文番号
        /// </summary>
        [DataMember(Name = "order_no")]
        public int order_no { get; set; }

        /// <summary>
        /// 注文枝番
        /// </summary>
        [DataMember(Name = "order_sub_no")]
        public int order_sub_no { get; set; }

        /// <summary>
        /// 機関コード
        /// </summary>
        [DataMember(Name = "kik_cd")]
        public int kik_cd { get; set; }

        /// <summary>
        /// 機関名称
        /// </summary>
        [DataMember(Name = "kik_nm")]
        public string kik_nm { get; set; }

        /// <summary>
        /// 関与先コード
        /// </summary>
        [DataMember(Name = "kny_cd")]
        public string kny_cd { get; set; }

        /// <summary>
        /// 関与先名称
        /// </summary>
        [DataMember(Name = "kny_nm")]
        public string kny_nm { get; set; }

        /// <summary>
        /// 顧問契約コード
        /// </summary>
        [DataMember(Name = "uni_k_cd")]
        public int uni_k_cd { get; set; }

        /// <summary>
        /// 完了フラグ
        /// </summary>
        [DataMember(Name = "complete_flg")]
        public int complete_flg { get; set; }

        /// <summary>
        /// 削除フラグ
        /// </summary>
        [DataMember(Name = "del_flg")]
        public int del_flg { get; set; }

        /// <summary>
        /// 会計期間開始日
        /// </summary>
        [DataMember(Name = "kai_day_s")]
        public int kai_day_s { get; set; }

        /// <summary>
        /// 会計期間終了日
        /// </summary>
        [DataMember(Name = "kai_day_e")]
        public int kai_day_e { get; set; }

        /// <summary>
        /// 対象年
        /// </summary>
        [DataMember(Name = "target_year")]
        public string target_year { get; set; }

        /// <summary>
        /// 対象月数
        /// </summary>
        [DataMember(Name = "month_count")]
        public int month_count { get; set; }

        /// <summary>
        /// 対象月(開始)
        /// </summary>
        [DataMember(Name = "month_s")]
        public int month_s { get; set; }

        /// <summary>
        /// 対象月(終了)
        /// </summary>
        [DataMember(Name = "month_e")]
        public int month_e { get; set; }

        /// <summary>
        /// 発送日
        /// </summary>
        [DataMember(Name = "order_print_day")]
        public string order_print_day { get; set; }

        /// <summary>
        /// 帳票印刷日
        /// </summary>
        [DataMember(Name = "print_day")]
        public string print_day { get; set; }

        /// <summary>
        /// 注文区分
        /// </summary>
        [DataMember(Name = "order_type")]
        public int order_type { get; set; }

        /// <summary>
        /// 注文内容
        /// </summary>
        [DataMember(Name = "order_detail")]
        public string order_detail { get; set; }

        /// <summary>
        /// 注文処理状態
        /// </summary>
        [DataMember(Name = "order_status")]
        public int order_status { get; set; }

        /// <summary>
        /// 注文印刷回数
        /// </summary>
        [DataMember(Name = "print_count")]
        public int print_count { get; set; }

        /// <summary>
        /// 帳票出力回数
        /// </summary>
        [DataMember(Name = "output_count")]
        public int output_count { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "form_print_count")]
        public int form_print_count { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_reserve0")]
        public int form_status_reserve0 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_GL_cover_shokokai")]
        public int form_status_GL_cover_shokokai { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_GL_cover_jigyosho")]
        public int form_status_GL_cover_jigyosho { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_GL")]
        public int form_status_GL { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_SL")]
        public int form_status_SL { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BSPL_A4Y")]
        public int form_status_BSPL_A4Y { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BT_A4Y")]
        public int form_status_BT_A4Y { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BRFS")]
        public int form_status_BRFS { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_IEB")]
        public int form_status_IEB { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_MR")]
        public int form_status_MR { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_TaxList")]
        public int form_status_TaxList { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_FS")]
        public int form_status_FS { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_CF")]
        public int form_status_CF { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BRFS_OCR")]
        public int form_status_BRFS_OCR { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_IEB_OCR")]
        public int form_status_IEB_OCR { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BSPL_A3Y")]
        public int form_status_BSPL_A3Y { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BT_A3Y")]
        public int form_status_BT_A3Y { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_17")]
        public int form_status_17 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_18")]
        public int form_status_18 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_19")]
        public int form_status_19 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_20")]
        public int form_status_20 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_21")]
        public int form_status_21 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_22")]
        public int form_status_22 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_23")]
        public int form_status_23 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_24")]
        public int form_status_24 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_25")]
        public int form_status_25 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_26")]
        public int form_status_26 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_27")]
        public int form_status_27 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_28")]
        public int form_status_28 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_29")]
        public int form_status_29 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_30")]
        public int form_status_30 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_reserve0")]
        public int printnum_reserve0 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_GL_cover_shokokai")]
        public int printnum_GL_cover_shokokai { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_GL_cover_jigyosho")]
        public int printnum_GL_cover_jigyosho { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_GL")]
        public int printnum_GL { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_SL")]
        public int printnum_SL { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BSPL_A4Y")]
        public int printnum_BSPL_A4Y { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BT_A4Y")]
        public int printnum_BT_A4Y { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BRFS")]
        public int printnum_BRFS { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_IEB")]
        public int printnum_IEB { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_MR")]
        public int printnum_MR { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_TaxList")]
        public int printnum_TaxList { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_FS")]
        public int printnum_FS { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_CF")]
        public int printnum_CF { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BRFS_OCR")]
        public int printnum_BRFS_OCR { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_IEB_OCR")]
        public int printnum_IEB_OCR { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BSPL_A3Y")]
        public int printnum_BSPL_A3Y { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BT_A3Y")]
        public int printnum_BT_A3Y { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_17")]
        public int printnum_17 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_18")]
        public int printnum_18 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_19")]
        public int printnum_19 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_20")]
        public int printnum_20 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_21")]
        public int printnum_21 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_22")]
        public int printnum_22 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_23")]
        public int printnum_23 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_24")]
        public int printnum_24 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_25")]
        public int printnum_25 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_26")]
        public int printnum_26 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_27")]
        public int printnum_27 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_28")]
        public int printnum_28 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_29")]
        public int printnum_29 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_30")]
        public int printnum_30 { get; set; }

        #endregion
    }

    /// <summary>
    /// 一覧データ定義クラス
    /// </summary>
    [DataContract]
    class BPOData
    {
        #region プロパティ定義
        /// <summary>
        /// 注文番号
        /// </summary>
        [DataMember(Name = "order_no")]
        public int order_no { get; set; }

        /// <summary>
        /// 注文明細一覧
        /// </summary>
        [DataMember(Name = "BPODataList")]
        public List<BPODataList> BPODataList { get; set; }
        #endregion
    }

    /// <summary>
    /// 一覧データ定義クラス
    /// </summary>
    [DataContract]
    class BPODataList
    {
        #region プロパティ定義
        /// <summary>
        /// 注文枝番
        /// </summary>
        [DataMember(Name = "order_sub_no")]
        public int order_sub_no { get; set; }

        /// <summary>
        /// 機関コード
        /// </summary>
        [DataMember(Name = "kik_cd")]
        public int kik_cd { get; set; }

        /// <summary>
        /// 機関名称
        /// </summary>
        [DataMember(Name = "kik_nm")]
        public string kik_nm { get; set; }

        /// <summary>
        /// 関与先コード
        /// </summary>
        [DataMember(Name = "kny_cd")]
        public string kny_cd { get; set; }

        /// <summary>
        /// 関与先名称
        /// </summary>
        [DataMember(Name = "kny_nm")]
        public string kny_nm { get; set; }

        /// <summary>
        /// 顧問契約コード
        /// </summary>
        [DataMember(Name = "uni_k_cd")]
        public int uni_k_cd { get; set; }

        /// <summary>
        /// 完了フラグ
        /// </summary>
        [DataMember(Name = "complete_flg")]
        public int complete_flg { get; set; }

        /// <summary>
        /// 削除フラグ
        /// </summary>
        [DataMember(Name = "del_flg")]
        public int del_flg { get; set; }

        /// <summary>
        /// 会計期間開始日
        /// </summary>
        [DataMember(Name = "kai_day_s")]
        public int kai_day_s { get; set; }

        /// <summary>
        /// 会計期間終了日
        /// </summary>
        [DataMember(Name = "kai_day_e")]
        public int kai_day_e { get; set; }

        /// <summary>
        /// 対象年
        /// </summary>
        [DataMember(Name = "target_year")]
        public string target_year { get; set; }

        /// <summary>
        /// 対象月数
        /// </summary>
        [DataMember(Name = "month_count")]
        public int month_count { get; set; }

        /// <summary>
        /// 対象月(開始)
        /// </summary>
        [DataMember(Name = "month_s")]
        public int month_s { get; set; }

        /// <summary>
        /// 対象月(終了)
        /// </summary>
        [DataMember(Name = "month_e")]
        public int month_e { get; set; }

        /// <summary>
        /// 発送日
        /// </summary>
        [DataMember(Name = "order_print_day")]
        public string order_print_day { get; set; }

        /// <summary>
        /// 帳票印刷日
        /// </summary>
        [DataMember(Name = "print_day")]
        public string print_day { get; set; }

        /// <summary>
        /// 注文区分
        /// </summary>
        [DataMember(Name = "order_type")]
        public int order_type { get; set; }

        /// <summary>
        /// 注文内容
        /// </summary>
        [DataMember(Name = "order_detail")]
        public string order_detail { get; set; }

        /// <summary>
        /// 注文処理状態
        /// </summary>
        [DataMember(Name = "order_status")]
        public int order_status { get; set; }

        /// <summary>
        /// 注文印刷回数
        /// </summary>
        [DataMember(Name = "print_count")]
        public int print_count { get; set; }

        /// <summary>
        /// 帳票出力回数
        /// </summary>
        [DataMember(Name = "output_count")]
        public int output_count { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "form_print_count")]
        public int form_print_count { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_reserve0")]
        public int form_status_reserve0 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_GL_cover_shokokai")]
        public int form_status_GL_cover_shokokai { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_GL_cover_jigyosho")]
        public int form_status_GL_cover_jigyosho { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_GL")]
        public int form_status_GL { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_SL")]
        public int form_status_SL { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BSPL_A4Y")]
        public int form_status_BSPL_A4Y { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BT_A4Y")]
        public int form_status_BT_A4Y { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BRFS")]
        public int form_status_BRFS { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_IEB")]
        public int form_status_IEB { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_MR")]
        public int form_status_MR { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_TaxList")]
        public int form_status_TaxList { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_FS")]
        public int form_status_FS { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_CF")]
        public int form_status_CF { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BRFS_OCR")]
        public int form_status_BRFS_OCR { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_IEB_OCR")]
        public int form_status_IEB_OCR { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BSPL_A3Y")]
        public int form_status_BSPL_A3Y { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_BT_A3Y")]
        public int form_status_BT_A3Y { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_17")]
        public int form_status_17 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_18")]
        public int form_status_18 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_19")]
        public int form_status_19 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_20")]
        public int form_status_20 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_21")]
        public int form_status_21 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_22")]
        public int form_status_22 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_23")]
        public int form_status_23 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_24")]
        public int form_status_24 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_25")]
        public int form_status_25 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_26")]
        public int form_status_26 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_27")]
        public int form_status_27 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_28")]
        public int form_status_28 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_29")]
        public int form_status_29 { get; set; }

        /// <summary>
        /// 帳票出力状態
        /// </summary>
        [DataMember(Name = "form_status_30")]
        public int form_status_30 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_reserve0")]
        public int printnum_reserve0 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_GL_cover_shokokai")]
        public int printnum_GL_cover_shokokai { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_GL_cover_jigyosho")]
        public int printnum_GL_cover_jigyosho { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_GL")]
        public int printnum_GL { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_SL")]
        public int printnum_SL { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BSPL_A4Y")]
        public int printnum_BSPL_A4Y { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BT_A4Y")]
        public int printnum_BT_A4Y { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BRFS")]
        public int printnum_BRFS { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_IEB")]
        public int printnum_IEB { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_MR")]
        public int printnum_MR { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_TaxList")]
        public int printnum_TaxList { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_FS")]
        public int printnum_FS { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_CF")]
        public int printnum_CF { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BRFS_OCR")]
        public int printnum_BRFS_OCR { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_IEB_OCR")]
        public int printnum_IEB_OCR { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BSPL_A3Y")]
        public int printnum_BSPL_A3Y { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_BT_A3Y")]
        public int printnum_BT_A3Y { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_17")]
        public int printnum_17 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_18")]
        public int printnum_18 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_19")]
        public int printnum_19 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_20")]
        public int printnum_20 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_21")]
        public int printnum_21 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_22")]
        public int printnum_22 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_23")]
        public int printnum_23 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_24")]
        public int printnum_24 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_25")]
        public int printnum_25 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_26")]
        public int printnum_26 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_27")]
        public int printnum_27 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_28")]
        public int printnum_28 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_29")]
        public int printnum_29 { get; set; }

        /// <summary>
        /// 帳票印刷回数
        /// </summary>
        [DataMember(Name = "printnum_30")]
        public int printnum_30 { get; set; }

        #endregion
    }
    #endregion
}
