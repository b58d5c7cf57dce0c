/*
 * Encrypts and decrypts strings with DES under a shared key string, carrying ciphertext as
 * standard Base64, and converts bytes or UTF-8 strings to and from a URL-safe Base64 form.
 * EncryptString and DecryptString derive key and IV identically, from the key string's UTF-8 bytes
 * fitted by ResizeBytesArray, so decryption reproduces the text given the same key string used to
 * encrypt. The URL-safe helpers share no state with the cipher methods.
 */
using System;
using System.Text;
using System.Security.Cryptography;


namespace Evnevo.Security
{
   /// <summary>SrEncrypt クラスは、文字列を暗号化, 復号化するメソッドを提供します</summary>
   public static class SrEncrypt
   {
      /// <summary>(暗号化) kye で指定された文字列を使って、str で指定された文字列を DES 暗号化します</summary>
      /// <param name="str">DES 暗号化の対象として任意の文字列</param>
      /// <param name="key">暗号化と復号化に使うための共通鍵として任意の文字列</param>
      /// <returns>DES 暗号化され文字列</returns>
      public static string EncryptString(string str, string key)
      {
         //------------------------
         // バイト列に変換
         //------------------------
         //文字列をバイト型配列に変換
         byte[] encryptTextBytes = Encoding.UTF8.GetBytes(str);

         //DESCryptoServiceProvider オブジェクト作成
         DESCryptoServiceProvider csp = new DESCryptoServiceProvider();

         //文字列をバイト型配列に変換
         byte[] keyBytes = Encoding.UTF8.GetBytes(key);

         //共有キーと初期化ベクタを作成
         //key を取得
         //文字列サイズをチェックして適正にする
         csp.Key = ResizeBytesArray(keyBytes, csp.Key.Length);

         //文字列をキーとして IV も作成
         csp.IV = ResizeBytesArray(keyBytes, csp.IV.Length);

         //------------------------
         // 暗号化の実行
         //------------------------
         //暗号化オブジェクト取得
         ICryptoTransform encryptor = csp.CreateEncryptor();

         //暗号文バイト列
         byte[] encryptedTextBytes = encryptor.TransformFinalBlock(encryptTextBytes, 0, encryptTextBytes.Length);

         // The single TransformFinalBlock call above processed the whole input, including block
         // padding, so the transform is no longer needed.
         encryptor.Dispose();

         //------------------------
         // 文字列（base64）に変換
         //------------------------
         // 文字列（base64）に変換して返す
         return Convert.ToBase64String(encryptedTextBytes);
      }


      /// <summary>(復号化) kye で指定された文字列を使って、str で指定された暗号化された文字列を復号化（コードを解読）します</summary>
      /// <param name="str">暗号化され DES 暗号化された文字列</param>
      /// <param name="key">暗号化と復号化に使ったのと同じ共通鍵として任意の文字列</param>
      /// <returns>復号化された文字列</returns>
      public static string DecryptString(string str, string key)
      {
         //------------------------
         // 文字列（base64）をバイト列に変換
         //------------------------
         //文字列（base64）を暗号文バイト列化
         byte[] encryptedTextBytes;

         // Malformed Base64 makes FromBase64String throw, and the exception reaches the caller
         // before any DES object is created.
         try
         {
            encryptedTextBytes = Convert.FromBase64String(str);
         }
         catch(Exception ex)
         {
            throw ex;
         }


         //DESCryptoServiceProvider オブジェクト作成
         using (DESCryptoServiceProvider csp = new DESCryptoServiceProvider())
         {

            //文字列をバイト型配列に変換
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);

            //共有キーと初期化ベクタを作成
            //key を取得
            //文字列サイズをチェックして適正にする
            csp.Key = ResizeBytesArray(keyBytes, csp.Key.Length);

            //文字列をキーとして IV も作成
            csp.IV = ResizeBytesArray(keyBytes, csp.IV.Length);

            //------------------------
            // 復号化の実行
            //------------------------
            //復号器オブジェクト取得
            ICryptoTransform decryptor = csp.CreateDecryptor();

            //復号されたバイト列
            byte[] decryptedTextBytes;
            // Disposal sits in finally so the decryptor is released even when TransformFinalBlock
            // throws, which can happen when the key string differs from the one used to encrypt.
            try
            {
               decryptedTextBytes= decryptor.TransformFinalBlock(encryptedTextBytes, 0, encryptedTextBytes.Length);
            }
            finally
            {
               decryptor.Dispose();
            }

            //------------------------
            // 文字列に変換
            //------------------------
            // バイト列を文字列に変換
            return Encoding.UTF8.GetString(decryptedTextBytes);
         }
      }


      /// <summary>引数で指定されたサイズで配列をサイズ整えます</summary>
      /// <param name="bytes">コピー元のバイト列</param>
      /// <param name="newSize">処理結果のバイト列のサイズ</param>
      /// <returns>処理結果のサイズ指定されたバイト列</returns>
      private static byte[] ResizeBytesArray(byte[] bytes, int newSize)
      {
         byte[] newBytes = new byte[newSize];
         // Input no longer than newSize is copied to the front, and the remaining bytes stay zero.
         if(bytes.Length <= newSize)
         {
            for(int i = 0; i < bytes.Length; i++)
            {
               newBytes[i] = bytes[i];
            }
         }
         else
         {
            // Longer input is folded: j walks the output slots cyclically, wrapping to 0 after the
            // last one.
            int j = 0;
            for(int i = 0; i < bytes.Length; i++)
            {
               // With newSize 8 and a 10-byte input, bytes 0–7 fill slots 0–7 (XOR with zero),
               // then bytes 8 and 9 are XOR-ed into slots 0 and 1.
               newBytes[j++] ^= bytes[i];
               if(j >= newBytes.Length)
               {
                  j = 0;
               }
            }
         }
         return newBytes;
      }
      /// <summary>URL-Safe Base64</summary>
      /// <param name="src">Base64化したいバイト列</param>
      /// <returns>URL-Safe Base64化した文字列</returns>
      public static string UrlSafeEncodeBase64(byte[] src)
      {
         // Drops trailing '=' padding and swaps '+' and '/' for '-' and '_', which need no
         // escaping in URLs.
         return Convert.ToBase64String(src).Replace("=", String.Empty).Replace('+', '-').Replace('/', '_');
      }
      public static string UrlSafeEncodeBase64String(string src)
      {
         // Encodes the text as UTF-8 first; UrlSafeDecodeBase64String reverses this.
         return UrlSafeEncodeBase64(new System.Text.UTF8Encoding().GetBytes(src));
      }
      public static byte[] UrlSafeDecodeBase64(string src)
      {
         var dist = src.Replace('-', '+').Replace('_', '/');
         // Restores '=' padding up to the next multiple of four: a 6-character input gets (4 − 6 %
         // 4) % 4 = 2 pads, an 8-character input gets 0.
         dist = dist.PadRight(dist.Length + (4 - dist.Length % 4) % 4, '=');
         return Convert.FromBase64String(dist);
      }
      public static string UrlSafeDecodeBase64String(string src)
      {
         var enc = new System.Text.UTF8Encoding();
         // Reads the decoded bytes as UTF-8, mirroring UrlSafeEncodeBase64String.
         return enc.GetString(UrlSafeDecodeBase64(src));
      }
   }
}
