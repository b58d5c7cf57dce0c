/*
 * Cuts a line into fields by Shift_JIS byte widths taken from Format, which must be set before
 * parse is called. Example: widths 3 and 2 on ABCDEFG give ABC and DE, plus a third item FG made
 * from the bytes left over.
 */
using System.Collections.Generic;
using System.Text;

namespace Evnevo.Text {
    /// <summary>
    /// 文字列を固定形式で解析します。
    /// </summary>
    internal class FixedTextParser : TextParser {
        private int[] format;

        public int[] Format { set => format = value; }

        /// <summary>
        /// 固定形式の文字列を解析し、アイテムごとに分割された文字列に変換します。
        /// </summary>
        /// <param name="s">解析する固定形式の文字列。</param>
        /// <returns>解析した結果。</returns>
        public List<string> parse(string s) {
            byte[] values = Encoding.GetEncoding("Shift_JIS").GetBytes(s);
            List<string> list = new List<string>();
            int posStart = 0;
            for (int i = 0; i < format.Length; i++) {
                // A field that does not fit entirely is left out. Because the position still
                // advances past it, every later field and the leftover bytes are left out as well.
                if (posStart + format[i] <= values.Length) {
                    string value = Encoding.GetEncoding("Shift_JIS").GetString(values, posStart, format[i]);
                    list.Add(value);
                }
                posStart = posStart + format[i];
            }
            if (posStart < values.Length) {
                string value = Encoding.GetEncoding("Shift_JIS").GetString(values, posStart, values.Length - posStart);
                list.Add(value);
            }
            return list;
        }
    }
}
