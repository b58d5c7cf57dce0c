using System.Runtime.Serialization;

#nullable disable
namespace Evnevo.DSAM
{
    /// <summary>
    /// 商工会全帳票一括印刷_自動化設定取得の設定値
    /// </summary>
    [DataContract]
    internal class ShokokaiSettings
    {
        #region 連合会設定の一括印刷_商工会設定一括印刷

        /// <summary>一括印刷の選択</summary>
        [DataMember(Name = "rengo_select_batchprint")]
        public int rengo_select_batchprint { get; set; }

        /// <summary>月次_総勘定元帳</summary>
        [DataMember(Name = "rengo_GL_month")]
        public int rengo_GL_month { get; set; }

        /// <summary>決算_総勘定元帳</summary>
        [DataMember(Name = "rengo_GL_ksan")]
        public int rengo_GL_ksan { get; set; }

        /// <summary>月次_補助科目別補助残高表</summary>
        [DataMember(Name = "rengo_BPB_month")]
        public int rengo_BPB_month { get; set; }

        /// <summary>決算_補助科目別補助残高表</summary>
        [DataMember(Name = "rengo_BPB_ksan")]
        public int rengo_BPB_ksan { get; set; }

        /// <summary>仕訳・出納帳等</summary>
        [DataMember(Name = "rengo_BRFS")]
        public int rengo_BRFS { get; set; }

        /// <summary>試算表比較</summary>
        [DataMember(Name = "rengo_ITR")]
        public int rengo_ITR { get; set; }

        /// <summary>CTR帳票</summary>
        [DataMember(Name = "rengo_CTR")]
        public int rengo_CTR { get; set; }

        /// <summary>消費税額計算表</summary>
        [DataMember(Name = "rengo_AR")]
        public int rengo_AR { get; set; }

        /// <summary>部数_総勘定元帳</summary>
        [DataMember(Name = "rengo_printnum_GL_month")]
        public int rengo_printnum_GL_month { get; set; }

        /// <summary>部数_総勘定元帳(決算)</summary>
        [DataMember(Name = "rengo_printnum_GL_ksan")]
        public int rengo_printnum_GL_ksan { get; set; }

        /// <summary>部数_補助科目別補助残高表</summary>
        [DataMember(Name = "rengo_printnum_BPB_month")]
        public int rengo_printnum_BPB_month { get; set; }

        /// <summary>部数_補助科目別補助残高表(決算)</summary>
        [DataMember(Name = "rengo_printnum_BPB_ksan")]
        public int rengo_printnum_BPB_ksan { get; set; }

        /// <summary>部数_ 仕訳・出納帳等</summary>
        [DataMember(Name = "rengo_printnum_BRFS")]
        public int rengo_printnum_BRFS { get; set; }

        /// <summary>部数_試算表比較</summary>
        [DataMember(Name = "rengo_printnum_ITR")]
        public int rengo_printnum_ITR { get; set; }

        /// <summary>部数_CTR帳票</summary>
        [DataMember(Name = "rengo_printnum_CTR")]
        public int rengo_printnum_CTR { get; set; }

        /// <summary>部数_消費税額計算表</summary>
        [DataMember(Name = "rengo_printnum_AR")]
        public int rengo_printnum_AR { get; set; }


        #endregion

        #region 商工会設定の一括印刷_勘定科目一括印刷

        /// <summary>一括印刷の選択</summary>
        [DataMember(Name = "shokokai_select_batchprint")]
        public int shokokai_select_batchprint { get; set; }

        /// <summary>月次_総勘定元帳</summary>
        [DataMember(Name = "shokokai_GL_month")]
        public int shokokai_GL_month { get; set; }

        /// <summary>月次_補助科目別補助残高表</summary>
        [DataMember(Name = "shokokai_BPB_month")]
        public int shokokai_BPB_month { get; set; }

        /// <summary>月次_消費税集計表</summary>
        [DataMember(Name = "shokokai_TaxList_month")]
        public int shokokai_TaxList_month { get; set; }

        /// <summary>決算_総勘定元帳</summary>
        [DataMember(Name = "shokokai_GL_ksan")]
        public int shokokai_GL_ksan { get; set; }

