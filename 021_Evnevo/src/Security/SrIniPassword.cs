/*
 * Maps bytes through a fixed swap of ranges, 0x20–0x2F with 0x30–0x3F and 0x40–0x7F with
 * 0xA0–0xDF, leaving all other bytes unchanged; the mapping is its own inverse, so Encrypt and
 * Decrypt are identical and the Shift_JIS helpers round-trip strings.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace Evnevo.Security
{
	public static class SrIniPassword
	{
		public static IEnumerable<byte> Encrypt(IEnumerable<byte> bytes)
		{
			return bytes.Select(b => ShiftByte(b));
		}

		public static IEnumerable<byte> Decrypt(IEnumerable<byte> bytes)
		{
			return bytes.Select(b => ShiftByte(b));
		}

		public static IEnumerable<byte> EncryptShiftJisString(string s)
		{
			return Encrypt(Encoding.GetEncoding("shift_jis").GetBytes(s));
		}

		public static string DecryptShiftJisString(IEnumerable<byte> bytes)
		{
			return Encoding.GetEncoding("shift_jis").GetString(Decrypt(bytes).ToArray());
		}

		/// <summary>
		/// Example: 0x41 becomes 0xA1, and 0xA1 becomes 0x41 again.
		/// </summary>
		private static byte ShiftByte(byte b)
		{
			if ((0x20 <= b) && (b < 0x30))
				return (byte)(b + 0x10);

			if ((0x30 <= b) && (b < 0x40))
				return (byte)(b - 0x10);

			if ((0x40 <= b) && (b < 0x80))
				return (byte)(b + 0x60);

			if ((0xa0 <= b) && (b < 0xe0))
				return (byte)(b - 0x60);
			
			return b;
		}
	}
}
