/*
 * Turns the TextItem values queued in a TextBuilder into one output line, each subclass choosing
 * how values are escaped, quoted, padded and joined. BuildString walks itemList in insertion order
 * and then clears it, so each call uses only the items added since the previous one, and a call
 * with nothing added returns an empty string. The CSV variants differ in how they treat double
 * quotes, commas and newlines. FixedBuilder takes each field's width from its Padding result, and
 * ZeroPadTextItem supplies a version of Padding that fills with zeros on the left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Evnevo.Text {
    /// <summary>
    /// ゼロ埋めを内部処理に含んだ TextItem です。
    /// </summary>
    public class ZeroPadTextItem : TextItem {
        /// <summary>
        /// ゼロ埋めの TextItem を作成します。
        /// </summary>
        /// <param name="itemValue">編集される値。</param>
        /// <param name="maxBytes">最大バイト長。</param>
        public ZeroPadTextItem(decimal itemValue, int maxBytes) : base(itemValue.ToString(), maxBytes) { }

        /// <summary>
        /// Keeps only the last maxBytes characters when the text is too long, then pads on the left
        /// with zeros to PaddingLen. Example: 12345 with maxBytes 3 becomes 345. The text is the
        /// decimal's ToString result, so 1.50m arrives as 1.50 and the point is counted. The cut is
        /// stored back into itemValue, so later reads of the item see the shortened value.
        /// </summary>
        internal override string Padding() {
            if (itemValue.Length > maxBytes) {
                itemValue = itemValue.Substring(itemValue.Length - maxBytes, maxBytes);
            }
            return itemValue.PadLeft(PaddingLen, '0');
        }
    }

    /// <summary>
    /// <c>TextBuilder</c> クラスは、 <c>TextItem</c> から "\CSV形式\" の文字列を作成します。
    /// </summary>
    /// <remarks>文字列中のダブルクォートは\""\"に置き換えられ、各アイテムは常に\"\など\"で囲われます。
    /// よく利用される CSV形式の例：
    /// AAA111,課税区分,10,1,三箇日(1月1日から3日)の出勤
    /// 
    /// 編集後のイメージ
    /// "AAA111","課税区分","10","1","三箇日(1月1日から3日)の出勤"
    /// </remarks>
    public class CsvBuilder : TextBuilder {
        public override string BuildString() {
            List<string> itemStringList = new List<string>();

            foreach (TextItem item in itemList) {
                string itemValue = item.itemValue;

                // Every quote is doubled so the field survives the enclosing quotes added below:
                // a"b is written as "a""b".
                if (itemValue.IndexOf('"') >= 0) {
                    itemValue = itemValue.Replace("\"", "\"\"");
                }

                //いづれのアイテムもダブルクォーテーションをつけて登録する。
                itemStringList.Add(string.Format("\"{0}\"", itemValue));
            }

            // Emptying the list here makes the next BuildString call start a new line from freshly
            // added items.
            itemList.Clear();

            //区切り文字「,」でアイテムと結合する。
            return String.Join(",", itemStringList.ToArray());
        }
    }

    /// <summary>
    /// <c>TextBuilder</c> クラスは、 <c>TextItem</c> から "\CSV（項目区切りの,抜き）形式\" の文字列を作成します。
    /// </summary>
    /// <remarks>文字列中のダブルクォートと,は取り除かれ、各アイテムは常にダブルクォートで囲われます。
    /// よく利用される CSV形式の例：
    /// AAA111,課税区分,10,1,三箇日(1月1日から3日)の出勤
    /// 
    /// 編集後のイメージ
    /// "AAA111","課税区分","10","1","三箇日(1月1日から3日)の出勤"
    /// </remarks>
    public class CsvBuilderRemoveComma : TextBuilder {
        public override string BuildString() {
            List<string> itemStringList = new List<string>();
            foreach (TextItem item in itemList) {
                string itemValue = item.itemValue;

                // Quotes and commas are deleted rather than escaped, so 1,000 is written as "1000"
                // and the enclosing quotes never need escaping.
                if (itemValue.IndexOf('"') >= 0) {
                    itemValue = itemValue.Replace("\"", "");
                }

                if (itemValue.IndexOf(',') >= 0) {
                    itemValue = itemValue.Replace(",", "");
                }

                //いづれのアイテムもダブルクォーテーションをつけて登録する。
                itemStringList.Add(string.Format("\"{0}\"", itemValue));
            }

            itemList.Clear();

            //区切り文字「,」でアイテムと結合する。
            return String.Join(",", itemStringList.ToArray());
        }
    }

    /// <summary>
    /// <c>TextBuilder</c> クラスは、 <c>TextItem</c> から "\固定長\" の文字列を作成します。
    /// </summary>
    /// <remarks>固定長ファイルに変換する。
    /// 編集後のイメージ
    /// AAA111課税区分10131月1日から3日の出勤
    /// </remarks>
    public class FixedBuilder : TextBuilder {
        public override string BuildString() {
            StringBuilder builder = new StringBuilder();

            foreach (TextItem item in itemList) {
                // No separator is written; each field's width comes entirely from its own Padding
                // result, so every column position depends on the padding of all earlier items.
                builder.Append(item.Padding());
            }

            itemList.Clear();

            return builder.ToString();
        }
    }

    /// <summary>
    /// <c>TextBuilder</c> クラスは、 <c>TextItem</c> から "\TAB区切り形式\" の文字列を作成します。
    /// </summary>
    /// <remarks>ダブルクォートを含むアイテムはそのまま出力される。
    /// 編集後のイメージ
    /// AAA111    課税区分    10    1    三箇日(1月1日から3日)の出勤
    /// </remarks>
    public class TabBuilder : TextBuilder {
        public override string BuildString() {
            List<String> itemStringList = new List<string>();

            foreach (TextItem item in itemList) {
                // Values go out unchanged, with no quoting or escaping, so a tab, quote or newline
                // inside a value is written as it is.
                itemStringList.Add(string.Format("{0}", item.itemValue));
            }

            itemList.Clear();

            //区切り文字「Tab」でアイテムと結合する。
            return String.Join("\t", itemStringList.ToArray());
        }
    }

    /// <summary>
    /// <c>TextBuilder</c> クラスは、 <c>TextItem</c> から "\CSV(Excel対応）形式\" の文字列を作成します。
    /// </summary>
    /// <remarks>Excel で扱う形の CSV ファイルを出力する。
    /// カンマまたはダブルクォートが含まれる場合はダブルクォートで括る。
    /// 編集後のイメージ
    /// AAA111,課税区分,10,1,三箇日(1月1日から3日)の出勤
    /// </remarks>
    public class CsvBuilderExcel : TextBuilder {
        public override string BuildString() {
            List<string> itemStringList = new List<string>();

            foreach (TextItem item in itemList) {
                string itemValue = item.itemValue;

                // Quotes are doubled first; the test below still finds them, so a"b is written as
                // "a""b".
                if (itemValue.IndexOf('"') >= 0) {
                    itemValue = itemValue.Replace("\"", "\"\"");
                }

                // Only values holding a comma, quote, CR or LF are enclosed: a,b becomes "a,b"
                // while 10 stays 10.
                if (itemValue.IndexOf(',') >= 0 || itemValue.IndexOf('"') >= 0 || itemValue.IndexOf('\r') >= 0 || itemValue.IndexOf('\n') >= 0) {
                    itemStringList.Add(string.Format("\"{0}\"", itemValue));
                } else {
                    itemStringList.Add(string.Format("{0}", itemValue));
                }
            }

            itemList.Clear();

            //区切り文字「,」でアイテムと結合する。
            return String.Join(",", itemStringList.ToArray());
        }
    }

    /// <summary>
    /// <c>TextBuilder</c> クラスは、 <c>TextItem</c> から "\CSV(Excel対応）形式\" の文字列を作成します。
    /// </summary>
    /// <remarks>Excel で扱う形の CSV ファイルを出力する。
    /// 改行コードがある場合、指定された文字に置き換える。
    /// 編集後のイメージ
    /// AAA111,課税区分,10,1,三箇日(1月1日から3日)の出勤
    /// </remarks>
    public class CsvBuilderExcelReplaceNewLine : TextBuilder {
        private const string _defaultAfterReplaceChar = ""; //空文字
        private readonly string _afterReplaceChar = "";
        /// <summary>
        /// One match covers a whole run of CR and LF characters, so a, CRLF, CRLF, b with
        /// replacement "/" becomes a/b; IgnoreCase has no effect on these characters.
        /// </summary>
        private static readonly string NewLinePattern = @"(\r|\n|\r\n){1,}";

        /// <summary>
        /// The given text replaces each newline run; with the default empty text the pieces are
        /// joined directly.
        /// </summary>
        public CsvBuilderExcelReplaceNewLine(string defaultChar = "") {
            _afterReplaceChar = defaultChar;
        }

        public override string BuildString() {
            List<string> itemStringList = new List<string>();

            foreach (TextItem item in itemList) {
                string itemValue = item.itemValue;

                // Newlines are replaced before quotes are escaped, so the replacement text is
                // escaped along with the rest of the value.
                if (Regex.IsMatch(itemValue, NewLinePattern, RegexOptions.IgnoreCase)) {
                    itemValue = Regex.Replace(itemValue, NewLinePattern, _afterReplaceChar, RegexOptions.IgnoreCase);
                }

                if (itemValue.IndexOf('"') >= 0) {
                    itemValue = itemValue.Replace("\"", "\"\"");
                }

                // CR and LF are no longer tested here because the replacement step above has
                // already removed them, unless the replacement text itself contains one.
                if (itemValue.IndexOf(',') >= 0 || itemValue.IndexOf('"') >= 0) {
                    itemStringList.Add(string.Format("\"{0}\"", itemValue));
                } else {
                    itemStringList.Add(string.Format("{0}", itemValue));
                }
            }

            itemList.Clear();

            //区切り文字「,」でアイテムと結合する。
            return string.Join(",", itemStringList.ToArray());
        }
    }

    /// <summary>
    /// <c>TextBuilder</c> クラスは、 <c>TextItem</c> から "\CSV(e-Tax対応）形式\" の文字列を作成します。
    /// </summary>
    /// <remarks>e-Tax で扱う形の CSV ファイルを出力する。
    /// ダブルクォート、各アイテムは常にダブルクォートで囲われ、「,」が含まれている場合は「，」に置き換えられる
    /// 編集後のイメージ
    /// AAA111,課税区分,10,1,三箇日(1月1日から3日)の出勤
    /// </remarks>
    public class CsvBuilderETax : TextBuilder {
        public override string BuildString() {
            List<string> itemStringList = new List<string>();

            foreach (TextItem item in itemList) {
                string itemValue = item.itemValue;

                if (itemValue.IndexOf('"') >= 0) {
                    itemValue = itemValue.Replace("\"", "\"\"");
                }

                if (itemValue.IndexOf(',') >= 0) {
                    // An ASCII comma becomes the full-width comma ， so it cannot act as a
                    // separator: 1,000 becomes "1，000", and every value is then enclosed in
                    // quotes.
                    itemValue = itemValue.Replace(',', '，');
                }

                itemStringList.Add(string.Format("\"{0}\"", itemValue));
            }

            itemList.Clear();

            //区切り文字「,」でアイテムと結合する。
            return string.Join(",", itemStringList.ToArray());
        }
    }
}