        /// <summary>決算_補助科目別補助残高表 </summary>
        [DataMember(Name = "shokokai_BPB_ksan")]
        public int shokokai_BPB_ksan { get; set; }

        /// <summary>仕訳・出納帳等</summary>
        [DataMember(Name = "shokokai_BRFS")]
        public int shokokai_BRFS { get; set; }

        /// <summary>消費税額計算表</summary>
        [DataMember(Name = "shokokai_AR")]
        public int shokokai_AR { get; set; }

        /// <summary>決算書一式</summary>
        [DataMember(Name = "shokokai_FS")]
        public int shokokai_FS { get; set; }

        /// <summary>決算_消費税集計表</summary>
        [DataMember(Name = "shokokai_TaxList_ksan")]
        public int shokokai_TaxList_ksan { get; set; }

        /// <summary>月次_資金収支計算書</summary>
        [DataMember(Name = "shokokai_CF")]
        public int shokokai_CF { get; set; }

        /// <summary>決算_資金収支計算書</summary>
        [DataMember(Name = "shokokai_CF_ksan")]
        public int shokokai_CF_ksan { get; set; }

        /// <summary>試算表比較</summary>
        [DataMember(Name = "shokokai_ITR")]
        public int shokokai_ITR { get; set; }

        /// <summary>CTR帳票</summary>
        [DataMember(Name = "shokokai_CTR")]
        public int shokokai_CTR { get; set; }

        #endregion // 商工会設定の一括印刷_勘定科目一括印刷

        #region 商工会設定の勘定科目設定一括印刷

        /// <summary>総勘定元帳_月改ページ</summary>
        [DataMember(Name = "ledger_manthofnewpage")]
        public int ledger_manthofnewpage { get; set; }

        /// <summary>総勘定元帳_対象科目</summary>
        [DataMember(Name = "ledger_target_kamoku")]
        public int ledger_target_kamoku { get; set; }

        /// <summary>消費税集計_売上</summary>
        [DataMember(Name = "TaxList_out_sales")]
        public int TaxList_out_sales { get; set; }

        /// <summary>消費税集計_仕入</summary>
        [DataMember(Name = "TaxList_out_purchase")]
        public int TaxList_out_purchase { get; set; }

        /// <summary>消費税集計_その他</summary>
        [DataMember(Name = "TaxList_out_etc")]
        public int TaxList_out_etc { get; set; }

        /// <summary>補助科目_シート9の期末合計</summary>
        [DataMember(Name = "BPBX_sheet9_EndTotal")]
        public int BPBX_sheet9_EndTotal { get; set; }

        /// <summary>仕訳・出納帳等_白紙</summary>
        [DataMember(Name = "brfs_Hakusi")]
        public int brfs_Hakusi { get; set; }

        /// <summary>仕訳・出納帳等_OCR</summary>
        [DataMember(Name = "brfs_OCR")]
        public int brfs_OCR { get; set; }

        /// <summary>消費税集計_補助表示</summary>
        [DataMember(Name = "TaxList_disp_sub")]
        public int TaxList_disp_sub { get; set; }

        /// <summary>消費税集計_対象外取引の表示</summary>
        [DataMember(Name = "TaxList_disp_notapply")]
        public int TaxList_disp_notapply { get; set; }

        /// <summary>消費税集計_科目改ページ</summary>
        [DataMember(Name = "TaxList_itemnewpage")]
        public int TaxList_itemnewpage { get; set; }

        #endregion // 商工会設定の勘定科目設定一括印刷

        #region 連合会設定の帳票設定_商工会版一括印刷

        /// <summary>決算書_科目名の配置</summary>
        [DataMember(Name = "FS_subjectname_align")]
        public int FS_subjectname_align { get; set; }

        /// <summary>決算書_金額単位</summary>
        [DataMember(Name = "FS_money_unit")]
        public int FS_money_unit { get; set; }

        /// <summary>資金収支計算書_表示方法</summary>
        [DataMember(Name = "CF_disptype")]
        public int CF_disptype { get; set; }

