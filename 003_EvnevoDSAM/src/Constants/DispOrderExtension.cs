/*
 * Converts an int or a string into a DispOrder. The int overload formats the number as text and
 * reuses the string parser, and any unparsable or undefined input becomes DispOrder.None.
 */
using System;

namespace Evnevo.DSAM.Constants {
    /// <summary>
    /// 表示順序拡張
    /// </summary>
    internal static class DispOrderExtension {
        /// <summary>
        /// 数値文字列 => 表示順序
        /// </summary>
        /// <param name="source">数値（文字列へキャストされます）</param>
        /// <returns>表示順序</returns>
        public static DispOrder ToDispOrder(this int source) {
            return ToDispOrder(source.ToString());
        }

        /// <summary>
        /// 文字列 => 表示順序
        /// </summary>
        /// <param name="source">文字列</param>
        /// <returns>表示順序</returns>
        public static DispOrder ToDispOrder(this string source) {
            try {
                var result = (DispOrder)Enum.Parse(typeof(DispOrder), source);
                // Enum.Parse accepts any numeric string, so "99" parses even with no such member;
                // IsDefined then turns it into None.
                return Enum.IsDefined(typeof(DispOrder), result) ? result : DispOrder.None;
            }
            catch {
                return DispOrder.None;
            }
        }
    }
}
