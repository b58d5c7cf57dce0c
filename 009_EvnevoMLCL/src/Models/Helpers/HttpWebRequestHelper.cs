using System;
using System.Net;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.IO;
using System.Threading;

using Evnevo.MLCL.Utilities;
using Evnevo.MLCL.Models.Settings;
using Evnevo.MLCL.Log;
using System.Web.Services;
using System.Diagnostics.CodeAnalysis;

namespace Evnevo.MLCL.Models.Helpers
{
  /// <summary>
  /// HttpWebRequestのヘルパークラス
  /// </summary>
  /// <remarks>プロキシやサーバ設定を自動的に行います</remarks>
  [SuppressMessage("Microsoft.Mantenance", "CA1506:AvoidExcessiveClassCoupling")]
  internal class HttpWebRequestHelper
  {
    public HttpWebRequestHelper()
    {}

    /// <summary>
    /// HttpWebRequestインスタンスを作成します
    /// </summary>
    /// <param name="uri"></param>
    public HttpWebRequest Create(string uri)
    {
      return Create(new Uri(uri));
    }

    /// <summary>
    /// HttpWebRequestインスタンスを作成します
    /// </summary>
    /// <param name="uri"></param>
    [SuppressMessage("Microsoft.Mantenance", "CA1502:AvoidExcessiveComplexity")]
    public HttpWebRequest Create(Uri uri)
    {
      var ns = ServiceLocator.Instance.GetInstance<INetworkSettingModel>();

      var request = (HttpWebRequest)WebRequest.Create(uri);
      
      if (ns.UseProxy)
      {
        if (ns.UseSystemProxy)
        {
          request.Proxy = WebRequest.GetSystemWebProxy();
        }
        else
        {
          var proxy = new WebProxy(ns.ProxyHost + ":" + ns.ProxyPort);

          if (!string.IsNullOrEmpty(ns.ProxyUserId))
          {
            proxy.Credentials = new NetworkCredential(ns.ProxyUserId, ns.ProxyPassword);
          }
          
          proxy.BypassProxyOnLocal = ns.BypassProxyOnLocal;
          proxy.BypassList = ns.ProxyBypassList;
          
          request.Proxy = proxy;
        }
      }
      else
      {
        request.Proxy = null;
      }

#if !DEBUG
      request.Timeout = ns.WebRequestTimeout;
#endif
      request.ServicePoint.Expect100Continue = ns.Expect100Continue;
      request.ServicePoint.ConnectionLimit = int.MaxValue;

      return request;
    }
  }
}
