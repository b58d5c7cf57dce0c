/*
 * Small helpers for decimals, blank strings and collections. They count a decimal's meaningful
 * fraction digits, treat strings made only of half- or full-width spaces as empty, and join any
 * ICollection into a separated string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Evnevo.Types
{
    /// <summary>
    /// 型ヘルパークラス
    /// </summary>
    public static class SrTypeHelper
    {
        /// <summary>
        /// 小数の小数点の桁数(精度)を返却する
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static int GetPrecision(decimal d)
        {
            // Trailing zeros are dropped before counting, so 1.2500 gives 2 and 3.0 gives 0; the
            // count looks for '.' in the invariant culture's text form.
            var s = d.ToString(CultureInfo.InvariantCulture).TrimEnd('0');
            int point = s.IndexOf('.');
            return (point != -1) ? s.Substring(point + 1).Length : 0;
        }

        public static bool IsNullOrEmptyString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return true;
            value = value.Replace("　", ""); // 全角スペースを除去
            // A string made only of half- and full-width spaces counts as empty, so a
            // required-field check rejects it.
            return value.Trim().Length == 0; // トリムして文字数を確認
        }

        public static bool IsNullOrEmtpy(ICollection collection)
        {
            return (collection == null || collection.Count == 0);
        }

        public static string ToString(ICollection collection)
        {
            return ToString(collection, ",");
        }
        public static string ToString(ICollection collection, string separator)
        {
            // A null or empty collection gives an empty string instead of throwing.
            if (IsNullOrEmtpy(collection))
                return "";

            var sb = new StringBuilder();
            var e = collection.GetEnumerator();
            while (e.MoveNext())
            {
                if (sb.Length > 0)
                    sb.Append(separator);
                // Each element must be non-null because ToString is called on it; {1, 2, 3} gives
                // "1,2,3" with the default separator.
                sb.Append(e.Current.ToString());
            }
            return sb.ToString();
        }


    }
}
