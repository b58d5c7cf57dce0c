/*
 * Encrypts and decrypts strings with the AES helpers of PassProtect under one fixed passphrase.
 * Any error text those helpers report becomes a DsamException.
 */
using Evnevo.IACC.PassProtect;

namespace Evnevo.DSAM.Utilities
{
    /// <summary>
    /// 暗号・復号化Util
    /// </summary>
    internal static class EncryptUtil
    {
        /// <summary>
        /// Both methods use this passphrase, so only text encrypted with this same passphrase
        /// decrypts here.
        /// </summary>
        private static readonly string CmnPass = "<ENCRYPTION_PASSPHRASE>";

        /// <summary>
        /// 復号化
        /// </summary>
        /// <param name="source">対象ストリング</param>
        /// <returns>複合化ストリング</returns>
        public static string Decrypt(string source)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }

            string err;
            // Failure is reported through err; a non-empty value stops the call with a
            // DsamException that carries that text.
            var result = Decode.DecryptStringAES(source, CmnPass, out err);
            if (!string.IsNullOrEmpty(err))
            {
                throw new DsamException("復号化に失敗しました:" + err);
            }

            return result;
        }

        /// <summary>
        /// 暗号化
        /// </summary>
        /// <param name="source">対象ストリング</param>
        /// <returns>暗号化ストリング</returns>
        public static string Encrypt(string source)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }

            string err;
            // Same error handling as Decrypt, applied to the encryption call.
            var result = Protect.EncryptStringAES(source, CmnPass, out err);
            if (!string.IsNullOrEmpty(err))
            {
                throw new DsamException("暗号化に失敗しました:" + err);
            }

            return result;
        }
    }
}
