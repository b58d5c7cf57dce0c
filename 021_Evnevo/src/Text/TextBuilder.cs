/*
 * Collects TextItem fields with Add and joins them into one line with BuildString. CsvBuilder and
 * CsvBuilderRemoveComma write each raw itemValue inside double quotes and ignore the byte widths.
 * FixedBuilder concatenates each item's Padding result. Every BuildString clears the list, so one
 * builder can produce one line after another as fields are added again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Evnevo.Text
{
    public abstract class TextBuilder
    {
        /// <summary>
        /// フィールドのリスト
        /// </summary>
        protected List<TextItem> itemList;

        /// <summary>
        /// ビルダから出力
        /// </summary>
        /// <returns></returns>
        public abstract string BuildString();

        public TextBuilder()
        {
            itemList = new List<TextItem>();
        }
        /// <summary>
        /// アイテムの追加
        /// </summary>
        /// <param name="item"></param>
        public void Add(TextItem item)
        {
            itemList.Add(item);
        }
    }

    public class CsvBuilder : TextBuilder
    {
        public override string BuildString()
        {
            var work = new List<string>();
            foreach (var item in itemList)
            {
                string val = item.itemValue;
                // "を1個から2個にする
                if (val.IndexOf('"') >= 0)
                {
                    // Embedded quotes are doubled so the field stays a single value: a"b is
                    // written as "a""b".
                    val = val.Replace("\"", "\"\"");
                }
                // 全部""で括る
                work.Add(string.Format("\"{0}\"", val));
            }
            itemList.Clear();
            return string.Join(",", work.ToArray());
        }
    }

    public class CsvBuilderRemoveComma : TextBuilder
    {
        public override string BuildString()
        {
            var work = new List<string>();
            foreach (var item in itemList)
            {
                string val = item.itemValue;
                // "と,を削除
                if (val.IndexOf('"') >= 0 || val.IndexOf(',') >= 0)
                {
                    // Quotes and commas are removed rather than escaped, so 1,234 is written as
                    // "1234".
                    val = val.Replace("\"", "");
                    val = val.Replace(",", "");
                }
                // 全部""で括る
                work.Add(string.Format("\"{0}\"", val));
            }
            itemList.Clear();
            return string.Join(",", work.ToArray());
        }
    }

    public class FixedBuilder : TextBuilder
    {
        public override string BuildString()
        {
            var sb = new StringBuilder();
            foreach (var item in itemList)
            {
                // Padding rewrites each item's stored value, so after this call the items hold
                // their truncated text.
                sb.Append(item.Padding());
            }
            itemList.Clear();
            return sb.ToString();
        }
    }
}
