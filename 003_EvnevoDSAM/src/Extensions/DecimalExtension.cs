/*
 * Helpers for nullable decimals that treat null like zero when converting and comparing.
 */
using System;

namespace Evnevo.DSAM.Extensions
{
    internal static class DecimalExtension
    {
        /// <summary>
        /// decima型をInt32型に変換する。
        /// </summary>
        public static Int32 ToInt32(this decimal? thisVal)
        {
            // Null yields 0. Otherwise the value is rounded to the nearest integer with halves
            // going to even, so 2.5 gives 2. Values outside the Int32 range throw
            // OverflowException.
            return thisVal.HasValue ? Convert.ToInt32(thisVal) : 0;
        }

        /// <summary>
        /// decimal型をInt64型に変換する。
        /// </summary>
        public static Int64 ToInt64(this decimal? thisVal)
        {
            return thisVal.HasValue ? Convert.ToInt64(thisVal) : 0;
        }

        /// <summary>
        /// 指定の値との比較を行う
        /// </summary>
        public static bool IsEqual(this decimal? thisVal, decimal? value)
        {
            if (thisVal == value) { return true; }
            // Null and 0 count as equal in either order, so IsEqual(null, 0m) is true, while null
            // compared with 5 is false.
            if ((thisVal == null) && value == 0) { return true; }
            if (thisVal == 0 && value == null) { return true; }
            return false;
        }

        /// <summary>
        /// nullかゼロ値か？
        /// </summary>
        public static bool IsNullOrZero(this decimal? thisVal)
        {
            if (thisVal == null) { return true; }
            if (thisVal == 0) { return true; }
            return false;
        }
    }
}
