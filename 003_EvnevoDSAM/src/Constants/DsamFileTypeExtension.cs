/*
 * Converts an int or a string into a DsamFileType. The int overload formats the number as text and
 * hands it to the string parser, which returns Unknown for anything unparsable or not defined.
 */
using System;

namespace Evnevo.DSAM.Constants {
    /// <summary>
    /// DSAMファイル種別拡張
    /// </summary>
    internal static class DsamFileTypeExtension {
        /// <summary>
        /// 数値文字列 => DSAMファイル種別
        /// </summary>
        /// <param name="source">数値（文字列へキャストされます）</param>
        /// <returns>DSAMファイル種別</returns>
        public static DsamFileType ToDsamFileType(this int source) {
            return ToDsamFileType(source.ToString());
        }

        /// <summary>
        /// 文字列 => DSAMファイル種別
        /// </summary>
        /// <param name="source">文字列</param>
        /// <returns>DSAMファイル種別</returns>
        public static DsamFileType ToDsamFileType(this string source) {
            try {
                var result = (DsamFileType)Enum.Parse(typeof(DsamFileType), source);
                // Enum.Parse accepts a numeric string that matches no member, so "99" would parse;
                // the IsDefined check maps such values to Unknown.
                return Enum.IsDefined(typeof(DsamFileType), result) ? result : DsamFileType.Unknown;
            }
            catch {
                return DsamFileType.Unknown;
            }
        }
    }
}
