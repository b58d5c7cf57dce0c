/*
 * Downloads the commit (BHD) and tax (DD) lists for the current clinic from the option REST
 * service and rewrites the local XML file for each. GetClinicCommitList runs the two downloads on
 * separate thread-pool workers. The workers share the log list, the results list and the exception
 * list, and the calling thread blocks until both have signalled. GetDataTerm gives each worker its
 * date range, moved to month starts for BHD and DD. A worker rewrites its file only after every
 * date window has been fetched, so a failed request leaves the previous file in place. The first
 * worker exception is rethrown after the log is written.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.Collections.ObjectModel;
using System.Linq;

using Evnevo.DSAM.Web;
using Evnevo.DSAM.ClinicWeb;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using System.IO;
using static Evnevo.DSAM.Mgrs.LogMgr;

namespace Evnevo.DSAM
{
    /// <summary>
    /// DSAccessメインクラス
    /// ・DSAccessのAPIは本クラスとIDSAccessに定義する。
    /// </summary>
    public partial class DSAccess : IDSAccess
    {
        #region クリニック委員会DBアクセス
        /// <summary>マター更新情報取得処理 (BHD)</summary>
        public void GetClinicCommitList(string xmlFolder)
        {
            // Both workers and every REST call append to this list, the calls through ref. It is
            // written out once, after both workers finish.
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();

            AutoResetEvent dictDataEvent = new AutoResetEvent(false);
            SafeList<ResultBaseOp> results = new SafeList<ResultBaseOp>();
            var exceptions = new SafeList<Exception>();
            // BHD worker. The event passed as state is set in finally, so the wait below returns
            // even when this worker throws.
            ThreadPool.QueueUserWorkItem((arg) =>
            {
                AutoResetEvent doneEvent = (AutoResetEvent)arg;
                try
                {
                    var bhd = new BHDModel();
                    // The target file is found through _ctx.OptionFolderPath, which
                    // MADownloadClinicData sets before this code runs.
                    bhd.SetXmlFolderPath(this._ctx.OptionFolderPath);
                    bhd.SetDefaultValue();

                    RestClientOp parser = ClientFactory.CreateOptionRestClient();

                    ObservableCollection<BHDModel> webkomaList = new ObservableCollection<BHDModel>();

                    int dataSdate = (int)this._ctx.SDate, dataEdate = (int)this._ctx.EDate;
                    // GetDataTerm overwrites the values just read from _ctx with the month-aligned
                    // BHD range.
                    this.GetDataTerm(RangeCode.BHD, out dataSdate, out dataEdate);

                    int lastEdate = 0;
                    // Dates are yyyyMMdd integers, so adding 20000 moves two years ahead (20180101
                    // becomes 20200101). A range of up to two years is fetched in one request and
                    // lastEdate stays 0. A longer range keeps its real end in lastEdate and starts
                    // with a two-year window.
                    if (dataSdate + 20000 >= dataEdate)
                    {
                        // なにもしない。
                    }
                    else
                    {
                        lastEdate = dataEdate;
                        dataEdate = dataSdate + 20000;
                    }

                    // Trace for 20180101 to 20230101: the requests cover 20180101–20200101, then
                    // 20200101–20220101, then 20220101–20230101, and then the start 20240101
                    // passes the end. In the short-range case the next end becomes lastEdate,
                    // which is 0, so the loop runs once.
                    while (dataSdate <= dataEdate)
                    {
                        SimpleResultOp result = parser.GetClinicCommitList(this._ctx, this._uniKCd, dataSdate, dataEdate, ref logdatas);

                        // A successful reply with an empty body adds nothing but still moves on to
                        // the next window. Rows within each window are ordered by Date.
                        if (result.ErrCode == (int)DsamResultCode.Succeeded && !String.IsNullOrEmpty(result.Result))
                        {
                            var bhd2 = JsonUtil.Deserialize<IEnumerable<global::Evnevo.DSAM.ClinicEntities.BHD>>(result.Result)
                                .OrderBy(c => c.Date);
                            foreach (var b in bhd2)
                            {
                                webkomaList.Add(b.ToBHDModel());
                            }
                        }
                        else if (result.ErrCode != (int)DsamResultCode.Succeeded)
                        {
                            results.Add(result);
                            // The catch below receives this exception. Later windows are abandoned
                            // and the delete and save are skipped, so the existing file is kept.
                            throw new InvalidOperationException("GetClinicCommitList failed. ErrCode=" + result.ErrCode);
                        }
                        results.Add(result);
                        dataSdate = dataSdate + 20000;
                        if (dataSdate + 20000 < lastEdate)
                        {
                            dataEdate = dataSdate + 20000;
                        }
                        else
                        {
                            dataEdate = lastEdate;
                        }
                    }

                    // In Add mode every downloaded row is marked as synced before saving.
                    // MADownloadClinicData sets Update mode, so this step is skipped on that path.
                    if (this._syncMode == SyncMode.Add)
                    {
                        for (int i = 0; i < webkomaList.Count(); i++)
                        {
                            webkomaList[i].IsSynced = true;
                        }
                    }
                    // The file is removed first so that the saved file holds only the rows fetched
                    // in this run.
                    if (File.Exists(bhd.FilePath))
                    {
                        File.Delete(bhd.FilePath);
                    }
                    bhd.SaveAll(webkomaList);
                }
                catch (Exception ex)
                {
                    // The failure is logged under the API name and stored so the calling thread
                    // can rethrow it.
                    logdatas.Add(new stLogData
                    {
                        processTime = DateTime.Now,
                        ErrorMessage = ex.Message,
                        ErrorMethod = "GetClinicCommitList"
                    });
                    exceptions.Add(ex);
                }
                finally
                {
                    doneEvent.Set();
                }
            }, dictDataEvent);

            AutoResetEvent docSettingEvent = new AutoResetEvent(false);
            // DD worker. It mirrors the BHD worker with GetClinicTaxList, DDModel and the DD
            // range, and both workers run at the same time against their own files.
            ThreadPool.QueueUserWorkItem((arg) =>
            {
                AutoResetEvent doneEvent = (AutoResetEvent)arg;
                try
                {
                    var dd = new DDModel();
                    dd.SetXmlFolderPath(this._ctx.OptionFolderPath);
                    dd.SetDefaultValue();

                    RestClientOp parser = ClientFactory.CreateOptionRestClient();

                    ObservableCollection<DDModel> webkomaList = new ObservableCollection<DDModel>();

                    int dataSdate = (int)this._ctx.SDate, dataEdate = (int)this._ctx.EDate;
                    this.GetDataTerm(RangeCode.DD, out dataSdate, out dataEdate);

                    int lastEdate = 0;
                    if (dataSdate + 20000 >= dataEdate)
                    {
                        // なにもしない。
                    }
                    else
                    {
                        lastEdate = dataEdate;
                        dataEdate = dataSdate + 20000;
                    }

                    while (dataSdate <= dataEdate)
                    {
                        SimpleResultOp result = parser.GetClinicTaxList(this._ctx, this._uniKCd, dataSdate, dataEdate, ref logdatas);
                        if (result.ErrCode == (int)DsamResultCode.Succeeded && !String.IsNullOrEmpty(result.Result))
                        {
                            var bhd2 = JsonUtil.Deserialize<IEnumerable<global::Evnevo.DSAM.ClinicEntities.DD>>(result.Result)
                                .OrderBy(c => c.Date);
                            foreach (var b in bhd2)
                            {
                                webkomaList.Add(b.ToDDModel());
                            }
                        }
                        else if (result.ErrCode != (int)DsamResultCode.Succeeded)
                        {
                            results.Add(result);
                            throw new InvalidOperationException("GetClinicTaxList failed. ErrCode=" + result.ErrCode);
                        }
                        results.Add(result);
                        dataSdate = dataSdate + 20000;
                        if (dataSdate + 20000 < lastEdate)
                        {
                            dataEdate = dataSdate + 20000;
                        }
                        else
                        {
                            dataEdate = lastEdate;
                        }
                    }

                    if (this._syncMode == SyncMode.Add)
                    {
                        for (int i = 0; i < webkomaList.Count(); i++)
                        {
                            webkomaList[i].IsSynced = true;
                        }
                    }
                    if (File.Exists(dd.FilePath))
                    {
                        File.Delete(dd.FilePath);
                    }
                    dd.SaveAll((webkomaList));
                }
                catch (Exception ex)
                {
                    logdatas.Add(new stLogData
                    {
                        processTime = DateTime.Now,
                        ErrorMessage = ex.Message,
                        ErrorMethod = "GetClinicTaxList"
                    });
                    exceptions.Add(ex);
                }
                finally
                {
                    doneEvent.Set();
                }
            }, docSettingEvent);

            // Blocks with no timeout until both workers have set their events.
            AutoResetEvent.WaitAll(new WaitHandle[] { dictDataEvent, docSettingEvent });
            dictDataEvent.Dispose();
            docSettingEvent.Dispose();
            new LogMgr().WriteLog(_ctx.ProductCd, logdatas);
            if (exceptions.Count > 0)
            {
                // Only the first collected exception is wrapped. The log has already been written
                // by this point.
                throw new DsamException("別スレッドの処理で例外が発生しました", exceptions[0]);
            }
            return;
        }

        /// <summary>
        /// 指定データ範囲の取得期間（yyyyMMdd）。MR は SDate～EDate の日、月単位のデータは各月の 1 日。
        /// </summary>
        private void GetDataTerm(RangeCode code, out int sdate, out int edate)
        {
            // Starts from the context range. DR and MR use it as given, day for day.
            sdate = (int)this._ctx.SDate;
            edate = (int)this._ctx.EDate;
            if (code == RangeCode.DR || code == RangeCode.MR)
            {
                return;
            }
            DateTime dt = sdate.ToDateTime();
            DateTime edt = edate.ToDateTime();
            // Other codes are widened to whole months by moving both ends to day 1, so
            // 20240315–20240620 becomes 20240301–20240601.
            sdate = new DateTime(dt.Year, dt.Month, 1).ToInt();
            edate = new DateTime(edt.Year, edt.Month, 1).ToInt();
        }
        #endregion
    }
}
