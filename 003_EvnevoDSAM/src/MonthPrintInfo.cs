/*
 * Defines data contracts for month-by-month records. JMonthPrintInfoList holds JMonthPrintInfo
 * entries, each keyed by a 64-bit uni_k_cd and holding MonthPrintInfo rows. MonthAchieveInfoList
 * holds flat MonthAchieveInfo rows that repeat the month fields alongside rengo, shokokai and
 * jigyosho codes and names. The classes only carry data for a data contract serializer, which
 * matches members by the attribute Name values. Dates and year_month are kept as strings and are
 * never parsed here, so their format is whatever the sender used.
 */
using System;
using System.Collections.Generic;

namespace Evnevo.DSAM
{
    /// <summary>
    /// Members are not marked IsRequired, so an absent int member reads as 0 and an absent string
    /// or list reads as null, the same as a sent 0 or null.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "MonthPrintInfo")]
    internal class MonthPrintInfo
    {
        [System.Runtime.Serialization.DataMember(Name = "year_month")]
        public string year_month { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "ksan_flg")]
        public int ksan_flg { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "last_print_date")]
        public string last_print_date { get; set; }
    }
    [System.Runtime.Serialization.DataContract(Name = "JMonthPrintInfo")]
    internal class JMonthPrintInfo
    {
        [System.Runtime.Serialization.DataMember(Name = "uni_k_cd")]
        public Int64 uni_k_cd { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "MonthList")]
        public List<MonthPrintInfo> MonthList { get; set; }
    }
    [System.Runtime.Serialization.DataContract(Name = "JMonthPrintInfoList")]
    internal class JMonthPrintInfoList
    {
        [System.Runtime.Serialization.DataMember(Name = "JgsyList")]
        public List<JMonthPrintInfo> JgsyList { get; set; }
    }
    /// <summary>
    /// Carries year_month, ksan_flg and last_print_date under the same member names as
    /// MonthPrintInfo, plus first_swk_date, so both contracts use the same names for those three
    /// values.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "MonthAchieveInfo")]
    internal class MonthAchieveInfo
    {
        [System.Runtime.Serialization.DataMember(Name = "rengo_cd")]
        public Int32 rengo_cd { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "rengo_nm")]
        public String rengo_nm { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "shokokai_cd")]
        public Int32 shokokai_cd { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "shokokai_nm")]
        public String shokokai_nm { get; set; }
        /// <summary>
        /// Unlike rengo_cd and shokokai_cd, jigyosho_cd is a string, so its text is kept exactly as
        /// sent, leading zeros included.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "jigyosho_cd")]
        public String jigyosho_cd { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "jigyosho_nm")]
        public String jigyosho_nm { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "tel")]
        public String tel { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "ksan_ymd_s")]
        public String ksan_ymd_s { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "ksan_ymd_e")]
        public String ksan_ymd_e { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "store_datetime")]
        public String store_datetime { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "jigyosho_kb")]
        public Int32 jigyosho_kb { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "year_month")]
        public String year_month { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "ksan_flg")]
        public Int32 ksan_flg { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "first_swk_date")]
        public String first_swk_date { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "last_print_date")]
        public String last_print_date { get; set; }
    }
    [System.Runtime.Serialization.DataContract(Name = "MonthAchieveInfoList")]
    internal class MonthAchieveInfoList
    {
        [System.Runtime.Serialization.DataMember(Name = "MonthAchieveList")]
        public List<MonthAchieveInfo> MonthAchieveList { get; set; }
    }
}
