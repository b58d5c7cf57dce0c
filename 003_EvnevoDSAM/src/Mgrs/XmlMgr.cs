/*
 * Reads typed values from optional XElement nodes, returning the caller's default when the element
 * is absent. Some readers also return the default when the text is NaN or empty. Numbers are
 * parsed with the current culture and dates with the invariant culture, and present but unparsable
 * text throws.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Evnevo.DSAM.Mgrs
{
    public class XmlMgr
    {
        /// <summary>
        /// Xmlの要素がnullでないか、xmlの要素をstringに変換して返す
        /// </summary>
        public static string GetElementValueToString(XElement element, string defaultvalue = "")
        {
            if (element == null) { return defaultvalue; }
            return element.Value;
        }

        /// <summary>
        /// Xmlの要素がnullでないか、xmlの要素をintに変換して返す
        /// </summary>
        public static int GetElementValueToInt(XElement element, int defaultvalue = 0)
        {
            // Only the exact text NaN maps to the default. An empty element still reaches
            // int.Parse and throws FormatException.
            if (element == null || element.Value.ToString() == "NaN") { return defaultvalue; }
            return int.Parse(element.Value);
        }

        /// <summary>
        /// Xmlの要素がnullでないか、xmlの要素をntにキャストしたものをInt?型で返す。
        /// 値がnullの場合は、defaultvalueを返す。
        /// </summary>
        public static int? GetElementValueToIntOrNull(XElement element, int? defaultvalue = null)
        {
            // Unlike GetElementValueToInt, an empty element also returns the default, which is
            // null unless one is given.
            if (element == null || element.Value.ToString() == "NaN" || element.Value.Length == 0) { return defaultvalue; }
            return int.Parse(element.Value);
        }

        /// <summary>
        /// Xmlの要素がnullでないか、xmlの要素をdoubleに変換して返す
        /// </summary>
        public static double GetElementValueToDouble(XElement element, double defaultvalue = double.NaN)
        {
            // The default is double.NaN, so a missing element and the text NaN both read as NaN
            // unless another default is passed.
            if (element == null || element.Value.ToString() == "NaN") { return defaultvalue; }
            return double.Parse(element.Value);
        }

        /// <summary>
        /// Xmlの要素がnullでないか、xmlの要素をboolean値に変換して返す
        /// </summary>
        public static bool GetElementValueToBool(XElement element, bool defaultvalue = false)
        {
            if (element == null) { return defaultvalue; }
            // Only the exact lowercase text true gives true. True, 1 or any other text gives
            // false, not the default.
            return element.Value == "true" ? true : false;
        }

        /// <summary>
        /// Xmlの要素がnullでないか、xmlの要素をdecimal値に変換して返す
        /// </summary>
        public static decimal GetElementValueToDecimal(XElement element, decimal defaultvalue = decimal.Zero)
        {
            if (element == null || element.Value.ToString() == "NaN") { return defaultvalue; }
            return decimal.Parse(element.Value);
        }

        /// <summary>
        /// Xmlの要素がnullでないか、xmlの要素をDateTime値に変換して返す
        /// </summary>
        public static DateTime GetElementValueToDateTime(XElement element, DateTime defaultvalue)
        {
            // An empty element is passed to DateTime.Parse and throws. The nullable version below
            // returns the default for it instead.
            if (element == null) { return defaultvalue; }
            return System.DateTime.Parse(element.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Xmlの要素がnullでないか、xmlの要素をDateTime? 値に変換して返す
        /// </summary>
        public static DateTime? GetElementValueToDateTimeOrNull(XElement element, DateTime? defaultvalue = null)
        {
            if (element == null || element.Value.Length == 0) { return defaultvalue; }
            return System.DateTime.Parse(element.Value, CultureInfo.InvariantCulture);
        }
    }
}
