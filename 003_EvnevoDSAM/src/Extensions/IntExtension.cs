/*
 * Provides extension helpers for ints: turning an eight-digit yyyyMMdd number into a DateTime,
 * widening to decimal, and treating a null int? as 0 when reading or comparing it.
 */
using System;
using System.Globalization;

namespace Evnevo.DSAM.Extensions {
    /// <summary>
    /// int型拡張クラス
    /// </summary>
    internal static class IntExtension {
        #region "public method"

        /// <summary>
        /// 8桁の数値をDateTimeに変換
        /// </summary>
        /// <returns>DateTime型</returns>
        public static DateTime ToDateTime(this Int32 source) {
            // Any other length of decimal text returns DateTime.MinValue at once.
            if (source.ToString().Length != 8) return DateTime.MinValue;

            DateTime result;

            // The digits are split 4/2/2 into year/month/day joined by slashes and parsed with the
            // invariant culture. An impossible month or day makes TryParse fail, which leaves
            // result as DateTime.MinValue.
            DateTime.TryParse(string.Format("{0}/{1}/{2}", source.ToString().Substring(0, 4),
                                                source.ToString().Substring(4, 2),
                                                source.ToString().Substring(6, 2)), CultureInfo.InvariantCulture, DateTimeStyles.None, out result);

            return result;
        }

        /// <summary>
        /// Int32→Decimal
        /// </summary>
        /// <param name="thisVal">このInt32インスタンス</param>
        /// <returns>変換後のDecimal型</returns>
        public static Decimal ToDecimal(this Int32 thisVal) {
            return Convert.ToDecimal(thisVal);
        }

        /// <summary>
        /// Int64→Decimal
        /// </summary>
        /// <param name="thisVal">このInt64インスタンス</param>
        /// <returns>変換後のDecimal型</returns>
        public static Decimal ToDecimal(this Int64 thisVal) {
            // Every Int64 value fits within decimal's range, so this conversion cannot overflow.
            return Convert.ToDecimal(thisVal);
        }

        /// <summary>
        /// Null許容Int32→Int32
        /// </summary>
        /// <param name="thisVal">このInt32?インスタンス</param>
        /// <returns>変換後のInt32型</returns>
        public static Int32 ToInt32(this Int32? thisVal) {
            if (thisVal.HasValue) {
                return Convert.ToInt32(thisVal);
            }
            else {
                // A null value reads as 0.
                return 0;
            }
        }

        /// <summary>
        /// null許容int型判定拡張メソッド
        /// </summary>
        /// <param name="thisVal">比較元のnull許容Int32</param>
        /// <param name="value">比較先のnull許容Int32</param>
        /// <returns>等しい、またはともにnull及び0であれば「true」を返す</returns>
        public static bool IsEqual(this Int32? thisVal, Int32? value) {
            // Plain equality is tried first; after that, null and 0 count as the same. So (null,
            // 0) and (0, null) are equal, while (null, 3) is not.
            if (thisVal == value) return true;

            if (thisVal == null && (value == null || value == 0)) return true;
            if (thisVal == 0 && (value == null || value == 0)) return true;
            return false;
        }

        /// <summary>
        /// null許容Int32のnull及び0評価
        /// </summary>
        /// <param name="thisVal">Null許容Int32</param>
        /// <returns>null及び0であれば「true」を返す</returns>
        public static bool IsNullOrZero(this Int32? thisVal) {
            // Returns true for both null and 0, matching the equivalence that IsEqual uses.
            if (thisVal == null || thisVal == 0) {
                return true;
            }
            else {
                return false;
            }
        }
        #endregion
    }
}
