/*
 * Converts between DsamResultCode and its numeric or string form. Ints are formatted as text and
 * parsed, and both member names and numeric strings are accepted. Anything unparsable or not a
 * defined member becomes UnknownCode. ToInt returns the member's underlying number.
 */
using System;

namespace Evnevo.DSAM.Constants {
    /// <summary>
    /// DSAM結果コード拡張メソッド
    /// </summary>
    public static class DsamResultCodeExtension {
        /// <summary>
        /// 数値文字列 => DSAM結果コード
        /// </summary>
        /// <param name="source">数値（文字列へキャストされます）</param>
        /// <returns>DSAM結果コード</returns>
        public static DsamResultCode ToDsamResultCode(this int source) {
            return ToDsamResultCode(source.ToString());
        }

        /// <summary>
        /// 文字列 => DSAM結果コード
        /// </summary>
        /// <param name="source">文字列</param>
        /// <returns>DSAM結果コード</returns>
        public static DsamResultCode ToDsamResultCode(this string source) {
            // A null or empty string makes Enum.Parse throw, and the catch turns that into
            // UnknownCode.
            try {
                var result = (DsamResultCode)Enum.Parse(typeof(DsamResultCode), source);
                // A numeric string with no matching member still parses, so IsDefined is needed to
                // map it to UnknownCode.
                return Enum.IsDefined(typeof(DsamResultCode), result) ? result : DsamResultCode.UnknownCode;
            }
            catch {
                return DsamResultCode.UnknownCode;
            }
        }
        /// <summary>
        /// DSAM結果コード => int 
        /// </summary>
        /// <param name="source">DSAM結果コード</param>
        /// <returns>整数</returns>
        public static int ToInt(this DsamResultCode source)
        {
            try
            {
                return (int)source;
            }
            catch
            {
                return ToInt(DsamResultCode.UnknownCode);
            }
        }
    }
}
