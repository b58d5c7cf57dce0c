/*
 * Splits one line on every comma, commas inside quotes included, then trims each piece and removes
 * one pair of enclosing double quotes; inner quotes are kept as they are.
 */
using System.Collections.Generic;

namespace Evnevo.Text {
    /// <summary>
    /// 文字列を簿記形式のCSV形式で解析します。
    /// </summary>
    internal class BokiCsvParser : TextParser {
        /// <summary>
        /// 簿記形式のCSV形式の文字列を解析し、アイテムごとに分割された文字列に変換します。
        /// </summary>
        /// <param name="s">解析する簿記形式のCSV 形式の文字列。</param>
        /// <returns>解析した結果。</returns>
        public List<string> parse(string s) {
            List<string> values = new List<string>();
            string[] tmpValues = s.Split(',');
            for (int i = 0; i < tmpValues.Length; i++) {
                string value = tmpValues[i].Trim();
                // A length over one stops a lone quote from counting as both ends: "ab" becomes
                // ab, "" becomes an empty item, and a single " is kept.
                if (value.Length > 1) {
                    if (value.StartsWith("\"") && value.EndsWith("\"")) {
                        value = value.Substring(1, value.Length - 2);
                    }
                }
                values.Add(value);
            }
            return values;
        }
    }
}
