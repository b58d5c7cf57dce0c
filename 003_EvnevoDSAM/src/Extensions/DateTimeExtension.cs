/*
 * Extension helpers that turn dates into YYYYMMDD-style integers and compare dates by month or by
 * month end, ignoring the time of day.
 */
using System;
using System.Globalization;

namespace Evnevo.DSAM.Extensions
{
    internal static class DateTimeExtension
    {
        /// <summary>
        /// 西暦の日付型をint型へ変換する
        /// </summary>
        /// <param name="src">変換する日付</param>
        /// <returns>YYYYMMDD形式の西暦int値</returns>
        public static int ToInt(this DateTime src)
        {
            // Pure arithmetic, so no culture applies: month 12 and day 31 add 1231 to Year *
            // 10000.
            return (src.Year * 10000) + (src.Month * 100) + src.Day;
        }

        /// <summary>
        /// 日付型をint型へ変換する
        /// </summary>
        /// <param name="src">変換する日付</param>
        public static int ToInt(this DateTime src, string format)
        {
            // The format must produce only digits that fit in an int. For example, yyyyMM gives
            // six digits. Any other output makes int.Parse throw.
            return int.Parse(src.ToString(format, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 対象日付と年月が同じか
        /// </summary>
        public static bool IsSameMonth(this DateTime thisDate, DateTime target)
        {
            // Formats both dates as year and month with the invariant culture, so days and times
            // play no part.
            return (thisDate.ToString("yyyyMM", CultureInfo.InvariantCulture) == target.ToString("yyyyMM", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// この日付が月末か
        /// </summary>
        public static bool IsLastDayOfMonth(this DateTime src)
        {
            // Builds the last day of the month with DaysInMonth (29 for February in a leap year)
            // and compares the date parts only, so any time on that day counts.
            return ((
                src.Date == new DateTime(src.Year, src.Month, DateTime.DaysInMonth(src.Year, src.Month),
                            new GregorianCalendar()).Date));
        }
    }
}
