/*
 * Maps each ClinicTable member to the fixed three-letter code returned for it.
 */
namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// 医療法人テーブル拡張
    /// </summary>
    internal static class ClinicTableExt
    {
        /// <summary>
        /// 医療法人テーブルの文字列変換
        /// </summary>
        public static string ToStringExt(this ClinicTable table)
        {
            switch (table)
            {

                case ClinicTable.MRData:
                    return "WMH"; // 医療法人MRデータ

                case ClinicTable.BHDData:
                    return "CMT"; // 医療法人BHDデータ

                case ClinicTable.DDData:
                    return "TAX"; // 医療法人DDデータ

                // Any value not listed, including an undefined cast, yields an empty string rather
                // than throwing.
                default:
                    return string.Empty;
            }
        }
    }
}
