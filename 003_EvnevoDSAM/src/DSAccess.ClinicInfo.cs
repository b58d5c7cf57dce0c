/*
 * Provides integer-coded entry points over clinic records. They read local XML files, stage edits
 * in the session's clinic cache, ask the server for a lock date, send transfer data, download
 * report files and send document packages. Read methods load a model collection from the
 * institution folder, turn it into structs, filter by date and add unseen items to
 * _ctx.ClinicCache. Update methods only write the given value into that cache. Each download is
 * split into a public method, which stores its arguments in shared fields, and a ShowProcess
 * worker that gets a URL from the server, streams it to a temp file and moves it to the target
 * path. FileSend runs a start, document and end sequence and sends a cancel end when that sequence
 * stops after start.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using AsyncOperation = System.ComponentModel.AsyncOperation;
using BackgroundWorker = System.ComponentModel.BackgroundWorker;

namespace Evnevo.DSAM
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net;
    using System.Threading;
    using System.Web;
    using Evnevo.DSAM.ClinicEntities;
    using Evnevo.DSAM.ClinicModels;
    using Evnevo.DSAM.ClinicStructs;
    using Evnevo.DSAM.Constants;
    using Evnevo.DSAM.Extensions;
    using Evnevo.DSAM.Mgrs;
    using Evnevo.DSAM.Utilities;
    using Evnevo.DSAM.Web;

    /// <summary>
    /// コンポーネントインターフェースクラス
    /// </summary>
    public partial class DSAccess : IDSAccess
    {
        // ===============================
        // メソッド
        // ===============================
        /// <summary>
        /// コンポーネントI/F 仁医の医事クラウドデータ転送 DSから返戻復活リストを取得
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="SDate">診療年月開始</param>
        /// <param name="EDate">診療年月終了</param>
        /// <param name="MRInfos">返戻復活リストを返す(MAGetMRInfo構造体)</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：取得完了, 901：処理中一般エラー, 903：認証エラー, 905：データなし</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAGetMRInfoList(long UniKCd, int SDate, int EDate,
                                            out ClinicStructs.MRInfo[] MRInfos,
                                            out string errorMessage)
        {
            // Codes follow the summary. 903 means not authenticated. 905 means the file does not
            // load, holds no models or has nothing in range. 901 means an exception, returned with
            // its full text in errorMessage.
            errorMessage = null;
            MRInfos = null;
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    MRInfos = null;
                    errorMessage = null;
                    return 903;
                }
                var fMgr = new FileMgr();
                var fldPath = fMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
                var model = new MRModel();
                model.SetXmlFolderPath(fldPath);
                var models = new ObservableCollection<MRModel>();
                if (!model.LoadAll(out models))
                {
                    return 905;
                }
                if (models.Count == 0)
                {
                    return 905;
                }

                var result = model.ToMRInfoList(models);
                // The range filter applies only when both bounds are positive. Passing 0 for
                // either bound returns every record in the file.
                if (SDate > 0 && EDate > 0)
                    result = result.Where(m => m.Nengappi >= SDate && m.Nengappi <= EDate).ToArray();
                if (result.Length == 0)
                {
                    MRInfos = null;
                    return 905;
                }

                //取得できた場合はXmlDataを処理
                MRInfos = result;

                // A record is added to the cache only when no cached month has the same Nengappi.
                // Repeated calls therefore add no duplicates, and an entry already in the cache,
                // edited or not, is not replaced by the file version.
                foreach (var mrInfo in result)
                {
                    if (!_ctx.ClinicCache.MRMonthEntities.Any(m => m.Nengappi == mrInfo.Nengappi))
                    {
                        _ctx.ClinicCache.Add(mrInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                MRInfos = null;
                errorMessage = ex.ToString();
                return 901;
            }
            return 0;
        }

        /// <summary>
        /// ｺﾝﾎﾟｰﾈﾝﾄI/F    ・・・・・仁医の医事クラウドデータ転送　DSから医療記録ﾃﾞｰﾀを日単位に取得する
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="Date">日付</param>
        /// <param name="MRInfo">医療データー覧を返す(MAGetMRInfo構造体)</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：取得完了, 901：処理中一般エラー, 903：認証エラー, 905：データなし</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAGetMRInfo(long UniKCd, int Date, out ClinicStructs.MRInfo MRInfo, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                // MRInfo is assigned first so the out parameter has a value on every return path,
                // including 903 and 905.
                MRInfo = new ClinicStructs.MRInfo();
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                var models = new ObservableCollection<MRModel>();
                var model = new MRModel();
                var fMgr = new FileMgr();
                string fldPath = fMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
                model.SetXmlFolderPath(fldPath);
                if (!model.LoadAll(out models))
                {
                    return 905;
                }
                if (models.Count == 0)
                {
                    return 905;
                }

                var result = model.ToMRInfoList(models);
                // A missing match is detected by a Nengappi of 0, which relies on the default
                // value having a zero date. As a result, a Date argument of 0 always returns 905.
                var chkMR = result.Where(m => m.Nengappi == Date).FirstOrDefault();
                if (chkMR.Nengappi == 0)
                {
                    return 905;
                }

                MRInfo = chkMR;

                if (!_ctx.ClinicCache.MRMonthEntities.Any(m => m.Nengappi == chkMR.Nengappi))
                {
                    _ctx.ClinicCache.Add(chkMR);
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                MRInfo = new ClinicStructs.MRInfo();
                return 901;
            }
            return 0;
        }

        /// <summary>
        /// ｺﾝﾎﾟｰﾈﾝﾄI/F    ・・・・・仁医の医事クラウドデータ転送　DSに変更のあった医療記録ﾃﾞｰﾀをｱｯﾌﾟﾛｰﾄﾞする
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="MRInfo">変更した医療データを渡す(MRModel構造体)</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：取得完了, 901：処理中一般エラー, 903：認証エラー</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAUpdateMRInfo(long UniKCd, ref ClinicStructs.MRInfo MRInfo, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // Only the in-memory cache changes here; nothing is written to file or server. On
                // an exception, the caller's ref argument is replaced with a newly constructed
                // value.
                _ctx.ClinicCache.Update(MRInfo);
            }
            catch (Exception ex)
            {
                MRInfo = new ClinicStructs.MRInfo();
                errorMessage = ex.ToString();
                return 901;
            }

            return 0;
        }

        /// <summary>
        /// ｺﾝﾎﾟｰﾈﾝﾄI/F    ・・・・・仁医の医事クラウドデータ転送　DSから健診ﾃﾞｰﾀを取得する
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="Nengetsu">年月</param>
        /// <param name="BHDInfo">健診情報を返す(BHDInfo構造体)</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：取得完了, 901：処理中一般エラー, 903：認証エラー, 905：データなし</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAGetBHDInfo(long UniKCd, int Nengetsu, out ClinicStructs.BHDInfo BHDInfo, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                BHDInfo = new ClinicStructs.BHDInfo();
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                var models = new ObservableCollection<BHDModel>();
                var model = new BHDModel();

                var fMgr = new FileMgr();
                string fldPath = fMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
                model.SetXmlFolderPath(fldPath);
                if (!model.LoadAll(out models))
                {
                    return 905;
                }
                if (models.Count == 0)
                {
                    return 905;
                }

                var result = model.ToBHDInfoList(models);
                // The lookup is keyed by Nengetsu. A Nengetsu of 0 cannot be found, because 0 is
                // the value that signals no match.
                var chkBHD = result.Where(b => b.Nengetsu == Nengetsu).FirstOrDefault();
                if (chkBHD.Nengetsu == 0)
                {
                    return 905;
                }

                BHDInfo = chkBHD;

                // An item is cached only if no BHD entry with the same Nengetsu is already cached,
                // so an earlier edit made through MAUpdateBHDInfo is kept.
                if (!_ctx.ClinicCache.BHDEntities.Any(m => m.Nengetsu == chkBHD.Nengetsu))
                {
                    _ctx.ClinicCache.Add(chkBHD);
                }
            }
            catch (Exception ex)
            {
                BHDInfo = new ClinicStructs.BHDInfo();
                errorMessage = ex.ToString();
                return 901;
            }
            return 0;
        }

        /// <summary>
        /// ｺﾝﾎﾟｰﾈﾝﾄI/F    ・・・・・仁医の医事クラウドデータ転送　DSと変更のあった健診ﾃﾞｰﾀをｱｯﾌﾟﾛｰﾄﾞする
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="BHDInfo">変更した健診データを渡す(BHDInfo構造体)</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：取得完了, 901：処理中一般エラー, 903：認証エラー</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAUpdateBHDInfo(long UniKCd, ref ClinicStructs.BHDInfo BHDInfo, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // Like the other update methods, this touches only the cache and returns 0 once
                // the cache accepts the value.
                _ctx.ClinicCache.Update(BHDInfo);
            }
            catch (Exception ex)
            {
                BHDInfo = new ClinicStructs.BHDInfo();
                errorMessage = ex.ToString();
                return 901;
            }

            return 0;
        }


        /// <summary>
        /// ｺﾝﾎﾟｰﾈﾝﾄI/F    ・・・・・仁医の医事クラウドデータ転送　DSから団体ﾃﾞｰﾀを取得する
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="Nengetsu">年月</param>
        /// <param name="DDInfo">団体情報を返す(MAGetDD構造体)</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：取得完了, 901：処理中一般エラー, 903：認証エラー, 905：データなし</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAGetDDInfo(long UniKCd, int Nengetsu, out ClinicStructs.DDInfo DDInfo, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                DDInfo = new ClinicStructs.DDInfo();
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                var models = new ObservableCollection<DDModel>();
                var model = new DDModel();

                var fMgr = new FileMgr();
                string fldPath = fMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
                model.SetXmlFolderPath(fldPath);
                if (!model.LoadAll(out models))
                {
                    return 905;
                }
                if (models.Count == 0)
                {
                    return 905;
                }

                var result = model.ToDDInfoList(models);
                // The same zero-means-missing rule applies to DD records keyed by Nengetsu.
                var chkDD = result.Where(d => d.Nengetsu == Nengetsu).FirstOrDefault();
                if (chkDD.Nengetsu == 0)
                {
                    return 905;
                }

                DDInfo = chkDD;

                if (!_ctx.ClinicCache.DDEntities.Any(m => m.Nengetsu == chkDD.Nengetsu))
                {
                    _ctx.ClinicCache.Add(chkDD);
                }
            }
            catch (Exception ex)
            {
                DDInfo = new ClinicStructs.DDInfo();
                errorMessage = ex.ToString();
                return 901;
            }
            return 0;
        }

        /// <summary>
        /// ｺﾝﾎﾟｰﾈﾝﾄI/F    ・・・・・仁医の医事クラウドデータ転送　DSと変更のあった団体ﾃﾞｰﾀをｱｯﾌﾟﾛｰﾄﾞする
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="DDInfo">変更した団体データを渡す(MagetDD構造体)</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：取得完了, 901：処理中一般エラー, 903：認証エラー</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAUpdateDDInfo(long UniKCd, ref ClinicStructs.DDInfo DDInfo, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                _ctx.ClinicCache.Update(DDInfo);
            }
            catch (Exception ex)
            {
                DDInfo = new ClinicStructs.DDInfo();
                errorMessage = ex.ToString();
                return 901;
            }
            return 0;
        }

        /// <summary>
        /// ｺﾝﾎﾟｰﾈﾝﾄI/F    ・・・・・仁医の医事クラウドデータ転送　患者ｶﾅ補正 DS の探索新規書換基準日（青日付）を返却する
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="Shinkobi">DSの探索新規書換基準日（青日付）を返す</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：取得完了, 901：処理中一般エラー, 903：認証エラー, その他：サーバのエラーコード</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAGetShinkobi(long UniKCd, out int Shinkobi, out string errorMessage)
        {
            // Shinkobi starts at 0, so every error return reports 0 along with the error code.
            errorMessage = null;
            Shinkobi = 0;
            var logList = new SafeList<LogMgr.stLogData>();
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                var restClient = ClientFactory.CreateOptionRestClient();

                // When the server call fails, its own code and message are returned, and no local
                // lookup takes place.
                SimpleResultOp result = restClient.GetClinicLock(_ctx, UniKCd, ref logList);

                if (result.ErrCode != DsamResultCode.Succeeded)
                {
                    errorMessage = result.Result;
                    return (int)result.ErrCode;
                }

                if (!string.IsNullOrEmpty(result.Result))
                {
                    // From the lock list, only the entry whose TblKB equals the string form of
                    // MRData is used. Its NewLckDate becomes the starting value, which stays 0
                    // when there is no such entry or the result is empty.
                    var clinicLock = JsonUtil.Deserialize<IEnumerable<ClinicLock>>(result.Result)
                        .FirstOrDefault(l => l.TblKB == ClinicTable.MRData.ToStringExt());
                    if (clinicLock != null)
                        Shinkobi = clinicLock.NewLckDate;
                }

                //処理月の開始日より以降でサーバのXMLで編集されている中で最新日付と比較し、新しい方を返却する
                var fMgr = new FileMgr();
                string fldPath = fMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
                var model = new MRModel();
                model.SetXmlFolderPath(fldPath);
                var models = new ObservableCollection<MRModel>();
                // If the local MR file does not load, the method still returns 0 and reports only
                // the server date.
                if (!model.LoadAll(out models))
                {
                    return 0;
                }

                // Locked Koma days are gathered across all local months, and the latest one is
                // taken. The larger of that day's integer form and the server value is returned,
                // so a local lock newer than the server's date wins.
                var dayLock = models.SelectMany(a => a.Koma).Where(a => a.Lock)
                    .OrderByDescending(a => a.Date)
                    .FirstOrDefault();

                if (dayLock != null)
                {
                    int dt = dayLock.Date.ToInt();
                    if (dt > Shinkobi)
                    {
                        Shinkobi = dt;
                    }
                }

            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
            finally
            {
                // The log is written in the finally, so success, server failure and exception
                // paths are all recorded.
                LogMgr logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logList);
            }

            return 0;
        }

        /// <summary>
        /// コンポーネントI/F 仁医の医事クラウドデータ転送 DSから振込依頼ﾃﾞｰﾀを添付ファイル付きで転送する
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="BNFInfos">添付ファイル付き振込データ</param>
        /// <param name="arraySize">添付ファイル付き振込データ数</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：成功, 9xx：エラー</returns>
        /// <remarks>2013.02.12 v3.0.0.0</remarks>
        public int MAUploadBNFInfo(long UniKCd, ClinicStructs.BNFInfo[] BNFInfos, int arraySize, out string errorMessage)
        {
            // errorMessage starts as an empty string rather than null. The authentication failure
            // path resets it to null.
            errorMessage = string.Empty;
            var logList = new SafeList<LogMgr.stLogData>();

            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // When the converted list is empty, the method returns 0 without contacting the
                // server.
                var bnfInfoList = BNFInfos.ToBNFList();

                if (bnfInfoList.Count == 0)
                {
                    return 0;
                }

                //返戻内容情報一覧をJSONで転送する
                var json = JsonUtil.SerializeToString(bnfInfoList);

                var restClient = ClientFactory.CreateOptionRestClient();

                var result = restClient.UpdateBenefitSend(_ctx, UniKCd, json, ref logList);

                // The server's result text is returned as errorMessage even on success, and its
                // ErrCode is cast directly to the return value.
                errorMessage = result.Result;
                return (int)result.ErrCode;
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                // A log entry naming UpdateBenefitSend is added so the finally block writes the
                // failure to the log along with any entries from the call.
                logList.Add(new LogMgr.stLogData()
                {
                    processTime = DateTime.Now,
                    ErrorMessage = ex.Message,
                    ErrorMethod = "UpdateBenefitSend"
                });
                return 901;
            }
            finally
            {
                LogMgr logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logList);
            }
        }

        /// <summary>
        /// コンポーネントI/F 仁医の医事クラウドデータ転送 DSから臨床指標データをcsvファイルで取得する
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="SDate">年月開始</param>
        /// <param name="EDate">年月終了</param>
        /// <param name="PopulationKind">集計世代　0：男性全体、１：女性全体、２：男性前期、３：男性後期、４：女性前期、５：女性後期</param>
        /// <param name="FilePath">保存するローカルファイル名をフルパスで設定する。すでにファイルが存在する場合は上書きする。</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：成功, 903：認証エラー, 9xx：エラー</returns>
        /// <remarks>2014.09.22 v3.3.0.0</remarks>
        public int MADownloadClinicGraph(long UniKCd, long SDate, long EDate, long PopulationKind, string FilePath, out string errorMessage)
        {
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                // The arguments go into instance fields because the worker receives only sender
                // and event args. A later call on the same instance overwrites them. SDate and
                // EDate travel on _ctx rather than as arguments to the server call.
                this._uniKCd = UniKCd;

                _ctx.SDate = SDate;
                _ctx.EDate = EDate;
                _populationKind = PopulationKind;
                this._filePath = FilePath;

                return ShowProcess(MADownloadClinicGraphProc, _parentWnd, _progressWndText, "ダウンロード中です。しばらくお待ちください...", out errorMessage);
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
        }
        
        private void MADownloadClinicGraphProc(Object sender, DoWorkEventArgs e)
        {
            // The server call returns a download URL in Result, and its log entries are written
            // right away, before the file transfer starts.
            var restClient = ClientFactory.CreateOptionRestClient();

            var logList = new SafeList<LogMgr.stLogData>();
            var result = restClient.DownloadClinicDataFile(_ctx, _uniKCd, _populationKind, ref logList);
            LogMgr logMgr = new LogMgr();
            logMgr.WriteLog(_ctx.ProductCd, logList);

            // A failed server result becomes the worker result, and nothing is written to disk.
            if (result.ErrCode != DsamResultCode.Succeeded)
            {
                e.Result = result;
                return;
            }

            // GetTempFileName creates an empty file. The download goes there first, so a failed
            // transfer leaves the existing target untouched. The catch deletes the temp file and
            // rethrows.
            string tempFile = Path.GetTempFileName();
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(result.Result);
                // The configured timeout is converted to milliseconds; a 60-second setting becomes
                // 60000.
                request.Timeout = (int)ConfigHelper.Default.Timeout.TotalMilliseconds;
                using (var reader = new BinaryReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    using (var writer = new BinaryWriter(new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.None)))
                    {
                        while (true)
                        {
                            // ReadBytes returns up to 1024 bytes, fewer near the end and an empty
                            // array at end of stream, which ends the loop.
                            byte[] buffer = reader.ReadBytes(1024);
                            if (buffer.Length == 0)
                            {
                                break;
                            }
                            writer.Write(buffer);
                        }
                    }
                }
            }
            catch
            {
                File.Delete(tempFile);
                throw;
            }

            // An existing target's attributes are read before it is deleted and are reapplied to
            // the moved file, so an attribute such as Hidden survives the replacement. After the
            // move, the temp path no longer exists, and File.Delete on a missing file does not
            // throw.
            if (File.Exists(_filePath))
            {
                FileAttributes attributes = File.GetAttributes(_filePath);
                File.Delete(_filePath);
                File.Move(tempFile, _filePath);
                File.SetAttributes(_filePath, attributes);
                File.Delete(tempFile);
            }
            else
            {
                // Both Delete calls in this branch find no file and do not throw; the move places
                // the download at the target path.
                File.Delete(_filePath);
                File.Move(tempFile, _filePath);
                File.Delete(tempFile);
            }

            // Success carries an empty result string; the caller receives the code mapped by
            // ShowProcess.
            e.Result = new SimpleResultOp()
            {
                ErrCode = DsamResultCode.Succeeded,
                Result = string.Empty
            };
        }

        /// <summary>
        /// コンポーネントI/F 仁医の医事クラウドデータ転送 DSからｺﾝﾌﾟ保健指導ﾀｰﾑｼｰﾄﾃﾞｰﾀをﾀﾞｳﾝﾛｰﾄﾞする(OP機能)
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="SDate">年月開始</param>
        /// <param name="EDate">年月終了</param>
        /// <param name="PopulationKind">集計世代　0：男性全体、１：女性全体、２：男性前期、３：男性後期、４：女性前期、５：女性後期</param>
        /// <param name="FilePath">ダウンロードファイルパス</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：成功, 903：認証エラー, 901：:失敗</returns>
        /// <remarks>2019.03.20 v5.5.0.0</remarks>
        public int MADownloadComp3TermSheet(long UniKCd, long SDate, long EDate, long PopulationKind, string FilePath, out string errorMessage)
        {
            // Setup matches MADownloadClinicGraph, but the worker calls the Comp3 endpoint.
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                this._uniKCd = UniKCd;

                _ctx.SDate = SDate;
                _ctx.EDate = EDate;
                _populationKind = PopulationKind;
                this._filePath = FilePath;

                return ShowProcess(MADownloadComp3TermSheetProc, _parentWnd, _progressWndText, "ダウンロード中です。しばらくお待ちください...", out errorMessage);
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
        }

        private void MADownloadComp3TermSheetProc(Object sender, DoWorkEventArgs e)
        {
            var restClient = ClientFactory.CreateOptionRestClient();

            var logList = new SafeList<LogMgr.stLogData>();
            // This worker differs from the graph worker only in the endpoint called. The URL
            // download, temp file and replace steps are identical, so a change to one usually
            // applies to all three workers.
            var result = restClient.DownloadComp3TermSheet(_ctx, _uniKCd, _populationKind, ref logList);
            LogMgr logMgr = new LogMgr();
            logMgr.WriteLog(_ctx.ProductCd, logList);

            if (result.ErrCode != DsamResultCode.Succeeded)
            {
                e.Result = result;
                return;
            }

            string tempFile = Path.GetTempFileName();
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(result.Result);
                request.Timeout = (int)ConfigHelper.Default.Timeout.TotalMilliseconds;
                using (var reader = new BinaryReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    using (var writer = new BinaryWriter(new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.None)))
                    {
                        while (true)
                        {
                            byte[] buffer = reader.ReadBytes(1024);
                            if (buffer.Length == 0)
                            {
                                break;
                            }
                            writer.Write(buffer);
                        }
                    }
                }
            }
            catch
            {
                File.Delete(tempFile);
                throw;
            }

            // Here too the target's attributes are restored after the replace, and a missing
            // target skips that step.
            if (File.Exists(_filePath))
            {
                FileAttributes attributes = File.GetAttributes(_filePath);
                File.Delete(_filePath);
                File.Move(tempFile, _filePath);
                File.SetAttributes(_filePath, attributes);
                File.Delete(tempFile);
            }
            else
            {
                File.Delete(_filePath);
                File.Move(tempFile, _filePath);
                File.Delete(tempFile);
            }

            e.Result = new SimpleResultOp()
            {
                ErrCode = DsamResultCode.Succeeded,
                Result = string.Empty
            };
        }


        /// <summary>
        /// コンポーネントI/F 仁医の医事クラウドデータ転送 DSからコンプ3ｶ月シートﾃﾞｰﾀを　ﾀﾞｳﾝﾛｰﾄﾞする(OP機能)
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="EDate">年月終了</param>
        /// <param name="FilePath">ダウンロードファイルパス</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：成功, 903：認証エラー, 901：失敗</returns>
        /// <remarks>2019.03.20 v5.5.0.0</remarks>
        public int MADownloadComp5TermSheet(long UniKCd, long EDate, string FilePath, out string errorMessage)
        {
            // Only EDate is set on _ctx. SDate keeps whatever value an earlier call left there.
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    return 903;
                }

                this._uniKCd = UniKCd;

                _ctx.EDate = EDate;
                this._filePath = FilePath;

                return ShowProcess(MADownloadComp5TermSheetProc, _parentWnd, _progressWndText, "ダウンロード中です。しばらくお待ちください...", out errorMessage);
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
        }


        private void MADownloadComp5TermSheetProc(Object sender, DoWorkEventArgs e)
        {
            var restClient = ClientFactory.CreateOptionRestClient();

            var logList = new SafeList<LogMgr.stLogData>();
            // The Comp5 endpoint takes no population kind; the rest of the worker follows the
            // graph worker step by step.
            var result = restClient.DownloadComp5TermSheet(_ctx, _uniKCd, ref logList);
            LogMgr logMgr = new LogMgr();
            logMgr.WriteLog(_ctx.ProductCd, logList);

            if (result.ErrCode != DsamResultCode.Succeeded)
            {
                e.Result = result;
                return;
            }

            string tempFile = Path.GetTempFileName();
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(result.Result);
                request.Timeout = (int)ConfigHelper.Default.Timeout.TotalMilliseconds;
                using (var reader = new BinaryReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    using (var writer = new BinaryWriter(new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.None)))
                    {
                        while (true)
                        {
                            byte[] buffer = reader.ReadBytes(1024);
                            if (buffer.Length == 0)
                            {
                                break;
                            }
                            writer.Write(buffer);
                        }
                    }
                }
            }
            catch
            {
                File.Delete(tempFile);
                throw;
            }

            // Both replace branches behave as in the graph worker.
            if (File.Exists(_filePath))
            {
                FileAttributes attributes = File.GetAttributes(_filePath);
                File.Delete(_filePath);
                File.Move(tempFile, _filePath);
                File.SetAttributes(_filePath, attributes);
                File.Delete(tempFile);
            }
            else
            {
                File.Delete(_filePath);
                File.Move(tempFile, _filePath);
                File.Delete(tempFile);
            }

            e.Result = new SimpleResultOp()
            {
                ErrCode = DsamResultCode.Succeeded,
                Result = string.Empty
            };
        }

        /// <summary>
        /// コンポーネントI/F 仁医の医事クラウドデータ転送 DSから添付ファイル(郵送書類)を送信する
        /// </summary>
        /// <param name="UniKCd">機関コード</param>
        /// <param name="FileInfos">ファイル情報一覧をファイル１件づつ構造体文字列配列に格納する</param>
        /// <param name="arraysize">指定したファイル情報一覧のサイズを整数で指定する</param>
        /// <param name="Zippath">送るファイル名をフルパスで指定する</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0：成功, 901：失敗, その他：サーバのエラーコード</returns>
        /// <remarks>2020.02.09 v5.6.0.0</remarks>
        public int FileSend(long UniKCd, DsamPDFFileInfo[] FileInfos, int arraysize, string Zippath, out string errorMessage)
        {
            errorMessage = null;

            // Each entry's four fields are copied into fInfo, and that list is serialized as JSON
            // alongside the zip bytes.
            var infoList = new List<fInfo>();
            foreach (var fileInfo in FileInfos)
            {
                var f = new fInfo()
                {
                    no = fileInfo.no,
                    fName = fileInfo.fName,
                    fSize = fileInfo.fSize,
                    pageNo = fileInfo.pageNo,
                };
                infoList.Add(f);
            }
            //Uploadを中断する場合にキャンセルEndを送信する必要がある
            bool requireUploadEndCancel = false;
            // fsGuid is filled by FileSendStart. If that call throws, fsGuid stays null and is
            // passed as-is to the cancel call in the catch.
            string fsGuid = null;
            using (var helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient))
            {
                try
                {
                    // The flag is set right after start and cleared right after end. It is
                    // therefore still true only when start succeeded but the document or end step
                    // did not, which is the case the cancel block below handles.
                    var result = helper.Client.FileSendStart(out fsGuid, _ctx, UniKCd)
                            .ContinueIfSucceeded(() =>
                            {
                                //アップロード開始に成功したのでCancelEnd送信フラグをON
                                requireUploadEndCancel = true;
                            })
                            .ContinueIfSucceeded(() =>
                            {
                                //stringで同時送信する場合にデータ量が2GBをオーバーする場合があるのでbyte配列に変更
                                var fileDatas = File.ReadAllBytes(Zippath);
                                // The zip file is read fully into memory and sent as bytes in one
                                // call, together with the JSON file list.
                                var json = JsonUtil.SerializeToString(infoList);
                                return helper.Client.FileSendDoc(fsGuid, json, fileDatas);
                            })
                            .ContinueIfSucceeded(() =>
                            {
                                return helper.Client.FileSendEnd(fsGuid, UploadMode.Update);
                            })
                            .ContinueIfSucceeded(() =>
                            {
                                //Endに成功したのでCancelEnd送信フラグをOFF
                                requireUploadEndCancel = false;
                                // The login parameter is built by hand as JSON, with each value
                                // escaped by JavaScriptStringEncode. It includes the session
                                // password, and the whole string is passed through Encrypt and
                                // then URL-encoded for the query string.
                                string guidParam = "\"guid\":\"" + HttpUtility.JavaScriptStringEncode(fsGuid) + "\"";
                                string kikCdParam = "\"kikCd\":\"" + HttpUtility.JavaScriptStringEncode(_ctx.KikCd.ToString()) + "\"";
                                string userIdParam = "\"userId\":\"" + HttpUtility.JavaScriptStringEncode(_ctx.UserId) + "\"";
                                string passwordParam = "\"password\":\"" + HttpUtility.JavaScriptStringEncode(_ctx.Password) + "\"";
                                string param = "{" + guidParam + "," + kikCdParam + "," + userIdParam + "," + passwordParam + "}";
                                param = HttpUtility.UrlEncode(Encrypt(param));

                                UriBuilder u = new UriBuilder(ConfigHelper.Default.WebPortalUrl + @"FileSendLogin/MA1Login?param=" + param);
                                // Process.Start opens the portal URL with the system's default
                                // handler.
                                Process.Start(u.Uri.AbsoluteUri);
                            });
                    // After a failed document or end step, a cancel end is sent. If the cancel
                    // also fails, its result replaces the original error.
                    if (requireUploadEndCancel)
                    {
                        //アップロード処理で何かエラーが起こった場合、サーバ側にアップロード処理を終了するように伝える
                        SimpleResult canceled = helper.Client.FileSendEnd(fsGuid, UploadMode.Cancel);
                        if (canceled.ErrCode != DsamResultCode.Succeeded)
                        {
                            //終了に失敗した場合には終了できなかったエラーを通知する
                            result = canceled;
                        }
                    }
                    var code = result.ErrCode;
                    errorMessage = result.ErrMessage;
                    return (int)code;
                }
                catch (Exception ex)
                {
                    //クライアント通信内部でエラーが起こった場合現在のクライアントを破棄し、
                    helper.ReleaseClient();
                    // The cancel is sent on a newly created client. It is sent even when start
                    // never succeeded, so fsGuid may be null here.
                    try
                    {
                        //新しくクライアントを生成したのち、アップロード処理を終了するように伝える
                        helper.Client.FileSendEnd(fsGuid, UploadMode.Cancel);
                    }
                    catch (Exception innerEx)
                    {
                        // A failed cancel reports its own exception text instead of the first
                        // exception's.
                        errorMessage = innerEx.ToString();
                        return 901;
                    }
                    // When the cancel succeeds, the first exception's full text is returned with
                    // 901.
                    errorMessage = ex.ToString();
                    return 901;
                }
            }
        }
    }
}
