/*
 * Republishes three SecurityProtocolType values as constants in System.Net, usable wherever a
 * compile-time constant is required.
 */
namespace System.Net {
  public static class SecurityProtocolTypeExtensions {
    public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12; // 公開鍵通信Ver1.2対応.
    public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11; // 公開鍵通信Ver1.1対応.
    public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault; // システムデフォルト（未設定時の動作）.
  }
}
