/*
 * Extends WebClient so that an HTTP error status is recorded instead of raised as an exception.
 * Each request clears ErrorDetail, and each response sets HttpStatusCode; a non-200 body is parsed
 * into the Error model. KdaApi reads these values after every call. SetJsonAuthorizedHeaders
 * resets the headers to a JSON content type plus the stored Token.
 */
using System.IO;
using System.Net;

using Evnevo.Kda.Api.Client.Models;

namespace Evnevo.Kda.Api.Client
{
  internal class WebClientEx : WebClient
  {
    /// <summary>
    /// 最後にアクセスしたHTTPステータスコードを取得
    /// </summary>
    public HttpStatusCode HttpStatusCode { get; private set; }

    /// <summary>
    /// 認証で取得したアクセストークンを保持する
    /// </summary>
    public string Token { get; set; }

    /// <summary>
    /// デフォルトエラーモデルを取得
    /// </summary>
    public Error ErrorDetail { get; private set; }

    /// <summary>
    /// BodyにJsonを指定/Authirize必要なAPIに指定する
    /// </summary>
    public void SetJsonAuthorizedHeaders()
    {
      // Clearing the headers first also removes the form Content-Type that GetToken adds.
      this.Headers.Clear();
      this.Headers[HttpRequestHeader.ContentType] = "application/json";
      if (!string.IsNullOrEmpty(this.Token))
      {
        this.Headers[HttpRequestHeader.Authorization] = this.Token;
      }
    }

    /// <summary>
    /// HTTPリクエストオブジェクトを生成し、エラー詳細をリセット
    /// </summary>
    /// <param name="address">リクエスト先</param>
    /// <returns>HTTPリクエストオブジェクト</returns>
    protected override WebRequest GetWebRequest(System.Uri address)
    {
      // エラー詳細をリセットしておく
      this.ErrorDetail = null;

      return base.GetWebRequest(address);
    }

    /// <summary>
    /// HTTPレスポンスからHTTPステータスコードを取得
    /// </summary>
    /// <param name="request">HTTPリクエストオブジェクト</param>
    /// <returns>HTTPレスポンス</returns>
    protected override WebResponse GetWebResponse(WebRequest request)
    {
      HttpWebResponse response = null;

      try
      {
        WebResponse webResponse = base.GetWebResponse(request);
        // explicit cast support null.
        response = webResponse as HttpWebResponse;
      }
      catch (WebException ex)
      {
        // エラー時のレスポンスは例外から取得する
        HttpWebResponse errorResponse = ex.Response as HttpWebResponse;
        // This covers failures with no HTTP response, such as a name lookup failure or a timeout.
        // The exception is rethrown, and HttpStatusCode keeps the value from the previous request.
        if (errorResponse == null)
        {
          throw;
        }
        response = errorResponse;
      }

      this.HttpStatusCode = response.StatusCode;
      // Every status other than 200, including 201, has its body read and, if the body is
      // non-empty, parsed as Error. The stream is rewound when it can seek, so WebClient can still
      // read the body of the response returned here.
      if (this.HttpStatusCode != HttpStatusCode.OK)
      {
        var stream = response.GetResponseStream();
        StreamReader reader = new StreamReader(stream);
        var bodyText = reader.ReadToEnd();

        if (!string.IsNullOrEmpty(bodyText))
        {
          this.ErrorDetail = JsonHelper.Seriarize<Error>(bodyText);

          // Seek to beginning in case of StreamReader retain stream position.
          if (stream.CanSeek)
          {
            stream.Seek(0, SeekOrigin.Begin);
          }
        }
      }

      return response;
    }
  }
}
