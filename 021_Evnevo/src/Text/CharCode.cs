/*
 * Guesses the text encoding of a file or byte buffer from byte patterns. GetFileKind reads the
 * whole file into memory, passes the bytes to GetCode, and returns null on any exception. GetCode
 * runs its tests in a fixed order: control bytes first, then pure 7-bit text, then JIS-style
 * escape sequences. Last, it scores Shift_JIS, EUC and UTF-8 byte patterns, and the largest count
 * wins. A null result means the tests could not decide, so callers must pick their own fallback.
 */
using System;
using System.Text;

using System.IO;

namespace Evnevo.Text
{
	/// <summary>
	/// 文字コード判定機能です。
	/// 予期しない動作が起こり得るので、扱える文字集合に慎重に検討してください。
	/// このクラスは 抽出したい文字セットが予め決まっているのではなく、
	/// 未知の文字集合を受け取って扱う または どうにかするために在ります。
	/// 真に扱う可能性のある文字セットを考慮し、このクラスの判定を更に吟味するなり、伸ばすなり
	/// 局所化するなり、削るなりしてください。
	/// </summary>
	public class CharCode
	{
		/// <summary>
		/// ファイルの文字コードを判定する
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		/// <returns>文字コードが判定できればEncodingオブジェクト。
		/// 判定できない場合やI/Oエラーが発生した場合はnull。</returns>
		public static System.Text.Encoding GetFileKind(
			string fileName
		)
		{
			//文字コードを返すEncodingオブジェクト
			System.Text.Encoding enc = null;
			FileStream fs = null;
			try
			{
				fs = new FileStream(
					fileName,
					System.IO.FileMode.Open,
					System.IO.FileAccess.Read
				);

				if (fs == null)
				{
					return null;
				}

				//バイト配列に取り出す
				byte[] bytes =
					new byte[fs.Length];
				// A single Read call fills the buffer, and GetCode examines only the len bytes it
				// reports.
				int len =
					fs.Read(
						bytes,
						0,
						bytes.Length
					);

				//文字コードを取得
				enc = GetCode(
					bytes,
					len
				);
			}
			catch (Exception)
			{
				// Any failure, such as a missing or locked file, is reported as null, the same
				// value used when no encoding can be determined.
				return null;
			}
			finally
			{
				if (fs != null)
				{
					// The stream is closed on every path, including the early returns.
					fs.Close();
				}
			}

			return enc;
		}

