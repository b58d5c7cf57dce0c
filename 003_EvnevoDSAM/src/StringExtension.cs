/*
 * Measures, encodes and pads strings by their Shift_JIS byte width, and tests character classes
 * with regular expressions. Padding encodes the padded text, slices a fixed byte count with
 * ByteArrayExtension.Mid and decodes it back. The results are therefore fixed in bytes rather than
 * characters, and overlong input is truncated. The character-class checks all go through IsMatch,
 * and their anchored patterns ending in + reject the empty string.
 */
using System.Text.RegularExpressions;

namespace Evnevo.DSAM {
	//=========================================================
	// <summary>文字列拡張メソッドクラス</summary>
	internal static class StringExtension {
		//=========================================================
		// <summary>文字列データをSJIS形式の一次配列データに変換する</summary>
		// <param name='source'>変換元文字列</param>
		// <returns>SJIS形式の一次配列データ</returns>
		public static byte[] GetSjisByteArray(this string source) {
			return System.Text.Encoding.GetEncoding(932).GetBytes(source);
		}

		//=========================================================
		// <summary>文字列の長さを取得する（SJISベースでカウント）</summary>
		// <param name='source'>文字列</param>
		// <returns>文字列の長さ</returns>
		public static int GetSjisByteCount(this string source) {
			return System.Text.Encoding.GetEncoding(932).GetByteCount(source);
		}

		//=========================================================
		// <summary>文字列を一定の長さにする（右に指定文字で詰める・SJISベースで計算）</summary>
		// <param name='source'>対象文字列</param>
		// <param name='totalWidth'>文字長さ</param>
		// <param name='paddingChar'>詰める文字</param>
		// <returns>文字列がtotalWidthに達するまで不足分右からpaddingCharで追加する</returns>
		public static string PadRightSjis(this string source, int totalWidth, char paddingChar) {
			// Appending totalWidth padding characters guarantees at least totalWidth bytes. For
			// example, "ab" with width 5 gets five spaces appended, and the first 5 bytes decode
			// to "ab   ". A source longer than totalWidth bytes is cut at the right.
			var source2 = source + new string(paddingChar, totalWidth);
			return (source2.GetSjisByteArray()).Mid(0, totalWidth).GetString();
		}

		//=========================================================
		// <summary>文字列を一定の長さにする（半角スペースで右を詰める・SJISベースで計算）</summary>
		// <param name='source'>対象文字列</param>
		// <param name='totalWidth'>文字長さ</param>
		// <returns>文字列がtotalWidthに達するまで不足分右から半角スペースで追加する</returns>
		public static string PadRightSjis(this string source, int totalWidth) {
			return source.PadRightSjis(totalWidth, ' ');
		}

		//=========================================================
		// <summary>文字列を一定の長さにする（左に指定文字で詰める・SJISベースで計算）</summary>
		// <param name='source'>対象文字列</param>
		// <param name='totalWidth'>文字長さ</param>
		// <param name='paddingChar'>詰める文字</param>
		// <returns>文字列がtotalWidthに達するまで不足分左からpaddingCharで追加する</returns>
		public static string PadLeftSjis(this string source, int totalWidth, char paddingChar) {
			// Prepending the padding and keeping the last totalWidth bytes pads or truncates from
			// the left. For example, "12" with width 5 gives 7 bytes, so Mid starts at index 2 and
			// returns "   12".
			var source2 = new string(paddingChar, totalWidth) + source;
			var length = source2.GetSjisByteCount();
			return (source2.GetSjisByteArray()).Mid(length - totalWidth, totalWidth).GetString();
		}

		//=========================================================
		// <summary>文字列を一定の長さにする（半角スペースで左を詰める・SJISベースで計算）</summary>
		// <param name='source'>対象文字列</param>
		// <param name='totalWidth'>文字長さ</param>
		// <returns>文字列がtotalWidthに達するまで不足分左から半角スペースで追加する</returns>
		public static string PadLeftSjis(this string source, int totalWidth) {
			return source.PadLeftSjis(totalWidth, ' ');
		}

