/*
 * Converts loosely typed values into numbers, booleans and dates without throwing on bad input.
 * Each ToX(object) overload unboxes values whose type matches exactly or is narrower, returns the
 * type's zero value for null, and otherwise passes o.ToString() to the ToX(string, fail) overload
 * with zero as the fallback. The string overloads return the caller's fail value for null, empty
 * or unparsable text. The numeric ones first strip every comma, so grouped figures such as "1,234"
 * parse as 1234. ToIntArray builds an int array from a comma list and drops entries that are not
 * integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evnevo.Types
{
    /// <summary>
    /// 型変換用のクラス
    /// </summary>
    public static class SrConvert
    {
        #region 数値変換
        /// <summary>
        /// byte型に変換する
        /// </summary>
        public static byte ToByte(object o)
        {
            // Only an exact boxed byte is unboxed; any other value, including a boxed int, goes
            // through its string form, so a boxed 300 falls back to 0 because it exceeds the byte
            // range.
            if (o is byte)
                return (byte)o;
            else
                return o == null ? (byte)0 : ToByte(o.ToString(), 0);
        }
        /// <summary>
        /// byte型に変換する
        /// </summary>
        public static byte ToByte(string s, byte fail)
        {
            if (string.IsNullOrEmpty(s))
                return fail;
            // カンマを除去
            byte target;
            // Commas are removed wherever they appear, so "1,0" parses as 10; text that still
            // fails, such as "256" or "-1", yields fail.
            if (!byte.TryParse(s.Replace(",", ""), out target))
                return fail;
            else
                return target;
        }




        /// <summary>
        /// short型に変換する
        /// </summary>
        public static short ToShort(object o)
        {
            if (o is byte)
                return (byte)o;
            else if (o is short)
                return (short)o;
            else
                return o == null ? (short)0 : ToShort(o.ToString(), 0);
        }
        /// <summary>
        /// short型に変換する
        /// </summary>
        public static short ToShort(string s, short fail)
        {
            if (string.IsNullOrEmpty(s))
                return fail;
            // カンマを除去
            short target;
            if (!short.TryParse(s.Replace(",", ""), out target))
                return fail;
            else
                return target;
        }


        /// <summary>
        /// int型に変換する
        /// </summary>
        public static int ToInt(object o)
        {
            // Boxed long, decimal or char values take the string path: a char '7' becomes "7" and
            // then 7, while a long beyond the int range or a decimal such as 12.5 fails to parse
            // and gives 0.
            if (o is byte)
                return (byte)o;
            else if (o is short)
                return (short)o;
            else if (o is int)
                return (int)o;
            else
                return o == null ? 0 : ToInt(o.ToString(), 0);
        }
        /// <summary>
        /// int型に変換する
        /// </summary>
        public static int ToInt(string s, int fail)
        {
            if (string.IsNullOrEmpty(s))
                return fail;
            // カンマを除去
            int target;
            if (!int.TryParse(s.Replace(",", ""), out target))
                return fail;
            else
                return target;
        }


        /// <summary>
        /// long型に変換する
        /// </summary>
        public static long ToLong(object o)
        {
            if (o is byte)
                return (byte)o;
            else if (o is short)
                return (short)o;
            else if (o is int)
                return (int)o;
            else if (o is long)
                return (long)o;
            else
                return o == null ? 0 : ToLong(o.ToString(), 0);
        }
        /// <summary>
        /// long型に変換する
        /// </summary>
        public static long ToLong(string s, long fail)
        {
            if (string.IsNullOrEmpty(s))
                return fail;
            // カンマを除去
            long target;
            // The parse follows the current culture's integer rules, so a leading sign and
            // surrounding white space are accepted but a decimal point is not.
            if (!long.TryParse(s.Replace(",", ""), out target))
                return fail;
            else
                return target;
        }
        #endregion
        #region 小数変換
        /// <summary>
        /// Only a boxed decimal is unboxed; a boxed int or double is converted through its string
        /// form, and null gives 0.
        /// </summary>
        public static decimal ToDecimal(object o)
        {
            if (o is decimal)
                return (decimal)o;
            else
                return o == null ? 0m : ToDecimal(o.ToString(), 0);
        }
        /// <summary>
        /// decimal型に変換する
        /// </summary>
        public static decimal ToDecimal(string s, decimal fail)
        {
            if (string.IsNullOrEmpty(s))
                return fail;
            decimal target;
            // Commas are stripped before the culture-aware parse, so under a culture whose decimal
            // separator is the comma "1,5" becomes 15 rather than 1.5.
            if (!decimal.TryParse(s.Replace(",", ""), out target))
                return fail;
            else
                return target;
        }
        #endregion
        #region 論理値変換
        public static bool ToBool(object o)
        {
            if (o is bool)
                return (bool)o;
            else
                return o == null ? false : ToBool(o.ToString(), false);
        }
        /// <summary>
        /// bool型に変換する
        /// </summary>
        public static bool ToBool(string s, bool fail)
        {
            if (string.IsNullOrEmpty(s))
                return fail;
            bool target;
            // Only "True" or "False" in any letter case succeed; text such as "1", "0" or "yes"
            // returns fail.
            if (!bool.TryParse(s, out target))
                return fail;
            else
                return target;
        }
        #endregion
        #region 日付変換
        public static DateTime ToDateTime(object o)
        {
            // Null and unparsable text both map to DateTime.MinValue, so callers test for that
            // value instead of catching an exception.
            if (o is DateTime)
                return (DateTime)o;
            else
                return o == null ? DateTime.MinValue : ToDateTime(o.ToString(), DateTime.MinValue);
        }
        /// <summary>
        /// DateTime型に変換する
        /// </summary>
        public static DateTime ToDateTime(string s, DateTime fail)
        {
            if (string.IsNullOrEmpty(s))
                return fail;
            DateTime target;
            // DateTime.TryParse follows the current culture's date order and fills in today's date
            // when the text holds only a time.
            if (!DateTime.TryParse(s, out target))
                return fail;
            else
                return target;
        }
        /// <summary>
        /// DateTime型に変換する。
        /// 変換できない場合は、nullを返す
        /// </summary>
        public static DateTime? ToDateTimeOrNull(string s)
        {
            // Failure is reported as null here, which leaves DateTime.MinValue free to be a real
            // value.
            if (string.IsNullOrEmpty(s))
                return null;
            DateTime target;
            if (!DateTime.TryParse(s, out target))
                return null;
            else
                return target;
        }
        #endregion

        #region 変換ヘルパー系
        /// <summary>
        /// ,区切りの文字コード列 (Shift_JIS想定)を int[]に変換する
        /// </summary>
        public static int[] ToIntArray(string codesStr)
        {
            // codesStr must not be null, because Split is called on it directly.
            int wi;
            List<int> list = new List<int>();
            foreach (string e in codesStr.Split(','))
            {
                // Entries that are not integers, including empty parts from ",,", are skipped
                // silently, so "65,x,66" gives {65, 66}.
                if (int.TryParse(e, out wi))
                    // 整数出来たら、そのままリストに追加
                    list.Add(wi);
            }
            return list.ToArray();
        }

        #endregion
    }
}
