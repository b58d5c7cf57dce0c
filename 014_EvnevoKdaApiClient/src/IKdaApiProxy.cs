/*
 * Declares a proxy for the KDA web API: connection set-up from two setting files or from a base
 * URL, token retrieval, and three queries keyed by jcode, kcode and year. HTTP status and error
 * detail are read from separate properties.
 */
using System.Collections.Generic;

using System.Net;

using Evnevo.Kda.Api.Client.Models;

namespace Evnevo.Kda.Api.Client
{
    public interface IKdaApiProxy
    {
        HttpStatusCode StatusCode { get; }
        bool IsOk { get; }
        bool HasErrorDetail { get; }
        int ErrorDetailCode { get; }
        string ErrorDetailMessage { get; }

        bool LoadKdaConnectionSetting(string serverSettingFilePath, string proxySettingFilePath);

        bool SetConnection(string baseURL);

        KdaToken GetToken(string userId, string password);

        IEnumerable<DaIkuseiKijun> GetKijuns(int jcode, string kcode, int year);
        IEnumerable<DaIkuKeiHyou> GetKeisans(int jcode, string kcode, int year);
        IEnumerable<DaGenkaKeiHyou> GetGenkas(int jcode, string kcode, int year);
    }
}