		//=========================================================
		// <summary>文字列がひらがな文字だけかを判定する</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsHiragana(this string source) {
			// Besides the hiragana block U+3040–U+309F, this also accepts U+30FC, the prolonged
			// sound mark, and U+30A0 from the katakana block.
			return source.IsMatch(@"^[\u3040-\u309F\u30FC\u30A0]+$");
		}

		//=========================================================
		// <summary>文字列が全角カタカナ文字だけかを判定する</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsFullWidthKatakana(this string source) {
			// Covers the katakana block, the phonetic extensions U+31F0–U+31FF, and the combining
			// and spacing voiced sound marks U+3099–U+309C.
			return source.IsMatch(@"^[\u30A0-\u30FF\u31F0-\u31FF\u3099-\u309C]+$");
		}

		//=========================================================
		// <summary>文字列が半角カタカナ文字だけかを判定する</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsHalfWidthKatakana(this string source) {
			return source.IsMatch(@"^[\uFF65-\uFF9F]+$");
		}

		//=========================================================
		// <summary>文字列が全角・半角カタカナ文字だけかを判定する</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsKatakana(this string source) {
			// Takes the union of the full-width and half-width katakana ranges, so text mixing
			// both widths passes.
			return source.IsMatch(@"^[\u30A0-\u30FF\u31F0-\u31FF\u3099-\u309C\uFF65-\uFF9F]+$");
		}

		//=========================================================
		// <summary>文字列が英字文字だけかを判定する</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsAlpha(this string source) {
			// Full-width Latin letters are accepted alongside ASCII letters.
			return source.IsMatch(@"^[a-zA-Zａ-ｚＡ-Ｚ]+$");
		}

		//=========================================================
		// <summary>文字列が数値文字だけかを判定する</summary>
		// <param name='source'>対象文字列</param>
		// <remarks>小数点や負数などの数値判定には独特の記号が要るためサポートしない</remarks>
		public static bool IsNumeric(this string source) {
			// Full-width digits ０-９ pass as well as ASCII digits, and the enclosing group does not
			// change what matches.
			return source.IsMatch(@"(^[0-9０-９]+$)");
		}

		//=========================================================
		// <summary>文字列が英数字混じりかを判定する</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsAlphanumeric(this string source) {
			// Accepts any mix of ASCII and full-width letters and digits; it does not require both
			// kinds to appear.
			return source.IsMatch(@"^[a-zA-Zａ-ｚＡ-Ｚ0-9０-９]+$");
		}

		//=========================================================
		// <summary>文字列が半角文字だけかを判定する（SJISベース）</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsNarrow(this string source) {
			// Empty input is rejected explicitly because a zero byte count would otherwise equal
			// the zero length.
			if (source.Length == 0) {
				return false;
			}
			else {
				// Each single-byte character adds one byte, so equality means no character took
				// two bytes; for example, "ｱ1" is 2 bytes for 2 characters.
				return (source.GetSjisByteCount() == source.Length);
			}
		}

		//=========================================================
		// <summary>文字列が全角文字だけかを判定する（SJISベース）</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsWide(this string source) {
			if (source.Length == 0) {
				return false;
			}
			else {
				// Double-byte characters add two bytes each, so "あい" gives 4 == 2*2, while a
				// single narrow character breaks the equality.
				return (source.GetSjisByteCount() == (source.Length * 2));
			}
		}

		//=========================================================
		// <summary>文字列がnullまたは空文字列であった場合trueを返す</summary>
		// <param name='source'>対象文字列</param>
		public static bool IsNullOrEmpty(this string source) {
			// Because this is an extension method, it can be called on a null reference without
			// throwing.
			return string.IsNullOrEmpty(source);
		}

		//=========================================================
		// <summary>文字列が指定したパターンに一致するか判定する</summary>
		// <param name='source'>対象文字列</param>
		// <param name='pattern'>正規表現パターン</param>
		public static bool IsMatch(this string source, string pattern) {
			// The static Regex.IsMatch throws ArgumentNullException on a null source or pattern,
			// so every character-class check above fails the same way on null.
			return Regex.IsMatch(source, pattern);
		}

	}
}
