using System;
using System.Collections.Generic;
using System.Net;

namespace Evnevo.Kda.Api.Client
{
  /// <summary>
  /// KDA API アクセスオブジェクト
  /// </summary>
  public class KdaApi : IKdaApiProxy
  {
    /// <summary>
    /// アクセストークン取得用URL
    /// </summary>
    private const string TokenUrl = @"token";
    
    /// <summary>
    /// アクセストークン取得用リクエストパラメータ
    /// </summary>
    private const string AuthenticateRequestContent = @"grant_type=password&username={0}&password={1}";

    /// <summary>
    /// 育成基準 取得URL
    /// </summary>
    private const string GetKijunUrl = @"api/kijuns?jacode={0}&kcode={1}&yr={2}";
    /// <summary>
    /// 育成計 取得URL
    /// </summary>
    private const string GetKeisanUrl = @"api/hiyoukeisans?jacode={0}&kcode={1}&yr={2}";
    /// <summary>
    /// 現価 取得URL
    /// </summary>
    private const string GetGenkaUrl = @"api/genkas?jacode={0}&kcode={1}&yr={2}";

    /// <summary>
    /// HTTPリクエスト用オブジェクト
    /// </summary>
    private WebClientEx _client;

    /// <summary>
    /// 最後にアクセスしたHTTPステータスコードを取得
    /// </summary>
    public HttpStatusCode StatusCode => _client.HttpStatusCode;

    /// <summary>
    /// 最後にアクセスして処理がOKならば true、NGならば false
    /// </summary>
    public bool IsOk => StatusCode == HttpStatusCode.OK || StatusCode == HttpStatusCode.Created;

    /// <summary>
    /// エラー詳細情報を含んでいるならば true
    /// </summary>
    public bool HasErrorDetail => !IsOk && _client.ErrorDetail != null;

    /// <summary>
    /// エラー詳細コードを取得
    /// </summary>
    public int ErrorDetailCode => (int)_client.ErrorDetail.Code;

    /// <summary>
    /// エラー詳細のメッセージを取得
    /// </summary>
    public string ErrorDetailMessage => _client.ErrorDetail.Message;

    /// <summary>
    /// 接続設定をファイルから読み込む
    /// </summary>
    /// <param name="serverSettingFilePath">サーバー設定ファイルのファイルパス</param>
    /// <param name="proxySettingFilePath">プロキシ設定ファイルのファイルパス</param>
    /// <returns>接続設定が読み込んだならば trueそれ以外は false</returns>
    public bool LoadKdaConnectionSetting(string serverSettingFilePath, string proxySettingFilePath)
    {
      _client = null;
      _client = KdaConnectionSetting.Load(serverSettingFilePath, proxySettingFilePath);
      return _client != null;
    }

    /// <summary>
    /// URLを指定して接続クライアントオブジェクトを生成する
    /// </summary>
    /// <param name="baseURL">設定URL</param>
    /// <returns>接続できれば true それ以外は false</returns>
    public bool SetConnection(string baseURL)
    {
      _client = null;
      _client = KdaConnectionSetting.Create(baseURL);
      return _client != null;
    }

    /// <summary>
    /// アクセストークンを取得
    /// </summary>
    /// <param name="userId">ユーザーid</param>
    /// <param name="password">パスワード</param>
    /// <returns>アクセストークン情報</returns>
    public KdaToken GetToken(string userId, string password)
    {
      var requestContent = string.Format(AuthenticateRequestContent, Uri.EscapeDataString(userId), Uri.EscapeDataString(password));
      _client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

      string json = _client.UploadString(TokenUrl, requestContent);
      KdaToken token = new KdaToken();

      if (this.IsOk)
      {
        // json変換しとく
        token = JsonHelper.Seriarize<KdaToken>(json);
        // WebClientクラスはワンショットなので認証ヘッダー用トークンを保持しておく
        _client.Token = $"Bearer {token.AccessToken}";
      }

      return token;
    }

    /// <summary>
    /// 育成基準情報を取得
    /// </summary>
    /// <param name="jcode">ja番号</param>
    /// <param name="kcode">申請番号</param>
    /// <param name="year">年</param>
    /// <returns>育成基準情報</returns>
    public IEnumerable<Models.DaIkuseiKijun> GetKijuns(int jcode, string kcode, int year)
    {
      _client.SetJsonAuthorizedHeaders();
      var json = string.Format(GetKijunUrl, jcode, kcode, year);
      return GetJson<IEnumerable<Models.DaIkuseiKijun>>(json);
    }

    /// <summary>
    /// 育成計情報を取得
    /// </summary>
    /// <param name="jcode">ja番号</param>
    /// <param name="kcode">申請番号</param>
    /// <param name="year">年</param>
    /// <returns>育成計情報</returns>
    public IEnumerable<Models.DaIkuKeiHyou> GetKeisans(int jcode, string kcode, int year)
    {
      _client.SetJsonAuthorizedHeaders();
      var json = string.Format(GetKeisanUrl, jcode, kcode, year);
      return GetJson<IEnumerable<Models.DaIkuKeiHyou>>(json);
    }

    /// <summary>
    /// 現価情報を取得
    /// </summary>
    /// <param name="jcode">ja番号</param>
    /// <param name="kcode">申請番号</param>
    /// <param name="year">年</param>
    /// <returns>現価情報</returns>
    public IEnumerable<Models.DaGenkaKeiHyou> GetGenkas(int jcode, string kcode, int year)
    {
      _client.SetJsonAuthorizedHeaders();
      var json = string.Format(GetGenkaUrl, jcode, kcode, year);
      return GetJson<IEnumerable<Models.DaGenkaKeiHyou>>(json);
    }

    /// <summary>
    /// Json文字列を取得してバインド済み情報を返す
    /// </summary>
    /// <typeparam name="T">バインドする型</typeparam>
    /// <param name="relativeUri">取得先の相対URI</param>
    /// <returns>バインド済み情報。失敗時は null</returns>
    private T GetJson<T>(string relativeUri) where T : class
    {
      T result = null;

      var json = _client.DownloadString(relativeUri);

      if (this.IsOk)
      {
        result = JsonHelper.Seriarize<T>(json);
      }

      return result;
    }
  }
}
