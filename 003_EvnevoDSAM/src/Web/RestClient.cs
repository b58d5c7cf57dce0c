/*
 * Builds REST requests by appending a path to the base URL and encrypting each query value with
 * Protect.EncryptStringAES under the class-level common password. It then sends the request
 * through HttpWebRequest and reads the JSON reply into a result object. The public list methods go
 * through GetList, and the MA1 updates go through PostWithContext; both end in Get or Post, which
 * call Send. Each public call also appends one entry to the caller's log list. Send turns
 * transport and parsing failures into a result object that carries an error code instead of
 * throwing, so callers must check ErrCode rather than catch exceptions.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.IACC.PassProtect;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace Evnevo.DSAM.Web
{
    /// <summary>
    /// Web API（REST/JSON）クライアントの基底クラスです。
    /// クエリの値はすべて共通パスワードで暗号化して送り、応答の JSON を結果クラスへ読み込みます。
    /// </summary>
    class RestClient
    {
        /// <summary>
        /// クエリと結果の暗号化に使う共通パスワード（非公開のため置き換え文字列のまま）
        /// </summary>
        protected static readonly string _sCommonPassword = "AES_COMMON_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// 体験版情報 API のサービス ID とパスワード（非公開のため置き換え文字列のまま）
        /// </summary>
        protected static readonly string _paramID = "<MA1TRIAL_SERVICE_ID>";
        protected static readonly string _paramPass = "<MA1TRIAL_SERVICE_PASSWORD>";

        // クエリ名
        protected const string _paramNameAccSerialNumber = "AccSerialNumber";
        /// <summary>
        /// These are the query keys. In the shown code only the values under them pass through
        /// Encrypt; the keys themselves are set as plain text. They are protected so derived
        /// clients can build further queries with the same names.
        /// </summary>
        protected const string _paramNamebatch_proc_clss = "batch_proc_clss";
        protected const string _paramNameBPkikcd = "kikcd";
        protected const string _paramNameBPpass = "pass";
        protected const string _paramNameBPunikcd = "unikcd";
        protected const string _paramNameBPuserid = "userid";
        protected const string _paramNameDataKubun = "DataKubun";
        protected const string _paramNameDiffOnly = "DiffOnly";
        protected const string _paramNameEDate = "EDate";
        protected const string _paramNamefrom_kaiday = "from_kaiday";
        protected const string _paramNamefrom_kikcd = "from_kikcd";
        protected const string _paramNamefrom_orderday = "from_orderday";
        protected const string _paramNamefrom_printday = "from_printday";
        protected const string _paramNamefrom_year_month = "from_year_month";
        protected const string _paramNameGetTime = "GetTime";
        protected const string _paramNameguide_kb = "guide_kb";
        protected const string _paramNameID = "ID";
        protected const string _paramNameKikCd = "KikCd";
        protected const string _paramNamekiknm = "kiknm";
        protected const string _paramNameKubun = "Kubun";
        protected const string _paramNameMA1TrialID = "MA1TrialID";
        protected const string _paramNameorder_no = "order_no";
        protected const string _paramNameorder_sub_no = "order_sub_no";
        protected const string _paramNamePass = "Pass";
        protected const string _paramNamePassword = "Password";
        protected const string _paramNameProductCd = "ProductCd";
        protected const string _paramNameSbrCd = "SbrCd";
        protected const string _paramNameSDate = "SDate";
        protected const string _paramNameSerial = "Serial";
        protected const string _paramNameShiwakeGetTimeList = "ShiwakeGetTimeList";
        protected const string _paramNameStoreStatus = "StoreStatus";
        protected const string _paramNameSummary = "Summary";
        protected const string _paramNameSyncMode = "SyncMode";
        protected const string _paramNametarget = "target";
        protected const string _paramNametarget_unikcd = "target_unikcd";
        protected const string _paramNameto_kaiday = "to_kaiday";
        protected const string _paramNameto_kikcd = "to_kikcd";
        protected const string _paramNameto_orderday = "to_orderday";
        protected const string _paramNameto_printday = "to_printday";
        protected const string _paramNameto_year_month = "to_year_month";
        protected const string _paramNametyohyo = "tyohyo";
        protected const string _paramNameuni_k_cd_list = "uni_k_cd_list";
        protected const string _paramNameUniKCd = "UniKCd";
        protected const string _paramNameUserClassification = "UserClassification";
        protected const string _paramNameUserId = "UserId";
        protected const string _paramPrivate = "Private";

        /// <summary>
        /// Paths are joined by plain string concatenation, so the base URL must end with a slash.
        /// For example, a base ending in "/api/" plus "KanyoList/" gives ".../api/KanyoList/";
        /// without the slash, the path would fuse with the last segment.
        /// </summary>
        private readonly string _baseUrl;
        /// <summary>
        /// One value in milliseconds serves as both Timeout and ReadWriteTimeout on every request
        /// this client sends.
        /// </summary>
        private readonly int _timeout;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseUrl">rest サーバの URL</param>
        /// <param name="timeout">送受信のタイムアウト（ミリ秒）</param>
        public RestClient(string baseUrl, int timeout)
        {
            this._baseUrl = baseUrl;
            this._timeout = timeout;
        }

        /// <summary>
        /// 顧問先一覧を取得します。
        /// </summary>
        public GetKanyoListResult GetKanyoList(int kikCd, string userId, string password, int userClassification, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // The six list calls differ only in path and result type. Each one sends just the four
            // encrypted credentials and logs the result's ErrMessage.
            return this.GetList<GetKanyoListResult>("KanyoList/", kikCd, userId, password, userClassification, ref logdatas);
        }

        /// <summary>
        /// 利用者一覧を取得します。
        /// </summary>
        public GetUserListResult GetUserList(int kikCd, string userId, string password, int userClassification, ref SafeList<LogMgr.stLogData> logdatas)
        {
            return this.GetList<GetUserListResult>("UserList/", kikCd, userId, password, userClassification, ref logdatas);
        }

        /// <summary>
        /// 顧問先担当者一覧を取得します。
        /// </summary>
        public GetKanyoUserListResult GetKanyoUserList(int kikCd, string userId, string password, int userClassification, ref SafeList<LogMgr.stLogData> logdatas)
        {
            return this.GetList<GetKanyoUserListResult>("KanyoUserList/", kikCd, userId, password, userClassification, ref logdatas);
        }

        /// <summary>
        /// グループ一覧を取得します。
        /// </summary>
        public GetGroupListResult GetGroupList(int kikCd, string userId, string password, int userClassification, ref SafeList<LogMgr.stLogData> logdatas)
        {
            return this.GetList<GetGroupListResult>("GroupList/", kikCd, userId, password, userClassification, ref logdatas);
        }

        /// <summary>
        /// 担当一覧を取得します。
        /// </summary>
        public GetTantoListResult GetTantoList(int kikCd, string userId, string password, int userClassification, ref SafeList<LogMgr.stLogData> logdatas)
        {
            return this.GetList<GetTantoListResult>("TantoList/", kikCd, userId, password, userClassification, ref logdatas);
        }

        /// <summary>
        /// 排他一覧を取得します。
        /// </summary>
        public GetExclusionListResult GetExclusionList(int kikCd, string userId, string password, int userClassification, ref SafeList<LogMgr.stLogData> logdatas)
        {
            return this.GetList<GetExclusionListResult>("ExclusionList/", kikCd, userId, password, userClassification, ref logdatas);
        }

        /// <summary>
        /// 顧問先情報を取得します。
        /// </summary>
        public GetKanyoDataResult GetKanyoData(int kikCd, string userId, string password, int userClassification, long uniKCd, ref SafeList<LogMgr.stLogData> logdatas)
        {
            var builder = new UriBuilder(this._baseUrl + "KanyoData/");
            var queries = AuthQuery(kikCd, userId, password, userClassification);
            // Adds the client code as an extra encrypted query value on top of the credentials.
            // The NameValueCollection indexer replaces any existing key rather than adding a
            // second one.
            queries[_paramNameUniKCd] = Encrypt(uniKCd.ToString());
            builder.Query = queries.ToQueryString();
            var result = this.Get<GetKanyoDataResult>(builder.Uri);
            AddLog(ref logdatas, "GET", builder.Uri, result.ErrCode, result.ErrMessage);
            return result;
        }

        /// <summary>
        /// MA1 の勘定科目マスターを更新します。
        /// </summary>
        public SimpleResultOp MA1KamokuUpdate(DsamContext Cntxt, long uniKCd, string data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // PostWithContext reads the credentials from the context and adds UniKCd and
            // ProductCd. The data string is sent unchanged as the JSON body.
            return this.PostWithContext(Cntxt, "MA1KamokuUpdate/", uniKCd, data, ref logdatas);
        }

        /// <summary>
        /// MA1 の部門マスターを更新します。
        /// </summary>
        public SimpleResultOp MA1BumonUpdate(DsamContext Cntxt, long uniKCd, string data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            return this.PostWithContext(Cntxt, "MA1BumonUpdate/", uniKCd, data, ref logdatas);
        }

        /// <summary>
        /// 端末の MAC アドレスが登録と一致するかを確認します。
        /// </summary>
        public SimpleResultOp MacAddressMatch(DsamContext Cntxt, string data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            var builder = new UriBuilder(this._baseUrl + "MacAddressMatch/");
            var queries = AuthQuery(Cntxt.KikCd, Cntxt.UserId, Cntxt.Password, (int)Cntxt.UserClass);
            // Unlike PostWithContext, this query carries ProductCd but no UniKCd.
            queries[_paramNameProductCd] = Encrypt(Cntxt.ProductCd);
            builder.Query = queries.ToQueryString();
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            // For these POST results, the logged text is the Result field, which is where Error
            // places the message for ResultBaseOp types.
            AddLog(ref logdatas, "POST", builder.Uri, result.ErrCode, result.Result);
            return result;
        }

        /// <summary>
        /// The ResultBase constraint is what makes ErrCode and ErrMessage available for the log
        /// entry written after the call.
        /// </summary>
        private T GetList<T>(string path, int kikCd, string userId, string password, int userClassification, ref SafeList<LogMgr.stLogData> logdatas) where T : ResultBase, new()
        {
            var builder = new UriBuilder(this._baseUrl + path);
            builder.Query = AuthQuery(kikCd, userId, password, userClassification).ToQueryString();
            var result = this.Get<T>(builder.Uri);
            AddLog(ref logdatas, "GET", builder.Uri, result.ErrCode, result.ErrMessage);
            return result;
        }

        private SimpleResultOp PostWithContext(DsamContext Cntxt, string path, long uniKCd, string data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            var builder = new UriBuilder(this._baseUrl + path);
            var queries = AuthQuery(Cntxt.KikCd, Cntxt.UserId, Cntxt.Password, (int)Cntxt.UserClass);
            queries[_paramNameUniKCd] = Encrypt(uniKCd.ToString());
            queries[_paramNameProductCd] = Encrypt(Cntxt.ProductCd);
            builder.Query = queries.ToQueryString();
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            AddLog(ref logdatas, "POST", builder.Uri, result.ErrCode, result.Result);
            return result;
        }

        /// <summary>
        /// Returns a new collection with the four credentials, each encrypted separately. Callers
        /// then add their own keys. Integers are turned into text with ToString before encryption,
        /// so a kikCd of 123 is encrypted as "123".
        /// </summary>
        private static NameValueCollection AuthQuery(int kikCd, string userId, string password, int userClassification)
        {
            var queries = new NameValueCollection();
            queries[_paramNameKikCd] = Encrypt(kikCd.ToString());
            queries[_paramNameUserId] = Encrypt(userId);
            queries[_paramNamePassword] = Encrypt(password);
            queries[_paramNameUserClassification] = Encrypt(userClassification.ToString());
            return queries;
        }

        /// <summary>
        /// A null value is turned into an empty string before encryption, so a missing field still
        /// gets a key with an encrypted value. The error text from EncryptStringAES is discarded,
        /// so the caller gets whatever string it returns.
        /// </summary>
        private static string Encrypt(string value)
        {
            string err;
            return Protect.EncryptStringAES(value ?? string.Empty, _sCommonPassword, out err);
        }

        /// <summary>
        /// Records the local time, the method, and the absolute URI, including the encrypted query,
        /// for each request. The list is passed by ref, but only Add is called on it.
        /// </summary>
        private static void AddLog(ref SafeList<LogMgr.stLogData> logdatas, string method, Uri uri, DsamResultCode code, string body)
        {
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = method + " " + uri.AbsoluteUri,
                ErrorCode = code,
                ErrorBody = body
            });
        }

        /// <summary>
        /// GET を送り、応答を T として返します。
        /// </summary>
        protected T Get<T>(Uri uri) where T : class, new()
        {
            // Passing null as data tells Send to write no body and set no content type.
            return this.Send<T>("GET", uri, null);
        }

        /// <summary>
        /// JSON 文字列を POST し、応答を T として返します。
        /// </summary>
        protected T Post<T>(Uri uri, string data) where T : class, new()
        {
            return this.Send<T>("POST", uri, data);
        }

        /// <summary>
        /// JSON 文字列を PUT し、応答を T として返します。
        /// </summary>
        protected T Put<T>(Uri uri, string data) where T : class, new()
        {
            // Put and Delete are protected helpers for derived clients; the methods in this class
            // use only Get and Post.
            return this.Send<T>("PUT", uri, data);
        }

        /// <summary>
        /// DELETE を送り、応答を T として返します。
        /// </summary>
        protected T Delete<T>(Uri uri) where T : class, new()
        {
            return this.Send<T>("DELETE", uri, null);
        }

        /// <summary>
        /// 要求を送り、応答の JSON を T へ読み込みます。
        /// 通信の失敗は結果コード（タイムアウト、サーバー例外、クライアント例外）として返します。
        /// </summary>
        private T Send<T>(string method, Uri uri, string data) where T : class, new()
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = method;
                // Timeout limits the wait in GetRequestStream and GetResponse, while
                // ReadWriteTimeout limits each read and write on the streams.
                request.Timeout = this._timeout;
                request.ReadWriteTimeout = this._timeout;
                request.Accept = "application/json";
                // The body is written only when data is not null. An empty string still sends a
                // JSON content type with a length of zero.
                if (data != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(data);
                    request.ContentType = "application/json; charset=utf-8";
                    request.ContentLength = bytes.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }

                HttpWebResponse response;
                // GetResponse throws a WebException for non-success HTTP statuses. When that
                // exception carries a response, it is used so the server's body can still be read.
                // WebExceptions without a response, such as a failed connection, go on to the
                // outer catches.
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    response = (HttpWebResponse)ex.Response;
                }

                using (response)
                using (var stream = response.GetResponseStream())
                using (var ms = new MemoryStream())
                {
                    // The whole body is buffered in memory before parsing, so the response stream
                    // can be disposed no matter how parsing turns out.
                    stream.CopyTo(ms);
                    var body = ms.ToArray();
                    // For a status outside 200–299, the body is first tried as T, since the server
                    // may send a result object with its own error code. Only if that parse throws
                    // is a ServerException built from the status line, such as "500 Internal
                    // Server Error".
                    if ((int)response.StatusCode < 200 || 300 <= (int)response.StatusCode)
                    {
                        try
                        {
                            return JsonUtil.Deserialize<T>(body);
                        }
                        catch
                        {
                            return Error<T>(DsamResultCode.ServerException, (int)response.StatusCode + " " + response.StatusDescription);
                        }
                    }
                    // On success, a parse failure here is not handled locally. It reaches the
                    // general catch below and becomes a ClientException.
                    return JsonUtil.Deserialize<T>(body);
                }
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.Timeout)
            {
                return Error<T>(DsamResultCode.Timeout, ex.Message);
            }
            catch (Exception ex)
            {
                return Error<T>(DsamResultCode.ClientException, ex.Message);
            }
        }

        /// <summary>
        /// Creates an empty T and fills in its error fields. A ResultBaseOp is tested first and
        /// takes the message in Result; otherwise a ResultBase takes it in ErrMessage. Any other T
        /// comes back with its default field values.
        /// </summary>
        private static T Error<T>(DsamResultCode code, string message) where T : class, new()
        {
            var result = new T();
            if (result is ResultBaseOp op)
            {
                op.ErrCode = code;
                op.Result = message;
            }
            else if (result is ResultBase rb)
            {
                rb.ErrCode = code;
                rb.ErrMessage = message;
            }
            return result;
        }
    }
}
