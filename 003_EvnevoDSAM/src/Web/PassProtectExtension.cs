/*
 * Wraps the PassProtect Decode and Protect AES calls as string extension methods that share one
 * password. A non-empty error message from the library is turned into a DsamException.
 */
using Evnevo.IACC.PassProtect;
using System;

namespace Evnevo.DSAM.Web
{
    internal static class PassProtectExtension
    {
        static private readonly string _cmnPass = "AES_COMMON_PASSWORD_PLACEHOLDER";

        // 暗号化復号化メソッドを共通かするために拡張メソッドで定義しなおす。
        public static string DecryptStringAES(this string source)
        {
            // A null source throws ArgumentNullException before the library is called, while an
            // empty string is passed through.
            if (source == null) { throw new ArgumentNullException(nameof(source)); }

            string errMsg;
            var plane = Decode.DecryptStringAES(source, _cmnPass, out errMsg);
            if (!string.IsNullOrEmpty(errMsg)) { throw new DsamException("復号化に失敗しました:" + errMsg); }

            return plane;
        }

        public static string EncryptStringAES(this string source)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }

            string errMsg;
            var cypher = Protect.EncryptStringAES(source, _cmnPass, out errMsg);
            if (!string.IsNullOrEmpty(errMsg)) { throw new DsamException("暗号化に失敗しました:" + errMsg); }

            return cypher;
        }

        /// <summary>
        /// Works like the overload above but encrypts with a caller-supplied password, whereas
        /// DecryptStringAES here always uses the shared one.
        /// </summary>
        public static string EncryptStringAES(this string source, string commonPassword)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }

            string errMsg;
            var cypher = Protect.EncryptStringAES(source, commonPassword, out errMsg);
            if (!string.IsNullOrEmpty(errMsg)) { throw new DsamException("暗号化に失敗しました:" + errMsg); }

            return cypher;
        }
    }
}
