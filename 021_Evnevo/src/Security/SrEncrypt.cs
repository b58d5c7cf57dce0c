/*
 * Encrypts and decrypts strings with the platform DES provider, and converts bytes to and from
 * URL-safe Base64. EncryptString and DecryptString each build the DES key and IV from the UTF-8
 * bytes of one key string through ResizeBytesArray, so text encrypted with a key string decrypts
 * only with that same key string. Cipher bytes travel as standard Base64. The URL-safe pair is
 * separate from the cipher: it swaps '+' and '/' for '-' and '_' and drops the '=' padding when
 * encoding, then restores both when decoding.
 */
namespace Evnevo.Security
{
  using System;
  using System.Security.Cryptography;
  using System.Text;

  /// <summary>
  /// Encryptに関連する処理クラス
  /// </summary>
  public static class SrEncrypt
  {
    /// <summary>
    /// 文字列を暗号化する
    /// </summary>
    /// <param name="str">暗号化する文字列</param>
    /// <param name="key">キー</param>
    /// <returns>暗号化後の文字列</returns>
    public static string EncryptString(string str, string key)
    {
      // 取得文字列をByteオブジェクトに展開します
      byte[] keyBytes = Encoding.UTF8.GetBytes(str);

      // CryptoServiceProviderを作成します
      DESCryptoServiceProvider encrypt = new DESCryptoServiceProvider();

      // 指定した文字列からbyteオブジェクトを作成します
      byte[] tmpBytes = Encoding.UTF8.GetBytes(key);

      // CryptoService.Keyのサイズに変更します
      encrypt.Key = ResizeBytesArray(tmpBytes, encrypt.Key.Length);

      // CryptoService.IVのサイズに変更します
      encrypt.IV = ResizeBytesArray(tmpBytes, encrypt.IV.Length);

      // 作成したCryptoServiceProviderよりICryptoTransformオブジェクトを作成します
      ICryptoTransform transform = encrypt.CreateEncryptor();

      // byte配列に展開した取得文字列を暗号化します
      byte[] outBytes = transform.TransformFinalBlock(keyBytes, 0, keyBytes.Length);

      // Dispose処理
      transform.Dispose();

      // 暗号化の終わったbyte配列をBase64文字列に変換し、返却します
      return Convert.ToBase64String(outBytes);
    }

    /// <summary>
    /// 文字列を復号化する
    /// </summary>
    /// <param name="str">復号化する文字列</param>
    /// <param name="key">キー</param>
    /// <returns>復合化後の文字列</returns>
    public static string DecryptString(string str, string key)
    { 
      // Holds the cipher bytes decoded from str.
      byte[] keyBytes;
      try
      {
        // 文字列をBase64からByteオブジェクトに変更する
        keyBytes = Convert.FromBase64String(str);
      }
      catch (Exception ex)
      {
        // Rethrows the decode failure, so a str that is not valid Base64 reaches the caller as the
        // FormatException from Convert.FromBase64String.
        throw ex;
      }

      // CryptoServiceProviderを作成します
      using (DESCryptoServiceProvider encrypt = new DESCryptoServiceProvider())
      {

        // Key and IV must be derived exactly as in EncryptString, or the bytes that come out of
        // decryption will not be the original text.
        byte[] tmpBytes = Encoding.UTF8.GetBytes(key);

        // CryptoService.Keyのサイズに変更します
        encrypt.Key = ResizeBytesArray(tmpBytes, encrypt.Key.Length);

        // CryptoService.IVのサイズに変更します
        encrypt.IV = ResizeBytesArray(tmpBytes, encrypt.IV.Length);

        // The transform is disposed in the finally block below, so it is released even when
        // decryption throws.
        ICryptoTransform transform = encrypt.CreateDecryptor();
        // byte配列に展開した取得文字列を復号化します
        byte[] outBytes;
        try
        {
          // A wrong key or altered cipher text can make this throw CryptographicException.
          outBytes = transform.TransformFinalBlock(keyBytes, 0, keyBytes.Length);
        }
        finally
        {
          // Dispose処理
          transform.Dispose();
        }

        // 復号化の終わったbyte配列を文字列に変換し、返却します
        return Encoding.UTF8.GetString(outBytes);
      }
    }

