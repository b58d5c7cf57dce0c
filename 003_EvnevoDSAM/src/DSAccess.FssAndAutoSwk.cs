/*
 * Provides DSAccess entry points that return integer status codes and pass error text through an
 * out parameter. They cover a trial-balance info lookup read from local XML files with a cache
 * update, file-exchange list and download calls, automatic journal fetch and update calls, a suito
 * master fetch and a batch-print order fetch. Each public method checks _ctx.IsAuthenticated and
 * turns exceptions into codes. The file-exchange and batch-print methods run their REST work in a
 * worker under a progress window. Inputs and results travel through instance fields that are
 * written before the worker starts and read after it ends.
 */
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.ComDef;
using Evnevo.DSAM.ComDef.FileShareService;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using Evnevo.DSAM.Web.FileShareService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        /// <summary>
        /// 試算表（新）基本情報を取得する
        /// </summary>
        /// <param name="UniKCd">対象共通ＣＤ</param>
        /// <param name="NenGetsu">年月</param>
        /// <param name="SSInfo">基本情報構造体</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>処理結果（0:正常終了  0以外:エラー）</returns>
        public int MAGetSSInfoMr2(Int64 UniKCd, int NenGetsu, out SSInfoMr2 SSInfo, out string errorMessage)
        {
            // Cleared first so the success and 903 paths leave no message. Only the exception path
            // fills it.
            errorMessage = null;

            try
            {
                // SSInfo is assigned before any early return, so the 903 and 905 paths hand back a
                // freshly constructed value and never leave the out parameter unset.
                SSInfo = new SSInfoMr2();

                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null; // エラーコード "903"
                    return 903;
                }

                var KnLst = new ObservableCollection<SSModelMr2>();

                var SS = new SSModelMr2();

                var fileMgr = new FileMgr();
                // The XML folder is resolved from the common code plus the context's AccSymbol.
                // LoadAll reads every stored entry from it into KnLst, and a failed load or an
                // empty list both end in 905.
                var folderPath = fileMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
                SS.SetXmlFolderPath(folderPath);
                if (!SS.LoadAll(out KnLst)) return 905;
                if (KnLst.Count == 0) return 905;

                var SSInfoList = SS.ToSSInfoList(KnLst);
                var chkSS = SSInfoList.Where(d => d.Nengetsu == NenGetsu).FirstOrDefault();
                // The first entry whose Nengetsu equals the requested year-month is used, so with
                // duplicates only the first counts. A Nengetsu of 0 is taken to mean nothing
                // matched and returns 905.
                if (chkSS.Nengetsu == 0) return 905;

                SSInfo = chkSS;
                // The cache gets the entry only when no cached entity has this Nengetsu yet.
                // Repeated lookups of the same month add nothing, and an existing cached entry is
                // not refreshed.
                if (!_ctx.ClinicCacheMr2.SSEntities.Any(m => m.Nengetsu == chkSS.Nengetsu))
                {
                    _ctx.ClinicCacheMr2.Add(chkSS);
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from LoadAll, the conversion or the cache, resets SSInfo
                // and returns 901. The message is the full exception text including the stack
                // trace.
                SSInfo = new SSInfoMr2();
                errorMessage = ex.ToString(); // エラーコード "901"
                return 901;
            }
            return DllTypes.RET_SUCCESS;
        }

        /// <summary>
        /// 試算表（新）基本情報を更新する
        /// </summary>
        /// <param name="UniKCd">対象共通ＣＤ</param>
        /// <param name="SSInfo">基本情報構造体</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>処理結果（0:正常終了  0以外:エラー）</returns>
        public int MAUpdateSSInfoMr2(Int64 UniKCd, ref SSInfoMr2 SSInfo, out string errorMessage)
        {
            errorMessage = null;

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null; // エラーコード "903"
                    return 903;
                }

                // The caller's value is handed to ClinicCacheMr2.Update. That call is the method's
                // only effect on success, and SSInfo is returned as it was passed in.
                _ctx.ClinicCacheMr2.Update(SSInfo);
            }
            catch (Exception ex)
            {
                // Because SSInfo is a ref parameter, a failure replaces the caller's variable with
                // a new default instance, not just the return code.
                SSInfo = new SSInfoMr2();
                errorMessage = ex.ToString(); // エラーコード "901"
                return 901;
            }
            return DllTypes.RET_SUCCESS;
        }

        #region ファイル交換システム関連

        /// <summary>
        /// Runs as the DoWork handler started by ShowProcess from FssDownloadFileList. It reads
        /// _uniKCd and posts the context credentials to the GetFileList endpoint, then overwrites
        /// the result's ErrCode with the converted code. Only on code 0 does it decrypt and
        /// deserialize the payload into _fssFileInfos, where the caller picks it up after the
        /// window closes. It finishes by logging one entry for the call.
        /// </summary>
        private void FssDownloadFileListProc(object sender, DoWorkEventArgs e)
        {
            // Cleared at the start so a failed call or a non-zero code cannot leave a list from an
            // earlier run in place.
            _fssFileInfos = null;

            try
            {
                // 通信処理
                ServicePointManagerConfig.Inst().Setup();
                // ServicePointManagerConfig setup runs before each request. The query carries
                // KikCd, user id, password and user class from _ctx, plus the common code the
                // public method stored in _uniKCd.
                FssGetFileListParam query = new FssGetFileListParam();
                query.KikCd              = ConvertUtil.ToString(_ctx.KikCd);
                query.UserId             = ConvertUtil.ToString(_ctx.UserId);
                query.Password           = ConvertUtil.ToString(_ctx.Password);
                query.UserClassification = (int)_ctx.UserClass;
                query.UniKCd             = _uniKCd;
                FssRestReturn result     = null;

                FssRestClient client     = new FssRestClient();
                String url               = ConfigHelper.Default.FssWebApiUrl + "GetFileList";
                client.Post<FssGetFileListParam>(url, query, out result);

                // The converted code replaces the server's ErrCode, and the ErrorCodeUpdateManualy
                // flag is set alongside it. Everything after this point, including e.Result and
                // the log, sees the converted value.
                Int32 resCode       = result.ToFssResultCode(false).ToInt();
                result.ErrCode      = resCode;
                result.ErrorCodeUpdateManualy= true;

                // Parsing happens only when the converted code is 0. For any other code
                // _fssFileInfos stays null.
                if (resCode == 0 && result != null) {
                    //---- 応答結果を取出す ----
                    string returnMessage = result.Result.DecryptStringAES();
                    // An empty decrypted string also leaves _fssFileInfos null, even when the code
                    // is 0. A non-empty one is deserialized as a list result, turned into an array
                    // and converted directly into the field.
                    if (!returnMessage.IsNullOrEmpty()) {
                        // ファイル一覧情報を取得
                        JsonUtil.Deserialize<FssGetFileListResult>(returnMessage).ToArray().ToFssFileInfoArray(out _fssFileInfos);
                    }
                }

                // e.Result is set before logging, so the result object is already in place if
                // writing the log throws. In that case the catch still clears _fssFileInfos and
                // rethrows.
                e.Result = result;

                //---API送受信のログ記録---
                var documentData = new SafeList<LogMgr.stLogData2>();
                // One entry per call records the time, the POST target and the final ErrCode.
                // ErrorBody holds result.Result as received, before decryption, not the decrypted
                // text.
                documentData.Add( new LogMgr.stLogData2(){
                    processTime  = DateTime.Now    //リクエスト発生時刻
                    ,processURI  = "POST " + url   //送信元
                    ,ErrorCode   = result.ErrCode  //ErrorCode
                    ,ErrorBody   = ConvertUtil.ToString(result.Result)  //ErrorBody
                });

                var LogMgr = new LogMgr();
                LogMgr.WriteLog( _ctx.ProductCd, documentData );
            }
            catch
            {
                // Clearing again on failure means no partly converted list survives for the
                // caller. The exception is then rethrown to whatever runs this handler.
                _fssFileInfos = null;
                throw;
            }
        }

        /// <summary>
        /// Download counterpart of the list worker: it reads _uniKCd and _fileId set by
        /// FssDownloadFile and posts them to the Download endpoint. PostDownloadFile writes the
        /// saved file's location into _filePath. The code is converted with ToFssResultCode(true)
        /// and stored back on the result in the same way. _filePath is kept whatever the code is;
        /// the caller copies it only when ShowProcess reports RET_SUCCESS.
        /// </summary>
        private void FssDownloadFileProc(object sender, DoWorkEventArgs e)
        {
            _filePath = null;

            try
            {
                // 通信処理
                ServicePointManagerConfig.Inst().Setup();
                FssDownloadParam query = new FssDownloadParam();
                query.KikCd              = ConvertUtil.ToString(_ctx.KikCd);
                query.UserId             = ConvertUtil.ToString(_ctx.UserId);
                query.Password           = ConvertUtil.ToString(_ctx.Password);
                query.UserClassification = (int)_ctx.UserClass;
                query.UniKCd             = _uniKCd;
                // ExpFileId is the caller's FileId passed through ConvertUtil.ToString. It is the
                // only field this query adds to the list query.
                query.ExpFileId          = ConvertUtil.ToString(_fileId);
                FssRestReturn result     = null;

                FssRestClient client     = new FssRestClient();
                String url               = ConfigHelper.Default.FssWebApiUrl + "Download";
                client.PostDownloadFile<FssDownloadParam>(url, query, out result, out _filePath);

                Int32 resCode            = result.ToFssResultCode(true).ToInt();
                result.ErrCode           = resCode;
                result.ErrorCodeUpdateManualy = true;
                e.Result = result;
                
                //---API送受信のログ記録---
                SafeList<LogMgr.stLogData2> documentData = new SafeList<LogMgr.stLogData2>();
                // Unlike the list worker, ErrorBody takes result.Result directly, without
                // ConvertUtil.ToString.
                documentData.Add( new LogMgr.stLogData2(){
                    processTime  = DateTime.Now    //リクエスト発生時刻
                    ,processURI  = "POST " + url   //送信元
                    ,ErrorCode   = result.ErrCode  //ErrorCode
                    ,ErrorBody   = result.Result   //ErrorBody
                });
                
                LogMgr LogMgr = new LogMgr();
                LogMgr.WriteLog( _ctx.ProductCd, documentData );
            }
            catch
            {
                // On failure _filePath becomes null, replacing the String.Empty that
                // FssDownloadFile preset, and the exception is rethrown.
                _filePath = null;
                throw;
            }
        }

        /// <summary>
        /// 試算表（新・蔵用）にて印刷依頼を反映するファイル一覧を取得する
        /// </summary>
        /// <param name="UniKCd">対象共通ＣＤ</param>
        /// <param name="fssFileInfos">ファイル一覧</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>処理結果（0:正常終了  0以外:エラー）</returns>
        public int FssDownloadFileList(Int64 UniKCd, out FssFileInfo[] fssFileInfos, out String errorMessage)
        {
            // Both outs are cleared up front, so the 10004 and exception paths return nulls.
            errorMessage   = null;
            fssFileInfos   = null;

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    // 10004 is this region's code for an unauthenticated context, used in place of
                    // the 903 used by the other methods. No message is set.
                    return 10004;
                }
                // The worker takes no parameters of its own, so the common code is handed over in
                // _uniKCd. Both Fss workers share this field.
                _uniKCd = UniKCd;

                // 進捗経過画面を表示
                int retCode = ShowProcess(this.FssDownloadFileListProc, _parentWnd, _progressWndText, "ダウンロード中です。しばらくお待ちください...", out errorMessage);
                // ダイアログ終了結果がOKの場合、作成結果を返します。
                if (retCode == DllTypes.RET_SUCCESS)
                {
                    // The worker's list is copied out only on RET_SUCCESS. For any other code,
                    // fssFileInfos stays null, and retCode and the message from ShowProcess are
                    // returned as they are.
                    fssFileInfos = _fssFileInfos;
                }

                return retCode;

            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                fssFileInfos = null;
                // Exceptions that escape ShowProcess itself map to 10005, with the full exception
                // text as the message.
                return 10005;
            }
        }

        /// <summary>
        /// 試算表（新・蔵用）にて印刷データをダウンロードする
        /// </summary>
        /// <param name="UniKCd">対象共通ＣＤ</param>
        /// <param name="FileId">ファイルID</param>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>処理結果（0:正常終了  0以外:エラー）</returns>
        public int FssDownloadFile(Int64 UniKCd, String FileId, out String filePath, out String errorMessage)
        {
            // filePath and _filePath start as String.Empty, so callers get an empty string rather
            // than null on the 10004 path.
            filePath       = String.Empty;
            errorMessage   = null;
            _filePath      = String.Empty;
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 10004;
                }
                _uniKCd   = UniKCd;
                // Both worker inputs must be stored before ShowProcess starts FssDownloadFileProc,
                // because the worker reads them from these fields.
                _fileId   = FileId;

                // 進捗経過画面を表示
                int retCode = ShowProcess(this.FssDownloadFileProc, _parentWnd, _progressWndText, "ダウンロード中です。しばらくお待ちください...", out errorMessage);
                // ダイアログ終了結果がOKの場合、作成結果を返します。
                if (retCode == DllTypes.RET_SUCCESS)
                {
                    // The worker's path is copied only on RET_SUCCESS. Any other code returns the
                    // empty string set at entry.
                    filePath = _filePath;
                }

                return retCode;

            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                filePath     = String.Empty;
                return 10005;
            }
        }
        #endregion
        #region 自動仕訳関連
        /// <summary>
        /// Fetches automatic journal entries through the option REST client and flattens each
        /// returned item into an AutoSwkInfoList. ImportedDates is first folded into one
        /// comma-separated string of twelve month stamps. The REST call then runs with the range
        /// and flags as given, and the JSON body is mapped field by field. Server errors come back
        /// as their ErrCode, timeouts as 907 and other failures as 901.
        /// </summary>
        public int ClinicAutoSwkGetMr2(Int64 UniKCd, Int32 DataKbn, Int32 SDate, Int32 EDate, Int32 Diff, ImportedDateInfo[] ImportedDates, Int32 arraySize,
            out AutoSwkInfoList[] AutoSwkList, out int ShiwakeGetDate, out int ShiwakeGetTime,
            int Stored, String DataGetTime,
            out string errorMessage)
        {
            // All outs are reset first. AutoSwkList stays null on every error and also when the
            // server returns an empty body with success.
            errorMessage = null;
            AutoSwkList = null;
            ShiwakeGetDate = 0;
            ShiwakeGetTime = 0;

            // documentData is passed by ref so the REST client can add its log entries to it.
            SafeList<LogMgr.stLogData> documentData = new SafeList<LogMgr.stLogData>();

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    return 903;
                }

                #region RestAPI実行
                // Keyed by TorihikiMonth. A month that appears twice in ImportedDates makes Add
                // throw, which ends in 901.
                Dictionary<Int32, String> ImportedDatesDic = new Dictionary<Int32, String>();
                foreach (ImportedDateInfo d in ImportedDates)
                {
                    // Date and time are joined, with the time padded to six digits. For example,
                    // date 12345678 with time 93005 gives "12345678093005". Date 0 with time 0
                    // gives "0000000", which has seven characters. Any result of seven characters
                    // or fewer collapses to "0".
                    String importedDate = String.Format("{0}{1:D6}", d.ShiwakeGetDate, d.ShiwakeGetTime);
                    importedDate = importedDate.Length <= 7 ? "0": importedDate;
                    ImportedDatesDic.Add(d.TorihikiMonth, importedDate);
                }

                String ImportedDates_Rest = null;
                // Months 1 to 12 are read in order, so every month must be present. A missing
                // month throws KeyNotFoundException and the call returns 901. The trailing comma
                // is trimmed, leaving exactly twelve comma-separated values.
                for (int i = 1; i <= 12; i++)
                {
                    ImportedDates_Rest += ImportedDatesDic[i].ToString() + ",";
                }
                ImportedDates_Rest = ImportedDates_Rest.TrimEnd(new char[] { ',' });

                var result = ClientFactory.CreateOptionRestClient().GetClinicAutoSwkMR2(_ctx, UniKCd, DataKbn, SDate, EDate, Diff, ImportedDates_Rest, Stored, DataGetTime, ref documentData);
                // Any code other than Succeeded becomes the method's return value, and
                // result.Result is passed out as the error message.
                if (result.ErrCode != DsamResultCode.Succeeded)
                {
                    errorMessage = result.Result;
                    return (int)result.ErrCode;
                }

                // 戻り値をJsonオブジェクトからエラーを取得する
                if (!String.IsNullOrEmpty(result.Result))
                {
                    AutoSwkValue swkValue = JsonUtil.Deserialize<AutoSwkValue>(result.Result);
                    List<AutoSwkInfoList> autoSwkInfoList = new List<AutoSwkInfoList>(); 

                    // The server's ShiwakeGetTime packs date and time into one number. Division
                    // and remainder by 1,000,000 split it, so 12345678093005 gives date 12345678
                    // and time 93005. This is the reverse of the padding used for ImportedDates.
                    ShiwakeGetDate = (int)(swkValue.ShiwakeGetTime / 1000000);
                    ShiwakeGetTime = (int)(swkValue.ShiwakeGetTime % 1000000);
                    foreach (DetailSwkData data in swkValue.Swk)
                    {
                        // Each detail merges TorihikiInfo, SwkInfo and AiocrInfo into one flat
                        // record. Every id byte array that arrives null is replaced with the bytes
                        // of Guid.Empty, so no id field in the output is null. Names, amounts and
                        // flags are copied unchanged.
                        AutoSwkInfoList swkData = new AutoSwkInfoList();
                        swkData.DataKbn = data.TorihikiInfo.DataKbn;
                        swkData.UniCd = data.TorihikiInfo.UniCd;
                        swkData.IAccDataNo = data.TorihikiInfo.IAccDataNo;
                        swkData.DenSerNo = data.TorihikiInfo.DenSerNo;
                        swkData.Status = data.TorihikiInfo.Status;
                        swkData.swkKbn = data.TorihikiInfo.SwkKbn;
                        swkData.DATT_Id = data.SwkInfo.DATT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.DATT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.DENT_SerNo = data.SwkInfo.DENT_SerNo;
                        swkData.GyoNo = data.SwkInfo.GyoNo;
                        swkData.SakujoFlag = data.SwkInfo.SakujoFlag;
                        swkData.DENT_No = data.SwkInfo.DENT_No;
                        swkData.DENT_MK = data.SwkInfo.DENT_MK;
                        swkData.DENT_TorihikiDate = data.SwkInfo.DENT_TorihikiDate;
                        swkData.DENT_TorokuDate = data.SwkInfo.DENT_TorokuDate;
                        swkData.DENT_TorokuTime = data.SwkInfo.DENT_TorokuTime;
                        swkData.DENT_TorokuUserId = data.SwkInfo.DENT_TorokuUserId;
                        swkData.DENT_DoitsuTorihikibinaiJun = data.SwkInfo.DENT_DoitsuTorihikibinaiJun;
                        swkData.ShiwakeSerNo = data.SwkInfo.ShiwakeSerNo;
                        swkData.KoshinDate = data.SwkInfo.KoshinDate;
                        swkData.KoshinTime = data.SwkInfo.KoshinTime;
                        swkData.SaishuKoshinUserId = data.SwkInfo.SaishuKoshinUserId;
                        swkData.DenpyoForm = data.SwkInfo.DenpyoForm;
                        swkData.FukusuShiwakeFlag = data.SwkInfo.FukusuShiwakeFlag;
                        swkData.ShiwakeForm = data.SwkInfo.ShiwakeForm;
                        swkData.FukugoShiwakeFlag = data.SwkInfo.FukugoShiwakeFlag;
                        swkData.FurikaeDenpyoKmkFlag = data.SwkInfo.FurikaeDenpyoKmkFlag;
                        swkData.DRKnj_KMKT_Id = data.SwkInfo.DRKnj_KMKT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.DRKnj_KMKT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.DRHoj_KMKT_Id = data.SwkInfo.DRHoj_KMKT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.DRHoj_KMKT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.DR_BMNT_Id = data.SwkInfo.DR_BMNT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.DR_BMNT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.DRKin = data.SwkInfo.DRKin;
                        swkData.DRShohizeiKin = data.SwkInfo.DRShohizeiKin;
                        swkData.DRKazeiKubun = data.SwkInfo.DRKazeiKubun;
                        swkData.DRZeiShori = data.SwkInfo.DRZeiShori;
                        swkData.DRShohizeiRate = data.SwkInfo.DRShohizeiRate;
                        swkData.DRJigyoBunrui = data.SwkInfo.DRJigyoBunrui;
                        swkData.CRKnj_KMKT_Id = data.SwkInfo.CRKnj_KMKT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.CRKnj_KMKT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.CRHoj_KMKT_Id = data.SwkInfo.CRHoj_KMKT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.CRHoj_KMKT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.CR_BMNT_Id = data.SwkInfo.CR_BMNT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.CR_BMNT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.CRKin = data.SwkInfo.CRKin;
                        swkData.CRShohizeiKin = data.SwkInfo.CRShohizeiKin;
                        swkData.CRKazeiKubun = data.SwkInfo.CRKazeiKubun;
                        swkData.CRZeiShori = data.SwkInfo.CRZeiShori;
                        swkData.CRShohizeiRate = data.SwkInfo.CRShohizeiRate;
                        swkData.CRJigyoBunrui = data.SwkInfo.CRJigyoBunrui;
                        swkData.Tekiyo = data.SwkInfo.Tekiyo;
                        swkData.Fusen1 = data.SwkInfo.Fusen1;
                        swkData.Fusen2 = data.SwkInfo.Fusen2;
                        swkData.ShiwakeSakuseiMoto = data.SwkInfo.ShiwakeSakuseiMoto;
                        swkData.Shonin = data.SwkInfo.Shonin;
                        swkData.Lock = data.SwkInfo.Lock;
                        swkData.DR_SKMT_Id = data.SwkInfo.DR_SKMT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.DR_SKMT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.CR_SKMT_Id = data.SwkInfo.CR_SKMT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.CR_SKMT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.OutputLogNo = data.SwkInfo.OutputLogNo;
                        swkData.InputLogNoHi = data.SwkInfo.InputLogNoHi;
                        swkData.InputLogNoLow = data.SwkInfo.InputLogNoLow;
                        swkData.OutputSwkNo = data.SwkInfo.OutputSwkNo;
                        swkData.InputFromNoHi = data.SwkInfo.InputFromNoHi;
                        swkData.InputFromNoLow = data.SwkInfo.InputFromNoLow;
                        swkData.OutputToNoHi = data.SwkInfo.OutputToNoHi;
                        swkData.OutputToNoLow = data.SwkInfo.OutputToNoLow;
                        swkData.OutputFlgHi = data.SwkInfo.OutputFlgHi;
                        swkData.OutputFlgLow = data.SwkInfo.OutputFlgLow;
                        swkData.TorihikiKubun = data.SwkInfo.TorihikiKubun;
                        swkData.TKYT_Id = data.SwkInfo.TKYT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.TKYT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.HJTT_Id = data.SwkInfo.HJTT_Id == null ? Guid.Empty.ToByteArray() : data.SwkInfo.HJTT_Id; //必須項目nullで格納しようとすると更新で不整合
                        swkData.Suryo = data.SwkInfo.Suryo;
                        swkData.Memo = data.SwkInfo.Memo;
                        swkData.DRKeigenFlg = data.SwkInfo.DRKeigenFlg;
                        swkData.CRKeigenFlg = data.SwkInfo.CRKeigenFlg;
                        swkData.DRKnj_KMKT_Nm = data.SwkInfo.DRKnj_KMKT_Nm;
                        swkData.DRHoj_KMKT_Nm = data.SwkInfo.DRHoj_KMKT_Nm;
                        swkData.CRKnj_KMKT_Nm = data.SwkInfo.CRKnj_KMKT_Nm;
                        swkData.CRHoj_KMKT_Nm = data.SwkInfo.CRHoj_KMKT_Nm;
                        swkData.HJTT_Nm = data.SwkInfo.HJTT_Nm;
                        swkData.DRKeikaCode = data.SwkInfo.DRKeikaCode;
                        swkData.CRKeikaCode = data.SwkInfo.CRKeikaCode;
                        swkData.EulerTekiyou = data.AiocrInfo.EulerTekiyou;
                        swkData.EulerKamokuDetail = data.AiocrInfo.EulerKamokuDetail;
                        autoSwkInfoList.Add(swkData);
                    }

                    // Output order follows the order of Swk in the response, with no sorting.
                    AutoSwkList = autoSwkInfoList.ToArray();
                }
                #endregion
            }
            catch (WebException ex)
            {
                // Only WebExceptionStatus.Timeout is told apart, as 907. Every other WebException
                // status maps to 901, the same as the general catch.
                if (ex.Status == WebExceptionStatus.Timeout)
                {
                    errorMessage = ex.ToString();
                    return 907;
                }
                else
                {
                    errorMessage = ex.ToString();
                    return 901;
                }
            }
            catch (Exception ex)
            {
                //---その他は一律「システム障害」---
                errorMessage = ex.ToString();
                return 901;
            }

            return DllTypes.RET_SUCCESS;
        }
        /// <summary>
        /// Reports imported automatic journal entries back to the server. Each ImportedSwkInfo is
        /// reduced to its DataKbn, UniCd, IAccDataNo and DenSerNo, and the list is serialized into
        /// one JSON string for UpdateClinicAutoSwkMR2. The method returns RET_SUCCESS whenever
        /// nothing throws. Anything that throws, including serialization or the REST call, becomes
        /// 901.
        /// </summary>
        public int ClinicAutoSwkUpdateMr2(Int64 UniKCd, ImportedSwkInfo[] ImportedSwkInfo, Int32 arraySize, out String errorMessage)
        {
            errorMessage = null;

            SafeList<LogMgr.stLogData> documentData = new SafeList<LogMgr.stLogData>();

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    return 903;
                }

                #region RestAPI実行
                List<ImportedSwk> importedSwkInfoList = new List<ImportedSwk>();

                foreach (ImportedSwkInfo data in ImportedSwkInfo)
                {
                    ImportedSwk request = new ImportedSwk();
                    request.DataKbn = data.DataKbn;
                    request.UniCd = data.UniCd;
                    request.IAccDataNo = data.IAccDataNo;
                    request.DenSerNo = data.DenSerNo;
                    importedSwkInfoList.Add(request);
                }
                String jsonStr = JsonUtil.SerializeToString(importedSwkInfoList);

                ClientFactory.CreateOptionRestClient().UpdateClinicAutoSwkMR2(_ctx, UniKCd, jsonStr, ref documentData);
                #endregion
            }
            catch (Exception ex)
            {
                //---その他は一律「システム障害」---
                errorMessage = ex.ToString();
                return 901;
            }

            return DllTypes.RET_SUCCESS;
        }
        #endregion
        #region 試算表スイトマスタ関連
        /// <summary>
        /// Reads the suito master rows for one Kubun through the option REST client and copies them
        /// into SuitoMasterMR2 records. Server error codes pass through with result.Result as the
        /// message. An empty body returns success with the list left null, and exceptions give 901.
        /// </summary>
        public int GetClinicSuitoMasterMr2(Int64 UniKCd, Int32 Kubun, out SuitoMasterMR2[] SuitoMasterList, out String errorMessage)
        {
            SuitoMasterList = null;
            errorMessage = null;

            SafeList<LogMgr.stLogData> documentData = new SafeList<LogMgr.stLogData>();

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    return 903;
                }

                #region RestAPI実行

                //---リクエスト発信---
                var result = ClientFactory.CreateOptionRestClient().GetClinicSuitoMasterMR2(_ctx, UniKCd, Kubun, ref documentData);
                if (result.ErrCode != DsamResultCode.Succeeded)
                {
                    errorMessage = result.Result;
                    return (int)result.ErrCode;
                }

                // 戻り値をJsonオブジェクトからエラーを取得する
                if (!String.IsNullOrEmpty(result.Result))
                {
                    SuitoMasterDataList suitoMasterDataList = JsonUtil.Deserialize<SuitoMasterDataList>(result.Result);
                    List<SuitoMasterMR2> suitoMasterList = new List<SuitoMasterMR2>();

                    foreach (SuitoMasterData data in suitoMasterDataList.DataList)
                    {
                        var suitomaster = new SuitoMasterMR2();
                        suitomaster.Kubun = data.Kubun;
                        suitomaster.JunNo = data.JunNo;
                        suitomaster.Yukou = data.Yukou;
                        suitomaster.Name = data.Name;
                        suitomaster.Kankamoku = data.Kankamoku;
                        suitomaster.Hokamoku = data.Hokamoku;
                        suitomaster.UpdateTime = data.UpdateTime;
                        suitoMasterList.Add(suitomaster);
                    }
                    // Rows are sorted by Kubun and then JunNo, whatever order the server sent. For
                    // example, (2,1), (1,3), (1,1) comes out as (1,1), (1,3), (2,1).
                    SuitoMasterList = suitoMasterList.OrderBy(x => x.Kubun).ThenBy(x => x.JunNo).ToArray();
                }
                #endregion
            }
            catch (Exception ex)
            {
                //---その他は一律「システム障害」---
                errorMessage = ex.ToString();
                return 901;
            }

            return DllTypes.RET_SUCCESS;
        }
        #endregion

        #region 一括印刷実行命令関連

        /// <summary>
        /// 試算表（新）の印刷依頼の実行命令情報の一覧を取得します
        /// </summary>
        /// <param name="Findinfo">FIND条件</param>
        /// <param name="Orders">印刷依頼の一覧</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>処理結果（0:正常終了  0以外:エラー）</returns>
        public int BPrDownloadOrders(BPR_FindInfo Findinfo, out BPR_Order[] Orders, out string errorMessage)
        {
            // The outs and _BPrOrders are cleared and _Findinfo is stored before the
            // authentication check. The worker therefore reads the filter set by this call, and
            // the 903 return happens outside the try.
            errorMessage = null;
            Orders = null;

            _BPrOrders = null;
            _Findinfo = Findinfo;
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }
            // Unlike the Fss methods, this builds its own ProgressForm instead of using
            // ShowProcess. Cancelling is disabled, and the window starts minimized when
            // _progresshide is set.
            ProgressForm progressForm = null;
            try
            {
                //---イベントの指定先をデフォルトとして渡しておく---
                progressForm = new ProgressForm();
                progressForm.ParentWnd = _parentWnd;
                progressForm.CanCancel = false;
                progressForm.ReportProgressMessage("一括印刷依頼情報を取得中です。しばらくお待ちください...");
                progressForm.Text = _progressWndText;
                progressForm.WindowState = _progresshide ? FormWindowState.Minimized : FormWindowState.Normal;

                //---処理を実行---
                progressForm.RunWorker(BPrDownloadOrdersProc);
                // After RunWorker returns, DialogResult shows how the run ended. On OK, the
                // ResultBase placed in Result supplies the return code and message. On Abort, the
                // worker's exception is wrapped in DsamException. That throw and the fallback
                // InvalidOperationException both land in the catch below and return 901.
                switch (progressForm.DialogResult)
                {
                    case DialogResult.OK:
                        var proc_result = progressForm.Result as ResultBase;

                        errorMessage = proc_result.ErrMessage;
                        Orders = _BPrOrders;
                        // Orders is copied even when ErrCode is not success. In that case the
                        // worker has set _BPrOrders to an empty array, or left it null if it
                        // caught an exception.
                        return (int)proc_result.ErrCode;

                    case DialogResult.Abort:
                        throw new DsamException("別スレッドの処理で例外が発生しました", progressForm.Error);
                }
                throw new InvalidOperationException();//ここに来ることはないだろうが……
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
            finally
            {
                // The form is disposed on every path, including the returns from inside the switch
                // and the catch.
                if (progressForm != null) progressForm.Dispose();
            }
        }

        /// <summary>
        /// rest通信で印刷依頼一覧情報を取得する
        /// </summary>
        /// <param name="sender">Senderオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void BPrDownloadOrdersProc(object sender, DoWorkEventArgs e)
        {
            // Runs inside ProgressForm.RunWorker, reads _Findinfo and stores the converted orders
            // in _BPrOrders. It always sets e.Result and catches its own exceptions, reporting
            // them as ClientException with the exception message instead of rethrowing like the
            // Fss workers.
            var outputdata = new List<BPR_Order>();
            #region 別スレッドで呼ばれる処理
            try
            {
                SafeList<LogMgr.stLogData> documentData = new SafeList<LogMgr.stLogData>();
                ServicePointManagerConfig.Inst().Setup();

                var result = ClientFactory.CreateBatchPrintRestClient().GetBatchPrintOrder(_ctx, _Findinfo, ref documentData);
                // Parsing happens only when ErrCode equals RET_SUCCESS and the body is non-empty.
                // Otherwise outputdata stays empty.
                if ((int)result.ErrCode == DllTypes.RET_SUCCESS && !string.IsNullOrEmpty(result.Result))
                {
                    var strList = JsonUtil.Deserialize<IEnumerable<BPOList>>(result.Result);
                    foreach (var item in strList)
                    {
                        var bpr = new BPR_Order();
                        bpr.OrderNo                  = item.order_no;
                        bpr.SeqNo                    = item.order_sub_no;
                        bpr.DeleteMark               = item.del_flg;
                        bpr.SCode                    = item.kik_cd.ToString();
                        bpr.SName                    = item.kik_nm;
                        bpr.JCode                    = item.kny_cd;
                        bpr.JName                    = item.kny_nm;
                        bpr.uni_k_cd                 = item.uni_k_cd;
                        bpr.complete_flg             = item.complete_flg;
                        bpr.StDate                   = item.kai_day_s;
                        bpr.EdDate                   = item.kai_day_e;
                        bpr.TargetYear               = item.target_year;
                        bpr.NumOfClients             = 1;//rest返却値に含まれてない項目
                        bpr.NumOfMonths              = item.month_count;//rest返却値がstring
                        bpr.StartOfMonths            = item.month_s;
                        bpr.EndOfMonths              = item.month_e;
                        bpr.OrderDateTime            = item.order_print_day;
                        bpr.PrintDateTime            = item.print_day;
                        bpr.OrderKind                = item.order_type;
                        bpr.OrderDetail              = item.order_detail;
                        bpr.State                    = item.order_status;
                        bpr.State2                   = 0;//rest返却値に含まれてない項目
                        bpr.PrintTimes               = item.print_count;
                        bpr.OutputCount              = item.output_count;
                        bpr.OrderCount               = item.form_print_count;
                        // ReportMap is the concatenated text of 31 form status values in this
                        // fixed order, from reserve0 through form_status_30. For example, statuses
                        // 1, 0 and 2 for the first three forms start the string with "102".
                        // Positions match forms only while each value renders as one character.
                        var CharList =
                            item.form_status_reserve0.ToString() +
                            item.form_status_GL_cover_shokokai.ToString() +
                            item.form_status_GL_cover_jigyosho.ToString() +
                            item.form_status_GL.ToString() +
                            item.form_status_SL.ToString() +
                            item.form_status_BSPL_A4Y.ToString() +
                            item.form_status_BT_A4Y.ToString() +
                            item.form_status_BRFS.ToString() +
                            item.form_status_IEB.ToString() +
                            item.form_status_MR.ToString() +
                            item.form_status_TaxList.ToString() +
                            item.form_status_FS.ToString() +
                            item.form_status_CF.ToString() +
                            item.form_status_BRFS_OCR.ToString() +
                            item.form_status_IEB_OCR.ToString() +
                            item.form_status_BSPL_A3Y.ToString() +
                            item.form_status_BT_A3Y.ToString() +
                            item.form_status_17.ToString() +
                            item.form_status_18.ToString() +
                            item.form_status_19.ToString() +
                            item.form_status_20.ToString() +
                            item.form_status_21.ToString() +
                            item.form_status_22.ToString() +
                            item.form_status_23.ToString() +
                            item.form_status_24.ToString() +
                            item.form_status_25.ToString() +
                            item.form_status_26.ToString() +
                            item.form_status_27.ToString() +
                            item.form_status_28.ToString() +
                            item.form_status_29.ToString() +
                            item.form_status_30.ToString();
                        bpr.ReportMap                = CharList;
                        // The four totals are set to zero here, and nothing in this method fills
                        // them.
                        bpr.TotalOfClients           = 0;
                        bpr.TotalOfMonths            = 0;
                        bpr.TotalOfOutputReports     = 0;
                        bpr.TotalOfOrderReports      = 0;
                        bpr.PrintNum_reserve0        = item.printnum_reserve0;
                        bpr.PrintNum_GL_cover_shokokai = item.printnum_GL_cover_shokokai;
                        bpr.PrintNum_GL_cover_jigyosho = item.printnum_GL_cover_jigyosho;
                        bpr.PrintNum_GL              = item.printnum_GL;
                        bpr.PrintNum_SL              = item.printnum_SL;
                        bpr.PrintNum_BSPL_A4Y        = item.printnum_BSPL_A4Y;
                        bpr.PrintNum_BT_A4Y          = item.printnum_BT_A4Y;
                        bpr.PrintNum_BRFS            = item.printnum_BRFS;
                        bpr.PrintNum_IEB             = item.printnum_IEB;
                        bpr.PrintNum_MR              = item.printnum_MR;
                        bpr.PrintNum_TaxList         = item.printnum_TaxList;
                        bpr.PrintNum_FS              = item.printnum_FS;
                        bpr.PrintNum_CF              = item.printnum_CF;
                        bpr.PrintNum_BRFS_OCR        = item.printnum_BRFS_OCR;
                        bpr.PrintNum_IEB_OCR         = item.printnum_IEB_OCR;
                        bpr.PrintNum_BSPL_A3Y        = item.printnum_BSPL_A3Y;
                        bpr.PrintNum_BT_A3Y          = item.printnum_BT_A3Y;
                        bpr.PrintNum_17              = item.printnum_17;
                        bpr.PrintNum_18              = item.printnum_18;
                        bpr.PrintNum_19              = item.printnum_19;
                        bpr.PrintNum_20              = item.printnum_20;
                        bpr.PrintNum_21              = item.printnum_21;
                        bpr.PrintNum_22              = item.printnum_22;
                        bpr.PrintNum_23              = item.printnum_23;
                        bpr.PrintNum_24              = item.printnum_24;
                        bpr.PrintNum_25              = item.printnum_25;
                        bpr.PrintNum_26              = item.printnum_26;
                        bpr.PrintNum_27              = item.printnum_27;
                        bpr.PrintNum_28              = item.printnum_28;
                        bpr.PrintNum_29              = item.printnum_29;
                        bpr.PrintNum_30              = item.printnum_30;
                        outputdata.Add(bpr);
                    }
                }
                // Assigned even when nothing was parsed, so a non-success reply leaves an empty
                // array rather than null.
                _BPrOrders = outputdata.ToArray<BPR_Order>();
                // SimpleResult carries the server's ErrCode and body. BPrDownloadOrders returns
                // them as its code and errorMessage.
                e.Result = new SimpleResult()
                {
                    ErrCode = result.ErrCode,
                    ErrMessage = result.Result
                };
            }
            catch (Exception ex)
            {
                //---例外発生---
                e.Result = new SimpleResultOp(DsamResultCode.ClientException, ex.Message);
            }
            #endregion
        }
        #endregion
    }
}
