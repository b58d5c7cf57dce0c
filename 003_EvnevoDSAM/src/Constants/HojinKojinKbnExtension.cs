using System;

namespace Evnevo.DSAM.Constants {
    /// <summary>
    /// 法人個人区分拡張
    /// </summary>
    internal static class HojinKojinKbnExtension {
        /// <summary>
        /// 数値文字列 =>　法人個人区分
        /// </summary>
        /// <param name="source">数値（文字列へキャストされます）</param>
        /// <returns>法人個人区分</returns>
        public static HojinKojinKbn ToHojinKojinKbn(this byte source) {
            return ToHojinKojinKbn(source.ToString());
        }

        /// <summary>
        /// 文字列 => 法人個人区分
        /// </summary>
        /// <param name="source">文字列</param>
        /// <returns> 法人個人区分</returns>
        public static HojinKojinKbn ToHojinKojinKbn(this string source) {
            try {
                return (HojinKojinKbn)Enum.Parse(typeof(HojinKojinKbn), source);
            }
            catch {
                return HojinKojinKbn.None;
            }
        }
    }
}
