using System.Runtime.Serialization;

namespace Evnevo.Kda.Api.Client
{
  /// <summary>
  /// KDAトークンクラス
  /// </summary>
  [DataContract]
  public class KdaToken
  {
    /// <summary>
    /// Json access_token属性をバインド
    /// </summary>
    [DataMember(Name="access_token")]
    public string AccessToken { get; set; }
    /// <summary>
    /// Json token_type属性をバインド
    /// </summary>
    [DataMember(Name="token_type")]
    public string TokenType { get; set; }
    /// <summary>
    /// Json expires_in属性をバインド
    /// </summary>
    [DataMember(Name="expires_in")]
    public int ExpiresIn { get; set; }
  }
}
