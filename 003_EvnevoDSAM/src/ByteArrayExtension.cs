/*
 * Converts bytes to strings using Shift_JIS (code page 932) or a caller-chosen encoding, and
 * slices byte arrays into fresh copies. The string padding helpers rely on this slicing plus
 * decoding to cut text to an exact byte width.
 */
using System;
using System.Text;

namespace Evnevo.DSAM {
	//=========================================================
	// <summary>バイト配列拡張メソッドクラス</summary>
	internal static class ByteArrayExtension {
		//=========================================================
		// <summary>バイト配列を文字列に変換する（SJISベース）</summary>
		// <param name='source'>対象バイト配列</param>
		public static string GetString(this byte[] source) {
			// Code page 932 is Windows Shift_JIS, the same code page the string helpers use to
			// count and encode bytes, so decoded widths match their measurements.
			return source.GetString(System.Text.Encoding.GetEncoding(932));
		}

		//=========================================================
		// <summary>バイト配列を文字列に変換する（指定エンコーディングによる）</summary>
		// <param name='source'>対象バイト配列</param>
		// <param name='enc'>エンコーディング</param>
		// <returns>指定エンコーディングで文字列に変換したもの</returns>
		public static string GetString(this byte[] source, System.Text.Encoding enc) {
			return enc.GetString(source);
		}

		//=========================================================
		// <summary>バイト配列の中から指定されたインデックスから指定した長さで切り出す</summary>
		// <param name='source'>対象バイト配列</param>
		// <param name='start'>切り出し開始インデックス</param>
		// <param name='length'>切り出し長さ</param>
		// <returns>切り出し結果</returns>
		// <remarks>例：Mid(2, 3)は、配列インデックスの2から3バイト分切り出し</remarks>
		public static byte[] Mid(this byte[] source, int start, int length) {
			var result = new byte[length];
			// BlockCopy throws when start or length runs past the source, so callers must keep
			// start + length within source.Length.
			Buffer.BlockCopy(source, start, result, 0, length);
			return result;
		}

		//=========================================================
		// <summary>バイト配列の中から指定されたインデックス以降を切り出す</summary>
		// <param name='source'>対象バイト配列</param>
		// <param name='start'>切り出し開始インデックス</param>
		// <returns>切り出し結果</returns>
		// <remarks>例：Mid(2)は、配列インデックスの2以降から残りバイト分切り出し</remarks>
		public static byte[] Mid(this byte[] source, int start) {
			// When start equals source.Length the computed length is zero and an empty array is
			// returned.
			return source.Mid(start, source.Length - start);
		}

	}
}
