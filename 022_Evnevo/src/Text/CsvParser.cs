/*
 * Splits a line on commas and then joins back the pieces that belong to one quoted field, removing
 * the outer quotes and turning each doubled quote into one. When Format is set and has more
 * entries than the line has values, the line can be padded with empty strings up to the format's
 * item count.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Evnevo.Text {

    /// <summary>
    /// 文字列をCSV形式で解析します。
    /// </summary>
    internal class CsvParser : TextParser {
        private List<TextFormat> format;

        public List<TextFormat> Format { get => format; set => format = value; }

        /// <summary>
        /// CSV形式の文字列を解析し、アイテムごとに分割された文字列に変換します。
        /// </summary>
        /// <param name="s">解析するCSV形式の文字列。</param>
        /// <returns>解析した結果。</returns>
        public List<string> parse(string s) {
            // Matches text ending in an even run of quotes that follows a non-quote or the start;
            // applied to a field without its opening quote, a match means the last quote is an
            // escaped one, not the closing quote.
            Regex regex = new Regex(@"(^|[^""])("""")+$");
            List<string> values = new List<string>();
            string[] tmpValues = s.Split(',');
            StringBuilder buf = new StringBuilder();
            for (int i = 0; i < tmpValues.Length; i++) {
                buf.Remove(0, buf.Length);

                string value = tmpValues[i];
                buf.Append(value);
                if (value.StartsWith("\"")) {
                    // Keeps joining the next piece with a comma until the field ends with a
                    // closing quote: for "a,b",c the pieces "a and b" are joined back into "a,b",
                    // and c is then read as its own field. At the last piece the loop stops even
                    // when no closing quote was found.
                    while (!value.EndsWith("\"") || buf.ToString() == "\"" || regex.IsMatch(buf.ToString().Substring(1))) {
                        if (i >= tmpValues.Length - 1) {
                            break;
                        }
                        buf.Append(",");
                        value = tmpValues[++i];
                        buf.Append(value);
                    }
                }

                int length = buf.Length;
                if (length > 1) {
                    if (buf[0].Equals('"')) {
                        if (buf[length - 1].Equals('"')) {
                            buf.Remove(length - 1, 1);
                            buf.Remove(0,1);
                        }
                    }
                }
                // Unquoted fields keep their surrounding spaces, and doubled quotes are collapsed
                // in every field, quoted or not.
                buf.Replace("\"\"", "\"");
                values.Add(buf.ToString());
            }

            //不足分をフォーマットで補填。
            if (format != null && format.Count > values.Count) {

                //余り分のフォーマット
                List<TextFormat> remainderFormat = format.GetRange(values.Count, format.Count - values.Count);

                //余り分のフォーマットがすべて空文字は許可しているものかを判定
                if (remainderFormat.TrueForAll(txtFormat => txtFormat.Validate("") == TextError.ErrorCode.NONE)) {
                    // Padding happens only when every remaining format accepts an empty string.
                    // Example: five formats and three values with two optional trailing items give
                    // five values; if either of the two rejects empty text, nothing is added.
                    ArrayList defaultValueList =  ArrayList.Repeat("", remainderFormat.Count);
                    values.AddRange((string[])defaultValueList.ToArray(typeof(string)));
                }
            }

            return values;
        }
    }
}
