// Stand-in for the maker's outside library Evnevo.IACC.PassProtect, which cannot be had.
// It encrypts the query and result fields that the parts exchange with their web services.
// This is a plain working AES scheme written from its callers (Protect.EncryptStringAES,
// Decode.DecryptStringAES), shared by the clients and the stand-in servers in stubs/:
// key = PBKDF2(secret, fixed salt, 1000 rounds, SHA-1), AES-256-CBC, PKCS7, random IV;
// cipher text = Base64(IV + encrypted UTF-8 bytes). Errors come back in the out parameter.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evnevo.IACC.PassProtect
{
    internal static class AesScheme
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Evnevo.IACC.PassProtect");

        internal static byte[] Key(string secret)
        {
            using (var kdf = new Rfc2898DeriveBytes(secret ?? string.Empty, Salt, 1000))
            {
                return kdf.GetBytes(32);
            }
        }
    }

    /// <summary>暗号化</summary>
    public static class Protect
    {
        /// <summary>文字列を共通パスワードで暗号化し、Base64 で返す。失敗時は null と err。</summary>
        public static string EncryptStringAES(string plainText, string sharedSecret, out string err)
        {
            err = string.Empty;
            try
            {
                if (plainText == null) { throw new ArgumentNullException(nameof(plainText)); }
                using (var aes = Aes.Create())
                {
                    aes.Key = AesScheme.Key(sharedSecret);
                    aes.GenerateIV();
                    using (var ms = new MemoryStream())
                    {
                        ms.Write(aes.IV, 0, aes.IV.Length);
                        using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            var bytes = Encoding.UTF8.GetBytes(plainText);
                            cs.Write(bytes, 0, bytes.Length);
                        }
                        return Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }
    }

    /// <summary>復号化</summary>
    public static class Decode
    {
        /// <summary>Protect.EncryptStringAES の結果を復号する。失敗時は null と err。</summary>
        public static string DecryptStringAES(string cipherText, string sharedSecret, out string err)
        {
            err = string.Empty;
            try
            {
                if (cipherText == null) { throw new ArgumentNullException(nameof(cipherText)); }
                var data = Convert.FromBase64String(cipherText);
                using (var aes = Aes.Create())
                {
                    if (data.Length < aes.BlockSize / 8) { throw new CryptographicException("too short"); }
                    var iv = new byte[aes.BlockSize / 8];
                    Array.Copy(data, iv, iv.Length);
                    aes.Key = AesScheme.Key(sharedSecret);
                    aes.IV = iv;
                    using (var dec = aes.CreateDecryptor())
                    {
                        var plain = dec.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }
    }
}
