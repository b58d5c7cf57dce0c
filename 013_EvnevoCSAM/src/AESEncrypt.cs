/*
 * Encrypts and decrypts strings with AES using a 128-bit key, CBC mode and PKCS7 padding, and
 * returns the ciphertext as Base64 text in which '/' is replaced by ';'. Both public methods set
 * up a RijndaelManaged object the same way and get the key and IV from GenerateKeyFromPassword.
 * Each then runs a single TransformFinalBlock over the UTF-8 bytes. The salt and iteration count
 * are fixed, so a given password always yields the same key and IV, and DecryptString reverses
 * EncryptString only when it is given the same password.
 */
using System;

using System.Security.Cryptography;
using System.Text;

namespace Evnevo.CSAM
{
    /// <summary>
    /// AES暗号化/複合化を行うクラスです。
    /// </summary>
    public class AESEncrypt
    {
        /// <summary>
        /// 指定された文字列をAES暗号化します。
        /// </summary>
        /// <param name="sourceString">暗号化する文字列</param>
        /// <param name="password">暗号化で使用するパスワード</param>
        /// <returns>暗号化された文字列</returns>
        public static string EncryptString(string sourceString, string password)
        {
            //AESオブジェクトを作成
            RijndaelManaged rijndael = new RijndaelManaged();
            //.NET Framework 1.1では、Rijndael.BlockSizeの既定値は、128
            rijndael.BlockSize = 128;
            //.NET Framework 1.1では、Rijndael.KeySizeの既定値は、128
            rijndael.KeySize = 128;
            //.NET Framework 1.1では、Rijndael.Modeの既定値は、CBC
            rijndael.Mode = CipherMode.CBC;
            //.NET Framework 1.1では、Rijndael.Paddingの既定値は、PKCS7
            rijndael.Padding = PaddingMode.PKCS7;

            //パスワードから共有キーと初期化ベクタを作成
            byte[] key, iv;
            // KeySize and BlockSize are both 128 bits here, and the helper divides them by 8, so
            // it returns a 16-byte key and a 16-byte IV.
            GenerateKeyFromPassword(password, rijndael.KeySize, out key,
                rijndael.BlockSize, out iv);
            rijndael.Key = key;
            rijndael.IV = iv;

            //文字列をバイト型配列に変換する
            byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(sourceString);

            //対称暗号化オブジェクトの作成
            ICryptoTransform encryptor = rijndael.CreateEncryptor();
            //バイト型配列を暗号化する
            byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
            //リソースを解放する
            encryptor.Dispose();

            //バイト型配列を文字列に変換して返す
            return Convert.ToBase64String(encBytes).Replace("/", ";");
        }

        /// <summary>
        /// 指定された文字列をAES複合化します。
        /// </summary>
        /// <param name="sourceString">複合化する文字列</param>
        /// <param name="password">複合化で使用するパスワード</param>
        /// <returns>複合化された文字列</returns>
        public static string DecryptString(string sourceString, string password)
        {
            // This undoes the ';' substitution made by EncryptString before Base64 decoding. For
            // example, "ab;c=" becomes "ab/c=". The standard Base64 alphabet never contains ';',
            // so the swap cannot clash with real Base64 characters.
            sourceString = sourceString.Replace(";", "/");

            //AESオブジェクトを作成
            RijndaelManaged rijndael = new RijndaelManaged();
            //.NET Framework 1.1では、Rijndael.BlockSizeの既定値は、128
            rijndael.BlockSize = 128;
            //.NET Framework 1.1では、Rijndael.KeySizeの既定値は、128
            rijndael.KeySize = 128;
            //.NET Framework 1.1では、Rijndael.Modeの既定値は、CBC
            rijndael.Mode = CipherMode.CBC;
            //.NET Framework 1.1では、Rijndael.Paddingの既定値は、PKCS7
            rijndael.Padding = PaddingMode.PKCS7;

            //パスワードから共有キーと初期化ベクタを作成
            byte[] key, iv;
            GenerateKeyFromPassword(password, rijndael.KeySize, out key,
                rijndael.BlockSize, out iv);
            rijndael.Key = key;
            rijndael.IV = iv;

            //文字列（Base64形式）をバイト型配列に変換する
            byte[] encBytes = System.Convert.FromBase64String(sourceString);

            //対称暗号化オブジェクトの作成
            byte[] decBytes;
            // TransformFinalBlock can throw CryptographicException when the padding check fails,
            // for example when the password differs from the one used to encrypt. The finally
            // block still clears the Rijndael object in that case, and the exception reaches the
            // caller.
            try
            {
                using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
                {
                    //バイト型配列を複合化する
                    decBytes = decryptor.TransformFinalBlock(encBytes, 0, encBytes.Length);
                }
            }
            finally
            {
                //リソースを解放する
                rijndael.Clear();
            }

            //バイト型配列を文字列に変換して返す
            return System.Text.Encoding.UTF8.GetString(decBytes);
        }

        /// <summary>
        /// パスワードから共有キーと初期化ベクタを生成する
        /// </summary>
        /// <param name="password">基になるパスワード</param>
        /// <param name="keySize">共有キーのサイズ（ビット）</param>
        /// <param name="key">作成された共有キー</param>
        /// <param name="blockSize">初期化ベクタのサイズ（ビット）</param>
        /// <param name="iv">作成された初期化ベクタ</param>
        private static void GenerateKeyFromPassword(string password, int keySize,
            out byte[] key, int blockSize, out byte[] iv)
        {
            //パスワードから共有キーと初期化ベクタを作成する
            //saltを決める（8バイト以上required）
            byte[] salt = System.Text.Encoding.UTF8.GetBytes("<SADB_SALT>");
            //Rfc2898DeriveBytesオブジェクトを作成する
            Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, salt);
            //.NET Framework 1.1ではRfc2898DeriveBytes.IterationCountは、1000で固定
            deriveBytes.IterationCount = 1000;

            //共有キーと初期化ベクタを生成する
            key = deriveBytes.GetBytes(keySize / 8);
            // GetBytes continues the derived byte stream from where the previous call stopped. The
            // key is therefore bytes 0–15 and the IV is bytes 16–31. Swapping these two calls
            // would swap the key and IV and make earlier ciphertext undecryptable.
            iv = deriveBytes.GetBytes(blockSize / 8);
        }

    }
}
