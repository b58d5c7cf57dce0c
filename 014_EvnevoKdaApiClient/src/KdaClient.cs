/*
 * Exposes the KDA Web API to COM callers as a stateful client. Callers set UserId, Password,
 * JaCode, KCode and Year, call Initialize or InitializeUrl to build the connection, call
 * Authenticate to obtain the bearer token, and then call GetKijun, GetKeisan or GetGenka. Each
 * call goes through the IKdaApiProxy. Its ResultValue is worked out afterwards from the HTTP
 * status of the last request that proxy made. Authenticate and the three getters log exceptions
 * through SrTrace and return OtherError. ErrorCode and ErrorMessage fall back to 0 and an empty
 * string when the proxy holds no error detail.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Evnevo.Diagnostics;

namespace Evnevo.Kda.Api.Client
{
  /// <summary>
  /// KDAクライアント
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  public class KdaClient : IKdaClient
  {
    #region プロパティ

    /// <summary>
    /// アクセストークン
    /// </summary>
    public KdaToken KdaToken { get; private set; }
    /// <summary>
    /// ログインユーザーID
    /// </summary>
    public string UserId { get; set; }
    /// <summary>
    /// ログインパスワード
    /// </summary>
    public string Password { get; set; }
    /// <summary>
    /// 年度
    /// </summary>
    public int Year { get; set; }
    /// <summary>
    /// JAコード
    /// </summary>
    public int JaCode { get; set; }
    /// <summary>
    /// 申請番号
    /// </summary>
    public string KCode { get; set; }
    /// <summary>
    /// エラーコード
    /// </summary>
    public int ErrorCode => _kdaApi.HasErrorDetail ? _kdaApi.ErrorDetailCode : 0;
    /// <summary>
    /// エラーメッセージ
    /// </summary>
    public string ErrorMessage => _kdaApi.HasErrorDetail ? _kdaApi.ErrorDetailMessage : string.Empty;
    /// <summary>
    /// HTTPステータスコード値を返す（結果値列挙型へ変換）
    /// </summary>
    private ResultValue ResultCode
    {
      // Worked out afresh on every read from the proxy's StatusCode, so it only describes the
      // request just made; the next request replaces that status.
      get
      {
        switch (_kdaApi.StatusCode)
        {
          // Both 200 and 201 count as Success, the same pair that KdaApi.IsOk accepts.
          case System.Net.HttpStatusCode.Created:
          case System.Net.HttpStatusCode.OK:
            return ResultValue.Success;
          case System.Net.HttpStatusCode.NotFound:
            return ResultValue.NotFound;
          case System.Net.HttpStatusCode.BadRequest:
            return ResultValue.BadRequest;
          case System.Net.HttpStatusCode.Conflict:
            return ResultValue.Conflict;
          case System.Net.HttpStatusCode.Forbidden:
            return ResultValue.Forbidden;
          case System.Net.HttpStatusCode.Unauthorized:
            return ResultValue.Unauthorized;
          case System.Net.HttpStatusCode.InternalServerError:
            return ResultValue.InternalServerError;
          case System.Net.HttpStatusCode.UnsupportedMediaType:
            return ResultValue.UnsupportedMediaType;
          // Any status not listed, such as 503 or 405, becomes OtherError, which is also the value
          // returned for exceptions, so the result alone cannot tell these cases apart.
          default:
            return ResultValue.OtherError;
        }
      }
    }
    #endregion

    #region Field

    /// <summary>
    /// Proxy object.
    /// </summary>
    private readonly IKdaApiProxy _kdaApi;

    #endregion

    #region Constructor

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public KdaClient() : this(new KdaApi())
    {
    }
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="proxy">API アクセスオブジェクト</param>
    public KdaClient(IKdaApiProxy proxy)
    {
      // The parameterless constructor passes a new KdaApi here; this overload lets any other
      // IKdaApiProxy be supplied in its place.
      _kdaApi = proxy;
    }
    #endregion

    #region public method

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="serverSettingFilePath">サーバー設定ファイルのファイルパス</param>
    /// <param name="proxySettingFilePath">プロキシ設定ファイルのファイルパス</param>
    /// <returns>設定を読み込めたならば Success それ以外は OtherError</returns>
    public ResultValue Initialize(string serverSettingFilePath, string proxySettingFilePath)
    {
      // Initialize or InitializeUrl must succeed before Authenticate or any getter is called. With
      // KdaApi, each of them replaces the connection client, which drops any token held by the
      // previous client.
      if (!_kdaApi.LoadKdaConnectionSetting(serverSettingFilePath, proxySettingFilePath))
      {
        return ResultValue.OtherError;
      }

      return ResultValue.Success;
    }

    /// <summary>
    /// Proxyｵﾌﾞｼﾞｪｸﾄを使わずURLを直接指定します。
    /// </summary>
    /// <param name="baseURL">接続先URL</param>
    /// <returns>接続先を設定できたならば Success それ以外は OtherError</returns>
    public ResultValue InitializeUrl(string baseURL)
    {
      // Unlike Initialize, this reads no proxy settings. With KdaApi, baseURL must be an absolute
      // URI: the Uri constructor throws otherwise, and nothing on this path catches it.
      if (!_kdaApi.SetConnection(baseURL))
      {
        return ResultValue.OtherError;
      }

      return ResultValue.Success;
    }

    /// <summary>
    /// KDA Web APIの認証を実行する。
    /// </summary>
    /// <returns>認証結果</returns>
    /// <remarks>
    /// <para>初期化処理にてユーザーID ー接続先URLを設定しておく。</para>
    /// </remarks>
    public ResultValue Authenticate()
    {
      // UserId and Password are read as they are at call time. With KdaApi, calling this before
      // initialization throws because there is no client; the exception is caught below and
      // returned as OtherError.
      try
      {
        // KdaToken is replaced even when the call fails, because KdaApi returns an empty token
        // object for a non-OK status. Check the returned ResultValue rather than whether KdaToken
        // is non-null.
        KdaToken = _kdaApi.GetToken(UserId, Password);
      }
      catch (Exception ex)
      {
        // Failures that have no HTTP response at all, which WebClientEx rethrows, end up here with
        // their full exception text logged.
        SrTrace.WriteLog(nameof(KdaClient) + "." + nameof(KdaClient.Authenticate), ex.ToString(), 3);
        return ResultValue.OtherError;
      }

      // For example, a 400 with an error body yields BadRequest, and ErrorCode and ErrorMessage
      // then carry that body's code and message.
      return this.ResultCode;
    }

    /// <summary>
    /// 育成基準を取得
    /// </summary>
    /// <param name="kijuns">育成基準配列</param>
    /// <returns>Success/Failure</returns>
    public ResultValue GetKijun(out StDaIkuseiKijun[] kijuns)
    {
      // Set to null first so the out array is null on every failure path.
      kijuns = null;
      try
      {
        var johos = _kdaApi.GetKijuns(JaCode, KCode, Year);
        // The status is checked along with the list, because KdaApi returns a null list for a
        // non-OK status. A 200 response with an empty list skips the mapping, so kijuns stays null
        // while the method still returns Success.
        if (_kdaApi.IsOk && johos != null && johos.Any())
        {
          // Each API record is copied field by field into the COM-facing type. AgriCode becomes
          // JaCode, and the yearly columns Nen0 through Nen30 are carried across under the same
          // names.
          kijuns = johos.Select(da => new StDaIkuseiKijun
          {
            Target = da.Target,
            JaCode = da.AgriCode,
            Year = da.Year,
            Seichiku_geturei = da.Seichiku_geturei,
            Kessan_Day = da.Kessan_Day,
            From_Kisyukagaku = da.From_Kisyukagaku,
            Nen0_Syutoku = da.Nen0_Syutoku,
            Nen0_Ikusei = da.Nen0_Ikusei,
            Nen0_Kijun = da.Nen0_Kijun,
            Nen1_Syutoku = da.Nen1_Syutoku,
            Nen1_Ikusei = da.Nen1_Ikusei,
            Nen1_Kijun = da.Nen1_Kijun,
            Nen2_Syutoku = da.Nen2_Syutoku,
            Nen2_Ikusei = da.Nen2_Ikusei,
            Nen2_Kijun = da.Nen2_Kijun,
            Nen3_Syutoku = da.Nen3_Syutoku,
            Nen3_Ikusei = da.Nen3_Ikusei,
            Nen3_Kijun = da.Nen3_Kijun,
            Nen4_Syutoku = da.Nen4_Syutoku,
            Nen4_Ikusei = da.Nen4_Ikusei,
            Nen4_Kijun = da.Nen4_Kijun,
            Nen5_Syutoku = da.Nen5_Syutoku,
            Nen5_Ikusei = da.Nen5_Ikusei,
            Nen5_Kijun = da.Nen5_Kijun,
            Nen6_Syutoku = da.Nen6_Syutoku,
            Nen6_Ikusei = da.Nen6_Ikusei,
            Nen6_Kijun = da.Nen6_Kijun,
            Nen7_Syutoku = da.Nen7_Syutoku,
            Nen7_Ikusei = da.Nen7_Ikusei,
            Nen7_Kijun = da.Nen7_Kijun,
            Nen8_Syutoku = da.Nen8_Syutoku,
            Nen8_Ikusei = da.Nen8_Ikusei,
            Nen8_Kijun = da.Nen8_Kijun,
            Nen9_Syutoku = da.Nen9_Syutoku,
            Nen9_Ikusei = da.Nen9_Ikusei,
            Nen9_Kijun = da.Nen9_Kijun,
            Nen10_Syutoku = da.Nen10_Syutoku,
            Nen10_Ikusei = da.Nen10_Ikusei,
            Nen10_Kijun = da.Nen10_Kijun,
            Nen11_Syutoku = da.Nen11_Syutoku,
            Nen11_Ikusei = da.Nen11_Ikusei,
            Nen11_Kijun = da.Nen11_Kijun,
            Nen12_Syutoku = da.Nen12_Syutoku,
            Nen12_Ikusei = da.Nen12_Ikusei,
            Nen12_Kijun = da.Nen12_Kijun,
            Nen13_Syutoku = da.Nen13_Syutoku,
            Nen13_Ikusei = da.Nen13_Ikusei,
            Nen13_Kijun = da.Nen13_Kijun,
            Nen14_Syutoku = da.Nen14_Syutoku,
            Nen14_Ikusei = da.Nen14_Ikusei,
            Nen14_Kijun = da.Nen14_Kijun,
            Nen15_Syutoku = da.Nen15_Syutoku,
            Nen15_Ikusei = da.Nen15_Ikusei,
            Nen15_Kijun = da.Nen15_Kijun,
            Nen16_Syutoku = da.Nen16_Syutoku,
            Nen16_Ikusei = da.Nen16_Ikusei,
            Nen16_Kijun = da.Nen16_Kijun,
            Nen17_Syutoku = da.Nen17_Syutoku,
            Nen17_Ikusei = da.Nen17_Ikusei,
            Nen17_Kijun = da.Nen17_Kijun,
            Nen18_Syutoku = da.Nen18_Syutoku,
            Nen18_Ikusei = da.Nen18_Ikusei,
            Nen18_Kijun = da.Nen18_Kijun,
            Nen19_Syutoku = da.Nen19_Syutoku,
            Nen19_Ikusei = da.Nen19_Ikusei,
            Nen19_Kijun = da.Nen19_Kijun,
            Nen20_Syutoku = da.Nen20_Syutoku,
            Nen20_Ikusei = da.Nen20_Ikusei,
            Nen20_Kijun = da.Nen20_Kijun,
            Nen21_Syutoku = da.Nen21_Syutoku,
            Nen21_Ikusei = da.Nen21_Ikusei,
            Nen21_Kijun = da.Nen21_Kijun,
            Nen22_Syutoku = da.Nen22_Syutoku,
            Nen22_Ikusei = da.Nen22_Ikusei,
            Nen22_Kijun = da.Nen22_Kijun,
            Nen23_Syutoku = da.Nen23_Syutoku,
            Nen23_Ikusei = da.Nen23_Ikusei,
            Nen23_Kijun = da.Nen23_Kijun,
            Nen24_Syutoku = da.Nen24_Syutoku,
            Nen24_Ikusei = da.Nen24_Ikusei,
            Nen24_Kijun = da.Nen24_Kijun,
            Nen25_Syutoku = da.Nen25_Syutoku,
            Nen25_Ikusei = da.Nen25_Ikusei,
            Nen25_Kijun = da.Nen25_Kijun,
            Nen26_Syutoku = da.Nen26_Syutoku,
            Nen26_Ikusei = da.Nen26_Ikusei,
            Nen26_Kijun = da.Nen26_Kijun,
            Nen27_Syutoku = da.Nen27_Syutoku,
            Nen27_Ikusei = da.Nen27_Ikusei,
            Nen27_Kijun = da.Nen27_Kijun,
            Nen28_Syutoku = da.Nen28_Syutoku,
            Nen28_Ikusei = da.Nen28_Ikusei,
            Nen28_Kijun = da.Nen28_Kijun,
            Nen29_Syutoku = da.Nen29_Syutoku,
            Nen29_Ikusei = da.Nen29_Ikusei,
            Nen29_Kijun = da.Nen29_Kijun,
            Nen30_Syutoku = da.Nen30_Syutoku,
            Nen30_Ikusei = da.Nen30_Ikusei,
            Nen30_Kijun = da.Nen30_Kijun,
          }).ToArray();
        }
      }
      catch (Exception ex)
      {
        SrTrace.WriteLog(nameof(KdaClient) + "." + nameof(KdaClient.GetKijun), ex.ToString(), 3);
        return ResultValue.OtherError;
      }

      // Still describes the GetKijuns request, because no other request is made in between. An
      // exception thrown during mapping is reported as OtherError instead.
      return this.ResultCode;
    }

    /// <summary>
    /// 育成計を取得
    /// </summary>
    /// <param name="keisans">育成計配列</param>
    /// <returns>Success/Failure</returns>
    public ResultValue GetKeisan(out StDaIkuKeiHyou[] keisans)
    {
      keisans = null;
      try
      {
        var johos = _kdaApi.GetKeisans(JaCode, KCode, Year);
        // Same gate as GetKijun: a 200 response with no rows returns Success and leaves keisans
        // null.
        if (_kdaApi.IsOk && johos != null && johos.Any())
        {
          // Copies each record into the COM-facing type, renaming AgriCode to JaCode; every other
          // field keeps its name.
          keisans = johos.Select(da =>
            new StDaIkuKeiHyou()
            {
              JaCode = da.AgriCode
            , Sikibetu_No = da.Sikibetu_No
            , Year = da.Year
            , Toroku_Kbn = da.Toroku_Kbn
            , Kisyu_Kin = da.Kisyu_Kin
            , Chosei_Kin = da.Chosei_Kin
            , Ikusei_Kin = da.Ikusei_Kin
            , Name = da.Name
            , Tensyu_Day = da.Tensyu_Day
            , Tensyu_reisuu = da.Tensyu_reisuu
            , Tensyu_Riyu = da.Tensyu_Riyu
            , Tensyu_Kin = da.Tensyu_Kin
            , Birth_Day = da.Birth_Day
            , Syutok_Day = da.Syutok_Day
            , Syutok_Kin = da.Syutok_Kin
            , Kyousai_Kin = da.Kyousai_Kin
            , Target = da.Target
            , Seichiku_Day = da.Seichiku_Day
            , Hiiku_Day = da.Hiiku_Day
            }).ToArray();
        }
      }
      catch(Exception ex)
      {
        SrTrace.WriteLog(nameof(KdaClient) + "." + nameof(KdaClient.GetKeisan), ex.ToString(), 3);
        return ResultValue.OtherError;
      }

      // Same status mapping as GetKijun; for example, a 404 returns NotFound with keisans left
      // null.
      return this.ResultCode;
    }

    /// <summary>
    /// 現価を取得
    /// </summary>
    /// <param name="genkas">現価配列</param>
    /// <returns>Success/Failure</returns>
    public ResultValue GetGenka(out StDaGenkaKeiHyou[] genkas)
    {
      genkas = null;
      try
      { 
        var johos = _kdaApi.GetGenkas(JaCode, KCode, Year);
        // Only a 200 or 201 response with at least one record fills genkas; in every other case
        // genkas stays null.
        if (_kdaApi.IsOk && johos != null && johos.Any())
        {
          // Copies all fourteen model fields, with AgriCode renamed to JaCode.
          genkas = johos.Select(da =>
            new StDaGenkaKeiHyou
            {
              JaCode = da.AgriCode
            , Sikibetu_No = da.Sikibetu_No
            , Year = da.Year
            , Name = da.Name
            , Syutok_Kin = da.Syutok_Kin
            , Kisyu_Kin = da.Kisyu_Kin
            , Syoukyaku_Kin = da.Syoukyaku_Kin
            , Syoukyaku_Zandaka = da.Syoukyaku_Zandaka
            , Syutok_Day = da.Syutok_Day
            , Taiyo_Nen = da.Taiyo_Nen
            , Syokyaku_Kikan = da.Syokyaku_Kikan
            , Tensyu_Day = da.Tensyu_Day
            , Tensyu_Riyu = da.Tensyu_Riyu
            , Tensyu_Kin = da.Tensyu_Kin
            }).ToArray();
        }
      }
      catch (Exception ex)
      {
        // The entry is logged under the name GetGenkas, so search for that name in the trace
        // output for this method.
        SrTrace.WriteLog(nameof(KdaClient) + ".GetGenkas", ex.ToString(), 3);
        return ResultValue.OtherError;
      }

      // For example, a 401 returns Unauthorized, and genkas stays null.
      return this.ResultCode;
    }
    #endregion
  }
}
