/*
 * Converts dates to and from yyyyMMdd integers, and turns null nullable numbers and null strings
 * into zero or empty.
 */
using System;
using Evnevo.Wrt.Client.Common;

namespace Evnevo.Wrt.Client.Common
{
    /// <summary>
    /// 型変換クラス
    /// </summary>
	public static class DataConverter
	{
		// 日付型
		public static Int64 DateToLong(DateTime data)
		{
            return Int64.Parse(data.ToString("yyyyMMdd"));
        }

        // 日付型
        public static DateTime LongToDate(Int64 data)
        {
            // Splits the integer by place value. For 20240315 the year is 20240315/10000=2024, the
            // month is 315/100=3 and the day is 15. Parts that form no valid date make the
            // DateTime constructor throw.
            return new DateTime((int)(data / 10000), (int)(data % 10000 / 100), (int)(data % 100));
        }

		// int?型
		public static int IntNullToInt(int? data)
		{
			if (data == null) return 0;

			return (int)data;
		}

		// Int64?型
		public static Int64 LongNullToLong(Int64? data)
		{
			if (data == null) return 0;

			return (Int64)data;
		}

		// Int64?型 → decimal型
		public static decimal LongNullToDecimal(Int64? data)
		{
			if (data == null) return 0;

			return (decimal)data;
		}

		// string NULL→空白変換
		public static string NullToEmpty(string data)
		{
			if (data == null) return "";

			return data;
		}
	}
}
