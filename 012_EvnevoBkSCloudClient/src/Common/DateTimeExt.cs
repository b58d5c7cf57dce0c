/*
 * DateTime.GetYYYYMMDD(): the date as a YYYYMMDD integer, as SCloudClient hands dates to the host.
 */
using System;

namespace Evnevo.Bk.SCloud.Client
{
    internal static class DateTimeExt
    {
        /// <summary>
        /// 日付を YYYYMMDD の整数にする（例: 2024/04/01 → 20240401）
        /// </summary>
        public static int GetYYYYMMDD(this DateTime dt)
        {
            return dt.Year * 10000 + dt.Month * 100 + dt.Day;
        }
    }
}
