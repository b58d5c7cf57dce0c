/*
 * Downloads five kinds of clinic data from the server into local XML files, and starts the
 * matching upload. MADownloadClinicDataMr2 puts the institution folder, the date range and the
 * institution code into instance fields. It then runs MADownloadOptionProcMr2 through ShowProcess
 * with a progress message. That worker first asks the server for the exclusion lock and then
 * queues five thread-pool callbacks. Each callback loads a local collection, fetches a month range
 * from the server, adds entries that are missing locally and saves the result. The callbacks
 * report through shared result and exception lists and each signals its own AutoResetEvent; the
 * worker waits for all of them and turns the outcome into e.Result.
 */
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.ClinicWeb;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        #region public メソッド

        /// <summary>
        /// Returns MAError when no folder path resolves for the institution; otherwise returns
        /// whatever ShowProcess returns. The worker runs on another thread and reads the fields set
        /// below, so they must be assigned before ShowProcess starts it.
        /// </summary>
        public int MADownloadClinicDataMr2(long UniKCd, int SDate, int EDate, out string errorMessage)
        {
            errorMessage = null;
            FileMgr mgr = new FileMgr();
            string productDir = mgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
            if (string.IsNullOrEmpty(productDir)) { return (int)MARetcode.MAError; }

            // The mode, folder, dates and institution code are shared state: a later call on the
            // same instance overwrites them, so they hold only for the run started here.
            _syncMode = SyncMode.Update;
            _ctx.OptionFolderPath = productDir;
            _ctx.SDate = SDate;
            _ctx.EDate = EDate;
            _uniKCd = UniKCd;
            return ShowProcess(new DoWorkEventHandler(MADownloadOptionProcMr2), _parentWnd, _progressWndText, "クリニックデータをダウンロード中です。しばらくお待ちください...", out errorMessage);
        }

        /// <summary>
        /// クリニックデータダウンロード処理
        /// </summary>
        /// <param name="sender">処理元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void MADownloadOptionProcMr2(object sender, DoWorkEventArgs e)
        {
            // The worker accepts only a ProgressForm as sender; any other sender throws before the
            // lock request is sent.
            if (!(sender is ProgressForm)) { throw new ArgumentException(nameof(sender)); }
            // One log list is passed by ref to every REST call, including those from the five
            // callbacks. It is written once in the finally, so entries from failed, timed-out or
            // cancelled runs are still logged.
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            // The event list is declared outside the try so the finally can close whatever handles
            // were created.
            List<AutoResetEvent> resetEvents = new List<AutoResetEvent>();
            try
            {
                // The sync object is serialized to JSON and sent to the exclusion endpoint before
                // any data is requested.
                ClinicEntities.Sync sync = new ClinicEntities.Sync { SyncMode = 1 };
                string val = JsonUtil.SerializeToString(sync);
                SimpleResultOp excRr = ClientFactory.CreateOptionRestClient().SendClinicExclusion(_ctx, _uniKCd, val, ref logdatas);
                // LockedMyself counts as success along with Succeeded, so a lock this session
                // already holds does not stop the download. Any other code ends the run with that
                // result before any local file is read or written.
                if (excRr.ErrCode != DsamResultCode.Succeeded && excRr.ErrCode != DsamResultCode.LockedMyself)
                {
                    e.Result = excRr;
                    return;
                }
                // Each callback receives its AutoResetEvent as the state argument and sets it in
                // its finally. A callback that never set it would leave WaitAll waiting until the
                // timeout.
                List<WaitCallback> waits = new List<WaitCallback>();
                SafeList<Exception> exceptions = new SafeList<Exception>();
                SafeList<Web.ResultBaseOp> results = new SafeList<Web.ResultBaseOp>();
                //医名データ
                waits.Add(new WaitCallback((arg) =>
                {
                    AutoResetEvent ev = (AutoResetEvent)arg;
                    try
                    {
                        RestClientOp restClient = ClientFactory.CreateOptionRestClient();
                        //MR2はローカルファイル
                        MRModelMr2 mrMdl = new MRModelMr2();
                        mrMdl.SetXmlFolderPath(_ctx.OptionFolderPath);
                        ObservableCollection<MRModelMr2> mrs;//ローカルのMR2
                        mrMdl.LoadAll(out mrs);
                        if (mrs == null) { mrs = new ObservableCollection<MRModelMr2>(); }
                        // The range is widened to whole months. A start in mid-March becomes 1
                        // March, and an end in April becomes 30 April, taken from
                        // DateTime.DaysInMonth.
                        DateTime dt = ((int)_ctx.SDate).ToDateTime();
                        DateTime edt = ((int)_ctx.EDate).ToDateTime();
                        int date = new DateTime(dt.Year, dt.Month, 1, new GregorianCalendar()).ToInt();
                        int edate = new DateTime(edt.Year, edt.Month, DateTime.DaysInMonth(edt.Year, edt.Month), new GregorianCalendar()).ToInt();
                        SimpleResultOp result = restClient.GetClinicMonthListMr2(_ctx, _uniKCd, date, edate, ref logdatas);//クライアントのMR2
                        if (result.ErrCode == DsamResultCode.Succeeded && !string.IsNullOrEmpty(result.Result))
                        {
                            // Server months are matched to local months by ID. A month whose ID is
                            // not found locally gives an index of -1 and is appended whole, and
                            // its ID is recorded in insMrIds.
                            IEnumerable<MRMonthMr2> mrmon = JsonUtil.Deserialize<IEnumerable<MRMonthMr2>>(result.Result);
                            HashSet<int> insMrIds = new HashSet<int>();
                            //クライアントのMR2からMRモデル追加
                            foreach (MRMonthMr2 webmonth in mrmon)
                            {
                                //再変換の必要がある
                                MRModelMr2 webMR = webmonth.ToMRModel();
                                webMR.SetXmlFolderPath(_ctx.OptionFolderPath);
                                MRModelMr2 mror = mrs.Where(m => m.ID == webMR.ID).FirstOrDefault();
                                int idx = mrs.IndexOf(mror);
                                if (idx < 0)
                                {
                                    //ローカルに年月が無ければ追加
                                    mrs.Add(webMR);
                                    insMrIds.Add(webMR.ID);
                                }
                                else
                                {
                                    //クライアントの新規挿入
                                    foreach (KomaModelMr2 chkkm in webMR.Koma)
                                    {
                                        // For a month that already exists locally, only server
                                        // Koma entries whose Date has no local match are added. A
                                        // local entry with the same date is kept unchanged, so
                                        // local data wins over server data day by day.
                                        KomaModelMr2 localkm = mror.Koma.FirstOrDefault(k => k.Date == chkkm.Date);
                                        if (mror.Koma.IndexOf(localkm) < 0)
                                        {
                                            mror.Koma.Add(chkkm);
                                        }
                                    }
                                    // Koma is re-sorted by ID by clearing it and re-adding the
                                    // items, so mror keeps the same collection instance instead of
                                    // getting a new one.
                                    List<KomaModelMr2> sortedKoma = mror.Koma.OrderBy(k => k.ID).ToList();
                                    mror.Koma.Clear();
                                    sortedKoma.ForEach(k => mror.Koma.Add(k));
                                    mrs[idx] = mror;
                                }
                            }

                            // The month list is rebuilt in Date order, so appended months take
                            // their place by date before saving.
                            mrs = new ObservableCollection<MRModelMr2>(mrs.OrderBy(m => m.Date));
                        }
                        // SaveAll also runs when the server call failed or returned nothing,
                        // writing back what was loaded. The failed result is still added and is
                        // reported after the wait.
                        mrMdl.SaveAll(mrs);
                        results.Add(result);
                    }
                    catch (Exception upEx)
                    {
                        exceptions.Add(upEx);
                    }
                    finally
                    {
                        ev.Set();
                    }

                }));
                //BHD
                waits.Add(new WaitCallback((arg) =>
                {
                    AutoResetEvent ev = (AutoResetEvent)arg;
                    try
                    {
                        BHDModelMr2 bhdMdl = new BHDModelMr2();
                        bhdMdl.SetXmlFolderPath(_ctx.OptionFolderPath);
                        ObservableCollection<BHDModelMr2> bhds;
                        bhdMdl.LoadAll(out bhds);
                        if (bhds == null) { bhds = new ObservableCollection<BHDModelMr2>(); }

                        RestClientOp restClient = ClientFactory.CreateOptionRestClient();
                        DateTime dt = ((int)_ctx.SDate).ToDateTime();
                        DateTime edt = ((int)_ctx.EDate).ToDateTime();
                        int date = new DateTime(dt.Year, dt.Month, 1, new GregorianCalendar()).ToInt();
                        // Unlike the MR callback, this one and the other three end the range on
                        // the first day of the end month; an April end date becomes 1 April.
                        int edate = new DateTime(edt.Year, edt.Month, 1, new GregorianCalendar()).ToInt();
                        SimpleResultOp bhdRetOp = restClient.GetClinicCommitListMr2(_ctx, _uniKCd, date, edate, ref logdatas);
                        if (bhdRetOp.ErrCode == DsamResultCode.Succeeded && !string.IsNullOrEmpty(bhdRetOp.Result))
                        {
                            // Server rows are visited in ascending date order and added only when
                            // no local entry has the same Date. Existing entries are never
                            // replaced, and if the response repeats a date, only the first row for
                            // it is added.
                            foreach (BHD_MR2 bhd in JsonUtil.Deserialize<IEnumerable<BHD_MR2>>(bhdRetOp.Result).OrderBy(c => (c.Date)))//日付の昇順
                            {
                                BHDModelMr2 dwnBhd = bhd.ToBHDModel();
                                BHDModelMr2 bhdor = bhds.FirstOrDefault(b => b.Date == dwnBhd.Date);
                                int bhdidx = bhds.IndexOf(bhdor);
                                if (bhdidx < 0)
                                {
                                    bhds.Add(dwnBhd);
                                }
                            }
                        }
                        bhdMdl.SaveAll(bhds);
                        results.Add(bhdRetOp);
                    }
                    catch (Exception bhdEx)
                    {
                        exceptions.Add(bhdEx);
                    }
                    finally
                    {
                        ev.Set();
                    }

                }));
                //DD
                waits.Add(new WaitCallback((arg) =>
                {
                    AutoResetEvent ev = (AutoResetEvent)arg;
                    try
                    {
                        DDModelMr2 ddMdl = new DDModelMr2();
                        ddMdl.SetXmlFolderPath(_ctx.OptionFolderPath);
                        ObservableCollection<DDModelMr2> dds;
                        ddMdl.LoadAll(out dds);
                        if (dds == null) { dds = new ObservableCollection<DDModelMr2>(); }

                        RestClientOp restClient = ClientFactory.CreateOptionRestClient();
                        DateTime dt = ((int)_ctx.SDate).ToDateTime();
                        DateTime edt = ((int)_ctx.EDate).ToDateTime();
                        int date = new DateTime(dt.Year, dt.Month, 1, new GregorianCalendar()).ToInt();
                        int edate = new DateTime(edt.Year, edt.Month, 1, new GregorianCalendar()).ToInt();
                        SimpleResultOp ddRetOp = restClient.GetClinicTaxListMr2(_ctx, _uniKCd, date, edate, ref logdatas);
                        if (ddRetOp.ErrCode == DsamResultCode.Succeeded && !string.IsNullOrEmpty(ddRetOp.Result))
                        {
                            foreach (DD_MR2 dd in JsonUtil.Deserialize<IEnumerable<DD_MR2>>(ddRetOp.Result).OrderBy(c => (c.Date)))//日付の昇順
                            {
                                DDModelMr2 dwnDd = dd.ToDDModel();
                                DDModelMr2 ddor = dds.FirstOrDefault(d => d.Date == dwnDd.Date);
                                int ddidx = dds.IndexOf(ddor);
                                if (ddidx < 0)
                                {
                                    dds.Add(dwnDd);
                                }
                            }
                        }
                        ddMdl.SaveAll(dds);
                        results.Add(ddRetOp);
                    }
                    catch (Exception ddEx)
                    {
                        exceptions.Add(ddEx);
                    }
                    finally
                    {
                        ev.Set();
                    }

                }));
                //quick
                waits.Add(new WaitCallback((arg) =>
                {
                    AutoResetEvent ev = (AutoResetEvent)arg;
                    try
                    {
                        SKModelMr2 skMdl = new SKModelMr2();
                        skMdl.SetXmlFolderPath(_ctx.OptionFolderPath);
                        ObservableCollection<SKModelMr2> sks;
                        skMdl.LoadAll(out sks);
                        if (sks == null) { sks = new ObservableCollection<SKModelMr2>(); }

                        RestClientOp restClient = ClientFactory.CreateOptionRestClient();
                        DateTime dt = ((int)_ctx.SDate).ToDateTime();
                        DateTime edt = ((int)_ctx.EDate).ToDateTime();
                        int date = new DateTime(dt.Year, dt.Month, 1, new GregorianCalendar()).ToInt();
                        int edate = new DateTime(edt.Year, edt.Month, 1, new GregorianCalendar()).ToInt();
                        // The quick and storm callbacks call the same endpoint. They differ only
                        // in the style argument and in the entity type they deserialize and store.
                        SimpleResultOp skRetOp = restClient.GetClinicKyuyoDataMr2(_ctx, _uniKCd, date, edate, 1, ref logdatas);//quickはSTYLE_NO=1
                        if (skRetOp.ErrCode == DsamResultCode.Succeeded && !string.IsNullOrEmpty(skRetOp.Result))
                        {
                            foreach (SK_MR2 sk in JsonUtil.Deserialize<IEnumerable<SK_MR2>>(skRetOp.Result).OrderBy(c => (c.Date)))//日付の昇順
                            {
                                SKModelMr2 dwnSk = sk.ToSKModel();
                                SKModelMr2 skor = sks.FirstOrDefault(d => d.Date == dwnSk.Date);
                                int skidx = sks.IndexOf(skor);
                                if (skidx < 0)
                                {
                                    sks.Add(dwnSk);
                                }
                            }
                        }
                        skMdl.SaveAll(sks);
                        results.Add(skRetOp);
                    }
                    catch (Exception skEx)
                    {
                        exceptions.Add(skEx);
                    }
                    finally
                    {
                        ev.Set();
                    }

                }));
                //storm
                waits.Add(new WaitCallback((arg) =>
                {
                    AutoResetEvent ev = (AutoResetEvent)arg;
                    try
                    {
                        SSModelMr2 ssMdl = new SSModelMr2();
                        ssMdl.SetXmlFolderPath(_ctx.OptionFolderPath);
                        ObservableCollection<SSModelMr2> sss;
                        ssMdl.LoadAll(out sss);
                        if (sss == null) { sss = new ObservableCollection<SSModelMr2>(); }

                        RestClientOp restClient = ClientFactory.CreateOptionRestClient();
                        DateTime dt = ((int)_ctx.SDate).ToDateTime();
                        DateTime edt = ((int)_ctx.EDate).ToDateTime();
                        int date = new DateTime(dt.Year, dt.Month, 1, new GregorianCalendar()).ToInt();
                        int edate = new DateTime(edt.Year, edt.Month, 1, new GregorianCalendar()).ToInt();
                        SimpleResultOp ssRetOp = restClient.GetClinicKyuyoDataMr2(_ctx, _uniKCd, date, edate, 2, ref logdatas);//stormはSTYLE_NO=2
                        if (ssRetOp.ErrCode == DsamResultCode.Succeeded && !string.IsNullOrEmpty(ssRetOp.Result))
                        {
                            foreach (SS_MR2 ss in JsonUtil.Deserialize<IEnumerable<SS_MR2>>(ssRetOp.Result).OrderBy(c => (c.Date)))//日付の昇順
                            {
                                SSModelMr2 dwnSs = ss.ToSSModel();
                                SSModelMr2 ssor = sss.FirstOrDefault(d => d.Date == dwnSs.Date);
                                int ssidx = sss.IndexOf(ssor);
                                if (ssidx < 0)
                                {
                                    sss.Add(dwnSs);
                                }
                            }
                        }
                        ssMdl.SaveAll(sss);
                        results.Add(ssRetOp);
                    }
                    catch (Exception ssEx)
                    {
                        exceptions.Add(ssEx);
                    }
                    finally
                    {
                        ev.Set();
                    }

                }));
                // Each callback gets a new non-signalled event. The handle array is built from the
                // list only after all five are queued.
                foreach (WaitCallback waitCb in waits)
                {
                    AutoResetEvent ev = new AutoResetEvent(false);
                    resetEvents.Add(ev);
                    ThreadPool.QueueUserWorkItem(waitCb, ev);
                }
                WaitHandle[] handles = resetEvents.ToArray();
                // The wait allows the configured timeout plus 20 seconds, so a 60-second setting
                // waits up to 80 seconds. Five handles keep WaitAll well under its 64-handle
                // limit.
                if (!WaitHandle.WaitAll(handles, ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20))))
                {
                    //未完了のスレッドがSetするためハンドルは閉じない
                    resetEvents.Clear();
                    // Only CancelledException is caught below, so this TimeoutException leaves the
                    // worker and ShowProcess decides how it is reported.
                    throw new TimeoutException("wait timeout");
                }
                if (exceptions.Count > 0)
                {
                    // Only the first recorded exception becomes the inner exception; any others
                    // are not included.
                    throw new DsamException("別スレッドの処理で例外が発生しました", exceptions[0]);
                }
                // Exceptions are checked before results, so a thrown error takes precedence over a
                // server error code. Callbacks finish in varying order, so when several fail,
                // which failure is reported can change between runs.
                Web.ResultBaseOp notsuccess = results.FirstOrDefault(item =>  item.ErrCode != DsamResultCode.Succeeded);
                if (notsuccess != null)
                {
                    e.Result = notsuccess;
                    return;
                }
                e.Result = new SimpleResultOp { ErrCode = DsamResultCode.Succeeded, Result = string.Empty };
            }
            catch (CancelledException)
            {
                // This catches a CancelledException raised on the worker thread itself. One raised
                // inside a callback is stored as an ordinary exception and wrapped above.
                e.Cancel = true;
            }
            finally
            {
                LogMgr logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logdatas);
                // After a timeout the list was cleared, so no handle is closed here in that case.
                resetEvents.ForEach(item => item.Close());
            }
        }

        /// <summary>
        /// Unlike the download, this checks authentication first. It does not reject an empty
        /// folder path; the path is stored as-is for MAUploadProcMr2.
        /// </summary>
        public int MAUploadClinicDataMr2(long UniKCd, out string errorMessage)
        {
            errorMessage = null;
            //ユーザID、クリニック、ログインIDが取れなかったら認証エラー
            if (!_ctx.IsAuthenticated)
            {
                return (int)MARetcode.MAAuthError;
            }

            FileMgr mgr = new FileMgr();
            string productDir = mgr.GetCommonPath(UniKCd, _ctx.AccSymbol);
            _ctx.OptionFolderPath = productDir;
            _uniKCd = UniKCd;
            return ShowProcess(new DoWorkEventHandler(MAUploadProcMr2), _parentWnd, _progressWndText, "クリニックデータをアップロード中です。しばらくお待ちください...", out errorMessage);
        }

        #endregion

    }
}
