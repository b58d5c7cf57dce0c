/*
 * Defines the internal operations that KCAccess calls on a new WebFacade for each request. The
 * methods take the same token, client internal code and selection arguments as the COM methods,
 * but report only a KCAMErrCode and their result out parameters, leaving exception text to the
 * caller. RequireInvoiceLinkage alone also returns an error message, and Authenticate receives a
 * KCAccount built from the COM account struct.
 */
using System.Collections.Generic;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web.Param;

namespace Evnevo.VCAM.Web
{
    internal interface IWebFacade
    {
        KCAMErrCode Authenticate(KCAccount account, ref UserClassification userClass, out string authToken);

        KCAMErrCode DeAuthenticate(string authToken);

        KCAMErrCode GetKomonsakiList(string authToken, out KCKomonsaki[] arrayKomonsaki);


        KCAMErrCode DownloadUuidFile(string authToken, long komonInternalCode, string uuid, string directoryPath);


        KCAMErrCode DownloadListFile(
            string authToken, long komonInternalCode, int pattern, string nendoId, List<string> uuids,
            List<NendoUuid> nendoUuids, int kakunoFlag, string directoryPath, int maxGetFileData,
            out EvidenceImage[] arrayImage);


        /// <summary>
        /// Serves IKCAccess.RequireStoreState; the names differ, but the arguments pass through one
        /// to one.
        /// </summary>
        KCAMErrCode RequireMA1StoreState(string authToken, long komonInternalCode, int require, out string result);


        KCAMErrCode DownloadListExFile(
            string authToken, long komonInternalCode, int pattern, string nendoId, List<string> uuids,
            string directoryPath, int maxGetFileData,
            out EvidenceImageEx[] arrayImage);


        KCAMErrCode FeedbackShiwake(string authToken, long komonInternalCode, List<FBShiwakeWithKaikeiInfo> shiwakes, out int result);


        KCAMErrCode RequireInvoiceLinkage(string authToken, long komonInternalCode, out bool result, out int count, out string errMessage);

        KCAMErrCode RequireMA1Discard(
            string authToken, long komonInternalCode, out string result);
    }
}