        /// <summary>資金収支計算書_金額単位</summary>
        [DataMember(Name = "CF_moneyunit")]
        public int CF_moneyunit { get; set; }

        /// <summary>資金収支計算書_調整項目の使用</summary>
        [DataMember(Name = "CF_use_adjust")]
        public int CF_use_adjust { get; set; }

        #endregion // 連合会設定の帳票設定_商工会版一括印刷

        #region 共通設定

        /// <summary>貸借対照表_表示形式</summary>
        [DataMember(Name = "FS_BS_dispform")]
        public int FS_BS_dispform { get; set; }

        /// <summary>株主資本等変動計算書_表示形式</summary>
        [DataMember(Name = "FS_SS_dispform")]
        public int FS_SS_dispform { get; set; }


        /// <summary>bt_A4横印刷</summary>
        [DataMember(Name = "bt_A4Y")]
        public int bt_A4Y { get; set; }

        /// <summary>bt_A3横印刷</summary>
        [DataMember(Name = "bt_A3Y")]
        public int bt_A3Y { get; set; }

        /// <summary>bspl_A4横印刷</summary>
        [DataMember(Name = "bspl_A4Y")]
        public int bspl_A4Y { get; set; }

        /// <summary>bspl_A3横印刷</summary>
        [DataMember(Name = "bspl_A3Y")]
        public int bspl_A3Y { get; set; }

        #endregion // 共通設定

        #region 勘定科目設定

        /// <summary>総勘定元帳_奇数ページ開始</summary>
        [DataMember(Name = "GL_KisuuPageStart")]
        public int GL_KisuuPageStart { get; set; }

        /// <summary>総勘定元帳_専用シート1</summary>
        [DataMember(Name = "GL_ExclusiveSheet1")]
        public int GL_ExclusiveSheet1 { get; set; }

        /// <summary>総勘定元帳_白紙</summary>
        [DataMember(Name = "GL_Hakusi")]
        public int GL_Hakusi { get; set; }

        /// <summary>補助科目_出力シート1</summary>
        [DataMember(Name = "BPBX_out_sheet1")]
        public int BPBX_out_sheet1 { get; set; }

        /// <summary>補助科目_出力シート2</summary>
        [DataMember(Name = "BPBX_out_sheet2")]
        public int BPBX_out_sheet2 { get; set; }

        /// <summary>補助科目_出力シート3</summary>
        [DataMember(Name = "BPBX_out_sheet3")]
        public int BPBX_out_sheet3 { get; set; }

        /// <summary>補助科目_出力シート4</summary>
        [DataMember(Name = "BPBX_out_sheet4")]
        public int BPBX_out_sheet4 { get; set; }

        /// <summary>補助科目_出力シート5</summary>
        [DataMember(Name = "BPBX_out_sheet5")]
        public int BPBX_out_sheet5 { get; set; }

        /// <summary>補助科目_出力シート6</summary>
        [DataMember(Name = "BPBX_out_sheet6")]
        public int BPBX_out_sheet6 { get; set; }

        /// <summary>補助科目_出力シート7</summary>
        [DataMember(Name = "BPBX_out_sheet7")]
        public int BPBX_out_sheet7 { get; set; }

        /// <summary>補助科目_出力シート8</summary>
        [DataMember(Name = "BPBX_out_sheet8")]
        public int BPBX_out_sheet8 { get; set; }

        /// <summary>補助科目_出力シート9</summary>
        [DataMember(Name = "BPBX_out_sheet9")]
        public int BPBX_out_sheet9 { get; set; }

        /// <summary>補助科目_出力シート10</summary>
        [DataMember(Name = "BPBX_out_sheet10")]
        public int BPBX_out_sheet10 { get; set; }

        /// <summary>補助科目_出力シート11</summary>
        [DataMember(Name = "BPBX_out_sheet11")]
        public int BPBX_out_sheet11 { get; set; }

        /// <summary>補助科目_出力シート12</summary>
        [DataMember(Name = "BPBX_out_sheet12")]
        public int BPBX_out_sheet12 { get; set; }

        /// <summary>補助科目_出力シート13</summary>
        [DataMember(Name = "BPBX_out_sheet13")]
        public int BPBX_out_sheet13 { get; set; }

