/*
 * Loads option-related master data into the shared context service in parallel and exposes part of
 * it through the IDSAccess API. GetOptionMasterProc runs as a background-worker DoWork handler. It
 * clears the service, queues eight REST fetches on the thread pool, waits for all of them with a
 * timeout, and reports a combined result code through e.Result. Each worker writes into
 * _ctx.Service only under a shared lock and only while no timeout has been declared, so a late
 * worker cannot refill the service after the timeout path cleared it. GetOptionGroupInfoList reads
 * group entities from the same service, and SetOptionFolderPath stores a path on the same context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel.Dispatcher;
using System.Threading;


using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;

namespace Evnevo.DSAM
{
    /// <summary>daCareMARS API（COM）の実装クラス</summary>
    public partial class DSAccess : IDSAccess
    {

        //----------------------------------------------------------------------
        //
        //  Methods
        //
        //----------------------------------------------------------------------

        /// <summary>
        /// オプション関連のマスタ情報を並列に取得する
        /// </summary>
        private void GetOptionMasterProc(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The handler accepts only a ProgressForm as sender. Any other sender, including null,
            // gets an ArgumentException before any fetch is started.
            if (!(sender as ProgressForm != null))
                throw new System.ArgumentException("sender");

            // Holds one AutoResetEvent per queued worker, in queue order. The main thread waits on
            // all of them, and the finally block may close them.
            List<AutoResetEvent> autoEvents = new List<AutoResetEvent>();
            // Log entries from all workers and from the REST clients, which get it by ref, are
            // gathered in this list shared across threads. They are written once in the finally
            // block, whether the load succeeded, failed or timed out.
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            // Set by the waiting thread when WaitAll gives up. Workers read it under timeoutLock
            // before adding entities, so once the timeout path has cleared the service under the
            // same lock, no later worker adds to it.
            bool isTimeout = false;
            var timeoutLock = new object();

            try
            {
                var methods = new List<WaitCallback>();
                // Both lists fill in completion order, not queue order. This matters below because
                // the first entry found is the one reported.
                var exceptions = new SafeList<Exception>();
                var results = new SafeList<object>();

                // Every worker follows the same pattern. It calls one REST method, then under
                // timeoutLock adds the converted entities only if the call succeeded and no
                // timeout was declared, then records the reply. On an exception it records the
                // exception and a log entry naming the call. The finally block sets the event in
                // every case, so WaitAll is never left waiting on a worker that threw.
                methods.Add((arg) =>
                {
                    var ev = (AutoResetEvent)arg;
                    try
                    {
                        var ret = ClientFactory.CreateOptionRestClient().GetOptionKanyoList(_ctx, ref logdatas);
                        // The lock covers only the following if statement; results.Add runs
                        // outside it.
                        lock (timeoutLock)
                        if (ret.ErrCode == DsamResultCode.Succeeded && !isTimeout)
                        {
                            // The reply's Result is parsed as a JSON array of OptionKanyo, and its
                            // items are added directly without a conversion step.
                            var option_Kanyos = JsonUtil.Deserialize<IEnumerable<OptionKanyo>>(ret.Result);
                            foreach (var item in option_Kanyos)
                            {
                                _ctx.Service.Add(item);
                            }
                        }
                        results.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData()
                        {
                            processTime = DateTime.Now,
                            ErrorMessage = ex.Message,
                            ErrorMethod = "GetOptionKanyoList"
                        });
                    }
                    finally
                    {
                        ev.Set();
                    }
                });

                methods.Add((arg) =>
                {
                    var ev = (AutoResetEvent)arg;
                    try
                    {
                        // This call and the five after it pass the credentials and user class as
                        // separate arguments. They get typed lists back, whose items are converted
                        // with a To... method before being added.
                        var ret = ClientFactory.CreateOptionRestClient().GetKanyoList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, ref logdatas);
                        lock (timeoutLock)
                        if (ret.ErrCode == DsamResultCode.Succeeded && !isTimeout)
                        {
                            foreach (var item in ret.KanyoList)
                            {
                                _ctx.Service.Add(item.ToKanyo());
                            }
                        }
                        results.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData()
                        {
                            processTime = DateTime.Now,
                            ErrorMessage = ex.Message,
                            ErrorMethod = "GetKanyoList"
                        });
                    }
                    finally
                    {
                        ev.Set();
                    }
                });


                methods.Add((arg) =>
                {
                    var ev = (AutoResetEvent)arg;
                    try
                    {
                        var ret = ClientFactory.CreateOptionRestClient().GetUserList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, ref logdatas);
                        lock (timeoutLock)
                        if (ret.ErrCode == DsamResultCode.Succeeded && !isTimeout)
                        {
                            foreach (var item in ret.UserList)
                            {
                                _ctx.Service.Add(item.ToUser());
                            }
                        }
                        results.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData()
                        {
                            processTime = DateTime.Now,
                            ErrorMessage = ex.Message,
                            ErrorMethod = "GetUserList"
                        });
                    }
                    finally
                    {
                        ev.Set();
                    }
                });


                methods.Add((arg) =>
                {
                    var ev = (AutoResetEvent)arg;
                    try
                    {
                        var ret = ClientFactory.CreateOptionRestClient().GetKanyoUserList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, ref logdatas);
                        lock (timeoutLock)
                        if (ret.ErrCode == DsamResultCode.Succeeded && !isTimeout)
                        {
                            foreach (var item in ret.KanyoUserList)
                            {
                                _ctx.Service.Add(item.ToKanyoUser());
                            }
                        }
                        results.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData()
                        {
                            processTime = DateTime.Now,
                            ErrorMessage = ex.Message,
                            ErrorMethod = "GetKanyoUserList"
                        });
                    }
                    finally
                    {
                        ev.Set();
                    }
                });

                methods.Add((arg) =>
                {
                    var ev = (AutoResetEvent)arg;
                    try
                    {
                        var ret = ClientFactory.CreateOptionRestClient().GetGroupList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, ref logdatas);
                        lock (timeoutLock)
                        if (ret.ErrCode == DsamResultCode.Succeeded && !isTimeout)
                        {
                            foreach (var item in ret.GroupList)
                            {
                                _ctx.Service.Add(item.ToGroup());
                            }
                        }
                        results.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData()
                        {
                            processTime = DateTime.Now,
                            ErrorMessage = ex.Message,
                            ErrorMethod = "GetGroupList"
                        });
                    }
                    finally
                    {
                        ev.Set();
                    }
                });


                methods.Add((arg) =>
                {
                    var ev = (AutoResetEvent)arg;
                    try
                    {
                        var ret = ClientFactory.CreateOptionRestClient().GetTantoList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, ref logdatas);
                        lock (timeoutLock)
                        if (ret.ErrCode == DsamResultCode.Succeeded && !isTimeout)
                        {
                            foreach (var item in ret.TantoList)
                            {
                                _ctx.Service.Add(item.ToTanto());
                            }
                        }
                        results.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData()
                        {
                            processTime = DateTime.Now,
                            ErrorMessage = ex.Message,
                            ErrorMethod = "GetTantoList"
                        });
                    }
                    finally
                    {
                        ev.Set();
                    }
                });


                methods.Add((arg) =>
                {
                    var ev = (AutoResetEvent)arg;
                    try
                    {
                        var ret = ClientFactory.CreateOptionRestClient().GetExclusionList(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, ref logdatas);
                        lock (timeoutLock)
                        if (ret.ErrCode == DsamResultCode.Succeeded && !isTimeout)
                        {
                            foreach (var item in ret.ExclusionList)
                            {
                                _ctx.Service.Add(item.ToExclusion());
                            }
                        }
                        results.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData()
                        {
                            processTime = DateTime.Now,
                            ErrorMessage = ex.Message,
                            ErrorMethod = "GetExclusionList"
                        });
                    }
                    finally
                    {
                        ev.Set();
                    }
                });


                methods.Add((arg) =>
                {
                    var ev = (AutoResetEvent)arg;
                    try
                    {
                        var ret = ClientFactory.CreateOptionRestClient().GetOptionExclusionList(_ctx, 15, ref logdatas);
                        // Parsing happens before the lock is taken. A failed call or a null or
                        // empty Result yields an empty list instead, so the deserializer is never
                        // given an empty string here.
                        IEnumerable<OptionExclusion> option_Exclusions =
                                      ret.ErrCode != DsamResultCode.Succeeded || string.IsNullOrEmpty(ret.Result)
                                          ? new List<OptionExclusion>()
                                          : JsonUtil.Deserialize<IEnumerable<OptionExclusion>>(ret.Result);
                        lock (timeoutLock)
                        if (ret.ErrCode == DsamResultCode.Succeeded && !isTimeout)
                        {
                            foreach (var item in option_Exclusions)
                            {
                                _ctx.Service.Add(item);
                            }
                        }
                        results.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(ex);
                        logdatas.Add(new LogMgr.stLogData()
                        {
                            processTime = DateTime.Now,
                            ErrorMessage = ex.Message,
                            ErrorMethod = "GetOptionExclusionList"
                        });
                    }
                    finally
                    {
                        ev.Set();
                    }
                });

                // The service is cleared before any worker starts, so the load replaces earlier
                // data instead of merging with it. Each failure path below clears it again so a
                // partial load is not left behind.
                _ctx.Service.ClearAll();

                foreach (var method in methods)
                {
                    // Each worker gets its own non-signalled event as its state argument, casts it
                    // back, and sets it when done.
                    var autoEvent = new AutoResetEvent(false);
                    autoEvents.Add(autoEvent);
                    ThreadPool.QueueUserWorkItem(method, autoEvent);
                }
                var handles = autoEvents.ToArray();
                // The wait allows the configured timeout plus 20 seconds; for example, a 30-second
                // setting gives 50 seconds. WaitAll returns false on expiry, and that value
                // becomes isTimeout.
                isTimeout = !WaitHandle.WaitAll(handles, ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20)));
                if (isTimeout)
                {
                    // Clearing under the lock pairs with the workers' locked checks. A worker
                    // already inside its locked add finishes first, and any worker that locks
                    // afterwards sees isTimeout and adds nothing.
                    lock (timeoutLock) { _ctx.Service.ClearAll(); }
                    throw new TimeoutException("wait timeout");
                }
                // Exceptions are checked only after all workers have signalled. Only the first
                // recorded one, by completion time, is wrapped; the rest survive only as log
                // entries.
                if (exceptions.Count > 0)
                {
                    _ctx.Service.ClearAll();
                    throw new DsamException("別スレッドの処理で例外が発生しました", exceptions[0]);
                }
                else
                {
                    // The result starts as success with an empty message. The loop overwrites
                    // ErrCode with each reply's code until it meets the first non-success code.
                    var result = new SimpleResultOp();
                    result.ErrCode = DsamResultCode.Succeeded;
                    result.Result = string.Empty;
                    foreach (var item in results)
                    {
                        // Replies whose direct base class is ResultBase carry ErrCode and
                        // ErrMessage; every other reply is cast to ResultBaseOp and carries
                        // ErrCode and Result. For example, if all eight succeed, ErrCode ends as
                        // Succeeded and Result stays empty. If the third completed reply fails,
                        // the service is cleared, its message becomes Result, and the loop stops.
                        result.ErrCode = item.GetType().BaseType == typeof(ResultBase) ? ((ResultBase)item).ErrCode : ((ResultBaseOp)item).ErrCode;
                        if (result.ErrCode != DsamResultCode.Succeeded)
                        {
                            _ctx.Service.ClearAll();
                            result.Result = item.GetType().BaseType == typeof(ResultBase) ? ((ResultBase)item).ErrMessage : ((ResultBaseOp)item).Result;
                            break;
                        }
                    }
                    // e.Result is set only on this path. The timeout and exception paths throw
                    // instead and leave it unset.
                    e.Result = result;
                }
            }
            finally
            {
                // Logs are written even while an exception is propagating out of the try block.
                LogMgr logMgr = new LogMgr();
                logMgr.WriteLog(_ctx.ProductCd, logdatas);
                // After a timeout some workers may still be running and will call Set in their
                // finally blocks, so the events are left open instead of closed under them.
                if (!isTimeout)
                autoEvents.ForEach((item) =>
                {
                    item.Close();
                });
            }
        }

        #region IDSAccess メンバ

        /// <summary>[API-12U38] グループリスト情報取得処理</summary>
        /// <param name="listGroupInfos">出力用のグループリスト情報。</param>
        /// <param name="errorMessage">出力用のエラーメッセージ。</param>
        /// <returns>処理結果コード。</returns>
        public Int32 GetOptionGroupInfoList(
            out List<GroupInfo> listGroupInfos,
            out String errorMessage)
        {
            // Assigned before the try so the caller gets an empty, non-null list on the 903 and
            // 901 returns as well.
            listGroupInfos = new List<GroupInfo>();

            try
            {
                // Returns 903 without reading the service when the context is not authenticated.
                if (_ctx.IsAuthenticated == false)
                {
                    errorMessage = null;
                    return (903);
                }

                // Projects the group entities the context service currently holds, sorted by
                // GroupCode and then by GroupName for equal codes.
                var entities =
                    from g in _ctx.Service.GroupEntites
                    orderby g.GroupCode, g.GroupName
                    select new GroupInfo
                    {
                        UniGrpCd = g.UniGrpCd,
                        GroupCode = g.GroupCode,
                        GroupName = g.GroupName,
                    };

                listGroupInfos = entities.ToList();

                errorMessage = null;
                return (0);
            }
            catch (Exception ex)
            {
                // Any exception is returned as its full ToString text with code 901 instead of
                // being thrown to the caller.
                errorMessage = ex.ToString();
                return (901);
            }
        }

        /// <summary>[API-12U45] オプションファイル出力先フォルダのパス登録処理</summary>
        /// <param name="FolderPath">対象オプションファイル出力先フォルダのパス。</param>
        public void SetOptionFolderPath(String FolderPath)
        {
            // The path is stored on the shared context as given; no existence or format check is
            // made here.
            this._ctx.OptionFolderPath = FolderPath;
        }

        #endregion
    }
}
