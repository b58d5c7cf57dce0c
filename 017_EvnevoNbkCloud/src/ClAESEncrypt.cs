/*
 * Encrypts and decrypts text with Rijndael at a 128-bit block and key size (AES-128) in CBC mode
 * with PKCS#7 padding. Both the key and the IV are derived from a password through
 * Rfc2898DeriveBytes, using 1000 iterations and a fixed salt. EncryptString and DecryptString both
 * call GenerateKeyFromPassword with the same sizes, so a given password always yields the same key
 * and IV, and decryption reverses encryption. The ciphertext is Base64 text with every '/'
 * replaced by ';', and DecryptString undoes that replacement before decoding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Evnevo.Nbk.Cloud
{
    /// <summary>
    /// Holds no state; all of its members are static.
    /// </summary>
    public class ClAESEncrypt
    {
        /// <summary>
        /// 文字列を暗号化して、Base64でエンコードして返す
        /// </summary>
        /// <param name="sourceString">暗号化する文字列</param>
        /// <param name="password">パスワード</param>
        /// <returns>暗号化された文字列</returns>
        public static string EncryptString(string sourceString, string password)
        {
            //RijndaelManagedオブジェクトを作成
            //AESは、Rijndaelのブロックサイズ128bit、鍵長128/192/256bitとしたものに決まっている
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.BlockSize = 128;
            rijndael.KeySize = 128; //128bitは16バイトなので、パスワードも16バイト以上にする必要がある
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;

            //パスワードから共有鍵と初期化ベクタを作成
            byte[] key, iv;
            // KeySize and BlockSize are in bits, and GenerateKeyFromPassword divides them by 8. It
            // takes the first 16 bytes of one derived stream as the key and the next 16 bytes as
            // the IV, so swapping the two GetBytes calls there would change both values.
            GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
            rijndael.Key = key;
            rijndael.IV = iv;

            //文字列をバイト型配列に変換する
            byte[] strBytes = Encoding.UTF8.GetBytes(sourceString);

            //対称暗号化オブジェクトの作成
            ICryptoTransform encryptor = rijndael.CreateEncryptor();
            //バイト型配列を暗号化する
            byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
            //閉じる
            encryptor.Dispose();
            // Clear releases the algorithm object and its key material once the ciphertext has
            // been produced.
            rijndael.Clear();

            //Base64で文字列に変換して結果を返す
            return Convert.ToBase64String(encBytes).Replace("/",";");
        }

        public static string DecryptString(string sourceString, string password)
        {
            // Turns each ';' back into '/' so that the text is valid Base64 again. '+' and '='
            // were never replaced, so they need no change.
            sourceString = sourceString.Replace(";","/");

            //RijndaelManagedオブジェクトを作成
            //AESは、Rijndaelのブロックサイズ128bit、鍵長128/192/256bitとしたものに決まっている
            var rijndael = new RijndaelManaged();
            //デフォルトのBlockSizeは128bitなので、目的の暗号化と違う場合は、
            //値を変更する必要がある
            rijndael.BlockSize = 128;
            //デフォルトのKeySizeは256bitなので、目的の暗号化と違う場合は、
            //値を変更する必要がある。
            //128bitは16バイトなので、パスワードも16バイト以上にする必要がある
            rijndael.KeySize = 128;
            //CBCモード（初期値）
            rijndael.Mode = CipherMode.CBC;
            //パディングモードはPKCS#7（初期値）
            rijndael.Padding = PaddingMode.PKCS7;

            //パスワードから共有鍵と初期化ベクタを作成
            byte[] key, iv;
            // The sizes must match those used in EncryptString. Otherwise the derived key and IV
            // differ, and decryption throws CryptographicException or returns unreadable text.
            GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
            //共有鍵と初期化ベクタを設定
            rijndael.Key = key;
            rijndael.IV = iv;

            //文字列をBase64でデコードしてから、バイト型配列に変換する
            byte[] strBytes = System.Convert.FromBase64String(sourceString);

            //対称暗号化オブジェクトの作成
            ICryptoTransform decryptor = rijndael.CreateDecryptor();
            //バイト型配列を複号化する
            //復号化に失敗すると例外CryptographicExceptionが発生
            byte[] decBytes = decryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
            //閉じる
            decryptor.Dispose();
            rijndael.Clear();

            //バイト型配列を文字列に戻して返す
            return System.Text.Encoding.UTF8.GetString(decBytes);
        }

        /// <summary>
        /// パスワードから共有鍵と初期化ベクタを生成する
        /// </summary>
        /// <param name="password">基になるパスワード</param>
        /// <param name="keySize">共有鍵のサイズ（ビット）</param>
        /// <param name="key">作成された共有鍵</param>
        /// <param name="blockSize">初期化ベクタのサイズ（ビット）</param>
        /// <param name="iv">作成された初期化ベクタ</param>
        private static void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv)
        {

            //パスワードから共有鍵と初期化ベクタを作成する
            //salt値を適当に決める
            byte[] salt = System.Text.Encoding.UTF8.GetBytes("SADB_P@ssword");
            //Rfc2898DeriveBytesオブジェクトを作成する
            System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes =
                new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt);
            //.NET Framework 1.1ではこれを指定できないので、
            //Rfc2898DeriveBytesのコンストラクタでイテレーション回数を指定できない
            deriveBytes.IterationCount = 1000;

            //共有鍵を作成する
            key = deriveBytes.GetBytes(keySize / 8);
            //初期化ベクタを作成する
            iv = deriveBytes.GetBytes(blockSize / 8);
            deriveBytes.Dispose();
        }

    }
}