        /// <summary>補助科目_貸借対照表形式</summary>
        [DataMember(Name = "BPBX_bstype")]
        public int BPBX_bstype { get; set; }

        /// <summary>補助科目_損益計算書形式</summary>
        [DataMember(Name = "BPBX_pltype")]
        public int BPBX_pltype { get; set; }

        /// <summary>補助科目_損益計算書形式2</summary>
        [DataMember(Name = "BPBX_pltype2")]
        public int BPBX_pltype2 { get; set; }

        /// <summary>補助科目_金額単位</summary>
        [DataMember(Name = "BPBX_AmtUnit")]
        public int BPBX_AmtUnit { get; set; }

        /// <summary>補助科目_符号</summary>
        [DataMember(Name = "BPBX_sign")]
        public int BPBX_sign { get; set; }

        /// <summary>補助科目_カラーモード</summary>
        [DataMember(Name = "BPBX_color_mode")]
        public int BPBX_color_mode { get; set; }

        /// <summary>補助科目_売上対比</summary>
        [DataMember(Name = "BPBX_uriagetaihi")]
        public int BPBX_uriagetaihi { get; set; }

        #endregion // 勘定科目設定

        #region BRFS_仕訳帳等_OCR帳票の種別

        /// <summary>仕訳・出納帳等_OCR帳票の種別</summary>
        [DataMember(Name = "brfs_OCR_type")]
        public int brfs_OCR_type { get; set; }

        #endregion // BRFS_仕訳帳等_OCR帳票の種別

        #region 出力内容設定

        /// <summary>表紙</summary>
        [DataMember(Name = "FS_out_cover")]
        public int FS_out_cover { get; set; }

        /// <summary>貸借対照表</summary>
        [DataMember(Name = "FS_out_BS")]
        public int FS_out_BS { get; set; }

        /// <summary>損益計算書</summary>
        [DataMember(Name = "FS_out_PL")]
        public int FS_out_PL { get; set; }

        /// <summary>販売費及び一般管理費内訳書</summary>
        [DataMember(Name = "FS_out_SGandA")]
        public int FS_out_SGandA { get; set; }

        /// <summary>製造原価内訳書</summary>
        [DataMember(Name = "FS_out_manufacture")]
        public int FS_out_manufacture { get; set; }

        /// <summary>株主資本等変動計算書</summary>
        [DataMember(Name = "FS_out_SS")]
        public int FS_out_SS { get; set; }

        /// <summary>注記</summary>
        [DataMember(Name = "FS_out_note")]
        public int FS_out_note { get; set; }

        /// <summary>封入確認票</summary>
        [DataMember(Name = "FS_out_sealing")]
        public int FS_out_sealing { get; set; }

        #endregion // 出力内容設定

        #region CTR・ITR設定

        /// <summary>CTR_法人様式1</summary>
        [DataMember(Name = "CTR_style_corp1")]
        public int CTR_style_corp1 { get; set; }

        /// <summary>CTR_法人様式2</summary>
        [DataMember(Name = "CTR_style_corp2")]
        public int CTR_style_corp2 { get; set; }

        /// <summary>CTR_個人様式1</summary>
        [DataMember(Name = "CTR_style_person1")]
        public int CTR_style_person1 { get; set; }

        /// <summary>CTR_個人様式2</summary>
        [DataMember(Name = "CTR_style_person2")]
        public int CTR_style_person2 { get; set; }

        /// <summary>ITR_カラーモード</summary>
        [DataMember(Name = "ITR_color_mode")]
        public int ITR_color_mode { get; set; }

        /// <summary>ITR_控え</summary>
        [DataMember(Name = "ITR_copy")]
        public int ITR_copy { get; set; }

        /// <summary>ITR_控えの順序</summary>
        [DataMember(Name = "ITR_copy_order")]
        public int ITR_copy_order { get; set; }

        /// <summary>ITR_前期金額</summary>
        [DataMember(Name = "ITR_before_amount")]
        public int ITR_before_amount { get; set; }

        #endregion // CTR・ITR設定
    }
}
