/*
 * Turns a web API answer into a KCAMErrCode, in the bands of that enum: a code set by the client
 * itself is taken as it is, an HTTP status the enum names is 30000 + status, and otherwise the
 * API's errCode is 20000 + errCode (0 is success). Also writes requests and error responses to
 * the debug log.
 */
using System;
using System.Net.Http;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Log;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Extensions
{
    internal static class RestReturnExtension
    {
        /// <summary>
        /// 通信結果 => KCAMエラーコード
        /// </summary>
        /// <param name="source">通信結果</param>
        /// <param name="bStatsOnly">True:StatusCodeのみをみて判断、 False:ErrCodeを含めて評価</param>
        /// <returns>KCAMエラーコード</returns>
        public static KCAMErrCode ToKCAMErrCode(this RestReturnWithProtect source, bool bStatsOnly)
        {
            if (source.ErrorCodeUpdateManualy)
            {
                return Enum.IsDefined(typeof(KCAMErrCode), source.ErrCode)
                    ? (KCAMErrCode)source.ErrCode : KCAMErrCode.eEvalResultExceptionOccurred;
            }

            int intVal = source.StatusCode + 30000;
            if (Enum.IsDefined(typeof(KCAMErrCode), intVal))
            {
                return (KCAMErrCode)intVal;
            }

            if (bStatsOnly || source.StatusCode < 200 || 300 <= source.StatusCode)
            {
                return 200 <= source.StatusCode && source.StatusCode < 300
                    ? KCAMErrCode.sSucceeded : KCAMErrCode.eHttpProtocolError;
            }

            intVal = source.ErrCode + 20000;
            if (source.ErrCode != 0 && Enum.IsDefined(typeof(KCAMErrCode), intVal))
            {
                return (KCAMErrCode)intVal;
            }

            return source.ErrCode == 0 ? KCAMErrCode.sSucceeded : KCAMErrCode.eApiReturnError;
        }

        public static void WriteRequestDebugLog(this HttpRequestMessage request)
        {
            Logging.Debug("Request: {0} {1}", request.Method, request.RequestUri);
        }

        public static void WriteRequestDebugLog(this HttpRequestMessage request, string body)
        {
            Logging.Debug("Request: {0} {1} Length={2}", request.Method, request.RequestUri, body.Length);
        }

        public static void WriteResponseDebugLog(this HttpResponseMessage response)
        {
            Logging.Debug("Response: {0} {1} {2}", (int)response.StatusCode, response.ReasonPhrase, response.RequestMessage?.RequestUri);
        }
    }
}
