/*
 * Moves clinic data between the option REST service and local XML files in the clinic's common
 * folder, with a server-side exclusion lock around the transfers. MADownloadClinicData and
 * MAUploadClinicData store the clinic code, folder, dates and sync mode in instance fields, then
 * pass MADownloadOptionProc or MAUploadProc to ShowProcess; both procedures read those fields.
 * Download takes the lock, merges month (MR) data and calls GetClinicCommitList for BHD and DD.
 * Upload uses CheckClinicExclusion to confirm that this user holds the lock, sends all three sets
 * in parallel, and releases the lock only when every set succeeds. The cancel, check, save and
 * delete methods return 0 on success and 901 with the exception text on a caught exception.
 */
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Evnevo.DSAM.ClinicWeb;
using System.Collections.ObjectModel;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {

        /// <summary>
        /// Upload worker. Service codes are put in e.Result instead of being thrown. A
        /// CancelledException sets e.Cancel, while timeouts and worker exceptions leave the method
        /// as exceptions.
        /// </summary>
        private void MAUploadProc(object sender, DoWorkEventArgs e)
        {
            if (!(sender is ProgressForm)) throw new ArgumentException("sender");

            var handles = new List<AutoResetEvent>();

            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();

            try
            {
                //排他
                bool IsExist;
                string errorMessage;
                // The lock check runs first. A failed check is reported with its code. When this
                // user holds no lock, the upload is skipped and reported as success.
                int result = this.CheckClinicExclusion(_uniKCd, out IsExist, out errorMessage);
                if (result != 0)
                {
                    e.Result = new SimpleResultOp { ErrCode = result.ToDsamResultCode(), Result = errorMessage };
                    return;
                }
                if (!IsExist)
                {
                    e.Result = new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = errorMessage };
                    return;
                }

                // There are three callbacks, one per table. They share results, exceptions and
                // logdatas, and each sets the event it receives in finally.
                var taskMethods = new List<WaitCallback>();
                var exceptions = new SafeList<Exception>();
                var results = new SafeList<ResultBaseOp>();

                taskMethods.Add((arg) =>
                {
                    var h = (AutoResetEvent)arg;

                    try
                    {
                        //本体から 月集計を取得
                        var mrModel = new MRModel();
                        mrModel.SetXmlFolderPath(_ctx.OptionFolderPath);

                        ObservableCollection<MRModel> mrColl;
                        mrModel.LoadAll(out mrColl);

                        // With no local months no request is made. A success result is recorded,
                        // so the fault scan later finds nothing for this table.
                        if (mrColl == null || mrColl.Count == 0)
                        {
                            //通信確認のため、空データを送る
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            return;
                        }
                        var listMAMonth = new List<MAMonth>();

                        // Months are flattened into info records and converted one by one. If that
                        // yields nothing, the same no-request success path applies.
                        var mrInfo = mrModel.ToMRInfoList(mrColl);
                        foreach (var item in mrInfo)
                        {
                            listMAMonth.Add(item.ToMAMonth());
                        }

                        if (listMAMonth.Count == 0)
                        {
                            //通信確認のため、空データを送る
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            return;
                        }


                        string param = JsonUtil.SerializeToString(listMAMonth);

                        var client = ClientFactory.CreateOptionRestClient();

                        // The whole month list goes to the service in one request as a JSON array.
                        var resultMonth = client.UpdateClinicMonthData(_ctx, _uniKCd, param, ref logdatas);
                        results.Add(resultMonth);

                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        h.Set();
                    }
                });
                taskMethods.Add((arg) =>
                {
                    var h = (AutoResetEvent)arg;

                    try
                    {
                        var client = ClientFactory.CreateOptionRestClient();

                        //本体から コミットデータを取得
                        var bhdModel = new BHDModel();
                        bhdModel.SetXmlFolderPath(_ctx.OptionFolderPath);

                        ObservableCollection<BHDModel> bhdColl;
                        bhdModel.LoadAll(out bhdColl);

                        // A null or empty local commit file is handled like the empty month case:
                        // no request, only a success result.
                        if (bhdColl == null || bhdColl.Count == 0)
                        {
                            //通信確認のため、空データを送る
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            return;
                        }
                        var listMa = new List<MABHD>();
                        foreach (var item in bhdColl)
                        {
                            // Each local row is mapped for the service. Date becomes an integer, a
                            // true Lock becomes 1 and anything else 0, and each slip number is
                            // wrapped in its own DenSerNoList entry. A null local list stays null.
                            var ma = new MABHD
                            {
                                Date = item.Date.ToInt(),
                                Lock = item.Lock == true ? 1 : 0,
                                IAccDataNo = item.IAccDataNo
                            };
                            if (item.DenSerNoList != null)
                            {
                                ma.DenSerNoList = new List<ClinicEntities.DenSerNoList>();
                                foreach (var dsn in item.DenSerNoList)
                                {
                                    ma.DenSerNoList.Add(new ClinicEntities.DenSerNoList { DenSerNo = dsn });
                                }
                            }

                            listMa.Add(ma);
                        }

                        if (listMa.Count == 0)
                        {
                            //通信確認のため、空データを送る
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            return;
                        }

                        string param = JsonUtil.SerializeToString(listMa);

                        var resultCommit = client.UpdateClinicCommitData(_ctx, _uniKCd, param, ref logdatas);
                        results.Add(resultCommit);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        h.Set();
                    }
                });
                // Tax (DD) callback. It maps rows the same way as the commit callback and sends
                // them with UpdateClinicTaxData.
                taskMethods.Add((arg) =>
                {
                    var h = (AutoResetEvent)arg;
                    try
                    {
                        var client = ClientFactory.CreateOptionRestClient();

                        //本体から 消費税データを取得
                        var ddModel = new DDModel();
                        ddModel.SetXmlFolderPath(_ctx.OptionFolderPath);

                        ObservableCollection<DDModel> ddColl;
                        ddModel.LoadAll(out ddColl);

                        if (ddColl == null || ddColl.Count == 0)
                        {
                            //通信確認のため、空データを送る
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            return;
                        }
                        var listMa = new List<MADD>();
                        foreach (var item in ddColl)
                        {
                            var ma = new MADD
                            {
                                Date = item.Date.ToInt(),
                                Lock = item.Lock == true ? 1 : 0,
                                IAccDataNo = item.IAccDataNo
                            };
                            if (item.DenSerNoList != null)
                            {
                                ma.DenSerNoList = new List<ClinicEntities.DenSerNoList>();
                                foreach (var dsn in item.DenSerNoList)
                                {
                                    ma.DenSerNoList.Add(new ClinicEntities.DenSerNoList { DenSerNo = dsn });
                                }
                            }

                            listMa.Add(ma);
                        }

                        if (listMa.Count == 0)
                        {
                            //通信確認のため、空データを送る
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            return;
                        }


                        string param = JsonUtil.SerializeToString(listMa);

                        var resultCommit = client.UpdateClinicTaxData(_ctx, _uniKCd, param, ref logdatas);
                        results.Add(resultCommit);

                        //正常処理の場合、排他解除してFormを閉じるのでここでは解除しない
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        h.Set();
                    }
                });

                // clinic各テーブルの処理
                foreach (var item in taskMethods)
                {
                    // Each callback gets its own event, created before the callback is queued.
                    var h = new AutoResetEvent(false);
                    handles.Add(h);
                    ThreadPool.QueueUserWorkItem(item, h);

                }
                //終了待ち
                var waitHandles = handles.ToArray();
                // Waits for all three callbacks, for up to the configured timeout plus 20 seconds.
                if (!WaitHandle.WaitAll(waitHandles, ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20))))
                {
                    //別スレッドが処理中のためハンドルは閉じない
                    handles.Clear();
                    throw new TimeoutException("wait timeout");
                }

                // Exceptions take priority over error results. Only the first exception is
                // wrapped, and it is not caught in this method.
                if (exceptions.Count > 0)
                {
                    throw new DsamException("別スレッドの処理で例外が発生しました", exceptions[0]);
                }
                // A nonzero code from any table ends the upload here, before the release, so the
                // lock stays held.
                var faultResult = results.FirstOrDefault(item => item.ErrCode != 0);
                if (faultResult != null)
                {
                    e.Result = faultResult;
                    return;
                }

                {
                    //処理成功

                    //排他解除
                    var cancelResult = ClientFactory.CreateOptionRestClient().CancelExclusion(_ctx, _uniKCd, SyncMode.Update, ref logdatas);
                    // The lock is released only after every table has succeeded. A failed release
                    // is reported with its own result even though the data was already sent.
                    if (cancelResult.ErrCode != 0)
                    {
                        e.Result = cancelResult;
                    }
                    else
                    {
                        e.Result = new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null };
                    }
                }
            }
            catch (CancelledException)
            {
                //form内からthrow
                e.Cancel = true;
            }
            finally
            {
                LogMgr logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logdatas);

                // Closes the events unless the timeout path cleared the list.
                handles.ForEach(item => item.Close());
            }
        }

        /// <summary>
        /// Releases this user's lock on the clinic without uploading. A failed lock check returns
        /// its code, and a lock not held by this user counts as success with nothing to release.
        /// </summary>
        public int MACancelClinicData(long UniKCd, out string errorMessage)
        {
            errorMessage = null;

            bool IsExist = false;
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();

            //排他
            int exResult = this.CheckClinicExclusion(UniKCd, out IsExist, out errorMessage);
            if (exResult != 0)
            {
                return exResult;
            }

            //自分の排他がなかった
            if (!IsExist)
            {
                return 0;
            }
            try
            {
                //排他解除
                var cancelResult = ClientFactory.CreateOptionRestClient().CancelExclusion(_ctx, UniKCd, SyncMode.Update, ref logdatas);
                if (cancelResult.ErrCode != 0)
                {
                    errorMessage = cancelResult.Result;
                    return (int)cancelResult.ErrCode;
                }
                else
                {
                    return 0;
                }

            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                // 901 is the catch-all code, with the full exception text in errorMessage.
                return 901;
            }
            finally
            {
                LogMgr logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logdatas);
            }
        }

        /// <summary>
        /// Works out whether _ctx.UserId holds the option lock for UniKCd. It returns 0 with
        /// IsExist set, a service error code with its message, or 901 when any step throws.
        /// </summary>
        public int CheckClinicExclusion(long UniKCd, out bool IsExist, out string errorMessage)
        {
            errorMessage = null;
            IsExist = false;

            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            var handles = new List<AutoResetEvent>();
            try
            {

                var taskMethods = new List<WaitCallback>();
                var exceptions = new SafeList<Exception>();
                var results = new SafeList<ResultBase>();
                // All three callbacks fill this store at the same time with users, Kanyo users and
                // exclusion records. It is then passed to ExclusionHelper.
                MasterCacheService store = new MasterCacheService();

                taskMethods.Add((arg) =>
                {
                    var h = (AutoResetEvent)arg;
                    try
                    {
                        var result = ClientFactory.CreateRestClient().GetUserList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, ref logdatas);
                        // Users are added only on success, but the result is recorded either way,
                        // so a failure code is reported after the wait.
                        if (result.ErrCode == DsamResultCode.Succeeded)
                        {
                            foreach (var record in result.UserList)
                            {
                                store.Add(record.ToUser());
                            }
                        }
                        results.Add(result);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData { processTime = DateTime.Now, ErrorMessage = ex.Message, ErrorMethod = "GetUserList" });
                    }
                    finally
                    {
                        h.Set();
                    }
                });
                taskMethods.Add((arg) =>
                {
                    var h = (AutoResetEvent)arg;
                    try
                    {
                        var result = ClientFactory.CreateRestClient().GetKanyoUserList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, ref logdatas);
                        if (result.ErrCode == DsamResultCode.Succeeded)
                        {
                            foreach (var record in result.KanyoUserList)
                            {
                                store.Add(record.ToKanyoUser());
                            }
                        }
                        results.Add(result);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData { processTime = DateTime.Now, ErrorMessage = ex.Message, ErrorMethod = "GetKanyoUserList" });
                    }
                    finally
                    {
                        h.Set();
                    }
                });
                taskMethods.Add((arg) =>
                {
                    var h = (AutoResetEvent)arg;
                    try
                    {
                        //Option用の排他情報を取得
                        SimpleResultOp result = ClientFactory.CreateOptionRestClient().GetOptionExclusionList(_ctx, 15, ref logdatas);

                        // A failure or an empty body records the service code and message and adds
                        // no exclusion records. Unless that code counts as a fault, IsExist
                        // therefore ends up false.
                        if (!(result.ErrCode == DsamResultCode.Succeeded && !string.IsNullOrEmpty(result.Result)))
                        {
                            results.Add(new SimpleResult { ErrCode = result.ErrCode, ErrMessage = result.Result });
                            return;
                        }
                        foreach (var record in JsonUtil.Deserialize<IEnumerable<OptionExclusion>>(result.Result))
                        {
                            store.Add(record);
                        }
                        results.Add(new SimpleResult { ErrCode = result.ErrCode, ErrMessage = string.Empty });
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData { processTime = DateTime.Now, ErrorMessage = ex.Message, ErrorMethod = "GetExclusionList" });
                    }
                    finally
                    {
                        h.Set();
                    }
                });

                foreach (var item in taskMethods)
                {
                    var h = new AutoResetEvent(false);
                    handles.Add(h);
                    ThreadPool.QueueUserWorkItem(item, h);
                }
                // Waits on each event in turn with no timeout, so the total wait is set by the
                // slowest callback.
                foreach (var item in handles)
                {
                    item.WaitOne();
                }

                if (exceptions.Count > 0)
                {
                    // Thrown inside the try, so the catch below turns it into 901 with the
                    // exception text.
                    throw new DsamException("別スレッドの処理で例外が発生しました", exceptions[0]);
                }
                var faultResult = results.FirstOrDefault(item => item.ErrCode != 0);
                if (faultResult != null)
                {
                    errorMessage = faultResult.ErrMessage;
                    return (int)faultResult.ErrCode;
                }

                var helper = new ExclusionHelper();
                // The helper is initialized from the gathered store under the key made from
                // ProductCode.MA followed by "1", before the locks for the clinic are looked up.
                helper.OptionInitialize(store, ProductCode.MA.ToString() + "1");

                var infos = helper.GetExclusionInfos(UniKCd);
                if (infos != null)
                {
                    // True only when some lock entry for UniKCd carries the current user's ID. A
                    // null result leaves IsExist false, and the method still returns 0.
                    IsExist = infos.Any(a => a.UserId == _ctx.UserId);
                }

                return 0;
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                logdatas.Add(new LogMgr.stLogData { processTime = DateTime.Now, ErrorMessage = ex.Message, ErrorMethod = "GetOptionExclusionList" });
                return 901;
            }
            finally
            {
                LogMgr logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logdatas);

                handles.ForEach(item => item.Close());
            }

        }

        /// <summary>
        /// Writes the server values cached in _ctx.ClinicCache back into the clinic's local MR, BHD
        /// and DD files. Each section runs only when its cache has entries. It loads the whole
        /// file, patches the matching rows and saves everything; cached entries with no local match
        /// are skipped. If a later section throws, the earlier sections are already saved and the
        /// method returns 901.
        /// </summary>
        public int MASaveClinicData(long UniKCd, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                var fileMgr = new FileMgr();
                var clinicFolderPath = fileMgr.GetCommonPath(UniKCd, _ctx.AccSymbol);

                #region 個人情報本体
                if (_ctx.ClinicCache.MRMonthEntities != null && _ctx.ClinicCache.MRMonthEntities.Count() > 0)
                {
                    var model = new MRModel();
                    ObservableCollection<MRModel> aoTDMRModel = new ObservableCollection<MRModel>();
                    model.SetXmlFolderPath(clinicFolderPath);
                    model.LoadAll(out aoTDMRModel);

                    foreach (var mrinfo in _ctx.ClinicCache.MRMonthEntities)
                    {

                        // Nengappi is a yyyyMMdd day, so dividing by 100 drops the day (20240315
                        // becomes 202403) to compare with the month model's ID. A month missing
                        // locally makes IndexOf return -1, and the entry is skipped.
                        var mdlTDMRModel = aoTDMRModel.FirstOrDefault(m => m.ID == (mrinfo.Nengappi / 100));
                        var index = aoTDMRModel.IndexOf(mdlTDMRModel);
                        if (index < 0) continue;

                        mdlTDMRModel.SetXmlFolderPath(clinicFolderPath);

                        var dtMRHead = mrinfo.Nengappi.ToDateTime();
                        // Every koma dated that exact day receives the same data number, lock and
                        // slip numbers.
                        var DaysList = mdlTDMRModel.Koma.Where(k => k.Date == dtMRHead).ToList();
                        for (int i = 0; i < DaysList.Count(); i++)
                        {
                            KomaModel komaModel = DaysList[i];
                            int ii = mdlTDMRModel.Koma.IndexOf(komaModel);
                            if (ii < 0) continue;

                            komaModel.IAccDataNo = mrinfo.TorikomiIAccDataNo;
                            // Any nonzero MeisaiLock counts as locked here. The BHD and DD
                            // sections lock only on exactly 1.
                            komaModel.Lock = mrinfo.MeisaiLock != 0;

                            // With no incoming slip numbers the existing DenSerNoList is kept.
                            // Otherwise it is replaced by the nonzero numbers only.
                            if (mrinfo.TorikomiDenSerNo == null || mrinfo.TorikomiDenSerNo.Length == 0)
                                continue; //別処理の場合もある

                            komaModel.DenSerNoList.Clear();
                            foreach (var dsn in mrinfo.TorikomiDenSerNo.Where(a => a != 0))
                            {
                                komaModel.DenSerNoList.Add(dsn);
                            }
                            mdlTDMRModel.Koma[ii] = komaModel;
                        }

                        #region 月末の時は
                        // Month-end entries also carry batch data, which replaces the batch fields
                        // entirely. A null batch list leaves the batch slip list empty.
                        if (dtMRHead.IsLastDayOfMonth())
                        {
                            //月末のバッチ情報はここ
                            mdlTDMRModel.BatchIAccDataNo = mrinfo.BatchTorikomiIAccDataNo;
                            mdlTDMRModel.BatchLock = (mrinfo.BatchMeisaiLock != 0);
                            mdlTDMRModel.BatchDenSerNoList.Clear();
                            if (mrinfo.BatchTorikomiDenSerNo != null)
                            {
                                foreach (var bdsn in mrinfo.BatchTorikomiDenSerNo.Where(a => a != 0))
                                {
                                    mdlTDMRModel.BatchDenSerNoList.Add(bdsn);
                                }
                            }
                        }
                        #endregion
                        aoTDMRModel[index] = mdlTDMRModel;
                    }

                    model.SaveAll(aoTDMRModel);
                }
                #endregion 個人情報本体

                #region コミット
                if (_ctx.ClinicCache.BHDEntities != null && _ctx.ClinicCache.BHDEntities.Count() > 0)
                {
                    var model = new BHDModel();
                    ObservableCollection<BHDModel> aoTDBHDModel = new ObservableCollection<BHDModel>();
                    model.SetXmlFolderPath(clinicFolderPath);
                    model.LoadAll(out aoTDBHDModel);

                    foreach (var bhdinfo in _ctx.ClinicCache.BHDEntities)
                    {
                        // BHD rows are matched by comparing their Date with Nengetsu converted to
                        // a date.
                        var mdlTDBHDModel = aoTDBHDModel.FirstOrDefault(b => b.Date == bhdinfo.Nengetsu.ToDateTime());
                        var index = aoTDBHDModel.IndexOf(mdlTDBHDModel);
                        if (index < 0) continue;

                        // Unlike the MR section, the slip list is cleared even when the incoming
                        // list is null.
                        mdlTDBHDModel.DenSerNoList.Clear();
                        if (bhdinfo.TorikomiDenSerNo != null)
                        {
                            foreach (var dsn2 in bhdinfo.TorikomiDenSerNo.Where(a => a != 0))
                            {
                                mdlTDBHDModel.DenSerNoList.Add(dsn2);
                            }
                        }
                        mdlTDBHDModel.IAccDataNo = bhdinfo.TorikomiIAccDataNo;
                        mdlTDBHDModel.Lock = bhdinfo.MeisaiLock == 1;
                        aoTDBHDModel[index] = mdlTDBHDModel;

                    }

                    model.SaveAll(aoTDBHDModel);
                }
                #endregion コミット

                #region 消費税
                // The DD file gets the same matching, slip replacement and lock rule as the commit
                // section.
                if (_ctx.ClinicCache.DDEntities != null && _ctx.ClinicCache.DDEntities.Count() > 0)
                {
                    var model = new DDModel();
                    ObservableCollection<DDModel> aoTDDDModel = new ObservableCollection<DDModel>();
                    model.SetXmlFolderPath(clinicFolderPath);
                    model.LoadAll(out aoTDDDModel);

                    foreach (var ddinfo in _ctx.ClinicCache.DDEntities)
                    {
                        var mdlTDDDModel = aoTDDDModel.FirstOrDefault(b => b.Date == ddinfo.Nengetsu.ToDateTime());
                        var index = aoTDDDModel.IndexOf(mdlTDDDModel);
                        if (index < 0) continue;

                        mdlTDDDModel.DenSerNoList.Clear();
                        if (ddinfo.TorikomiDenSerNo != null)
                        {
                            foreach (var dsn2 in ddinfo.TorikomiDenSerNo.Where(a => a != 0))
                            {
                                mdlTDDDModel.DenSerNoList.Add(dsn2);
                            }
                        }
                        mdlTDDDModel.IAccDataNo = ddinfo.TorikomiIAccDataNo;
                        mdlTDDDModel.Lock = ddinfo.MeisaiLock == 1;
                        aoTDDDModel[index] = mdlTDDDModel;

                    }
                    model.SaveAll(aoTDDDModel);
                }
                #endregion 消費税

                return 0;
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }


        }

        public int MADeleteClinicData(long UniKCd, out string errorMessage)
        {
            errorMessage = null;

            try
            {
                var fileMgr = new FileMgr();
                // Removes the clinic's whole common folder through FileMgr.
                fileMgr.DeleteCommonDir(UniKCd, _ctx.AccSymbol);
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return 901;
            }
            return 0;
        }

        /// <summary>
        /// クリニックデータ（MR・BHD・DD）をダウンロードし、ローカルの XML に取り込みます。
        /// </summary>
        public int MADownloadClinicData(long UniKCd, int SDate, int EDate, out string errorMessage)
        {
            errorMessage = null;
            FileMgr mgr = new FileMgr();
            string productDir = mgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
            // A folder that cannot be resolved stops the download before any field is changed.
            if (string.IsNullOrEmpty(productDir)) { return (int)MARetcode.MAError; }

            // These fields are the hand-off to MADownloadOptionProc and GetClinicCommitList.
            // Update mode skips the IsSynced marking there, and the dates bound every server
            // request.
            _syncMode = SyncMode.Update;
            _ctx.OptionFolderPath = productDir;
            _ctx.SDate = SDate;
            _ctx.EDate = EDate;
            _uniKCd = UniKCd;
            return ShowProcess(new DoWorkEventHandler(MADownloadOptionProc), _parentWnd, _progressWndText, "クリニックデータをダウンロード中です。しばらくお待ちください...", out errorMessage);
        }

        /// <summary>
        /// クリニックデータダウンロード処理（排他を取り、月次一覧を MR に、確定・入金一覧を BHD・DD に取り込む）
        /// </summary>
        /// <param name="sender">処理元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void MADownloadOptionProc(object sender, DoWorkEventArgs e)
        {
            // Rejects any sender other than a ProgressForm.
            if (!(sender is ProgressForm)) { throw new ArgumentException(nameof(sender)); }
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            try
            {
                // Takes the clinic lock first. A lock this user already holds is accepted, and any
                // other failure ends the run with that result. The lock is not released here;
                // MAUploadProc or MACancelClinicData releases it.
                ClinicEntities.Sync sync = new ClinicEntities.Sync { SyncMode = 1 };
                string val = JsonUtil.SerializeToString(sync);
                SimpleResultOp excRr = ClientFactory.CreateOptionRestClient().SendClinicExclusion(_ctx, _uniKCd, val, ref logdatas);
                if (excRr.ErrCode != DsamResultCode.Succeeded && excRr.ErrCode != DsamResultCode.LockedMyself)
                {
                    e.Result = excRr;
                    return;
                }

                // 月次（MR）
                MRModel mrMdl = new MRModel();
                mrMdl.SetXmlFolderPath(_ctx.OptionFolderPath);
                ObservableCollection<MRModel> mrs;
                mrMdl.LoadAll(out mrs);
                // A missing file is treated as an empty month list, so the merge below can add
                // every server month.
                if (mrs == null) { mrs = new ObservableCollection<MRModel>(); }
                int date, edate;
                // For MR the range is the context SDate–EDate set by MADownloadClinicData,
                // unchanged.
                this.GetDataTerm(RangeCode.MR, out date, out edate);
                RestClientOp restClient = ClientFactory.CreateOptionRestClient();
                SimpleResultOp result = restClient.GetClinicMonthList(_ctx, _uniKCd, date, edate, ref logdatas);
                if (result.ErrCode == DsamResultCode.Succeeded && !string.IsNullOrEmpty(result.Result))
                {
                    foreach (MRMonth webmonth in JsonUtil.Deserialize<IEnumerable<MRMonth>>(result.Result).OrderBy(m => m.Date))
                    {
                        MRModel webMR = webmonth.ToMRModel();
                        webMR.SetXmlFolderPath(_ctx.OptionFolderPath);
                        // Server months are applied in date order and matched to local months by
                        // ID.
                        MRModel mror = mrs.FirstOrDefault(m => m.ID == webMR.ID);
                        int idx = mrs.IndexOf(mror);
                        if (idx < 0)
                        {
                            //ローカルに年月が無ければ追加
                            mrs.Add(webMR);
                        }
                        else
                        {
                            //ローカルに無い日・午前午後を追加
                            foreach (KomaModel chkkm in webMR.Koma)
                            {
                                // Only koma IDs absent locally are added. Local koma that already
                                // exist, with their lock and slip data, are never overwritten by
                                // the server copy.
                                if (!mror.Koma.Any(k => k.ID == chkkm.ID))
                                {
                                    mror.Koma.Add(chkkm);
                                }
                            }
                            mrs[idx] = mror;
                        }
                    }
                }
                // The file is saved even when the request failed, rewriting the loaded (or empty)
                // local set before the error is returned.
                mrMdl.SaveAll(mrs);
                if (result.ErrCode != DsamResultCode.Succeeded)
                {
                    e.Result = result;
                    return;
                }

                // 確定（BHD）・入金（DD）
                this.GetClinicCommitList(_ctx.OptionFolderPath);

                // Reached only when GetClinicCommitList returns normally. Its exceptions bypass
                // this handler's catch and leave after the log is written.
                e.Result = new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = string.Empty };
            }
            catch (CancelledException)
            {
                // Sets e.Cancel and leaves e.Result unset.
                e.Cancel = true;
            }
            finally
            {
                LogMgr logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logdatas);
            }
        }

        /// <summary>
        /// ローカルのクリニックデータ（MR・BHD・DD）をアップロードします。
        /// </summary>
        public int MAUploadClinicData(long UniKCd, out string errorMessage)
        {
            errorMessage = null;
            //ユーザID、クリニック、ログインIDが取れなかったら認証エラー
            if (!_ctx.IsAuthenticated)
            {
                // Returned before any folder or field is touched.
                return (int)MARetcode.MAAuthError;
            }

            FileMgr mgr = new FileMgr();
            string productDir = mgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
            // Sets the folder and clinic code that MAUploadProc reads and passes on to
            // CheckClinicExclusion and the upload calls.
            _ctx.OptionFolderPath = productDir;
            _uniKCd = UniKCd;
            return ShowProcess(new DoWorkEventHandler(MAUploadProc), _parentWnd, _progressWndText, "クリニックデータをアップロード中です。しばらくお待ちください...", out errorMessage);
        }
    }
}
