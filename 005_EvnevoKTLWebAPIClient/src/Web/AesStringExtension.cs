using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evnevo.KTLWebAPI.Client.Web
{
    /// <summary>
    /// 応答のMessage項目の暗号化 (AES-256-CBC、Base64(IV + 暗号文))。
    /// 鍵はこの通信方式の置き換え用で、スタブサーバ(stubs/KtlStub)と共有する。
    /// </summary>
    internal static class AesStringExtension
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Evnevo.KTLWebAPI.Client stand-in"));

        public static string DecryptStringAES(this string source)
        {
            byte[] data = Convert.FromBase64String(source);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                using (var dec = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 16, data.Length - 16));
                }
            }
        }
    }
}
