/*
 * Uploads locally stored clinic data to a web service and fetches master lists back from it. The
 * DoWork handler first checks the clinic's exclusion state. It then runs five thread-pool jobs;
 * each loads one kind of XML-backed model from the option folder, converts it to upload entities,
 * serializes them to JSON and posts them through a REST client. The jobs record into shared
 * thread-safe result and exception lists and signal their own AutoResetEvent, and the handler
 * combines those outcomes before cancelling the exclusion. The two getter methods check
 * authentication, fetch JSON, copy and sort it into arrays, and return int codes with 0 for
 * success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.ClinicStructs;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;

#pragma warning disable 618

namespace Evnevo.DSAM
{
    using static LogMgr;

	partial class DSAccess
	{
        /// <summary>
        /// Background-worker body: e.Result ends up as a SimpleResultOp or as the first failing
        /// ResultBaseOp, and a CancelledException sets e.Cancel instead. Log entries gathered
        /// across every call are written once at the end, whatever path exits.
        /// </summary>
        private void MAUploadProcMr2(object sender, DoWorkEventArgs e)
        {
            // This check runs before the try block, so a wrong sender throws without reaching the
            // finally; at that point there are no handles to close and no logs to write.
            if (!(sender is ProgressForm f))
            {
                throw new ArgumentException("sender");
            }

            // Declared outside the try so the finally block can close every handle created, on
            // success, early return or exception.
            var hlist = new List<AutoResetEvent>();
            // One log list is shared by the exclusion cancel and all five jobs, which pass it by
            // ref to their client calls; it is flushed in the finally block.
            var logdatas = new SafeList<stLogData>();
            try
            {
                // 排他チェック
                var (exclusion, infoOut) = (false, string.Empty);
                // A nonzero code from the exclusion check is converted with ToDsamResultCode and
                // returned together with infoOut, so no upload is started.
                var errCode = CheckClinicExclusion(_uniKCd, out exclusion, out infoOut);
                if (errCode != 0)
                {
                    e.Result = new SimpleResultOp { ErrCode = errCode.ToDsamResultCode(), Result = infoOut };
                    return;
                }
                // When the check reports false, the method returns success with infoOut and
                // uploads nothing; the uploads only run when exclusion comes back true.
                if (!exclusion)
                {
                    e.Result = new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = infoOut };
                    return;
                }

                // Each WaitCallback receives its AutoResetEvent as the state argument, which is
                // why every job begins by casting arg.
                var funcs = new List<WaitCallback>();
                // SafeList is used for both outcome lists because the jobs add to them
                // concurrently from pool threads.
                var exceptions = new SafeList<Exception>();
                var results = new SafeList<ResultBaseOp>();

                // Month data job: models go through ToMRInfoList and then ToMAMonth before being
                // serialized and sent with UpdateClinicMonthDataMr2.
                funcs.Add(arg =>
                {
                    var waitHandle = (AutoResetEvent)arg;
                    try
                    {
                        var m = new MRModelMr2();
                        m.SetXmlFolderPath(_ctx.OptionFolderPath);
                        var modelList = new ObservableCollection<MRModelMr2>();
                        // LoadAll replaces modelList through the out parameter, so the collection
                        // created above is only a placeholder; a null result is handled by the
                        // check below.
                        m.LoadAll(out modelList);

                        // アップロード用データ準備
                        if (modelList == null || modelList.Count == 0)
                        {
                            // Having no local data still adds a success result, so the later scan
                            // over results treats this job as passed without contacting the
                            // server.
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                        }
                        else
                        {
                            var list = new List<MAMonthMr2>();
                            var infoList = m.ToMRInfoList(modelList);
                            foreach (var item in infoList)
                            {
                                list.Add(item.ToMAMonth());
                            }

                            // ToMRInfoList can yield no entries even when modelList is not empty;
                            // in that case the job reports success without sending a request.
                            if (list.Count == 0)
                            {
                                results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            }
                            else
                            {
                                // json変換
                                var p = list.SerializeToString();

                                // Web サーバーに対して通信を行い、MA を更新する
                                var client = ClientFactory.CreateOptionRestClient();
                                // The client call returns a ResultBaseOp whose ErrCode decides
                                // later whether the whole upload is reported as failed.
                                var r = client.UpdateClinicMonthDataMr2(_ctx, _uniKCd, p, ref logdatas);
                                results.Add(r);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        // The event is set in finally so that a job that throws still releases
                        // WaitAll instead of leaving it blocked until the timeout.
                        waitHandle.Set();
                    }
                });
                // Commit data job: BHD models are mapped field by field into MABHD_MR2 entities
                // and sent with UpdateClinicCommitDataMr2.
                funcs.Add(arg =>
                {
                    var waitHandle = (AutoResetEvent)arg;
                    try
                    {
                        var client = ClientFactory.CreateOptionRestClient();

                        var m = new BHDModelMr2();
                        m.SetXmlFolderPath(_ctx.OptionFolderPath);
                        var modelList = new ObservableCollection<BHDModelMr2>();
                        m.LoadAll(out modelList);

                        // アップロード用データ準備
                        if (modelList == null || modelList.Count == 0)
                        {
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                        }
                        else
                        {
                            var list = new List<MABHD_MR2>();
                            foreach (var item in modelList)
                            {
                                // Date is converted with ToInt, and Lock becomes 1 only when it
                                // equals true; any other value, including null on a nullable flag,
                                // becomes 0.
                                var entity = new MABHD_MR2
                                {
                                    Date = item.Date.ToInt(),
                                    Lock = item.Lock == true ? 1 : 0,
                                    IAccDataNo = item.IAccDataNo
                                };

                                // When the source list is null, DenSerNoList stays unset on the
                                // entity. An empty source list produces an empty list, so null and
                                // empty stay distinguishable in the JSON.
                                if (item.DenSerNoList != null)
                                {
                                    entity.DenSerNoList = new List<DenSerNoList>();
                                    foreach (var denSerNo in item.DenSerNoList)
                                    {
                                        entity.DenSerNoList.Add(new DenSerNoList { DenSerNo = denSerNo });
                                    }
                                }

                                list.Add(entity);
                            }

                            if (list.Count == 0)
                            {
                                results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            }
                            else
                            {
                                // json変換
                                var p0 = list.SerializeToString();

                                // Web サーバーに対して通信を行い、MA を更新する
                                var r = client.UpdateClinicCommitDataMr2(_ctx, _uniKCd, p0, ref logdatas);
                                results.Add(r);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        waitHandle.Set();
                    }
                });
                // Tax data job: DD models use the same mapping as the commit job and are sent with
                // UpdateClinicTaxDataMr2.
                funcs.Add(arg =>
                {
                    var waitHandle = (AutoResetEvent)arg;
                    try
                    {
                        var client = ClientFactory.CreateOptionRestClient();

                        var m = new DDModelMr2();
                        m.SetXmlFolderPath(_ctx.OptionFolderPath);
                        var modelList = new ObservableCollection<DDModelMr2>();
                        m.LoadAll(out modelList);

                        // アップロード用データ準備
                        if (modelList == null || modelList.Count == 0)
                        {
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                        }
                        else
                        {
                            var list = new List<MADD_MR2>();
                            foreach (var item in modelList)
                            {
                                var entity = new MADD_MR2
                                {
                                    Date = item.Date.ToInt(),
                                    Lock = item.Lock == true ? 1 : 0,
                                    IAccDataNo = item.IAccDataNo
                                };

                                if (item.DenSerNoList != null)
                                {
                                    entity.DenSerNoList = new List<DenSerNoList>();
                                    foreach (var denSerNo in item.DenSerNoList)
                                    {
                                        entity.DenSerNoList.Add(new DenSerNoList { DenSerNo = denSerNo });
                                    }
                                }

                                list.Add(entity);
                            }

                            if (list.Count == 0)
                            {
                                results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            }
                            else
                            {
                                // json変換
                                var p1 = list.SerializeToString();

                                // Web サーバーに対して通信を行い、MA を更新する
                                var r = client.UpdateClinicTaxDataMr2(_ctx, _uniKCd, p1, ref logdatas);
                                results.Add(r);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        waitHandle.Set();
                    }
                });
                // SK models are mapped as in the previous jobs, with a fixed Kubun value added to
                // each entity.
                funcs.Add(arg =>
                {
                    var waitHandle = (AutoResetEvent)arg;
                    try
                    {
                        var client = ClientFactory.CreateOptionRestClient();

                        var m = new SKModelMr2();
                        m.SetXmlFolderPath(_ctx.OptionFolderPath);
                        var modelList = new ObservableCollection<SKModelMr2>();
                        m.LoadAll(out modelList);

                        // アップロード用データ準備
                        if (modelList == null || modelList.Count == 0)
                        {
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                        }
                        else
                        {
                            var list = new List<MASK_MR2>();
                            foreach (var item in modelList)
                            {
                                // Kubun is fixed at 1 here and at 2 in the SS job; the other
                                // fields are copied the same way as in the BHD and DD jobs.
                                var entity = new MASK_MR2
                                {
                                    Date = item.Date.ToInt(),
                                    Kubun = 1,
                                    Lock = item.Lock == true ? 1 : 0,
                                    IAccDataNo = item.IAccDataNo
                                };

                                if (item.DenSerNoList != null)
                                {
                                    entity.DenSerNoList = new List<DenSerNoList>();
                                    foreach (var denSerNo in item.DenSerNoList)
                                    {
                                        entity.DenSerNoList.Add(new DenSerNoList { DenSerNo = denSerNo });
                                    }
                                }

                                list.Add(entity);
                            }

                            if (list.Count == 0)
                            {
                                results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            }
                            else
                            {
                                // json変換
                                var p2 = list.SerializeToString();

                                // Web サーバーに対して通信を行い、MA を更新する
                                var r = client.UpdateClinicKyuyoDataMr2(_ctx, _uniKCd, p2, ref logdatas);
                                results.Add(r);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        waitHandle.Set();
                    }
                });
                // SS models are mapped like the SK job, except that Kubun is set to 2.
                funcs.Add(arg =>
                {
                    var waitHandle = (AutoResetEvent)arg;
                    try
                    {
                        var client = ClientFactory.CreateOptionRestClient();

                        var m = new SSModelMr2();
                        m.SetXmlFolderPath(_ctx.OptionFolderPath);
                        var modelList = new ObservableCollection<SSModelMr2>();
                        m.LoadAll(out modelList);

                        // アップロード用データ準備
                        if (modelList == null || modelList.Count == 0)
                        {
                            results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                        }
                        else
                        {
                            var list = new List<MASS_MR2>();
                            foreach (var item in modelList)
                            {
                                var entity = new MASS_MR2
                                {
                                    Date = item.Date.ToInt(),
                                    Kubun = 2,
                                    Lock = item.Lock == true ? 1 : 0,
                                    IAccDataNo = item.IAccDataNo
                                };

                                if (item.DenSerNoList != null)
                                {
                                    entity.DenSerNoList = new List<DenSerNoList>();
                                    foreach (var denSerNo in item.DenSerNoList)
                                    {
                                        entity.DenSerNoList.Add(new DenSerNoList { DenSerNo = denSerNo });
                                    }
                                }

                                list.Add(entity);
                            }

                            if (list.Count == 0)
                            {
                                results.Add(new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null });
                            }
                            else
                            {
                                // json変換
                                var p2 = list.SerializeToString();

                                // Web サーバーに対して通信を行い、MA を更新する
                                var r = client.UpdateClinicKyuyoDataMr2(_ctx, _uniKCd, p2, ref logdatas);
                                results.Add(r);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                    }
                    finally
                    {
                        waitHandle.Set();
                    }
                });

                // One non-signaled event is created per job and added to hlist before the job is
                // queued, so it is closed in finally even if queueing throws.
                foreach (var item in funcs)
                {
                    var waitHandle = new AutoResetEvent(false);
                    hlist.Add(waitHandle);
                    ThreadPool.QueueUserWorkItem(item, waitHandle);
                }
                WaitHandle[] waitHandles = hlist.ToArray();
                // The wait limit is the configured Timeout plus 20 seconds; for example, a
                // 60-second setting waits up to 80 seconds for all five jobs.
                if (!WaitHandle.WaitAll(
                    waitHandles,
                    ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20))))
                {
                    // The list is cleared before throwing so that finally does not close handles
                    // that still-running jobs will later Set. The TimeoutException is not caught
                    // here and leaves DoWork.
                    hlist.Clear();
                    throw new TimeoutException("wait timeout");
                }

                // Exceptions are checked only after every job has finished. Only the first
                // recorded exception becomes the inner exception, and any others are dropped.
                if (exceptions.Count > 0)
                {
                    throw new DsamException("別スレッドの処理で例外が発生しました", exceptions[0]);
                }

                // Results are stored in completion order, not job order, so when several jobs
                // fail, the one reported depends on timing.
                var r2 = results.FirstOrDefault(item =>
                {
                    return item.ErrCode != DsamResultCode.Succeeded;
                });
                if (r2 != null)
                {
                    e.Result = r2;
                    return;
                }

                // 排他解除
                var client2 = ClientFactory.CreateOptionRestClient();

                // The exclusion is cancelled only after all five uploads succeed; every earlier
                // return skips this call.
                var r3 = client2.CancelExclusion(_ctx, _uniKCd, SyncMode.Update, ref logdatas);
                if (r3.ErrCode != DsamResultCode.Succeeded)
                {
                    e.Result = r3;
                    return;
                }

                e.Result = new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = null };
                return;
            }
            catch (CancelledException)
            {
                // Only CancelledException is turned into e.Cancel; any other exception propagates
                // out of DoWork to the BackgroundWorker.
                e.Cancel = true;
                return;
            }
            finally
            {
                // Runs on every exit from the try block, so logs from partial or failed uploads
                // are still written.
                var logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logdatas);

                // Close releases the event handles; after a timeout the list is empty and nothing
                // is closed.
                hlist.ForEach(item =>
                {
                    item.Close();
                });
            }
        }

        /*************************************************
		 * 月次取組データ
		 *************************************************/
		public Int32 MAGetClinicMonthMasterMr2(Int64 UniKCd, out MRMstMr2[] MRMasterList, out String errorMessage)
		{
            // The out values are set first so that every return path leaves them defined;
            // MRMasterList stays null on any error and on an empty response.
            MRMasterList = null;
            errorMessage = null;
            SafeList<stLogData> logdatas = new SafeList<stLogData>();
            try
            {
                // Authentication is checked before any request is made; code 903 is returned with
                // errorMessage still null.
                if (!_ctx.IsAuthenticated)
                {
                    return 903; // 認証エラー
                }

                // Web サーバーに対して通信を行う
                var client = ClientFactory.CreateOptionRestClient();
                var r = client.GetClinicMonthMasterMr2(_ctx, UniKCd, ref logdatas);
                // A server-side failure returns its own DsamResultCode cast to Int32, with the
                // response text as the message.
                if (r.ErrCode != DsamResultCode.Succeeded)
                {
                    errorMessage = r.Result;
                    return (Int32)r.ErrCode;
                }
                // A null or empty response body is treated as success with no data: the method
                // returns 0 and MRMasterList stays null.
                if (!string.IsNullOrEmpty(r.Result))
                {
                    // Each deserialized entry is copied field by field into a new MRMstMr2, and
                    // only the listed fields are carried over.
                    var d = r.Result.Deserialize<IEnumerable<MRMstMr2>>();
                    var list = new List<MRMstMr2>();
                    foreach (var item in d)
                    {
                        var mst = new MRMstMr2
                        {
                            Kubun = item.Kubun,
                            JunNo = item.JunNo,
                            Yukou = item.Yukou,
                            Name = item.Name,
                            UpdateTime = item.UpdateTime
                        };

                        list.Add(mst);
                    }

                    // Sorted by Kubun, then JunNo; for example (2,1), (1,3), (1,2) come out as
                    // (1,2), (1,3), (2,1).
                    MRMasterList = list
                        .OrderBy(x => x.Kubun)
                        .ThenBy(x => x.JunNo)
                        .ToArray();
                }
            }
            catch (Exception e)
            {
                // Any exception, including a deserialization failure, becomes code 901 with the
                // full exception text as the message.
                errorMessage = e.ToString();
                return 901; // 予期せぬエラー
            }
            return 0;
		}

		/*************************************************
		 * 給与取組データ
		 *************************************************/
		public Int32 MAGetClinicKyuyoMasterMr2(Int64 UniKCd, Int32 Kubun, out SMstMr2[] SMasterList, out String errorMessage)
		{
            // Works the same way as the month master getter, but forwards Kubun to the server and
            // copies the extra Item, Sign and ShikyuTuki fields.
            SMasterList = null;
            errorMessage = null;
            SafeList<stLogData> logdatas = new SafeList<stLogData>();
            try
            {
                // Returns 903 before any request when the context is not authenticated, leaving
                // SMasterList and errorMessage null.
                if (!_ctx.IsAuthenticated)
                {
                    return 903; // 認証エラー
                }

                // Web サーバーに対して通信を行う
                var client = ClientFactory.CreateOptionRestClient();
                // The Kubun argument is sent to the server as given; results are not filtered by
                // it on this side.
                var r = client.GetClinicKyuyoMasterMr2(_ctx, UniKCd, Kubun, ref logdatas);
                if (r.ErrCode != DsamResultCode.Succeeded)
                {
                    errorMessage = r.Result;
                    return (Int32)r.ErrCode;
                }
                // An empty body returns 0 with SMasterList still null, so callers must handle a
                // null array on success.
                if (!string.IsNullOrEmpty(r.Result))
                {
                    var d = r.Result.Deserialize<IEnumerable<SMstMr2>>();
                    var list = new List<SMstMr2>();
                    foreach (var item in d)
                    {
                        var mst = new SMstMr2
                        {
                            Kubun = item.Kubun,
                            Item = item.Item,
                            JunNo = item.JunNo,
                            Yukou = item.Yukou,
                            Sign = item.Sign,
                            Name = item.Name,
                            ShikyuTuki = item.ShikyuTuki,
                            UpdateTime = item.UpdateTime
                        };

                        list.Add(mst);
                    }

                    // Sorted by Kubun, then Item, then JunNo; for example (1,2,1), (1,1,5),
                    // (1,1,2) come out as (1,1,2), (1,1,5), (1,2,1).
                    SMasterList = list
                        .OrderBy(x => x.Kubun)
                        .ThenBy(x => x.Item)
                        .ThenBy(x => x.JunNo)
                        .ToArray();
                }
            }
            catch (Exception e)
            {
                // Any exception, including a deserialization failure, is caught here and returns
                // 901 with the full exception text.
                errorMessage = e.ToString();
                return 901; // 予期せぬエラー
            }
            return 0;
		}
	}
}
