/*
 * Holds static input checks for the registration and login forms, plus Win32 interop. A Shift_JIS
 * byte count separates single-byte text from full-width text, regular expressions test character
 * classes, GetProfileString reads the URL section of the INI file beside the running assembly, and
 * CheckSADBAgreeInfo reads a flag from HKEY_LOCAL_MACHINE. UnmanagedMethods declares the native
 * calls. Its MessageBox reformats the serial number and folds WinForms button and icon values into
 * one style word before it calls the native message routine. The only shared state is the single
 * Shift_JIS encoding instance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Evnevo.CSAM.Common
{
	public class CommonProc
	{
		/// <summary>
		/// True only when every character encodes to one Shift_JIS byte, so ASCII and half-width
		/// katakana pass while any full-width character adds a byte. For "ab" the count is 2
		/// against a length of 2, giving true; for "aあ" it is 3 against 2, giving false. An empty
		/// string gives 0 == 0, so true.
		/// </summary>
		public static bool isHankaku(string str)
		{
			return sjisEnc.GetByteCount(str) == str.Length;
		}
        /// <summary>
        /// The pattern is unanchored, so one character from U+FF65 to U+FF9F anywhere in the string
        /// is enough; an empty string gives false.
        /// </summary>
        public static bool IsHankakuKana(string ChkStr)
        {
            var pattern = @".*[\uFF65-\uFF9F].*";     //0xFF65 - 0xFF9F 半角カタカナ
            var reg = new Regex(pattern);
            return reg.IsMatch(ChkStr);
        }
        /// <summary>
        /// The pattern is anchored and uses +, so an empty string fails and a single space or
        /// hyphen anywhere makes the whole input fail.
        /// </summary>
        public static bool CheckValid(string strInput)
		{
			var pattern = @"^[a-zA-Z0-9_]+$";
			var reg = new Regex(pattern);
			return reg.IsMatch(strInput);
		}
		/// <summary>
		/// Builds the path "&lt;assembly folder&gt;\SADB.ini" and reads KeyName from its URL
		/// section. A missing file or key yields an empty string, and a value longer than the
		/// 256-character buffer comes back cut to fit.
		/// </summary>
		public static string GetProfileString(string KeyName)
		{
			string szIniFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// GetDirectoryName keeps a trailing separator only for a root such as C:\, so this
			// check avoids a doubled backslash there and adds one everywhere else.
			if (szIniFilePath[szIniFilePath.Length - 1] != '\\')
			{
				szIniFilePath += "\\";
			}
			szIniFilePath += Def.INI_FILE;
			StringBuilder sb = new StringBuilder(256);
			UnmanagedMethods.GetPrivateProfileString("URL", KeyName, string.Empty, sb, sb.Capacity, szIniFilePath);
			return sb.ToString();
		}
		/// <summary>
		/// True only when the value under the HKLM key reads as exactly "1"; a missing key, a
		/// missing value or any other content returns false. Because the value is compared through
		/// ToString, a DWORD 1 and a string "1" both pass.
		/// </summary>
		public static bool CheckSADBAgreeInfo()
		{
			bool Result = false;

			object agreeobj = null;
            var ret = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Def.KEY_EVNEVO);
            if(ret == null)
            {
                return Result;
            }
            agreeobj = ret.GetValue(Def.KEY_CSAM);
            
			// 利用条件同意情報の取得に失敗
			if (agreeobj == null)
            {
                return Result;
            }

			if (agreeobj.ToString() == "1")
			{
				Result = true;
			}
			return Result;
		}

		/// <summary>
		/// Four unanchored checks must all succeed: every character is single-byte in Shift_JIS,
		/// and there is at least one digit, at least one ASCII letter and at least one character
		/// that is neither. "Pass1!" passes; "Pass12" fails the last check.
		/// </summary>
		public static bool CheckPass(string Password)
		{
			//0x0020 - 0x007f 半角文字
			if(sjisEnc.GetByteCount(Password) != Password.Length)
			{
				return false;
			}

			//数字
			var patternNumber = @"[0-9]+";
			var regNumber = new Regex(patternNumber);
			if(! regNumber.IsMatch(Password))
			{
				return false;
			}

			//英字
			var patternChara = @"[a-zA-Z]+";
			var regChara = new Regex(patternChara);
			if(! regChara.IsMatch(Password))
			{
				return false;
			}

			//記号
			var patternSign = @"[^a-zA-Z0-9]+";
			var regSign = new Regex(patternSign);
			if(! regSign.IsMatch(Password))
			{
				return false;
			}

            return true;
		}

        /// <summary>
        /// The Length &gt; 3 test runs first so that Substring cannot throw on shorter input. For "
        /// S000-1 " the trimmed text is "S000-1", its first four characters lowercased are "s000",
        /// and the result is true when that equals Def.MSTR_SERIAL.
        /// </summary>
        public static bool CheckDevSerial(string Serial)
        {
            return Serial.Trim().Length > 3 && Serial.Trim().Substring(0, 4).ToLower() == Def.MSTR_SERIAL;
        }

        /// <summary>
        /// One encoding instance is shared by isHankaku and CheckPass and is used only for byte
        /// counts.
        /// </summary>
        private static Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
    }

	public class UnmanagedMethods
	{
		/// <summary>
		/// countBytesFileInfo is the Win32 cbFileInfo size, which is the marshaled size of
		/// SHFILEINFO as given by Marshal.SizeOf.
		/// </summary>
		[DllImport("Shell32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SHGetFileInfo(
			string filePath,
			int fileAttributes,
			out SHFILEINFO fileInfo,
			int countBytesFileInfo,
			ShellFileInfoFlags flags);

		/// <summary>
		/// These are bit flags combined with |. SHGFI_LARGEICON is zero, so it is what applies when
		/// SHGFI_SMALLICON is absent, and it cannot be detected with a bit mask.
		/// </summary>
		public enum ShellFileInfoFlags : int
		{
			SHGFI_ICON = 0x000000100,     // get icon
			SHGFI_DISPLAYNAME = 0x000000200,     // get display name
			SHGFI_TYPENAME = 0x000000400,     // get type name
			SHGFI_ATTRIBUTES = 0x000000800,     // get attributes
			SHGFI_ICONLOCATION = 0x000001000,     // get icon location
			SHGFI_EXETYPE = 0x000002000,     // return exe type
			SHGFI_SYSICONINDEX = 0x000004000,     // get system icon index
			SHGFI_LINKOVERLAY = 0x000008000,     // put a link overlay on icon
			SHGFI_SELECTED = 0x000010000,     // show icon in selected state
			SHGFI_ATTR_SPECIFIED = 0x000020000,     // get only specified attributes
			SHGFI_LARGEICON = 0x000000000,     // get large icon
			SHGFI_SMALLICON = 0x000000001,     // get small icon
			SHGFI_OPENICON = 0x000000002,     // get open icon
			SHGFI_SHELLICONSIZE = 0x000000004,     // get shell size icon
			SHGFI_PIDL = 0x000000008,     // pszPath is a pidl
			SHGFI_USEFILEATTRIBUTES = 0x000000010,     // use passed dwFileAttribute
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public int dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		};

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		public static extern int GetPrivateProfileString(
			string lpApplicationName, 
			string lpKeyName, 
			string lpDefault, 
			StringBuilder lpReturnedstring,
			int nSize, 
			string lpFileName);

		/// <summary>
		/// Returns nDefault when the key or the file is absent.
		/// </summary>
		[DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
		public static extern UInt32 GetPrivateProfileInt(string lpAppName,
			string lpKeyName,
			int nDefault,
			string lpFileName);

		[DllImport("LinkMsg.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern long DispMsgHWND(
			System.IntPtr pParent,
			[MarshalAs(UnmanagedType.LPStr)] string pCaption,
			[MarshalAs(UnmanagedType.LPStr)] string pErrMsg,
			uint lStyle,
			int lMsgCode,
			bool bLinkHyj,
			int lDispID,
			[MarshalAs(UnmanagedType.LPStr)] string pSerial,
			[MarshalAs(UnmanagedType.LPStr)] string pSymbol);

		/// <summary>
		/// Reformats the serial, merges button and icon into one style value, and narrows the long
		/// codes to int for the cdecl call into LinkMsg.
		/// </summary>
		public static long MessageBox(
			System.IntPtr pParent,
			string pCaption,
			string pErrMsg,
			System.Windows.Forms.MessageBoxButtons button,
			System.Windows.Forms.MessageBoxIcon icon,
			long lMsgCode,
			bool bLinkHyj,
			long lDispID,
			string pSerial,
			string pSymbol)
		{
			string workstr = pSerial;
			// A 16-character serial without hyphens is split 4-4-5-3, so "0123456789ABCDEF"
			// becomes "0123-4567-89ABC-DEF". Any other length, or text that already contains a
			// hyphen, passes through unchanged.
			if (workstr.Length == 16 && workstr.IndexOf('-') == -1)
			{
				pSerial = workstr.Substring(0, 4) + "-" + workstr.Substring(4, 4) + "-" + workstr.Substring(8, 5) + "-" + workstr.Substring(13, 3);
			}

			// MessageBoxButtons and MessageBoxIcon carry the Win32 MB_ values, so OR-ing them
			// gives a valid style word; for example YesNo (4) | Question (32) = 36.
			uint lStyle = (((uint)button) | ((uint)icon));
			return DispMsgHWND(pParent, pCaption, pErrMsg, lStyle, (int)lMsgCode, bLinkHyj, (int)lDispID, pSerial, pSymbol);
		}

	}
}
