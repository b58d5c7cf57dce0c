/*
 * Truncates text to a Shift_JIS byte budget without splitting a double-byte character, and
 * converts half-width characters to full-width. KanjiStr wraps KanjiCopy, which uses IsKanji and
 * IsKanji2 to recognise lead and trail bytes.
 */
using System;
using System.Text;

namespace Evnevo.Text
{
	public static class Kanji
	{
		public static void
		KanjiCopy(ref string dst, string src, int len)
		{
			Encoding encoding = Encoding.GetEncoding("Shift_JIS");
			
			byte[] bytes = encoding.GetBytes(src);


			int Len = len;

			// A length of zero or less leaves dst untouched, so KanjiStr returns an empty string.
			if (len <= 0)
			{
				return ;
			}

			int totalLen = 
				encoding.GetByteCount(src);

			// Text shorter than the budget is returned whole.
			if (totalLen < len)
			{
				dst = src;
				return ;
			}

			if (totalLen >= 2)
			{
				// Walks the encoded bytes, stepping over each lead-trail pair, and moves the cut
				// one byte earlier if the last kept byte would be a lead byte. For "aあb" (61, 82
				// A0, 62), len 2 ends on the lead byte and gives "a", while len 3 fits the pair
				// and gives "aあ".
				for (int i = 0; i < len; i++)
				{
					if (i == len - 1)
					{
						if (IsKanji(bytes[i]) == true)
						{
							Len--;
							break;
						}
					}

					if (IsKanji(bytes[i]) == true && 
						IsKanji2(bytes[i + 1]) == true)
					{
						i++;
					}
				}
			}
			else
			{
				dst = src;
				return;
			}

			Array.Resize<byte>(ref bytes, Len);
			dst = encoding.GetString(bytes);

			return ;
		}

		public static string
		KanjiStr(string src, int bytePos)
		{
			string result = "";

			KanjiCopy(ref result, src, bytePos);

			return result;
		}

		private static bool
		IsKanji(byte c)
		{
			return ((byte)0x81 <= c && c <= (byte)0x9F) || ((byte)0xE0 <= c && c <= (byte)0xFC);
		}

		private static bool
		IsKanji2(byte c)
		{
			return ((byte)0x40 <= c && c <= (byte)0xFC) && c != 0x7F;
		}


        public static string ConvertToZenkaku(string s)
        {

            return Microsoft.VisualBasic.Strings.StrConv(s, Microsoft.VisualBasic.VbStrConv.Wide, 1041); // 1041 は日本語用
        }
	}
}
