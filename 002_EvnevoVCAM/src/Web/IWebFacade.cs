/*
 * Internal boundary between KCAccess and the web calls: each method performs one service operation
 * and returns a KCAMErrCode, with results in out parameters and, except for RequireInvoiceLinkage,
 * no message channel of its own. KCAccess gets a new WebFacade per operation and supplies the
 * initialization check, logging and exception handling around these calls.
 */
namespace Evnevo.VCAM.Web {
  using System.Collections.Generic;
  using Evnevo.VCAM.ComDef;
  using Evnevo.VCAM.Model;
  using Evnevo.VCAM.Web.Param;

  internal interface IWebFacade {
    KCAMErrCode Authenticate(KCAccount account, ref long userUniCd, out string authToken);
    KCAMErrCode DeAuthenticate(string authToken);
    KCAMErrCode DownloadUuidFile(string authToken, int renkeiInternalCode, int shoruiInternalCode, string uuid, string directoryPath);
    KCAMErrCode DownloadListFile(string authToken, int renkeiInternalCode, int pattern, string nendoId, List<string> uuids, List<NendoUuid> nendoUuids, int kakunoFlag, string directoryPath, int maxGetFileData, out EvidenceImage[] arrayImage);
    KCAMErrCode RequireMA1StoreState(string authToken, int renkeiInternalCode, int require, out string result);
    KCAMErrCode DownloadListExFile(string authToken, int renkeiInternalCode, int pattern, string nendoId, List<string> uuids, string directoryPath, int maxGetFileData, out EvidenceImageEx[] arrayImage);
    KCAMErrCode GetConnectID(string authToken, long riyoshaInternalCode, int renkeiInternalCode1, int renkeiInternalCode2, int renkeiCheck, out int uniCCd, out int status);
    KCAMErrCode ReplaceDattID(string authToken, int renkeiInternalCode, string srcNendoId, string dstNendoId, out int result);
    KCAMErrCode GetNendoLink(string authToken, int renkeiInternalCode, out NendoLinkImage[] arrayNendo);
    KCAMErrCode FeedbackShiwake(string authToken, int renkeiInternalCode, List<FBShiwakeWithKaikeiInfo> shiwakes, out int result);
    /// <summary>
    /// renkeiInternalCode is a long here, unlike the int in the other methods, and errMessage gives
    /// the facade a way to report a message without throwing.
    /// </summary>
    KCAMErrCode RequireInvoiceLinkage(string authToken, long renkeiInternalCode, out bool result, out int count, out string errMessage);
  }
}
