/*
 * Thin wrappers over System.Convert that turn strings into numbers, booleans and dates, and turn
 * those values back into strings. The numeric parsers let Convert's exceptions pass through to the
 * caller. The DateTime pair catch every exception and return a default instead, and the bool pair
 * use "1" and "0".
 */
using System;

namespace Evnevo.DSAM.Utilities
{
    /// <summary>
    /// Convert処理クラス
    /// </summary>
    internal static class ConvertUtil
    {
        /// <summary>
        /// Boole型に変換
        /// </summary>
        /// <param name="value">string値</param>
        /// <returns>デフォルト="false"、"1"="true"</returns>
        public static bool ToBoolean(string value)
        {
            // Any nonzero integer gives true, so "2" and "-1" are both true. Null gives false
            // because Convert.ToInt32 of a null string is 0, while "" or non-numeric text throws
            // FormatException.
            return Convert.ToInt32(value) != 0;
        }


        /// <summary>
        /// Byte型に変換
        /// </summary>
        /// <param name="value">string値</param>
        /// <returns>Byte型</returns>
        public static byte ToByte(string value)
        {
            // Null returns 0; a value outside 0 to 255, such as "256", throws OverflowException.
            return Convert.ToByte(value);
        }


        /// <summary>
        /// Short型に変換
        /// </summary>
        /// <param name="value">string値</param>
        /// <returns>Short型</returns>
        public static short ToInt16(string value)
        {
            // Parsed with the current culture; a value outside -32768 to 32767 throws
            // OverflowException.
            return Convert.ToInt16(value);
        }


        /// <summary>
        /// Integer型に変換
        /// </summary>
        /// <param name="value">string値</param>
        /// <returns>Integer型</returns>
        public static int ToInt32(string value)
        {
            return Convert.ToInt32(value);
        }


        /// <summary>
        /// Decimal型に変換
        /// </summary>
        /// <param name="value">string値</param>
        /// <returns>Decimal型</returns>
        public static decimal ToDecimal(string value)
        {
            // Parsed with the current culture's separators, so a string like "1.5" can read
            // differently under a culture that uses a comma for decimals.
            return Convert.ToDecimal(value);
        }


        /// <summary>
        /// String型に変換
        /// </summary>
        /// <param name="value">Boole型</param>
        /// <returns>String型</returns>
        public static string ToString(bool value)
        {
            // This is the inverse of ToBoolean only for "0" and "1"; any other nonzero input comes
            // back as "1".
            return (!value) ? "0" : "1";
        }


        /// <summary>
        /// String型に変換
        /// </summary>
        /// <param name="value">Byte型</param>
        /// <returns>String型</returns>
        public static string ToString(byte value)
        {
            return Convert.ToString(value);
        }


        /// <summary>
        /// String型に変換
        /// </summary>
        /// <param name="value">Short型</param>
        /// <returns>String型</returns>
        public static string ToString(short value)
        {
            return Convert.ToString(value);
        }


        /// <summary>
        /// String型に変換
        /// </summary>
        /// <param name="value">Integer型</param>
        /// <returns>String型</returns>
        public static string ToString(int value)
        {
            return Convert.ToString(value);
        }


        /// <summary>
        /// String型に変換
        /// </summary>
        /// <param name="value">Decimal型</param>
        /// <returns>String型</returns>
        public static string ToString(decimal value)
        {
            // The current culture decides the decimal separator in the output.
            return Convert.ToString(value);
        }


        /// <summary>
        /// String型値のNUll補正
        /// </summary>
        /// <param name="value">対象値</param>
        /// <returns>文字列(Nullの場合は<see cref="String.Empty"/>)</returns>
        public static string ToString(string value)
        {
            // Both null and empty map to string.Empty, so the result is never null.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return value;
        }


        /// <summary>
        /// DateTime型に変換
        /// </summary>
        /// <param name="value">string値</param>
        /// <param name="format">"yyyyMMdd"</param>
        /// <returns>DateTime(yyyy/MM/dd)</returns>
        public static DateTime ToDateTime(string value, string format = null)
        {
            // default(DateTime) is what the method returns for any parse failure, including a null
            // value or a format mismatch.
            var result = new DateTime();

            try
            {
                if (format == null)
                {
                    // Without a format, the input must match exactly, including three
                    // fractional-second digits; a value without milliseconds fails and yields the
                    // default.
                    result = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    result = DateTime.ParseExact(value, format, System.Globalization.CultureInfo.InvariantCulture);
                }

                return result;
            }
            catch
            {
                return result;
            }
        }


        /// <summary>
        /// String型に変換
        /// </summary>
        /// <param name="value">DateTime型</param>
        /// <param name="format">"yyyyMMdd"</param>
        /// <returns>DB用文字列(yyyyMMdd)</returns>
        public static string ToString(DateTime value, string format = null)
        {
            // An empty string is returned if the custom format makes ToString throw.
            var result = string.Empty;

            try
            {
                if (format == null)
                {
                    result = value.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    result = value.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
                }

                return result;
            }
            catch
            {
                return result;
            }
        }
    }
}
