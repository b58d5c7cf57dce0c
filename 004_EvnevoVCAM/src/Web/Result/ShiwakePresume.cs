/*
 * One journal line as exchanged with the server. The debit fields (dr_) and credit fields (cr_)
 * mirror each other: each side has an account code and name, a sub-account code and name, a
 * department code and name, a tax category, a business class, a tax-processing code, a
 * transitional-measure code, a tax rate, an amount and a consumption tax. Amounts are longs, the
 * date is an int, and the tax rate and transitional-measure code are strings. The line ends with
 * summary, memo, sticky-note, slip-type, prediction and transaction fields.
 */
using System;
using System.Runtime.Serialization;

namespace Evnevo.VCAM.Web.Result
{
    /// <summary>
    /// Public properties carry DataMember directly, with snake_case names identical to the property
    /// names, so renaming a property here does not change the wire name. Renaming the Name argument
    /// does. FBShiwakeWithKaikeiInfo inherits every member, so any change here also changes the
    /// feedback request body.
    /// </summary>
    [DataContract]
    public class ShiwakePresume
    {
        /// <summary>伝票No</summary>
        [DataMember(Name = "dent_no")] public int dent_no { get; set; }
        /// <summary>行No</summary>
        [DataMember(Name = "gyo_no")] public int gyo_no { get; set; }
        /// <summary>取引日付</summary>
        [DataMember(Name = "dent_date")] public int dent_date { get; set; }
        /// <summary>借方科目コード</summary>
        [DataMember(Name = "dr_kmk_code")] public int dr_kmk_code { get; set; }
        /// <summary>借方科目名称</summary>
        [DataMember(Name = "dr_kmk_name")] public string dr_kmk_name { get; set; }
        /// <summary>借方補助科目コード</summary>
        [DataMember(Name = "dr_hoj_kmk_code")] public int dr_hoj_kmk_code { get; set; }
        /// <summary>借方補助科目名称</summary>
        [DataMember(Name = "dr_hoj_kmk_name")] public string dr_hoj_kmk_name { get; set; }
        /// <summary>借方部門コード</summary>
        [DataMember(Name = "dr_bmn_code")] public int dr_bmn_code { get; set; }
        /// <summary>借方部門名称</summary>
        [DataMember(Name = "dr_bmn_name")] public string dr_bmn_name { get; set; }
        /// <summary>借方課税区分コード</summary>
        [DataMember(Name = "dr_kazei_kubun_code")] public int dr_kazei_kubun_code { get; set; }
        /// <summary>借方事業分類コード</summary>
        [DataMember(Name = "dr_jigyo_bunrui_code")] public int dr_jigyo_bunrui_code { get; set; }
        /// <summary>借方税処理コード</summary>
        [DataMember(Name = "dr_zei_shori_code")] public int dr_zei_shori_code { get; set; }
        /// <summary>借方経過措置割合コード</summary>
        [DataMember(Name = "dr_keikasochi_code")] public string dr_keikasochi_code { get; set; }
        /// <summary>借方税率</summary>
        [DataMember(Name = "dr_zeiritsu")] public string dr_zeiritsu { get; set; }
        /// <summary>借方金額</summary>
        [DataMember(Name = "dr_kingaku")] public long dr_kingaku { get; set; }
        /// <summary>借方消費税額</summary>
        [DataMember(Name = "dr_shohizei")] public long dr_shohizei { get; set; }
        /// <summary>貸方科目コード</summary>
        [DataMember(Name = "cr_kmk_code")] public int cr_kmk_code { get; set; }
        /// <summary>貸方科目名称</summary>
        [DataMember(Name = "cr_kmk_name")] public string cr_kmk_name { get; set; }
        /// <summary>貸方補助科目コード</summary>
        [DataMember(Name = "cr_hoj_kmk_code")] public int cr_hoj_kmk_code { get; set; }
        /// <summary>貸方補助科目名称</summary>
        [DataMember(Name = "cr_hoj_kmk_name")] public string cr_hoj_kmk_name { get; set; }
        /// <summary>貸方部門コード</summary>
        [DataMember(Name = "cr_bmn_code")] public int cr_bmn_code { get; set; }
        /// <summary>貸方部門名称</summary>
        [DataMember(Name = "cr_bmn_name")] public string cr_bmn_name { get; set; }
        /// <summary>貸方課税区分コード</summary>
        [DataMember(Name = "cr_kazei_kubun_code")] public int cr_kazei_kubun_code { get; set; }
        /// <summary>貸方事業分類コード</summary>
        [DataMember(Name = "cr_jigyo_bunrui_code")] public int cr_jigyo_bunrui_code { get; set; }
        /// <summary>貸方税処理コード</summary>
        [DataMember(Name = "cr_zei_shori_code")] public int cr_zei_shori_code { get; set; }
        /// <summary>貸方経過措置割合コード</summary>
        [DataMember(Name = "cr_keikasochi_code")] public string cr_keikasochi_code { get; set; }
        /// <summary>貸方税率</summary>
        [DataMember(Name = "cr_zeiritsu")] public string cr_zeiritsu { get; set; }
        /// <summary>貸方金額</summary>
        [DataMember(Name = "cr_kingaku")] public long cr_kingaku { get; set; }
        /// <summary>貸方消費税額</summary>
        [DataMember(Name = "cr_shohizei")] public long cr_shohizei { get; set; }
        /// <summary>取引摘要</summary>
        [DataMember(Name = "tekiyo")] public string tekiyo { get; set; }
        /// <summary>補助摘要</summary>
        [DataMember(Name = "hojo_tekiyo")] public string hojo_tekiyo { get; set; }
        /// <summary>記入メモ</summary>
        [DataMember(Name = "memo")] public string memo { get; set; }
        /// <summary>付箋１</summary>
        [DataMember(Name = "fusen1")] public Int16 fusen1 { get; set; }
        /// <summary>付箋２</summary>
        [DataMember(Name = "fusen2")] public Int16 fusen2 { get; set; }
        /// <summary>伝票種別</summary>
        [DataMember(Name = "dent_shubetsu")] public Byte dent_shubetsu { get; set; }
        /// <summary>予測ID</summary>
        [DataMember(Name = "predict_id")] public string predict_id { get; set; }
        /// <summary>トランザクションNo</summary>
        [DataMember(Name = "transaction_no")] public string transaction_no { get; set; }
    }
}
