/*
 * Implements IWebFacade by wrapping one client class per web call. Each method fills the client's
 * RequestParam with the auth token and its arguments, calls SendRequest, then reads FinalErrCode
 * and ReturnResult. In most methods a missing ReturnResult paired with eSucceeded is turned into
 * eFailed, so a success code comes with data to read. The download methods decode Base64 FileData
 * straight into files under the given directory, and the list downloads, feedback and invoice
 * calls can issue several requests and merge the results. Authenticate produces the token that
 * every other method sends.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web.Client;

namespace Evnevo.VCAM.Web
{
    class WebFacade : IWebFacade
    {
        /// <summary>
        /// Largest number of shiwakes FeedbackShiwake puts into one request. For example, 120 items
        /// go out as batches of 50, 50 and 20.
        /// </summary>
        private const int   SHIWAKE_COUNT = 50;


        /// <summary>
        /// Sends the account's KaikeiJimushoCode, UserId, Password and JwtToken in one AuthClient
        /// request. The outputs are reset first, so a failure leaves userClass Unknown and the
        /// token empty. When a body arrives, its token and mapped classification are copied out
        /// even if FinalErrCode is not a success.
        /// </summary>
        public KCAMErrCode Authenticate(KCAccount account,
                                        ref UserClassification userClass,
                                        out string authToken)
        {
            userClass = UserClassification.Unknown;
            authToken = string.Empty;
            KCAMErrCode result = KCAMErrCode.eFailed;

            try
            {
                AuthClient client = new AuthClient();

                client.RequestParam.KikCd = account.KaikeiJimushoCode;
                client.RequestParam.UserId = account.UserId;
                client.RequestParam.Password = account.Password;
                client.RequestParam.JwtToken = account.JwtToken;
                client.SendRequest();

                // The client's own code is the starting result. The branch below can only turn
                // eSucceeded into eFailed, never the reverse.
                result = client.FinalErrCode;

                if (client.ReturnResult != null)
                {
                    authToken = client.ReturnResult.Token;
                    userClass = client.ReturnResult.UserClassification.ToUserClassification();
                }
                else if (result == KCAMErrCode.eSucceeded)
                {
                    result = KCAMErrCode.eFailed;
                }
            }
            catch
            {
                // A bare rethrow keeps the original stack trace. Nothing is logged or converted
                // here, so transport and file exceptions reach the caller unchanged; the other
                // methods follow the same pattern.
                throw;
            }

            return result;
        }

        /// <summary>
        /// Reports only the server's code. No response body is inspected, so eSucceeded here does
        /// not depend on ReturnResult.
        /// </summary>
        public KCAMErrCode DeAuthenticate(string authToken)
        {
            KCAMErrCode result = KCAMErrCode.eFailed;

            try
            {
                DeAuthClient client = new DeAuthClient();

                client.RequestParam.Token = authToken;
                client.SendRequest();

                result = client.FinalErrCode;
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// arrayKomonsaki stays null unless a body arrives. The body's items are copied to an array
        /// and converted by ToKCKomonsakiArray.
        /// </summary>
        public KCAMErrCode GetKomonsakiList(string authToken,
                                            out KCKomonsaki[] arrayKomonsaki)
        {
            KCAMErrCode result = KCAMErrCode.eFailed;
            arrayKomonsaki = null;

            try
            {
                GetKnyListClient client = new GetKnyListClient();

                client.RequestParam.Token = authToken;
                client.SendRequest();

                result = client.FinalErrCode;

                if (client.ReturnResult != null)
                {
                    client.ReturnResult.ToArray().ToKCKomonsakiArray(out arrayKomonsaki);
                }
                else if (result == KCAMErrCode.eSucceeded)
                {
                    result = KCAMErrCode.eFailed;
                }
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Fetches one file by uuid for the given UniKCd and writes it under directoryPath, using
        /// the file name supplied by the server.
        /// </summary>
        public KCAMErrCode DownloadUuidFile(string authToken,
                                            long komonInternalCode,
                                            string uuid,
                                            string directoryPath)
        {
            KCAMErrCode result = KCAMErrCode.eFailed;

            try
            {
                DownloadClient client = new DownloadClient();

                client.RequestParam.Token = authToken;
                client.RequestParam.UniKCd = komonInternalCode;
                client.RequestParam.Uuid = uuid;
                client.SendRequest();

                result = client.FinalErrCode;

                if (client.ReturnResult != null)
                {
                    string fileName = client.ReturnResult.FileName;

                    // FileMode.Create overwrites any existing file of that name. Text written
                    // through the StreamWriter is Base64-decoded by FromBase64Transform inside the
                    // CryptoStream, so the file receives raw bytes. Disposing the CryptoStream
                    // completes the last block before the file is closed.
                    using (FileStream destFileStream = new FileStream(Path.Combine(directoryPath, fileName),
                                                                      FileMode.Create,
                                                                      FileAccess.Write))
                    using (CryptoStream cryptoStream = new CryptoStream(destFileStream,
                                                                        new FromBase64Transform(),
                                                                        CryptoStreamMode.Write))
                    using (StreamWriter destWriter = new StreamWriter(cryptoStream))
                    {
                        destWriter.Write(client.ReturnResult.FileData);
                        destWriter.Flush();
                    }
                }
                else if (result == KCAMErrCode.eSucceeded)
                {
                    result = KCAMErrCode.eFailed;
                }
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Downloads a list of evidence images and writes each non-empty file under directoryPath.
        /// With pattern 1 it keeps sending requests, each carrying every Uuid received so far and
        /// SecondCall set to 0, 1, 2 and so on, until a pass returns no body. Any other pattern
        /// makes exactly one request. The merged EvidenceImage array comes back through arrayImage
        /// and is null if no pass returned a body.
        /// </summary>
        public KCAMErrCode DownloadListFile(string authToken,
                                            long komonInternalCode,
                                            int pattern,
                                            string nendoId,
                                            List<string> uuids,
                                            List<Param.NendoUuid> nendoUuids,
                                            int kakunoFlag,
                                            string directoryPath,
                                            int maxGetFileData,
                                            out EvidenceImage[] arrayImage)
        {
            KCAMErrCode result = KCAMErrCode.eFailed;
            arrayImage = null;
            // A copy of the caller's list, so appending received Uuids never changes uuids itself.
            // The same list object is sent on every pass and grows between passes.
            List<string> newUuids = new List<string>(uuids);  //二回目以降取得用

            try
            {
                EvidenceImage[] allArrayImage = null;
                int secondCall = 0;
                bool lastLoop = false;
                // Running order number across all passes. With pattern 1, each Kind 1 image gets
                // 1, 2, 3 and so on in arrival order, and a second pass continues where the first
                // stopped.
                short jun_no = 0;

                do
                {
                    DownloadListClient client = new DownloadListClient();

                    client.RequestParam.Token = authToken;
                    client.RequestParam.UniKCd = komonInternalCode;
                    client.RequestParam.Pattern = pattern;
                    client.RequestParam.NendoId = nendoId;
                    client.RequestParam.Uuids = newUuids;
                    client.RequestParam.NendoUuids = nendoUuids;
                    client.RequestParam.KakunoFlag = kakunoFlag;
                    client.RequestParam.SecondCall = secondCall;
                    client.RequestParam.MaxGetFileData = maxGetFileData;
                    client.SendRequest();
                    result = client.FinalErrCode;

                    if (client.ReturnResult != null)
                    {
                        EvidenceImage[] returnArrayImage = null;
                        client.ReturnResult.ToArray().ToEvidenceImageArray(out returnArrayImage);

                        if (allArrayImage == null)
                        {
                            allArrayImage = returnArrayImage;
                        }
                        else
                        {
                            // Concat builds a new array on each pass, but the image objects are
                            // shared, so the JunNo values assigned below also show in
                            // allArrayImage.
                            allArrayImage = allArrayImage.Concat(returnArrayImage).ToArray();
                        }

                        foreach (EvidenceImage image in returnArrayImage)
                        {
                            //二回目以降取得用のUuidをリストに書き込み
                            if (pattern == 1 && image.Kind == 1)
                            {
                                image.JunNo = ++jun_no;
                            }
                            newUuids.Add(image.Uuid);
                        }

                        //ファイルデータを書き出し
                        foreach (Result.DownloadImageData image in client.ReturnResult)
                        {
                            // This loop walks the raw response items rather than the converted
                            // array. Entries with empty FileData get no file, and every other
                            // entry is decoded and written over any same-named file.
                            if (image.FileData.Length > 0)
                            {
                                using (FileStream destFileStream = new FileStream(Path.Combine(directoryPath, image.FileName),
                                                                                  FileMode.Create,
                                                                                  FileAccess.Write))
                                using (CryptoStream cryptoStream = new CryptoStream(destFileStream,
                                                                                    new FromBase64Transform(),
                                                                                    CryptoStreamMode.Write))
                                using (StreamWriter destWriter = new StreamWriter(cryptoStream))
                                {
                                    destWriter.Write(image.FileData);
                                    destWriter.Flush();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a body, eSucceeded becomes eFailed except for patterns 5 and 6,
                        // where an empty success stands. An eApiFileNotFound after earlier passes
                        // returned images is reported as sSucceeded. For example, if pass 0
                        // returns 3 images and pass 1 gets eApiFileNotFound, the result is
                        // sSucceeded with 3 images.
                        if ((result == KCAMErrCode.eSucceeded) &&
                            ((pattern != 5) && (pattern != 6)))
                        {
                            result = KCAMErrCode.eFailed;
                        }
                        else if (result == KCAMErrCode.eApiFileNotFound &&
                            pattern == 1 && allArrayImage != null && allArrayImage.Any())
                        {
                            result = KCAMErrCode.sSucceeded;
                        }

                        // For pattern 1, a pass without a body is the only thing that ends the
                        // loop.
                        if (pattern == 1)
                        {
                            lastLoop = true;
                        }
                    }
                    secondCall++;
                }
                while ((pattern == 1) && (!lastLoop));  //(pattern==1) : データ事件照会時

                arrayImage = allArrayImage;
            }
            catch
            {
                throw;
            }


            return result;
        }

        /// <summary>
        /// Sends the require value for the given UniKCd and copies the response string into result.
        /// result stays empty when no body arrives, and eSucceeded without a body becomes eFailed.
        /// </summary>
        public KCAMErrCode RequireMA1StoreState(string authToken,
                                                long komonInternalCode,
                                                int require,
                                                out string result)
        {
            result = string.Empty;
            KCAMErrCode ret = KCAMErrCode.eFailed;

            try
            {
                MA1StoreClient client = new MA1StoreClient();

                client.RequestParam.Token = authToken;
                client.RequestParam.UniKCd = komonInternalCode;
                client.RequestParam.Require = require;
                client.SendRequest();

                ret = client.FinalErrCode;

                if (client.ReturnResult != null)
                {
                    result = client.ReturnResult;
                }
                else if (ret == KCAMErrCode.eSucceeded)
                {
                    ret = KCAMErrCode.eFailed;
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }
        
        //2022/09/13， 文書登録拡張帳票形式パターン毎分類処理の担当者指示に対応
        public KCAMErrCode DownloadListExFile(string authToken,
                                              long komonInternalCode,
                                              int pattern,
                                              string nendoId,
                                              List<string> uuids,
                                              string directoryPath,
                                              int maxGetFileData,
                                              out EvidenceImageEx[] arrayImage)
        {
            // A variant of DownloadListFile that returns EvidenceImageEx items and always sends
            // ShiwakeForm 1. It has no NendoUuids or KakunoFlag parameters. Paging with the
            // growing Uuid list and SecondCall, JunNo numbering and Base64 file writing work the
            // same way.
            KCAMErrCode result = KCAMErrCode.eFailed;
            arrayImage = null;
            List<string> newUuids = new List<string>(uuids);  //二回目以降取得用

            try
            {
                EvidenceImageEx[] allArrayImage = null;
                int secondCall = 0;
                bool lastLoop = false;
                short jun_no = 0;

                do
                {
                    DownloadListExClient client = new DownloadListExClient();

                    client.RequestParam.Token = authToken;
                    client.RequestParam.UniKCd = komonInternalCode;
                    client.RequestParam.Pattern = pattern;
                    client.RequestParam.NendoId = nendoId;
                    client.RequestParam.Uuids = newUuids;
                    client.RequestParam.SecondCall = secondCall;
                    client.RequestParam.MaxGetFileData = maxGetFileData;
                    //一旦暫定仕訳ができるかどうかを、挙動確認を兼ねて常時取得可としておく。
                    client.RequestParam.ShiwakeForm = 1;
                    client.SendRequest();
                    result = client.FinalErrCode;

                    if (client.ReturnResult != null)
                    {
                        EvidenceImageEx[] returnArrayImage = null;
                        client.ReturnResult.ToArray().ToEvidenceImageExArray(out returnArrayImage);

                        if (allArrayImage == null)
                        {
                            allArrayImage = returnArrayImage;
                        }
                        else
                        {
                            allArrayImage = allArrayImage.Concat(returnArrayImage).ToArray();
                        }

                        foreach (EvidenceImageEx image in returnArrayImage)
                        {
                            //二回目以降取得用のUuidをリストに書き込み
                            if (pattern == 1 && image.Kind == 1)
                            {
                                image.JunNo = ++jun_no;
                            }
                            newUuids.Add(image.Uuid);
                        }

                        //ファイルデータを書き出し
                        foreach (Result.DownloadImageDataEx image in client.ReturnResult)
                        {
                            // FileData here comes from DownloadImageDataEx. An empty string
                            // produces no file.
                            if (image.FileData.Length > 0)
                            {
                                using (FileStream destFileStream = new FileStream(Path.Combine(directoryPath, image.FileName),
                                                                                  FileMode.Create,
                                                                                  FileAccess.Write))
                                using (CryptoStream cryptoStream = new CryptoStream(destFileStream,
                                                                                    new FromBase64Transform(),
                                                                                    CryptoStreamMode.Write))
                                using (StreamWriter destWriter = new StreamWriter(cryptoStream))
                                {
                                    destWriter.Write(image.FileData);
                                    destWriter.Flush();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Unlike DownloadListFile, no pattern is exempt here: any success code
                        // without a body becomes eFailed.
                        if (result == KCAMErrCode.eSucceeded)
                        {
                            result = KCAMErrCode.eFailed;
                        }
                        else if (result == KCAMErrCode.eApiFileNotFound &&
                            pattern == 1 && allArrayImage != null && allArrayImage.Any())
                        {
                            //二回目以降の取得で資料不在が返ってきた場合は正常終了
                            result = KCAMErrCode.sSucceeded;
                        }

                        if (pattern == 1)
                        {
                            lastLoop = true;
                        }
                    }
                    secondCall++;
                }
                while ((pattern == 1) && (!lastLoop));  //(pattern==1) : データ事件照会時

                arrayImage = allArrayImage;
            }
            catch
            {
                throw;
            }


            return result;
        }

        /// <summary>
        /// Sends shiwakes in consecutive batches of up to SHIWAKE_COUNT, one FeedbackShiwakeClient
        /// request per batch, and adds each response's Count to result. ret holds the code of the
        /// last request sent.
        /// </summary>
        public KCAMErrCode FeedbackShiwake(string authToken,
                                           long komonInternalCode,
                                           List<Param.FBShiwakeWithKaikeiInfo> shiwakes,
                                           out int result)
        {
            result = 0;
            KCAMErrCode ret = KCAMErrCode.eFailed;

            try
            {
                int offset = 0;
                bool isFinish = false;

                do
                {
                    List<Param.FBShiwakeWithKaikeiInfo> param = new List<Param.FBShiwakeWithKaikeiInfo>();
                    // Fills a batch until it holds 50 items or the list ends. The end check runs
                    // right after each add, so a list of exactly 100 finishes on the second batch
                    // without sending an empty third one.
                    for (int j = 0; j < SHIWAKE_COUNT; j++)
                    {
                        param.Add(shiwakes[offset]);
                        offset++;
                        if (offset >= shiwakes.Count)
                        {
                            isFinish = true;
                            break;
                        }
                    }

                    FeedbackShiwakeClient client = new FeedbackShiwakeClient();

                    client.RequestParam.Token = authToken;
                    client.RequestParam.UniKCd = komonInternalCode;
                    client.RequestParam.Shiwakes = param;
                    client.SendRequest();

                    ret = client.FinalErrCode;

                    if (client.ReturnResult != null)
                    {
                        result += client.ReturnResult.Count;
                    }
                    else
                    {
                        // A batch with no body stops the loop. Later batches are not sent, and
                        // result keeps the counts already added from earlier batches.
                        if (ret == KCAMErrCode.eSucceeded)
                        {
                            ret = KCAMErrCode.eFailed;
                        }
                        isFinish = true;
                    }
                }
                while (!isFinish);
            }
            catch
            {
                throw;
            }

            return ret;
        }
        
        /// <summary>
        /// Repeats the same request for as long as the response's flgaddrequest is true, adding
        /// each response's count to count. result ends as the last notification received, and
        /// errMessage as the last non-empty ErrMessage.
        /// </summary>
        public KCAMErrCode RequireInvoiceLinkage(string authToken,
                                                 long komonInternalCode,
                                                 out bool result,
                                                 out int count,
                                                 out string errMessage)
        {
            result = false;
            count = 0;
            errMessage = string.Empty;
            KCAMErrCode ret = KCAMErrCode.eFailed;

            try
            {
                bool isFinish = false;

                do
                {
                    InvoiceLinkageClient client = new InvoiceLinkageClient();

                    client.RequestParam.Token = authToken;
                    client.RequestParam.UniKCd = komonInternalCode;
                    client.RequestParam.Target = 0;     // 0:すべて
                    client.RequestParam.Caller = 2;     // KCAM-Explorer
                    client.SendRequest();

                    ret = client.FinalErrCode;

                    if (client.ReturnResult != null)
                    {
                        result = client.ReturnResult.notification;
                        // When flgaddrequest is true, the same request is sent again. With Target
                        // 0 every item is asked for again on each pass.
                        isFinish = !client.ReturnResult.flgaddrequest;
                        count += client.ReturnResult.count;
                    }
                    else
                    {
                        if (ret == KCAMErrCode.eSucceeded)
                        {
                            ret = KCAMErrCode.eFailed;
                        }
                        isFinish = true;
                    }

                    // Checked after either branch, so error text from the server is kept for
                    // failed calls too. A later pass without a message leaves the earlier text in
                    // place.
                    if (client.RestReturn != null &&
                        !string.IsNullOrEmpty(client.RestReturn.ErrMessage))
                    {
                        errMessage = client.RestReturn.ErrMessage;
                    }
                }
                while (!isFinish);
            }
            catch
            {
                throw;
            }

            return ret;
        }

        /// <summary>
        /// Only FinalErrCode is reported. The result parameter is set to an empty string and is not
        /// filled from the response.
        /// </summary>
        public KCAMErrCode RequireMA1Discard(string authToken,
                                             long komonInternalCode,
                                             out string result)
        {
            result = string.Empty;
            KCAMErrCode ret = KCAMErrCode.eFailed;

            try
            {
                MA1DiscardClient client = new MA1DiscardClient();

                client.RequestParam.Token = authToken;
                client.RequestParam.UniKCd = komonInternalCode;
                client.SendRequest();

                ret = client.FinalErrCode;
            }
            catch
            {
                throw;
            }

            return ret;
        }
    }
}