        public static System.Text.Encoding GetCode(
            byte[] bytes,
            int len
        )
        {
            //未定義な文字コードかどうか
            bool noKind = false;
            // Bytes 0x00 to 0x06, 0x7F and 0xFF mark the data as non-text, unless a zero byte
            // followed by a 7-bit byte comes first. That case is taken as UTF-16 little-endian:
            // for 41 00 42 00, the zero at index 1 is followed by 42 and Encoding.Unicode is
            // returned.
            for (int i = 0; i < len; i++)
            {
                //バイトを取り出す
                byte bt = bytes[i];

                //使われていないバイトだった場合
                if (bt == 0x00 || bt <= 0x06 || bt == 0x7F || bt == 0xFF)
                {
                    noKind = true;
                    if (bt == 0x00 && i < len - 1 && bytes[i + 1] <= 0x7F)
                        return System.Text.Encoding.Unicode;
                }
            }

            //バイナリファイル等、文字コードの判定が難しい場合
            //nullを渡す
            if (noKind)
            {
                // Control bytes without that zero-byte pattern leave the encoding undecided.
                return null;
            }

            //JIS文字コード用フラグ
            bool isJis = true;
            for (int i = 0; i < len; i++)
            {
                byte b = bytes[i];

                //0x1Bか0x80以降は含まない
                if (b == 0x1b || 0x80 <= b)
                {
                    isJis = false;
                    break;
                }
            }

            //ここまで上手くいけば
            //ASCII文字コードを返す
            if (isJis == true)
            {
                // With no ESC byte and no byte of 0x80 or above, the text is 7-bit and reported as
                // ASCII.
                return System.Text.Encoding.ASCII;
            }

            //JISの可能性検証
            for (int i = 0; i < len - 2; i++)
            {
                byte b1 = bytes[i];
                byte b2 = bytes[i + 1];
                byte b3 = bytes[i + 2];

                // Each recognised escape sequence returns code page 50220; an ESC that starts none
                // of them leaves the decision to the byte counts below.
                if (b1 == 0x1b)
                {
                    // ESC $ @ または ESC $ B
                    if (b2 == (byte)'$' && b3 == (byte)'@')
                    {
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if (b2 == (byte)'$' && b3 == (byte)'B')
                    {
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if (b2 == (byte)'(' &&
                            ((b3 == (byte)'B') ||
                            (b3 == (byte)'J')))
                    {
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if (b2 == (byte)'(' && b3 == (byte)'I')
                    {
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if (i < len - 3)
                    {
                        // The four- and six-byte sequences are checked only when enough bytes
                        // remain, which keeps every index below len.
                        byte b4 = bytes[i + 3];
                        if (b2 == (byte)'$' && b3 == (byte)'(' && b4 == (byte)'D')
                        {
                            return System.Text.Encoding.GetEncoding(50220);
                        }
                        else if 
                        (
                                i < len - 5 && 
                                b2 == (byte)'&' && 
                                b3 == (byte)'@' && 
                                b4 == 0x1B && 
                                bytes[i + 4] == (byte)'$' &&
                                bytes[i + 5] == (byte)'B'
                        )
                        {
                            return System.Text.Encoding.GetEncoding(50220);
                        }
                    }
                }
            }
            // Each counter adds the byte length of every sequence its loop matches, and a matched
            // sequence is skipped whole so its trailing bytes are not counted again.
            int sjisCnt = 0;
            int eucCnt = 0;
            int utf8Cnt = 0;

            //SJISの可能性検証
            for (int i = 0; i < len - 1; i++)
            {
                byte b1 = bytes[i];
                byte b2 = bytes[i + 1];
                if (
                        (
                                (0x81 <= b1 && b1 <= 0x9f) || (0xe0 <= b1 && b1 <= 0xfc)
                        )
                        &&
                        (
                                (0x40 <= b2 && b2 <= 0x7e) || (0x80 <= b2 && b2 <= 0xfc)
                        )
                )
                {
                    sjisCnt += 2;
                    i++;
                }
            }
            for (int i = 0; i < len - 1; i++)
            {
                byte b1 = bytes[i];
                byte b2 = bytes[i + 1];
                if (
                        (0xa1 <= b1 && b1 <= 0xfe && 0xa1 <= b2 && b2 <= 0xfe) ||
                        (b1 == 0x8e && 0xa1 <= b2 && b2 <= 0xdf)
                )
                {
                    eucCnt += 2;
                    i++;
                }
                else if (i < len - 2)
                {
                    byte b3 = bytes[i + 2];
                    if (
                            b1 == 0x8f && 0xa1 <= b2 && b2 <= 0xfe && 
                            0xa1 <= b3 && b3 <= 0xfe)
                    {
                        eucCnt += 3;
                        i += 2;
                    }
                }
            }
            for (int i = 0; i < len - 1; i++)
            {
                byte b1 = bytes[i];
                byte b2 = bytes[i + 1];
                if (
                        (0xc0 <= b1 && b1 <= 0xdf && 0x80 <= b2 && b2 <= 0xbf)
                )
                {
                    utf8Cnt += 2;
                    i++;
                }
                else if (i < len - 2)
                {
                    byte b3 = bytes[i + 2];
                    if (
                            (0xe0 <= b1 && b1 <= 0xef && 0x80 <= b2 && 
                            b2 <= 0xbf && 0x80 <= b3 && b3 <= 0xbf))
                    {
                        utf8Cnt += 3;
                        i += 2;
                    }
                }
            }

            // Only a strict winner is returned. For the UTF-8 bytes E3 81 82, the Shift_JIS loop
            // matches E3 81 and counts 2, the EUC loop matches nothing, and the UTF-8 loop matches
            // all three and counts 3, so UTF-8 wins. Equal top counts fall through to null.
            if (sjisCnt > eucCnt && sjisCnt > utf8Cnt)
            {
                return System.Text.Encoding.GetEncoding(932);
            }
            else if (eucCnt > sjisCnt && eucCnt > utf8Cnt)
            {
                return System.Text.Encoding.GetEncoding(51932);
            }
            else if (utf8Cnt > sjisCnt && utf8Cnt > eucCnt)
            {
                return System.Text.Encoding.UTF8;
            }

			return null;
		}
	}
}