    /// <summary>
    /// データをURLSafeのBASE64に変換し
    /// </summary>
    /// <param name="src">src</param>
    /// <returns>URLSafeのBASE64データ</returns>
    public static string UrlSafeEncodeBase64(byte[] src)
    {
      // Example: the bytes {0xFB, 0xFF} give standard Base64 "+/8=", which becomes "-_8".
      return Convert.ToBase64String(src).Replace("=", string.Empty).Replace('+', '-').Replace('/', '_');
    }

    /// <summary>
    /// データをURLSafeのBASE64に変換し
    /// </summary>
    /// <param name="src">src</param>
    /// <returns>URLSafeのBASE64データ</returns>
    public static string UrlSafeEncodeBase64String(string src)
    {
      // Encodes the text as UTF-8 before the URL-safe conversion; UrlSafeDecodeBase64String
      // reverses it with the same encoding.
      return UrlSafeEncodeBase64(new System.Text.UTF8Encoding().GetBytes(src));
    }

    /// <summary>
    /// データをURLSafeのBASE64から元に戻す
    /// </summary>
    /// <param name="src">src</param>
    /// <returns>元のデータ</returns>
    public static byte[] UrlSafeDecodeBase64(string src)
    {
      // Undoes the character swap made by UrlSafeEncodeBase64 before the padding is restored.
      string base64 = src.Replace('-', '+').Replace('_', '/');

      // string、且つ長さは４の倍数にすべき
      base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');

      // The padding step rounds the length up to a multiple of four. For example, "-_8" has 3
      // characters and gets one '=' to become "+/8=". A length with remainder 1 cannot come from
      // the encoder, and FromBase64String rejects it with FormatException.
      return Convert.FromBase64String(base64);
    }

    /// <summary>
    /// データをURLSafeのBASE64から元に戻す
    /// </summary>
    /// <param name="src">src</param>
    /// <returns>元の文字列</returns>
    public static string UrlSafeDecodeBase64String(string src)
    {
      // Decodes the bytes as UTF-8, matching UrlSafeEncodeBase64String.
      return new System.Text.UTF8Encoding().GetString(UrlSafeDecodeBase64(src));
    }


    /// <summary>
    /// byte配列のサイズを変更
    /// </summary>
    /// <param name="bytes">Byte配列</param>
    /// <param name="newSize">変更したいサイズ</param>
    /// <returns>変更処理後のByte配列</returns>
    private static byte[] ResizeBytesArray(byte[] bytes, int newSize)
    {
      // A new array starts zero-filled. Shorter input therefore ends up padded with zeros, and the
      // XOR fold below starts from zero.
      byte[] newBytes = new byte[newSize];

      if (bytes.Length <= newSize)
      {
        // When the input fits, its bytes are copied to the front unchanged. For example, a 3-byte
        // key string fitted to the 8-byte DES key gives those 3 bytes followed by five zeros.
        for (int i = 0; i < bytes.Length; i++)
        {
          newBytes[i] = bytes[i];
        }
      }
      else
      {
        // Longer input is folded: each byte is XORed into the next position, and the position
        // wraps to the start after newSize positions.
        int pos = 0;
        for (int i = 0; i < bytes.Length; i++)
        {
          // Example: fitting 10 bytes into 8 puts bytes 0 to 7 in positions 0 to 7, then XORs byte
          // 8 into position 0 and byte 9 into position 1.
          newBytes[pos++] ^= bytes[i];
          if (pos >= newBytes.Length)
          {
            pos = 0;
          }
        }
      }

      return newBytes;
    }
  }
}
