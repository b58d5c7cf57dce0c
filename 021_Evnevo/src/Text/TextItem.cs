/*
 * Defines the field values that a TextBuilder turns into a line. Each item keeps its raw text and
 * a width in Shift_JIS bytes. Padding fits the text to that width: StringTextItem aligns left with
 * spaces, NumericTextItem aligns right with spaces, and ZeroPadTextItem aligns right with zeros.
 */
using System;
using System.Text;

namespace Evnevo.Text
{
    public abstract class TextItem
    {
        internal string itemValue;
        internal int maxBytes;
        internal abstract string Padding();

        protected int PaddingLen
        {
            get
            {
                // PadLeft and PadRight count characters, not bytes, so the character count is
                // added back: "あa" (3 bytes, 2 characters) with maxBytes 6 gives 6 - 3 + 2 = 5
                // characters, which means three spaces and 6 bytes.
                return maxBytes - GetLength(itemValue) + itemValue.Length;
            }
        }

        protected TextItem(string itemValue, int maxBytes)
        {
            this.itemValue = itemValue;
            this.maxBytes = maxBytes;
        }

        protected static int GetLength(string s)
        {
            return Encoding.GetEncoding("Shift_JIS").GetByteCount(s);
        }


    }

    //アイテムName,		文字列書式整形クラス
    public class StringTextItem : TextItem
    {
        public StringTextItem(string itemValue, int maxBytes) : base(itemValue, maxBytes) { }
        internal override string Padding()
        {
            // Truncation must come before PaddingLen is read, because PaddingLen uses the current
            // itemValue; Padding also overwrites itemValue, so later readers see the shortened
            // text.
            itemValue = Kanji.KanjiStr(itemValue, (Int16)maxBytes);

            return itemValue.PadRight(PaddingLen, ' ');
        }
    }

    //アイテムName,		数字書式整形クラス
    public class NumericTextItem : TextItem
    {
        public NumericTextItem(string itemValue, int maxBytes) : base(itemValue, maxBytes) { }
        public NumericTextItem(decimal itemValue, int maxBytes)
            : base(itemValue.ToString(), maxBytes) { }

        internal override string Padding()
        {
            itemValue = Kanji.KanjiStr(itemValue, (Int16)maxBytes);

            return itemValue.PadLeft(PaddingLen, ' ');
        }
    }

    //アイテムName,		0埋め数値書式整形クラス
    public class ZeroPadTextItem : TextItem
    {
        public ZeroPadTextItem(decimal itemValue, int maxBytes)
            : base(itemValue.ToString(), maxBytes) { }

        internal override string Padding()
        {
            if (itemValue.Length > maxBytes)
            {
                // The rightmost maxBytes characters are kept: 123456 with width 4 becomes "3456",
                // and 12 becomes "0012".
                itemValue = itemValue.Substring(itemValue.Length - maxBytes, maxBytes);
            }
            return itemValue.PadLeft(PaddingLen, '0');
        }
    }
}
