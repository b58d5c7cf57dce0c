/*
 * Defines the COM-facing operations of the module, which KCAccess implements. Init has to succeed
 * before the other operations, and Term ends use of the object. Every method except Term returns a
 * KCAMErrCode and gives exception text through exceptionMsg. Authenticate returns an authToken
 * string, and the later operations take such a token, along with a client internal code where
 * needed.
 */
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web.Param;
using System;
using System.Collections.Generic;

namespace Evnevo.VCAM.ComInterface
{
    public interface IKCAccess : IDisposable
    {
        /// <summary>
        /// Takes the product symbol and proxy settings used to set up the trace log and load the
        /// environment; a second call returns eModuleAlreadyInitialized.
        /// </summary>
        KCAMErrCode Init(
            string productSymbol, bool useProxy, bool useSystemProxy,
            string proxyHost, int proxyPort, string proxyUserId, string proxyPassword, string linkSystem,
            out string exceptionMsg);


        void Term();


        /// <summary>
        /// accountProperty and userClass are passed by ref, and userClass can come back changed by
        /// the web layer.
        /// </summary>
        KCAMErrCode Authenticate(
            ref KCAccountProperty accountProperty, out string authToken, ref UserClassification userClass, out string exceptionMsg);


        KCAMErrCode DeAuthenticate(string authToken, out string exceptionMsg);


        KCAMErrCode GetKomonsakiList(string authToken, out KCKomonsakiProperty[] komonsakiProperties, out string exceptionMsg);


        KCAMErrCode DownloadUuidImage(string authToken, long komonInternalCode, string uuid, string directoryPath, out string exceptionMsg);


        KCAMErrCode DownloadNotattachImage(
            string authToken, long komonInternalCode, int pattern, string nendoId, List<string> uuids,
            List<NendoUuid> nendoUuids, int kakunoFlag, string directoryPath, int maxGetFileData,
            out EvidenceImage[] arrayImage, out string exceptionMsg);


        KCAMErrCode RequireStoreState(
            string authToken, long komonInternalCode, int require, out string result, out string exceptionMsg);


        KCAMErrCode DownloadNotattachImageEx(
            string authToken, long komonInternalCode, int pattern, string nendoId, List<string> uuids,
            string directoryPath, int maxGetFileData,
            out EvidenceImageEx[] arrayImage, out string exceptionMsg);


        /// <summary>
        /// An empty or null shiwakes list is reported as success without contacting the server.
        /// </summary>
        KCAMErrCode FeedbackShiwakeList(
            string authToken, long komonInternalCode, List<FBShiwakeWithKaikeiInfo> shiwakes, out int result, out string exceptionMsg);


        KCAMErrCode RequireInvoice(string authToken, long komonInternalCode, out bool result, out int count, out string exceptionMsg);

        KCAMErrCode RequireDiscard(
            string authToken, long komonInternalCode, out string result, out string exceptionMsg);
    }
}
