/*
 * Declares the operations a caller uses against the service; every member except Term returns a
 * KCAMErrCode and reports any caught exception text through an exceptionMsg out parameter. As
 * KCAccess implements it, Init must succeed before any other operation, Authenticate yields the
 * token the remaining calls take, and Term releases the trace logging through Dispose.
 */
namespace Evnevo.VCAM.ComInterface {
  using System;
  using System.Collections.Generic;
  using Evnevo.VCAM.ComDef;
  using Evnevo.VCAM.Model;
  using Evnevo.VCAM.Web;
  using Evnevo.VCAM.Web.Param;

  public interface IKCAccess : IDisposable {
    KCAMErrCode Init(
        string productSymbol,
        bool useProxy, bool useSystemProxy, string proxyHost, int proxyPort, string proxyUserId, string proxyPassword, out string exceptionMsg);
    void Term();
    /// <summary>
    /// accountProperty and userUniCd are passed by ref; in KCAccess the user code travels by ref on
    /// to the web facade, so its incoming value is handed over and whatever the facade leaves in it
    /// comes back.
    /// </summary>
    KCAMErrCode Authenticate(ref KCAccountProperty accountProperty, out string authToken, ref long userUniCd, out string exceptionMsg);
    KCAMErrCode DeAuthenticate(string authToken, out string exceptionMsg);
    KCAMErrCode DownloadUuidImage(string authToken, int renkeiInternalCode, int shoruiInternalCode, string uuid, string directoryPath, out string exceptionMsg);
    KCAMErrCode DownloadNotattachImage(string authToken, int renkeiInternalCode, int pattern, string nendoId, List<string> uuids, List<NendoUuid> nendoUuids, int kakunoFlag, string directoryPath, int maxGetFileData, out EvidenceImage[] arrayImage, out string exceptionMsg);
    KCAMErrCode RequireStoreState(string authToken, int renkeiInternalCode, int require, out string result, out string exceptionMsg);
    KCAMErrCode DownloadNotattachImageEx(string authToken, int renkeiInternalCode, int pattern, string nendoId, List<string> uuids, string directoryPath, int maxGetFileData, out EvidenceImageEx[] arrayImage, out string exceptionMsg);
    KCAMErrCode RequireConnectID(string authToken, long riyoshaInternalCode, int renkeiInternalCode1, int renkeiInternalCode2, int renkeiCheck, out int uniCCd, out int status, out string exceptionMsg);
    KCAMErrCode ReplaceNendoID(string authToken, int renkeiInternalCode, string srcNendoId, string dstNendoId, out int result, out string exceptionMsg);
    KCAMErrCode GetNendoLinkList(string authToken, int renkeiInternalCode, out NendoLinkImage[] arrayNendo, out string exceptionMsg);
    KCAMErrCode FeedbackShiwakeList(string authToken, int renkeiInternalCode, List<FBShiwakeWithKaikeiInfo> shiwakes, out int result, out string exceptionMsg);
    /// <summary>
    /// Unlike the other operations, the KCAccess implementation lets the facade fill exceptionMsg
    /// even when no exception is thrown.
    /// </summary>
    KCAMErrCode RequireInvoice(string authToken, int renkeiInternalCode, out bool result, out int count, out string exceptionMsg);
  }
}
