/*
 * Wraps each web API operation in one method. Each method fills a dedicated client's RequestParam,
 * calls SendRequest, and copies ReturnResult into out parameters. Every method starts from eFailed
 * and takes the client's FinalErrCode. Most of them downgrade eApiOK to eFailed when no result
 * came back, so success is reported only together with data. The download methods page through
 * repeated calls and write each returned file under the target directory, from either a raw binary
 * body or Base64 text. FeedbackShiwake and RequireInvoiceLinkage also loop, adding up counts
 * across calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Evnevo.VCAM;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Env;
using Evnevo.VCAM.Log;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web;
using Evnevo.VCAM.Web.Client;
using Evnevo.VCAM.Web.Param;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Web
{
    /// <summary>
    /// Web関連を操作するファサードを提供します。
    /// </summary>
    internal class WebFacade : IWebFacade
    {
        #region メソッド

        /// <summary>
        /// (Auth)アカウント認証
        /// </summary>
        /// <param name="account">アカウント</param>
        /// <param name="userUniCd">ユーザ内部コード</param>
        /// <param name="authToken">認証トークン</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode Authenticate(KCAccount account, ref Int64 userUniCd, out string authToken)
        {
            // userUniCd is passed by ref but reset here, so its incoming value is never read; both
            // outputs stay 0 and empty unless a result arrives.
            userUniCd = 0;
            authToken = string.Empty;
            KCAMErrCode result = KCAMErrCode.eFailed;

            try
            {
                AuthClient client = new AuthClient();
                // account is dereferenced directly, so a null account throws before any request is
                // sent.
                client.RequestParam.UserId = account.UserId;
                client.RequestParam.Password = account.Password;

                client.SendRequest();

                result = client.FinalErrCode;

                if (client.ReturnResult != null)
                {
                    authToken = client.ReturnResult.Token;
                    userUniCd = client.ReturnResult.UserUniCd;
                }
                else
                {
                    // An OK status with no body is turned into a failure, so the caller never sees
                    // success together with an empty token.
                    if (result == KCAMErrCode.eApiOK)
                    {
                        result = KCAMErrCode.eFailed;
                    }
                }
            }
            catch
            {
                // The bare rethrow keeps the original exception and stack trace, so errors reach
                // the caller unchanged; the same pattern closes every method here.
                throw;
            }

            return result;
        }

        /// <summary>
        /// (DeAuth)認証解除
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode DeAuthenticate(string authToken)
        {
            KCAMErrCode result = KCAMErrCode.eFailed;

            try
            {
                DeAuthClient client = new DeAuthClient();
                client.RequestParam.Token = authToken;

                client.SendRequest();

                // Only FinalErrCode is used: this operation has no result body to check, so eApiOK
                // is returned as it is.
                result = client.FinalErrCode;
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// (Download)アップロード済み証憑イメージをダウンロードする。
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="renkeiInternalCode">連携内部コード</param>
        /// <param name="shoruiInternalCode">書類特定用内部コード</param>
        /// <param name="uuid">UUID</param>
        /// <param name="directoryPath">証憑イメージ保存先ディレクトリのパス</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode DownloadUuidFile(
            string authToken,
            int renkeiInternalCode,
            int shoruiInternalCode,
            string uuid,
            string directoryPath)
        {
            KCAMErrCode finalResult = KCAMErrCode.eFailed;
            try
            {
                var client = new DownloadClient();
                client.RequestParam.Token = authToken;
                client.RequestParam.UniCCd = renkeiInternalCode;
                client.RequestParam.UniKCd = shoruiInternalCode;
                client.RequestParam.Uuid = uuid;
                client.SendRequest();

                finalResult = client.FinalErrCode;

                // FileName and Length come from the result metadata; the content itself arrives
                // either as RawBody or as Base64 text in FileData.
                if (client.ReturnResult != null)
                {
                    string fielname = client.ReturnResult.FileName;
                    // A server-supplied file name that resolves outside directoryPath throws here,
                    // before any file is created.
                    string filepath = CombineInDirectory(directoryPath, fielname);
                    if (client.RestReturn.RawBody != null)
                    {
                        // FileMode.Create overwrites an existing file with the same name.
                        using (var fs = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                        {
                            // The single file occupies the start of RawBody, so only its first
                            // Length bytes are written.
                            fs.Write(client.RestReturn.RawBody, 0, (int)client.ReturnResult.Length);
                        }
                    }
                    else
                    {
                        // Base64で受信したものをデコードして保存する
                        using (var fs = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                        using (var cs = new CryptoStream(fs, new FromBase64Transform(), CryptoStreamMode.Write))
                        using (var sw = new StreamWriter(cs))
                        {
                            // StreamWriter encodes the Base64 text as UTF-8, which gives the same
                            // bytes for Base64 characters, and FromBase64Transform turns them back
                            // into binary. Disposing the writer and the crypto stream flushes the
                            // final block into the file.
                            sw.Write(client.ReturnResult.FileData);
                            sw.Flush();
                        }
                    }
                }
                else
                {
                    if (finalResult == KCAMErrCode.eApiOK)
                    {
                        finalResult = KCAMErrCode.eFailed;
                    }
                }
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        /// <summary>
        /// (DownloadList)アップロード済み証憑イメージをリストで指定してダウンロードする。
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="renkeiInternalCode">連携内部コード</param>
        /// <param name="pattern">ダウンロードパターン</param>
        /// <param name="nendoId">会計年度ID</param>
        /// <param name="uuids">UUID</param>
        /// <param name="nendoUuids">年度への紐付け情報</param>
        /// <param name="kakunoFlag">確認の方フラグ</param>
        /// <param name="directoryPath">証憑イメージ保存先ディレクトリのパス</param>
        /// <param name="maxGetFileData">1回のレスポンスで取得するfiledataのトータルサイズのMax（MB指定）</param>
        /// <param name="arrayImage">取得した証憑イメージ種類</param>
        /// <returns>実行の結果</returns>
        /// <exception cref="Exception">例外発生時にスローする。</exception>
        public KCAMErrCode DownloadListFile(
            string authToken,
            int renkeiInternalCode,
            int pattern,
            string nendoId,
            List<string> uuids,
            List<NendoUuid> nendoUuids,
            int kakunoFlag,
            string directoryPath,
            int maxGetFileData,
            out EvidenceImage[] arrayImage)
        {
            KCAMErrCode finalResult = KCAMErrCode.eFailed;
            // arrayImage stays null when no call returns any images.
            arrayImage = null;

            // A copy, so UUIDs appended while paging never change the caller's list.
            var uuidList = new List<string>(uuids);

            try
            {
                EvidenceImage[] responseArray = null;
                int callCount = 0;
                Boolean finished = false;
                // junNo is an Int16 counter shared by all pages of this call.
                Int16 junNo = 0; // ペアリングキーのシーケンス

                // キーセットページング利用フラグ：取得形態1かつ設定で有効な場合に利用する
                bool keysetPaging = pattern == 1 && EnvFacade.Inst.ModConf.UseKeysetPaging;

                // 探索キー
                string seekKey = null;

                // Only pattern 1 repeats: it keeps calling until a response carries no result. Any
                // other pattern makes exactly one request, because the loop condition fails after
                // the first pass.
                do
                {
                    // A fresh client per request, so no response state carries over between pages.
                    var client = new DownloadListClient();
                    client.RequestParam.Token = authToken;
                    client.RequestParam.UniCCd = renkeiInternalCode;
                    client.RequestParam.Pattern = pattern;
                    client.RequestParam.NendoId = nendoId;
                    // In keyset mode only the first request sends the UUID list, and later ones
                    // rely on Cursor. In list mode the growing uuidList is sent every time.
                    client.RequestParam.Uuids = keysetPaging && 0 < callCount ? new List<string>() : uuidList;
                    // 初回以降の場合はUUIDを空で設定する
                    client.RequestParam.Keyset = keysetPaging;
                    // Null on the first request. Otherwise it holds the previous response's seek
                    // key while keyset mode lasts, and null or empty once that mode has ended.
                    client.RequestParam.Cursor = seekKey;
                    client.RequestParam.NendoUuids = nendoUuids;
                    client.RequestParam.KakunoFlag = kakunoFlag;
                    // SecondCall carries the call index: 0 for the first request, then 1, 2 and so
                    // on.
                    client.RequestParam.SecondCall = callCount;
                    client.RequestParam.MaxGetFileData = maxGetFileData;

                    client.SendRequest();

                    // Overwritten on every pass, so the returned code describes the last call
                    // only.
                    finalResult = client.FinalErrCode;

                    if (client.ReturnResult != null)
                    {
                        EvidenceImage[] tempArray = null;
                        client.ReturnResult.ToArray().ToEvidenceImageArray(out tempArray);

                        if (responseArray == null)
                        {
                            responseArray = tempArray;
                        }
                        else
                        {
                            // Batches are appended in arrival order; for example, 3 images then 2
                            // give a 5-element array.
                            responseArray = responseArray.Concat(tempArray).ToArray();
                        }

                        foreach (EvidenceImage eviImageTemp in tempArray)
                        {
                            // 共通仕訳伝送IFのペアリングキーのシーケンスを付与する
                            //KCAM内部では毎回ダウンロードしたものにペアリングキーを付与する
                            if (pattern == 1 && eviImageTemp.Kind == 1)
                            {
                                // junNo keeps counting across calls, so Kind 1 images in pattern 1
                                // are numbered 1, 2, 3 and onward over the whole download, not per
                                // response.
                                eviImageTemp.JunNo = ++junNo;
                            }

                            // ReturnResultを再利用するのでそちらのUUIDだけ収集しておく
                            if (!keysetPaging)
                            {
                                // In list mode each received UUID is added, so the next request
                                // carries every UUID obtained so far.
                                uuidList.Add(eviImageTemp.Uuid);
                            }
                        }

                        if (keysetPaging)
                        {
                            // 探索キー判定
                            seekKey = client.ReturnResult.LastOrDefault(r => !string.IsNullOrEmpty(r.SeekKey))?.SeekKey;

                            if (string.IsNullOrEmpty(seekKey))
                            {
                                // The loop above skipped this batch's UUIDs because keysetPaging
                                // was still true, so they are added once below. UUIDs from earlier
                                // keyset batches are not added.
                                keysetPaging = false; // 探索キーがない場合はキーセットページングを終了する

                                // 以降はUUIDリスト指定で取得する
                                foreach (EvidenceImage eviImageTemp in tempArray)
                                {
                                    uuidList.Add(eviImageTemp.Uuid);
                                }
                            }
                        }

                        // With a raw body, all files of this response lie back to back in RawBody,
                        // and this offset advances by each file's Length. For example, lengths 100
                        // and 250 write bytes 0–99 to the first file and 100–349 to the second.
                        int transBinaryPoint = 0;
                        foreach (DownloadImageData tempResult in client.ReturnResult)
                        {
                            // Entries with neither Base64 data nor a positive length produce no
                            // file and do not move the offset.
                            if (!string.IsNullOrEmpty(tempResult.FileData) || tempResult.Length > 0)
                            {
                                string filepath = CombineInDirectory(directoryPath, tempResult.FileName);
                                if (client.RestReturn.RawBody != null)
                                {
                                    using (var fs = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                                    {
                                        fs.Write(client.RestReturn.RawBody, transBinaryPoint, (int)tempResult.Length);
                                    }

                                    transBinaryPoint += (int)tempResult.Length;
                                }
                                else
                                {
                                    // Base64で受信したものをデコードして保存する
                                    using (var fs = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                                    using (var cs = new CryptoStream(fs, new FromBase64Transform(),
                                        CryptoStreamMode.Write))
                                    using (var sw = new StreamWriter(cs))
                                    {
                                        sw.Write(tempResult.FileData);
                                        sw.Flush();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // pattern5,pattern6は、未紐付の証憑がない場合は0件になる為、正常終了扱いとする。
                        if (finalResult == KCAMErrCode.eApiOK && pattern != 5 && pattern != 6)
                        {
                            finalResult = KCAMErrCode.eFailed;
                        }

                        if (finalResult == KCAMErrCode.eApiFileNotFound)
                        {
                            // In pattern 1, a file-not-found after at least one batch means
                            // everything has been fetched, so it becomes the success code
                            // sSucceeded. A not-found on the first call stays an error.
                            if (pattern == 1 && responseArray != null && responseArray.Any())
                            {
                                // すでにダウンロードしている場合は証憑なしエラー(KCAM_ERR_FILE_NOT_FOUND)が返される
                                finalResult = KCAMErrCode.sSucceeded; // KCAMAccess用の正常を設定する
                            }
                        }

                        if (pattern == 1)
                        {
                            // The only exit for pattern 1: the loop ends on the first call that
                            // returns no result, so that call's code, after the remapping above,
                            // is what the method returns.
                            finished = true;
                        }
                    }

                    callCount++;
                } while (pattern == 1 && !finished);

                arrayImage = responseArray;
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        /// <summary>
        /// (MA1Store)ステート管理依頼
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="renkeiInternalCode">連携内部コード</param>
        /// <param name="require">実行指示</param>
        /// <param name="result">実行結果</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode RequireMA1StoreState(
            string authToken,
            int renkeiInternalCode,
            int require,
            out string result)
        {
            // result stays empty unless the response carries one.
            result = string.Empty;
            KCAMErrCode finalResult = KCAMErrCode.eFailed;

            try
            {
                MA1StoreClient client = new MA1StoreClient();
                client.RequestParam.Token = authToken;
                client.RequestParam.UniCCd = renkeiInternalCode;
                // require is passed through unchanged as the instruction for the state request.
                client.RequestParam.Require = require;

                client.SendRequest();

                finalResult = client.FinalErrCode;

                if (client.ReturnResult != null)
                {
                    // The response body is a plain string here and is returned as it is.
                    result = client.ReturnResult;
                }
                else
                {
                    if (finalResult == KCAMErrCode.eApiOK)
                    {
                        finalResult = KCAMErrCode.eFailed;
                    }
                }
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        /// <summary>
        /// (DownloadListEx)アップロード済み証憑イメージをリストで指定してダウンロードする。
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="renkeiInternalCode">連携内部コード</param>
        /// <param name="pattern">ダウンロードパターン</param>
        /// <param name="nendoId">会計年度ID</param>
        /// <param name="uuids">UUID</param>
        /// <param name="directoryPath">証憑イメージ保存先ディレクトリのパス</param>
        /// <param name="maxGetFileData">1回のレスポンスで取得するfiledataのトータルサイズのMax（MB指定）</param>
        /// <param name="arrayImage">取得した証憑イメージ種類</param>
        /// <returns>実行の結果</returns>
        /// <exception cref="Exception">例外発生時にスローする。</exception>
        public KCAMErrCode DownloadListExFile(
            string authToken,
            int renkeiInternalCode,
            int pattern,
            string nendoId,
            List<string> uuids,
            string directoryPath,
            int maxGetFileData,
            out EvidenceImageEx[] arrayImage)
        {
            // Uses the same paging, numbering and file-writing scheme as DownloadListFile, with
            // the Ex client and types. It sends no fiscal-year mapping or KakunoFlag, and it has
            // no exception for patterns 5 and 6.
            KCAMErrCode finalResult = KCAMErrCode.eFailed;
            arrayImage = null;

            var uuidList = new List<string>(uuids);

            try
            {
                EvidenceImageEx[] responseArray = null;
                int callCount = 0;
                Boolean finished = false;
                Int16 junNo = 0; // ペアリングキーのシーケンス

                // キーセットページング利用フラグ：取得形態1かつ設定で有効な場合に利用する
                bool keysetPaging = pattern == 1 && EnvFacade.Inst.ModConf.UseKeysetPaging;

                // 探索キー
                string seekKey = null;

                do
                {
                    var client = new DownloadListExClient();
                    client.RequestParam.Token = authToken;
                    client.RequestParam.UniCCd = renkeiInternalCode;
                    client.RequestParam.Pattern = pattern;
                    client.RequestParam.NendoId = nendoId;
                    // 初回以降の場合はUUIDを空で設定する
                    client.RequestParam.Uuids = keysetPaging && 0 < callCount ? new List<string>() : uuidList;
                    client.RequestParam.Keyset = keysetPaging;
                    client.RequestParam.Cursor = seekKey;
                    client.RequestParam.SecondCall = callCount;
                    client.RequestParam.ShiwakeForm = 1; // 共通仕訳データ形式フラグは非対応の為値固定
                    client.RequestParam.MaxGetFileData = maxGetFileData;

                    client.SendRequest();

                    finalResult = client.FinalErrCode;

                    if (client.ReturnResult != null)
                    {
                        EvidenceImageEx[] tempArray = null;
                        client.ReturnResult.ToArray().ToEvidenceImageExArray(out tempArray);

                        if (responseArray == null)
                        {
                            responseArray = tempArray;
                        }
                        else
                        {
                            responseArray = responseArray.Concat(tempArray).ToArray();
                        }

                        foreach (EvidenceImageEx eviImageTemp in tempArray)
                        {
                            // 共通仕訳伝送IFのペアリングキーのシーケンスを付与する
                            //KCAM内部では毎回ダウンロードしたものにペアリングキーを付与する
                            if (pattern == 1 && eviImageTemp.Kind == 1)
                            {
                                // Numbered across all pages, as in DownloadListFile.
                                eviImageTemp.JunNo = ++junNo;
                            }

                            // ReturnResultを再利用するのでそちらのUUIDだけ収集しておく
                            if (!keysetPaging)
                            {
                                uuidList.Add(eviImageTemp.Uuid);
                            }
                        }

                        if (keysetPaging)
                        {
                            // 探索キー判定
                            seekKey = client.ReturnResult.LastOrDefault(r => !string.IsNullOrEmpty(r.SeekKey))?.SeekKey;

                            if (string.IsNullOrEmpty(seekKey))
                            {
                                // On leaving keyset mode, only this batch's UUIDs are added,
                                // because the earlier loop skipped them.
                                keysetPaging = false; // 探索キーがない場合はキーセットページングを終了する

                                // 以降はUUIDリスト指定で取得する
                                foreach (EvidenceImageEx eviImageTemp in tempArray)
                                {
                                    uuidList.Add(eviImageTemp.Uuid);
                                }
                            }
                        }

                        // Offset into the shared RawBody, advanced by each written file's Length.
                        int transBinaryPoint = 0;
                        foreach (DownloadImageDataEx tempResult in client.ReturnResult)
                        {
                            if (!string.IsNullOrEmpty(tempResult.FileData) || tempResult.Length > 0)
                            {
                                string filepath = CombineInDirectory(directoryPath, tempResult.FileName);
                                if (client.RestReturn.RawBody != null)
                                {
                                    using (var fs = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                                    {
                                        fs.Write(client.RestReturn.RawBody, transBinaryPoint, (int)tempResult.Length);
                                    }

                                    transBinaryPoint += (int)tempResult.Length;
                                }
                                else
                                {
                                    // Base64で受信したものをデコードして保存する
                                    using (var fs = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                                    using (var cs = new CryptoStream(fs, new FromBase64Transform(),
                                        CryptoStreamMode.Write))
                                    using (var sw = new StreamWriter(cs))
                                    {
                                        sw.Write(tempResult.FileData);
                                        sw.Flush();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Here any empty result with eApiOK is a failure, whatever the pattern.
                        if (finalResult == KCAMErrCode.eApiOK)
                        {
                            finalResult = KCAMErrCode.eFailed;
                        }

                        if (finalResult == KCAMErrCode.eApiFileNotFound)
                        {
                            // A not-found after earlier batches in pattern 1 counts as success, as
                            // in DownloadListFile.
                            if (pattern == 1 && responseArray != null && responseArray.Any())
                            {
                                // すでにダウンロードしている場合は証憑なしエラー(KCAM_ERR_FILE_NOT_FOUND)が返される
                                finalResult = KCAMErrCode.sSucceeded; // KCAMAccess用の正常を設定する
                            }
                        }

                        if (pattern == 1)
                        {
                            finished = true;
                        }
                    }

                    callCount++;
                } while (pattern == 1 && !finished);

                arrayImage = responseArray;
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        /// <summary>
        /// (ConnectID)連携認証
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="riyoshaInternalCode">利用者内部コード</param>
        /// <param name="renkeiInternalCode1">今回の連携内部コード</param>
        /// <param name="renkeiInternalCode2">前回の連携内部コード</param>
        /// <param name="renkeiCheck">連携確認フラグ</param>
        /// <param name="uniCCd">復元後の連携内部コード</param>
        /// <param name="status">ステータス</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode GetConnectID(
            string authToken,
            Int64 riyoshaInternalCode,
            int renkeiInternalCode1,
            int renkeiInternalCode2,
            int renkeiCheck,
            out int uniCCd,
            out int status)
        {
            uniCCd = 0;
            status = 0;
            KCAMErrCode finalResult = KCAMErrCode.eFailed;

            try
            {
                // The current linkage code goes to UniCCd, the previous one to UniSCd, and the
                // user code to UserUniCd.
                ConnectIDClient client = new ConnectIDClient();
                client.RequestParam.Token = authToken;
                client.RequestParam.UserUniCd = riyoshaInternalCode;
                client.RequestParam.UniCCd = renkeiInternalCode1;
                client.RequestParam.UniSCd = renkeiInternalCode2;
                client.RequestParam.Check = renkeiCheck;

                client.SendRequest();

                finalResult = client.FinalErrCode;

                // uniCCd and status stay 0 unless a result arrives.
                if (client.ReturnResult != null)
                {
                    uniCCd = client.ReturnResult.UniCCd;
                    status = client.ReturnResult.Status;
                }
                else
                {
                    if (finalResult == KCAMErrCode.eApiOK)
                    {
                        finalResult = KCAMErrCode.eFailed;
                    }
                }
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        /// <summary>
        /// (ReplaceDattID)証憑伝送ファイルのdattコードの年度引き継ぎ
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="renkeiInternalCode">連携内部コード</param>
        /// <param name="srcNendoId">引継元会計年度ID</param>
        /// <param name="dstNendoId">引継先会計年度ID</param>
        /// <param name="result">処理件数</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode ReplaceDattID(
            string authToken,
            int renkeiInternalCode,
            string srcNendoId,
            string dstNendoId,
            out int result)
        {
            result = 0;
            KCAMErrCode finalResult = KCAMErrCode.eFailed;

            try
            {
                ReplaceDattIDClient client = new ReplaceDattIDClient();
                client.RequestParam.Token = authToken;
                client.RequestParam.UniCCd = renkeiInternalCode;
                client.RequestParam.SrcNendoId = srcNendoId;
                client.RequestParam.DstNendoId = dstNendoId;

                client.SendRequest();

                finalResult = client.FinalErrCode;

                if (client.ReturnResult != null)
                {
                    // result is the count reported by the server, and stays 0 when no result came
                    // back.
                    result = client.ReturnResult.Count;
                }
                else
                {
                    if (finalResult == KCAMErrCode.eApiOK)
                    {
                        finalResult = KCAMErrCode.eFailed;
                    }
                }
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        /// <summary>
        /// (GetNendoLink)会計年度別構成情報ファイル取得
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="renkeiInternalCode">連携内部コード</param>
        /// <param name="arrayNendo">会計年度別構成情報ファイル</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode GetNendoLink(
            string authToken,
            int renkeiInternalCode,
            out NendoLinkImage[] arrayNendo)
        {
            KCAMErrCode finalResult = KCAMErrCode.eFailed;
            arrayNendo = null;

            try
            {
                NendoLinkClient client = new NendoLinkClient();
                client.RequestParam.Token = authToken;
                client.RequestParam.UniCCd = renkeiInternalCode;

                client.SendRequest();

                finalResult = client.FinalErrCode;

                if (client.ReturnResult != null)
                {
                    NendoLinkImage[] responseArray = null;
                    // The response list is converted to the public NendoLinkImage array;
                    // arrayNendo stays null when no result arrives.
                    client.ReturnResult.ToArray().ToNendoLinkImageArray(out responseArray);

                    arrayNendo = responseArray;
                }
                else
                {
                    if (finalResult == KCAMErrCode.eApiOK)
                    {
                        finalResult = KCAMErrCode.eFailed;
                    }
                }
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        /// <summary>
        /// (FeedbackShiwake)分訳フィードバック情報ファイル受信
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="renkeiInternalCode">連携内部コード</param>
        /// <param name="shiwakes">分訳フィードバック情報</param>
        /// <param name="result">処理件数</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode FeedbackShiwake(
            string authToken,
            int renkeiInternalCode,
            List<FBShiwakeWithKaikeiInfo> shiwakes,
            out int result)
        {
            result = 0;
            KCAMErrCode finalResult = KCAMErrCode.eFailed;
            try
            {
                //SHIWAKE_COUNT件を超える場合は分割する
                int currentShiwakeCount = 0;
                bool finished = false;
                // Sends at most SHIWAKE_COUNT entries per request. For example, 120 entries go out
                // as 50, 50 and 20. Exactly 50 go out in a single request, because finished is set
                // as soon as the last entry is taken.
                do
                {
                    List<FBShiwakeWithKaikeiInfo> currentShiwakes = new List<FBShiwakeWithKaikeiInfo>();
                    for (int i = 0; i < SHIWAKE_COUNT; i++)
                    {
                        // The first element is read before the count is checked, so shiwakes must
                        // hold at least one entry.
                        currentShiwakes.Add(shiwakes[currentShiwakeCount]);
                        currentShiwakeCount++;
                        if (currentShiwakeCount >= shiwakes.Count)
                        {
                            finished = true;
                            break;
                        }
                    }

                    FeedbackShiwakeClient client = new FeedbackShiwakeClient();
                    client.RequestParam.Token = authToken;
                    client.RequestParam.UniCCd = renkeiInternalCode;
                    client.RequestParam.Shiwakes = currentShiwakes;

                    client.SendRequest();

                    // Only the last request's code is kept, so the return value reflects the final
                    // batch sent.
                    finalResult = client.FinalErrCode;

                    if (client.ReturnResult != null)
                    {
                        // result adds up the counts from every request that returned a result.
                        result = result + client.ReturnResult.Count;
                    }
                    else
                    {
                        if (finalResult == KCAMErrCode.eApiOK)
                        {
                            finalResult = KCAMErrCode.eFailed;
                        }

                        // Stops at the first request without a result. Entries not yet sent are
                        // not sent, and the method returns that request's code.
                        finished = true;
                    }
                } while (!finished);
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        /// <summary>
        /// (InvoiceLinkage)請求情報連携認証 
        /// </summary>
        /// <param name="authToken">認証トークン</param>
        /// <param name="renkeiInternalCode">連携内部コード</param>
        /// <param name="result">ベリファチェック通知</param>
        /// <param name="count">メール登録件数</param>
        /// <param name="errMessage">請求情報取得エラー明細</param>
        /// <returns>実行の結果</returns>
        public KCAMErrCode RequireInvoiceLinkage(
            string authToken,
            Int64 renkeiInternalCode,
            out bool result,
            out int count,
            out string errMessage)
        {
            result = false;
            count = 0;
            errMessage = string.Empty;
            KCAMErrCode finalResult = KCAMErrCode.eFailed;

            try
            {
                // Repeats while the server sets flgaddrequest, and ends when that flag is false or
                // no result comes back.
                bool finished = false;
                do
                {
                    InvoiceLinkageClient client = new InvoiceLinkageClient();
                    client.RequestParam.Token = authToken;
                    client.RequestParam.UniCCd = renkeiInternalCode;
                    // Target and Caller are sent with the same fixed values on every request.
                    client.RequestParam.Target = 0;
                    client.RequestParam.Caller = 2;

                    client.SendRequest();

                    finalResult = client.FinalErrCode;

                    if (client.ReturnResult != null)
                    {
                        // result keeps only the latest notification, while count adds up over all
                        // calls.
                        result = client.ReturnResult.notification;
                        finished = !client.ReturnResult.flgaddrequest;
                        count = count + client.ReturnResult.count;
                    }
                    else
                    {
                        if (finalResult == KCAMErrCode.eApiOK)
                        {
                            finalResult = KCAMErrCode.eFailed;
                        }

                        finished = true;
                    }

                    if (client.RestReturn != null)
                    {
                        // errMessage keeps the last non-empty message; a later call with an empty
                        // message does not clear it.
                        if (!string.IsNullOrEmpty(client.RestReturn.ErrMessage))
                        {
                            errMessage = client.RestReturn.ErrMessage;
                        }
                    }
                } while (!finished);
            }
            catch
            {
                throw;
            }

            return finalResult;
        }

        #endregion

        /// <summary>
        /// 保存先ディレクトリとファイル名を結合し、結果が保存先ディレクトリ配下であることを確認する。
        /// </summary>
        /// <param name="directoryPath">保存先ディレクトリのパス</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>結合したパス</returns>
        private static string CombineInDirectory(string directoryPath, string fileName)
        {
            // Path.Combine returns fileName alone when it is rooted; the check below then rejects
            // it unless it lies inside the base directory.
            string filepath = Path.Combine(directoryPath, fileName);
            // An empty or null directoryPath means the current directory.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(directoryPath) ? "." : directoryPath);
            // The trailing separator stops a sibling such as C:\out2 from passing as being inside
            // C:\out.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(filepath);
            // Case-insensitive prefix check on the fully resolved path. For example, directory
            // C:\out with file ..\x.jpg resolves to C:\x.jpg, which does not start with C:\out\,
            // so an IOException is thrown and nothing is written.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("ファイル名が保存先ディレクトリの外を指しています: " + fileName);
            }

            // The combined path is returned rather than the full one, so a relative directoryPath
            // stays relative.
            return filepath;
        }

        // 分訳フィードバック1回あたりの送信件数
        private const int SHIWAKE_COUNT = 50;
    }
}
