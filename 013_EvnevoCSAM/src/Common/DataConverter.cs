/*
 * Converts between DateTime and yyyyMMdd integers, and maps null numbers to zero and null strings
 * to empty.
 */
using System;

namespace Evnevo.CSAM.Common
{
    public static class DataConverter
    {
        public static Int64 DateToLong(DateTime data)
        {
            return Convert.ToInt64(data.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// Splits the value by place: year = value / 10000, month = (value % 10000) / 100, day =
        /// value % 100; an out-of-range month or day makes the DateTime constructor throw.
        /// </summary>
        public static DateTime LongToDate(Int64 data)
        {
            return new DateTime(Convert.ToInt32(data / 10000), Convert.ToInt32((data % 10000) / 100), Convert.ToInt32(data % 100));
        }

        public static int IntNullToInt(int? data)
        {
            return data == null ? 0 : (int)data;
        }

        public static Int64 LongNullToLong(Int64? data)
        {
            return data == null ? 0 : (Int64)data;
        }

        public static decimal LongNullToDecimal(Int64? data)
        {
            return data == null ? 0 : (Decimal)data;
        }

        public static String NullToEmpty(String data)
        {
            return data ?? String.Empty;
        }
    }
}
