/*
 * Provides string helpers built on Shift_JIS byte widths, Unicode-range regular expressions and a
 * yyyyMMdd parser. The padding methods measure width in encoded bytes rather than characters: they
 * add padding characters, then cut a byte window of the requested width. Each character-class
 * pattern needs at least one character, so an empty string never matches.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Evnevo.DSAM.Extensions
{
    /// <summary>
    /// String拡張
    /// </summary>
    internal static class StringExtension
    {
        #region SJIS
        /// <summary>
        /// 文字列をBYTEの配列に変換
        /// </summary>
        public static byte[] GetSjisByteArray(this string source)
        {
            // Code page 932 is Shift_JIS, in which half-width characters take one byte and
            // full-width characters take two.
            return Encoding.GetEncoding(932).GetBytes(source);
        }
        /// <summary>
        /// 文字列のバイト数を取得
        /// </summary>
        public static int GetSjisByteCount(this string source)
        {
            return Encoding.GetEncoding(932).GetByteCount(source);
        }

        /// <summary>
        /// 指定した文字で右パディングする
        /// </summary>
        public static string PadRightSjis(this string source, int totalWidth, char paddingChar)
        {
            // Appending totalWidth padding characters guarantees at least totalWidth bytes, so Mid
            // can be given offset 0 and length totalWidth. For "ab" with width 5, the seven
            // encoded bytes are cut from the first byte.
            return (source + new string(paddingChar, totalWidth)).GetSjisByteArray().Mid(0, totalWidth).GetString();
        }

        /// <summary>
        /// 半角空白で右パディングする
        /// </summary>
        public static string PadRightSjis(this string source, int totalWidth)
        {
            return source.PadRightSjis(totalWidth, ' ');
        }

        /// <summary>
        /// 指定した文字で左パディングする
        /// </summary>
        public static string PadLeftSjis(this string source, int totalWidth, char paddingChar)
        {
            // Prepending the padding and starting the window at the byte count minus totalWidth
            // keeps the rightmost bytes: "ab" with width 5 gives seven bytes and a window from
            // offset 2.
            string src = new string(paddingChar, totalWidth) + source;
            int srcByteCount = src.GetSjisByteCount();

            return src.GetSjisByteArray().Mid(srcByteCount - totalWidth, totalWidth).GetString();

        }

        /// <summary>
        /// 半角空白で左パディングする
        /// </summary>
        public static string PadLeftSjis(this string source, int totalWidth)
        {
            return source.PadLeftSjis(totalWidth, ' ');
        }
        #endregion

        #region 文字種の判定
        /// <summary>
        /// ひらがなの文字列かどうかを判定
        /// </summary>
        public static bool IsHiragana(this string source)
        {
            // Besides the hiragana block, this also accepts U+30FC, the long vowel mark, and
            // U+30A0.
            return source.IsMatch(@"^[\u3040-\u309F\u30FC\u30A0]+$");
        }

        /// <summary>
        /// 全角カタカナの文字列かどうかを判定
        /// </summary>
        public static bool IsFullWidthKatakana(this string source)
        {
            return source.IsMatch(@"^[\u30A0-\u30FF\u31F0-\u31FF\u3099-\u309C]+$");
        }

        /// <summary>
        /// 半角カタカナの文字列かどうかを判定
        /// </summary>
        public static bool IsHalfWidthKatakana(this string source)
        {
            return source.IsMatch(@"^[\uFF65-\uFF9F]+$");
        }

        /// <summary>
        /// カタカナの文字列かどうかを判定
        /// </summary>
        public static bool IsKatakana(this string source)
        {
            return source.IsMatch(@"^[\u30A0-\u30FF\u31F0-\u31FF\u3099-\u309C\uFF65-\uFF9F]+$");
        }

        /// <summary>
        /// 半角・全角英字の文字列かどうかを判定
        /// </summary>
        public static bool IsAlpha(this string source)
        {
            return source.IsMatch(@"^[a-zA-Zａ-ｚＡ-Ｚ]+$");
        }

        /// <summary>
        /// 半角・全角数字の文字列かどうかを判定
        /// </summary>
        public static bool IsNumeric(this string source)
        {
            // The parentheses only group the pattern; as in the other tests, the whole string must
            // match.
            return source.IsMatch(@"(^[0-9０-９]+$)");
        }

        /// <summary>
        /// 半角・全角英数字の文字列かどうかを判定
        /// </summary>
        public static bool IsAlphanumeric(this string source)
        {
            return source.IsMatch(@"^[a-zA-Zａ-ｚＡ-Ｚ0-9０-９]+$");
        }

        /// <summary>
        /// 半角文字列かどうかを判定
        /// </summary>
        public static bool IsNarrow(this string source)
        {
            if (source.Length == 0)
            {
                return false;
            }

            // Equal byte and character counts mean every character was encoded as a single byte.
            return source.GetSjisByteCount() == source.Length;
        }

        /// <summary>
        /// 全角文字列かどうかを判定
        /// </summary>
        public static bool IsWide(this string source)
        {
            if (source.Length == 0)
            {
                return false;
            }

            // Two bytes per character means every character is double-byte in Shift_JIS.
            return source.GetSjisByteCount() == source.Length * 2;
        }

        /// <summary>
        /// nullまたは空白であるかを判定
        /// </summary>
        public static bool IsNullOrEmpty(this string source)
        {
            return string.IsNullOrEmpty(source);
        }

        /// <summary>
        /// 文字列の正規表現を使用した評価
        /// </summary>
        public static bool IsMatch(this string source, string pattern)
        {
            // A null source makes Regex.IsMatch throw rather than return false.
            return Regex.IsMatch(source, pattern);
        }
        #endregion

        #region キャスト
        /// <summary>
        /// 8桁の文字列をDateTimeに変換
        /// </summary>
        public static System.DateTime ToDateTime(this string source)
        {
            // A null or empty string returns today's date instead of failing.
            System.DateTime result = System.DateTime.Today;

            int year = 0;
            int month = 0;
            int day = 0;

            if (!string.IsNullOrEmpty(source))
            {
                year = int.Parse(source.Substring(0, 4));
                month = int.Parse(source.Substring(4, 2));
                // The day is read from the last two characters, not from offset 6, so any
                // characters between position 6 and the end are ignored.
                day = int.Parse(source.Substring(source.Length - 2));

                // Unlike the int version, bad input throws here: fewer than six characters fail in
                // Substring, non-digits fail in int.Parse, and an impossible date fails in the
                // DateTime constructor.
                result = new System.DateTime(year, month, day, new System.Globalization.GregorianCalendar());

            }

            return result;
        }
        #endregion
    }
}
