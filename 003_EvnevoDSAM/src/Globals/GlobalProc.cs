/*
 * Null-tolerant summing helpers. Each overload adds its arguments and counts null entries as zero,
 * so missing values never turn the total into null.
 */
namespace Evnevo.DSAM.Globals
{
    /// <summary>
    /// DSAM用グローバル関数定義
    /// </summary>
    class GlobalProc
    {
        /// <summary>
        /// 可変値を足し算します
        /// </summary>
        /// <param name="data">可変値データ</param>
        /// <returns>decimal指定で足し算を行います。データなしは0を使用して足し算を行います</returns>
        public static decimal Sum(params decimal?[] data)
        {
            // No arguments give 0. Sum(1.5m, null, 2m) gives 3.5. Decimal addition throws
            // OverflowException when the total leaves the decimal range.
            decimal result = 0;
            foreach (decimal? a in data)
            {
                result += (!a.HasValue) ? decimal.Zero : a.Value;
            }
            return result;
        }

        /// <summary>
        /// 可変値を足し算します
        /// </summary>
        /// <param name="data">可変値データ</param>
        /// <returns>int指定で足し算を行います。データなしは0を使用して足し算を行います</returns>
        public static int Sum(params int?[] data)
        {
            int result = 0;
            foreach (int? a in data)
            {
                result += (!a.HasValue) ? 0 : a.Value;
            }
            return result;
        }
    }
}
