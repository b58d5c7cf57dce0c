/*
 * Reads Kanyo and group records, moves files through a progress dialog, opens web pages in the
 * browser, sets proxy and connection settings, and sends Kmk and Bmn master lists to a REST
 * client. Every public method reports its outcome as an integer: 0 for success, 903 when it checks
 * the shared context and finds it unauthenticated, 901 when an exception is caught (with the
 * exception's full text in errorMessage), 902 when the user cancels a dialog, and otherwise a code
 * taken from a server result. Upload, cancel and download place their inputs in instance fields
 * such as _uniKCd, _syncMode, _dsamFiles and _kanyo before handing a worker method to a
 * ProgressForm. The download also reads its output back from _dsamFiles after the dialog closes.
 * SetProxyInfo reloads ConfigHelper.Default, the same object the other methods read their URLs and
 * retry count from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Net;
using System.Web;
using System.Windows.Forms;
using System.Diagnostics;

using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        /// <summary>
        /// Looks up one Kanyo row by UniKCd through the context's Service and projects it into a
        /// KanyosakiInfo, with State computed per row by an ExclusionHelper for the current user.
        /// </summary>
        public int GetKanyosakiInfo(long UniKCd, out KanyosakiInfo kanyosakiInfo, out string errorMessage)
        {
            // Assigned before the try so the out parameter is definitely assigned on every path,
            // including the catch that returns 901.
            kanyosakiInfo = new KanyosakiInfo();
            try
            {
                errorMessage = null;

                // Nothing is queried for an unauthenticated context; the caller gets 903 and the
                // fresh KanyosakiInfo created above.
                if (!_ctx.IsAuthenticated)
                {
                    return 903;
                }

                // The helper is initialized with the same Service before GetState is called inside
                // the projection below.
                var helper = new ExclusionHelper();
                helper.Initialize(_ctx.Service);

                kanyosakiInfo = _ctx.Service.KanyoEntities
                    .Where(k => k.UniKCd == UniKCd)
                    .Select(k => new KanyosakiInfo()
                    {
                        UniKCd = k.UniKCd,
                        KnyCd = k.KnyCd,
                        KnyName = k.KnyName,
                        KshCode = k.KshCode,
                        KshName = k.KshName,
                        HojinKojinKubun = (byte)k.HojinKojinKubun,
                        KimatsuDate = k.KimatsuDate,
                        SchemaVersion = k.SchemaVersion,
                        State = (byte)helper.GetState(_ctx.UserId, k),
                        Bikou = k.Bikou,
                        TabKaiRenkeiStatus = (int)k.TabKaiRenkeiStatus,
                        TabKaiLastImportDate = k.TabKaiLastImportDate,
                        TabKaiLastImportTime = k.TabKaiLastImportTime,
                        MrType = k.MrType,
                    })
                    .FirstOrDefault();

                // A result whose key does not match the requested UniKCd is reported as code 4
                // rather than success; for example, asking for 1200 and getting back a record with
                // UniKCd 0 returns 4.
                if (kanyosakiInfo.UniKCd != UniKCd)
                {
                    return 4;
                }

                return 0;
            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Fetches the record from the REST client instead of the local Service and copies it field
        /// by field into a KanyosakiInfo2, which also carries RegistryData, SbrCd and MlType but
        /// has no State.
        /// </summary>
        public int GetKanyosakiInfo2(long UniKCd, out KanyosakiInfo2 kanyosakiInfo2, out string errorMessage)
        {
            kanyosakiInfo2 = new KanyosakiInfo2();
            try
            {
                errorMessage = null;

                if (!_ctx.IsAuthenticated)
                {
                    return 903;
                }

                var stackPackList = new SafeList<LogMgr.stLogData>();
                var result = ClientFactory.CreateRestClient().GetKanyoData(_ctx.KikCd, _ctx.UserId, _ctx.Password, (int)_ctx.UserClass, UniKCd, ref stackPackList);
                // Any nonzero server error code is passed straight back with the server's message,
                // leaving kanyosakiInfo2 as the empty instance created above.
                if ((int)result.ErrCode != 0)
                {
                    errorMessage = result.ErrMessage;
                    return (int)result.ErrCode;
                }

                var kanyo = result.ToKanyo();
                kanyosakiInfo2.KnyCd = kanyo.KnyCd;
                kanyosakiInfo2.KnyName = kanyo.KnyName;
                kanyosakiInfo2.KshCode = kanyo.KshCode;
                kanyosakiInfo2.KshName = kanyo.KshName;
                kanyosakiInfo2.HojinKojinKubun = (byte)kanyo.HojinKojinKubun;
                kanyosakiInfo2.KimatsuDate = kanyo.KimatsuDate;
                kanyosakiInfo2.SchemaVersion = kanyo.SchemaVersion;
                kanyosakiInfo2.Bikou = kanyo.Bikou;
                kanyosakiInfo2.RegistryData = kanyo.RegistryData;
                kanyosakiInfo2.TabKaiRenkeiStatus = (int)kanyo.TabKaiRenkeiStatus;
                kanyosakiInfo2.TabKaiLastImportDate = kanyo.TabKaiLastImportDate;
                kanyosakiInfo2.TabKaiLastImportTime = kanyo.TabKaiLastImportTime;
                kanyosakiInfo2.MrType = kanyo.MrType;
                kanyosakiInfo2.SbrCd = kanyo.SbrCd;
                kanyosakiInfo2.MlType = kanyo.MlType;

                return 0;
            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Returns every group from the Service sorted by GroupCode and then by GroupName, so
        /// groups that share a code come out in name order.
        /// </summary>
        public int GetGroupInfoList(out GroupInfo[] groupInfos, out string errorMessage)
        {
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    groupInfos = null;
                    errorMessage = null;
                    return 903;
                }

                var list = _ctx.Service.GroupEntites
                    .OrderBy(g => g.GroupCode)
                    .ThenBy(g => g.GroupName)
                    .Select(g => new GroupInfo()
                    {
                        UniGrpCd = g.UniGrpCd,
                        GroupCode = g.GroupCode,
                        GroupName = g.GroupName,
                    });

                // ToArray runs the query here, inside the try, so a failure while reading is
                // caught and reported as 901 with a null array.
                groupInfos = list.ToArray();
                errorMessage = null;
                return 0;
            }
            catch (Exception exc)
            {
                groupInfos = null;
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Collects the exclusion entries the ExclusionHelper returns for one UniKCd and hands them
        /// back in a fixed order.
        /// </summary>
        public int GetExclusionInfoList(long uniKCd, out ExclusionInfo[] exclusionInfos, out string errorMessage)
        {
            try
            {
                if (!_ctx.IsAuthenticated)
                {
                    exclusionInfos = null;
                    errorMessage = null;
                    return 903;
                }

                var helper = new ExclusionHelper();
                helper.Initialize(_ctx.Service);

                var iitems = helper.GetExclusionInfos(uniKCd);
                // A null list from the helper counts as success: the caller gets 0 with a null
                // array rather than an empty one, so callers must check for null.
                if (iitems == null)
                {
                    exclusionInfos = null;
                    errorMessage = null;
                    return 0;
                }

                // Sort keys are start date, start time, user name, then sync mode; two entries
                // starting at the same date and time are ordered by user name.
                exclusionInfos = iitems.OrderBy(item => item.StartDate)
                                .ThenBy(item => item.StartTime)
                                .ThenBy(item => item.UserName)
                                .ThenBy(item => item.SyncMode)
                                .ToArray();
                errorMessage = null;
                return 0;
            }
            catch (Exception exc)
            {
                exclusionInfos = null;
                errorMessage = exc.ToString();
                return 901;
            }
        }

        public int UploadFiles(long uniKCd, byte syncMode, ref KanyosakiInfo kanyosakiInfo, DsamFileInfo[] dsamFiles, int arraySize, out string errorMessage)
        {
            ProgressForm progress = null;
            try
            {
                errorMessage = null;

                if (!_ctx.IsAuthenticated)
                {
                    return 903;
                }

                // The worker receives only a method reference, so the request's inputs are placed
                // in instance fields shared with it before RunWorker is called.
                _uniKCd = uniKCd;
                _syncMode = SyncModeExtension.ToSyncMode(syncMode);
                _dsamFiles = dsamFiles;

                // The caller's byte classification is converted with ToHojinKojinKbn; the TabKai
                // and MrType values in kanyosakiInfo are not copied into _kanyo.
                _kanyo = new Kanyo()
                {
                    UniKCd = kanyosakiInfo.UniKCd,
                    KnyCd = kanyosakiInfo.KnyCd,
                    KnyName = kanyosakiInfo.KnyName,
                    KshCode = kanyosakiInfo.KshCode,
                    HojinKojinKubun = kanyosakiInfo.HojinKojinKubun.ToHojinKojinKbn(),
                    KimatsuDate = kanyosakiInfo.KimatsuDate,
                    SchemaVersion = kanyosakiInfo.SchemaVersion,
                    Bikou = kanyosakiInfo.Bikou,
                    KshName = kanyosakiInfo.KshName,
                };

                // With a retry count of 2, the loop can run three attempts: the third Abort drops
                // the counter to -1 and throws. With a count of 0, the first Abort throws.
                int maxRetryCount = ConfigHelper.Default.UploadFilesRetryCount;
                int syncType = 1;

                while (true)
                {
                    // Each attempt gets a new ProgressForm; the previous form is disposed here,
                    // and the last one in the finally block.
                    if (progress != null) progress.Dispose();
                    progress = new ProgressForm();
                    progress.ParentWnd = _parentWnd;
                    progress.ReportProgressMessage("アップロード準備中です。しばらくお待ちください...");
                    progress.Text = _progressWndText;
                    progress.RunWorker(UploadFileProc);

                    switch (progress.DialogResult)
                    {
                        // OK means the worker finished; its ResultBase supplies both the message
                        // and the returned code, which can itself be a server error code.
                        case DialogResult.OK:
                            {
                                // If Result is not a ResultBase, the cast yields null, the next
                                // line throws, and the catch turns that into 901.
                                var result = progress.Result as ResultBase;
                                errorMessage = result.ErrMessage;
                                return (int)result.ErrCode;
                            }
                        // A user cancel returns 902 at once, without retrying.
                        case DialogResult.Cancel:
                            {
                                errorMessage = null;
                                return 902;
                            }
                        case DialogResult.Abort:
                            {
                                // Abort means the worker ended with an error; progress.Error
                                // becomes the inner exception of the DsamException once the
                                // retries are used up, and the catch reports it as 901.
                                if (--maxRetryCount < 0)
                                {
                                    throw new DsamException("別スレッドの処理で例外が発生しました", progress.Error);
                                }

                                syncType++;
                                break;
                            }
                        // Any other dialog result is unexpected and ends as 901 through the catch.
                        default:
                            throw new InvalidOperationException();
                    }
                }
            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                return 901;
            }
            finally
            {
                if (progress != null) progress.Dispose();
            }
        }

        /// <summary>
        /// Runs CancelSynchroModeProc for one UniKCd on a ProgressForm that cannot be cancelled,
        /// with no retries.
        /// </summary>
        public int CancelSynchroMode(long uniKCd, out string errorMessage)
        {
            ProgressForm progress = null;
            try
            {
                errorMessage = null;

                if (!_ctx.IsAuthenticated)
                {
                    return 903;
                }

                _uniKCd = uniKCd;

                progress = new ProgressForm();
                progress.ParentWnd = _parentWnd;
                // Cancelling is disabled, so there is no Cancel branch below; a Cancel result
                // would fall to the default case and return 901.
                progress.CanCancel = false;
                progress.ReportProgressMessage("取得データ破棄中です。しばらくお待ちください...");
                progress.Text = _progressWndText;
                progress.RunWorker(CancelSynchroModeProc);

                switch (progress.DialogResult)
                {
                    case DialogResult.OK:
                        {
                            var result = progress.Result as ResultBase;
                            errorMessage = result.ErrMessage;
                            return (int)result.ErrCode;
                        }
                    // A single Abort is final here, unlike in UploadFiles, which retries.
                    case DialogResult.Abort:
                        throw new DsamException("別スレッドの処理で例外が発生しました", progress.Error);
                    default:
                        throw new InvalidOperationException();
                }

            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                return 901;
            }
            finally
            {
                if (progress != null) progress.Dispose();
            }
        }

        /// <summary>
        /// Runs DownloadFileProc on a ProgressForm and, on success, returns the file list left in
        /// _dsamFiles.
        /// </summary>
        public int DownloadFiles(long uniKCd, byte syncMode, out DsamFileInfo[] dsamFiles, out string errorMessage)
        {
            ProgressForm progress = null;
            try
            {
                errorMessage = null;
                // Set to null up front so every early return, including 903 and 902, leaves
                // dsamFiles assigned.
                dsamFiles = null;

                if (!_ctx.IsAuthenticated)
                {
                    return 903;
                }

                _uniKCd = uniKCd;
                _syncMode = SyncModeExtension.ToSyncMode(syncMode);

                progress = new ProgressForm();
                progress.ParentWnd = _parentWnd;
                progress.ReportProgressMessage("ダウンロード準備中です。しばらくお待ちください...");
                progress.Text = _progressWndText;
                progress.RunWorker(DownloadFileProc);

                switch (progress.DialogResult)
                {
                    case DialogResult.Abort:
                        throw new DsamException("別スレッドの処理で例外が発生しました", progress.Error);
                    case DialogResult.Cancel:
                        errorMessage = null;
                        return 902;
                    case DialogResult.OK:
                        var result = progress.Result as ResultBase;
                        errorMessage = result.ErrMessage;
                        // _dsamFiles carries the result out of the worker and is returned as it
                        // stands.
                        dsamFiles = _dsamFiles;
                        return (int)result.ErrCode;
                    default:
                        throw new InvalidOperationException();
                }
            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                dsamFiles = null;
                return 901;
            }
            finally
            {
                if (progress != null) progress.Dispose();
            }
        }

        /// <summary>
        /// Opens the daily report page in the default browser, passing the context's identity and
        /// credentials, the UniKCd and the journal count as encrypted query values.
        /// </summary>
        public int OpenDailyReport(long uniKCd, long journalCount, out string errorMessage)
        {
            errorMessage = null;

            // This check sits outside the try, and unlike the later URL openers, this method
            // refuses to build a link for an unauthenticated context.
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            try
            {
                var builder = new UriBuilder(ConfigHelper.Default.ReportUrl);
                // Each value is encrypted with the default EncryptStringAES overload; StampGUID is
                // a new GUID on each call, so the URL differs from call to call.
                var qs = new NameValueCollection()
                {
                    { "KikCd"  , _ctx.KikCd.ToString().EncryptStringAES() },
                    { "UniKCd" , uniKCd.ToString().EncryptStringAES() },
                    { "UserId" , _ctx.UserId.EncryptStringAES() },
                    { "Password" , _ctx.Password.EncryptStringAES() },
                    { "UserClassification" , ((int)_ctx.UserClass).ToString().EncryptStringAES() },
                    { "JournalCount", journalCount.ToString().EncryptStringAES() },
                    { "StampGUID", Guid.NewGuid().ToString("D").EncryptStringAES() },
                };

                builder.Query = qs.ToQueryString();
                // Process.Start with a URL hands it to the shell, which opens it in the default
                // browser; 0 is returned once the launch call returns, not when the page has
                // loaded.
                System.Diagnostics.Process.Start(builder.Uri.AbsoluteUri);

                return 0;
            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Opens the password-request page of the web app with the serial number, KikCd and user id
        /// encrypted; no authentication check is made.
        /// </summary>
        public int OpenPwdReset(out string errorMessage)
        {
            errorMessage = null;

            try
            {
                // The path is appended by plain concatenation, so a WebAppUrl ending in "/" yields
                // ".../PassRequest", while one without the slash runs the two together.
                var builder = new UriBuilder(ConfigHelper.Default.WebAppUrl + "PassRequest");

                // The three values below use the EncryptStringAES overload that takes this key,
                // unlike OpenDailyReport, which uses the default overload.
                string passKey = "<ENCRYPTION_KEY>";
                var qs = new NameValueCollection()
                {
                    { "srl", _ctx.AccSerialNumber.EncryptStringAES(passKey) },
                    { "jcd", _ctx.KikCd.ToString().EncryptStringAES(passKey) },
                    { "uid", _ctx.UserId.EncryptStringAES(passKey) },
                };

                builder.Query = qs.ToQueryString();
                System.Diagnostics.Process.Start(builder.Uri.AbsoluteUri);

                return 0;
            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Opens the portal login page, passing KikCd, UserId and Password as one encrypted JSON
        /// object in the param query value.
        /// </summary>
        public int OpenPortalURL(out string errorMessage)
        {
            errorMessage = null;

            try
            {
                string param0 = "\"KikCd\":\"" + _ctx.KikCd.ToString() + "\"";
                // The JSON is built by hand; JavaScriptStringEncode escapes the user id and
                // password so a quote or backslash cannot end the string early, e.g. a"b is
                // written as a\"b.
                string param1 = "\"UserId\":\"" + HttpUtility.JavaScriptStringEncode(_ctx.UserId) + "\"";
                string param2 = "\"Password\":\"" + HttpUtility.JavaScriptStringEncode(_ctx.Password) + "\"";
                string param3 = "{" + param0 + "," + param1 + "," + param2 + "}";
                // The encrypted text is URL-encoded because it is concatenated straight into the
                // query, so any '+', '&' or '=' in it reaches the server literally instead of
                // being read as query syntax.
                param3 = HttpUtility.UrlEncode(Encrypt(param3));

                var builder = new UriBuilder(ConfigHelper.Default.WebPortalUrl + "Home/MA1Login?param=" + param3);
                System.Diagnostics.Process.Start(builder.Uri.AbsoluteUri);

                return 0;
            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Works like OpenPortalURL with UniKCd added as a fourth JSON member, but the target page
        /// is under WebAppUrl rather than WebPortalUrl.
        /// </summary>
        public int OpenMLInfoURL(long uniKCd, out string errorMessage)
        {
            errorMessage = null;

            try
            {
                string param0 = "\"KikCd\":\"" + _ctx.KikCd.ToString() + "\"";
                string param1 = "\"UserId\":\"" + HttpUtility.JavaScriptStringEncode(_ctx.UserId) + "\"";
                string param2 = "\"Password\":\"" + HttpUtility.JavaScriptStringEncode(_ctx.Password) + "\"";
                // UniKCd is a long, so its decimal text needs no JSON escaping.
                string param3 = "\"UniKCd\":\"" + uniKCd.ToString() + "\"";
                string param4 = "{" + param0 + "," + param1 + "," + param2 + "," + param3 + "}";
                param4 = HttpUtility.UrlEncode(Encrypt(param4));

                var builder = new UriBuilder(ConfigHelper.Default.WebAppUrl + "Home/MA1MLinfo?param=" + param4);
                System.Diagnostics.Process.Start(builder.Uri.AbsoluteUri);

                return 0;
            }
            catch (Exception exc)
            {
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// Applies the proxy choice to WebRequest.DefaultWebProxy, reloads ConfigHelper.Default,
        /// and tunes the service points for the SOAP and Web API URLs.
        /// </summary>
        public int SetProxyInfo(ref ProxyInfo pxyInf, out string errorMessage)
        {
            errorMessage = null;

            try {
                // There are three outcomes: no proxy (null), the system proxy settings, or an
                // explicit host and port with credentials; for example, Address "proxy" and Port
                // 8080 give "proxy:8080".
                if (pxyInf.UseProxy) {
                    if (pxyInf.UseIESetting) {
                        WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    } else {
                        WebRequest.DefaultWebProxy = new WebProxy(pxyInf.Address + ":" + pxyInf.Port) {
                            Credentials = new NetworkCredential(pxyInf.UserId, pxyInf.Password),
                        };
                    }
                } else {
                    WebRequest.DefaultWebProxy = null;
                }

                // The flag comes from a substring test, so any ProductCd containing the text of
                // ProductCode.MR passes true to Load; a null or empty code leaves the flag false.
                bool isMrProductCode = false;
                if (!string.IsNullOrEmpty(_ctx.ProductCd)) {
                    if (_ctx.ProductCd.IndexOf(ProductCode.MR.ToString()) > -1) isMrProductCode = true;
                }
                // Load runs before the Expect100Continue flag and the SOAP and Web API URLs are
                // read below, so those reads see the newly loaded values.
                ConfigHelper.Default.Load(isMrProductCode, _ctx.ShokokaiMode);

                ServicePointManager.Expect100Continue = ConfigHelper.Default.Expect100Continue;
                // The proxy just installed is passed in, so the settings apply to the service
                // point used for that URL through that proxy; a null point is skipped.
                ServicePoint point = ServicePointManager.FindServicePoint(new Uri(ConfigHelper.Default.SoapUrl), WebRequest.DefaultWebProxy);
                if (point != null) {
                    // Raising ConnectionLimit to Int32.MaxValue lifts the per-host cap on
                    // concurrent connections that the .NET Framework applies by default.
                    point.ConnectionLimit = System.Int32.MaxValue;
                    point.Expect100Continue = ConfigHelper.Default.Expect100Continue;
                }

                ServicePoint point2 = ServicePointManager.FindServicePoint(new Uri(ConfigHelper.Default.WebApiUrl), WebRequest.DefaultWebProxy);
                if (point2 != null) {
                    point2.ConnectionLimit = System.Int32.MaxValue;
                    point2.Expect100Continue = ConfigHelper.Default.Expect100Continue;
                }

                return 0;
            }
            catch (Exception exc) {
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// 科目マスター更新を行う
        /// </summary>
        public int MA1KamokuUpdate(long uniKCd, KmkInfo[] KmkInfos, int KmkInfoSize, out string errorMessage)
        {
            // Assigned before the try so the out value is set on the 903 path too; the catch
            // overwrites it with the exception text.
            errorMessage = null;

            try {
                if (!_ctx.IsAuthenticated) {
                    return 903;
                }

                var stackPackList = new SafeList<LogMgr.stLogData>();

                KmkMasterListWrapper kmkBody;
                kmkBody = default(KmkMasterListWrapper);
                kmkBody.KmkMasterList = new List<KmkMaster>();
                // The loop covers every element of KmkInfos by its Length; a null array throws
                // here and the method returns 901.
                int length = KmkInfos.Length;
                // Each KmkInfo is copied member for member into a new KmkMaster in array order, so
                // the serialized list keeps the caller's order.
                for (int j = 0; j < length; j++) {
                    KmkMaster km = new KmkMaster();
                    km.KmkNo = KmkInfos[j].KmkNo;
                    km.KmkCode = KmkInfos[j].KmkCode;
                    km.KmkParentCode = KmkInfos[j].KmkParentCode;
                    km.KmkName = KmkInfos[j].KmkName;
                    km.KmkShortName = KmkInfos[j].KmkShortName;
                    km.KmkRensoName = KmkInfos[j].KmkRensoName;
                    km.KmkType = KmkInfos[j].KmkType;
                    km.KmkTaishakuKubun = KmkInfos[j].KmkTaishakuKubun;
                    km.KmkDRKazeiCode = KmkInfos[j].KmkDRKazeiCode;
                    km.KmkCRKazeiCode = KmkInfos[j].KmkCRKazeiCode;
                    km.KmkJigyoBunrui = KmkInfos[j].KmkJigyoBunrui;
                    km.KmkShohizeiRate = KmkInfos[j].KmkShohizeiRate;
                    km.KmkKeikaCode = KmkInfos[j].KmkKeikaCode;
                    km.KmkSeikaku = KmkInfos[j].KmkSeikaku;
                    kmkBody.KmkMasterList.Add(km);
                }

                // The wrapped list becomes a JSON string, which is the data argument the REST
                // client's MA1KamokuUpdate takes.
                var kmkData = JsonUtil.SerializeToString<KmkMasterListWrapper>(kmkBody);

                ServicePointManagerConfig.Inst().Setup();
                var req = ClientFactory.CreateRestClient().MA1KamokuUpdate(_ctx, uniKCd, kmkData, ref stackPackList);
                // errorMessage takes the response's Result text whatever the returned code; it is
                // not cleared on success.
                errorMessage = req.Result;

                // The server's ErrCode is returned unchanged, so codes other than 901 and 903 come
                // from the server.
                return (int)(req.ErrCode);
            }
            catch (Exception exc) {
                errorMessage = exc.ToString();
                return 901;
            }
        }

        /// <summary>
        /// 部門マスター更新を行う
        /// </summary>
        public int MA1BumonUpdate(long uniKCd, BmnInfo[] BmnInfos, int BmnInfoSize, out string errorMessage)
        {
            // Assigned before the try so the out value is set on the 903 path too; the catch
            // overwrites it with the exception text.
            errorMessage = null;

            try {
                if (!_ctx.IsAuthenticated) {
                    return 903;
                }

                var stackPackList = new SafeList<LogMgr.stLogData>();

                BmnMasterListWrapper kmkBody;
                kmkBody = default(BmnMasterListWrapper);
                kmkBody.BmnMasterList = new List<BmnMaster>();
                // This follows the same steps as MA1KamokuUpdate: every BmnInfo, including
                // BmnLevel, is copied into a BmnMaster in array order, serialized as a
                // BmnMasterListWrapper, and sent through the REST client's MA1BumonUpdate.
                int length = BmnInfos.Length;
                for (int j = 0; j < length; j++) {
                    BmnMaster km = new BmnMaster();
                    km.BmnNo = BmnInfos[j].BmnNo;
                    km.BmnCode = BmnInfos[j].BmnCode;
                    km.BmnParentCode = BmnInfos[j].BmnParentCode;
                    km.BmnName = BmnInfos[j].BmnName;
                    km.BmnShortName = BmnInfos[j].BmnShortName;
                    km.BmnRensoName = BmnInfos[j].BmnRensoName;
                    km.BmnType = BmnInfos[j].BmnType;
                    km.BmnJigyoBunrui = BmnInfos[j].BmnJigyoBunrui;
                    km.BmnLevel = BmnInfos[j].BmnLevel;
                    kmkBody.BmnMasterList.Add(km);
                }

                var kmkData = JsonUtil.SerializeToString<BmnMasterListWrapper>(kmkBody);

                ServicePointManagerConfig.Inst().Setup();
                var req = ClientFactory.CreateRestClient().MA1BumonUpdate(_ctx, uniKCd, kmkData, ref stackPackList);
                // As in MA1KamokuUpdate, the response's Result text becomes errorMessage and its
                // ErrCode becomes the return value.
                errorMessage = req.Result;

                return (int)(req.ErrCode);
            }
            catch (Exception exc) {
                errorMessage = exc.ToString();
                return 901;
            }
        }

    }
}
