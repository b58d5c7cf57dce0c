/*
 * Each public method calls one portal-server REST endpoint, as a GET that fetches data or a POST
 * that sends a data string. Every call builds a query from the caller's context: the organisation
 * code, user id and password, each AES-encrypted with _sCommonPassword, plus any endpoint-specific
 * filters encrypted the same way. The request goes through the inherited generic Get or Post. Each
 * call then appends one entry to the caller's shared log list, with the password parameter removed
 * from the logged URI by ToLogUri. The methods keep no state between calls except BaseUrl and
 * Timeout, so they can be called in any order.
 */
using Evnevo.DSAM.Mgrs;
using System;
using System.Collections.Specialized;
using Evnevo.IACC.PassProtect;

namespace Evnevo.DSAM.Web
{
    /// <summary>
    /// Extends RestClient with one method per portal endpoint; all of them share the same build,
    /// encrypt, send and log sequence and differ only in path, extra query parameters, HTTP verb
    /// and which result fields go into the log.
    /// </summary>
    class RestClientBP : RestClient
    {
        /// <summary>
        /// Fixed at construction and used as the prefix of every endpoint URL; it is joined by
        /// plain string concatenation, so it must already end with a slash.
        /// </summary>
        public string BaseUrl { get; private set; }
        /// <summary>
        /// Recorded from the constructor argument, which is also handed to the base class; nothing
        /// in these methods reads it again.
        /// </summary>
        public int Timeout { get; private set; }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        /// <param name="baseUrl">rest サーバの URL</param>
        /// <param name="timeout">送受信時に使うタイムアウトデフォルト時間</param>
        public RestClientBP(string baseUrl, int timeout) :
            base(baseUrl, timeout)
        {
            // Both values go to the base constructor and are also kept here, because the endpoint
            // methods read BaseUrl directly to build their URLs.
            this.BaseUrl = baseUrl;
            this.Timeout = timeout;
        }

        /// <summary>
        /// ログ出力用のURIを作成する（パスワードはクエリから除く）
        /// </summary>
        private string ToLogUri(UriBuilder builder, NameValueCollection nvc)
        {
            // Works on a copy so that removing the password does not change the caller's
            // collection; the request has already been sent with the full collection before this
            // runs.
            NameValueCollection logNvc = new NameValueCollection(nvc);
            // Only the password key is dropped; the organisation code, user id and filter values
            // stay in the logged query in their encrypted form.
            logNvc.Remove(_paramNameBPpass);
            // A fresh builder is created from the finished request URI so the caller's builder
            // keeps its original query.
            UriBuilder logBuilder = new UriBuilder(builder.Uri);
            // Replaces the whole query. For example, a request query of kikcd, userid and pass
            // becomes just kikcd and userid in the log line.
            logBuilder.Query = logNvc.ToQueryString();
            // Returns the absolute form, with scheme, host, path and the reduced query, so each
            // log entry names the full endpoint that was called.
            return logBuilder.Uri.AbsoluteUri;
        }

        /// <summary>
        /// ポータルサーバ:一括印刷オーダーHTTP通信メソッド（取得：GET）
        /// </summary>
        /// <returns>検索結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp GetBatchPrintOrder(DsamContext Cntxt,
            BPR_FindInfo findInfo, ref SafeList<LogMgr.stLogData> logdatas)
        {
            UriBuilder builder = new UriBuilder(BaseUrl + "BatchPrintOrder/");
            NameValueCollection nvc = new NameValueCollection();
            // Passed as the out argument of every EncryptStringAES call, so each call overwrites
            // it; every value in this method is encrypted with the same _sCommonPassword.
            String EncryptKey = String.Empty;
            // The organisation code, user id and password are the three credential parameters that
            // every method here sends first, each encrypted separately.
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            // This is the only parameter ToLogUri removes before the URI reaches the log.
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);
            // The search conditions from findInfo are encrypted one by one; the numeric codes are
            // turned into strings with ToString first, and the name, date and category values are
            // passed as they are.
            nvc[_paramNamefrom_kikcd] = Protect.EncryptStringAES(findInfo.SCodeFrom.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameto_kikcd] = Protect.EncryptStringAES(findInfo.SCodeTo.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNamekiknm] = Protect.EncryptStringAES(findInfo.SName, _sCommonPassword, out EncryptKey);
            nvc[_paramNamefrom_orderday] = Protect.EncryptStringAES(findInfo.OrderdayFrom, _sCommonPassword, out EncryptKey);
            nvc[_paramNameto_orderday] = Protect.EncryptStringAES(findInfo.OrderdayTo, _sCommonPassword, out EncryptKey);
            nvc[_paramNamefrom_printday] = Protect.EncryptStringAES(findInfo.PrintdayFrom, _sCommonPassword, out EncryptKey);
            nvc[_paramNameto_printday] = Protect.EncryptStringAES(findInfo.PrintdayTo, _sCommonPassword, out EncryptKey);
            nvc[_paramNameguide_kb] = Protect.EncryptStringAES(findInfo.ShidoKbn, _sCommonPassword, out EncryptKey);
            // These two keys are still sent, carrying an encrypted empty string rather than being
            // left out of the query.
            nvc[_paramNameorder_no] = Protect.EncryptStringAES("", _sCommonPassword, out EncryptKey);     //未使用
            nvc[_paramNameorder_sub_no] = Protect.EncryptStringAES("", _sCommonPassword, out EncryptKey); //未使用

            // Assigning Query replaces anything already in the builder's query, so the request
            // carries exactly the keys set above.
            builder.Query = nvc.ToQueryString();
            // The GET response is deserialised as SimpleResultOp; its ErrCode and Result are
            // copied into the log entry that follows, where Result goes to ErrorBody because a GET
            // has no request body to record.
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });


            // The result is handed back unchanged; logging only adds to logdatas and does not
            // alter rtn.
            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:一括印刷完了HTTP通信メソッド（取得：GET）
        /// </summary>
        /// <returns>検索結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp GetBatchPrintAchieve(DsamContext Cntxt,
            BPR_FindInfo findInfo, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Sends the same credential and search parameters as GetBatchPrintOrder, but to the
            // BatchPrintAchieve path, so both searches can be run with one BPR_FindInfo.
            UriBuilder builder = new UriBuilder(BaseUrl + "BatchPrintAchieve/");
            NameValueCollection nvc = new NameValueCollection();
            // As in the other methods, the out value is overwritten by each encryption below and
            // only the encrypted strings are placed in nvc.
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);
            nvc[_paramNamefrom_kikcd] = Protect.EncryptStringAES(findInfo.SCodeFrom.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameto_kikcd] = Protect.EncryptStringAES(findInfo.SCodeTo.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNamekiknm] = Protect.EncryptStringAES(findInfo.SName, _sCommonPassword, out EncryptKey);
            nvc[_paramNamefrom_orderday] = Protect.EncryptStringAES(findInfo.OrderdayFrom, _sCommonPassword, out EncryptKey);
            nvc[_paramNameto_orderday] = Protect.EncryptStringAES(findInfo.OrderdayTo, _sCommonPassword, out EncryptKey);
            nvc[_paramNamefrom_printday] = Protect.EncryptStringAES(findInfo.PrintdayFrom, _sCommonPassword, out EncryptKey);
            nvc[_paramNameto_printday] = Protect.EncryptStringAES(findInfo.PrintdayTo, _sCommonPassword, out EncryptKey);
            nvc[_paramNameguide_kb] = Protect.EncryptStringAES(findInfo.ShidoKbn, _sCommonPassword, out EncryptKey);
            nvc[_paramNameorder_no] = Protect.EncryptStringAES("", _sCommonPassword, out EncryptKey);     //未使用
            nvc[_paramNameorder_sub_no] = Protect.EncryptStringAES("", _sCommonPassword, out EncryptKey); //未使用

            builder.Query = nvc.ToQueryString();
            // Same GET and logging pattern as GetBatchPrintOrder: ErrCode and Result are recorded,
            // with Result in ErrorBody.
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:一括印刷オーダーHTTP通信メソッド（登録：POST）
        /// </summary>
        /// <param name="data">配列データの文字列</param>
        /// <returns>結果：JSON形式文字列として戻る</returns>
        public BatchPrintResult UpdateBatchPrintOrder(DsamContext Cntxt, String data,
            ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Same path as GetBatchPrintOrder; the HTTP verb, POST here, is what tells the two
            // operations apart on the server.
            UriBuilder builder = new UriBuilder(BaseUrl + "BatchPrintOrder/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            // Only the three credentials go in the query; every other value travels in the data
            // body.
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // This is the only method that deserialises into BatchPrintResult instead of
            // SimpleResultOp. Its log entry puts Result in ErrorMessage and the posted data in
            // ErrorBody, so the full request body is written to the log.
            var rtn = this.Post<BatchPrintResult>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorMessage = rtn.Result,
                ErrorBody = data
            });

            // Returns the deserialised BatchPrintResult to the caller.
            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:一括印刷完了HTTP通信メソッド（登録：POST）
        /// </summary>
        /// <param name="data">配列データの文字列</param>
        /// <returns>結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp UpdateBatchPrintAchieve(DsamContext Cntxt, String data,
            ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Posts to the same path that GetBatchPrintAchieve reads from, with credentials only
            // in the query.
            UriBuilder builder = new UriBuilder(BaseUrl + "BatchPrintAchieve/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // The log entry after this call records Result as ErrorMessage and the posted data as
            // ErrorBody, the same layout as the other POST methods except UpdateRengoBatchPrint.
            var rtn = this.Post<SimpleResultOp>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorMessage = rtn.Result,
                ErrorBody = data
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:一括印刷オーダー状態更新HTTP通信メソッド（登録：POST）
        /// </summary>
        /// <param name="data">配列データの文字列</param>
        /// <returns>結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp UpdateBatchPrintOrderStatus(DsamContext Cntxt,
            int orderNo, String data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Unlike the other POST methods, this one can add an order number to the query next to
            // the credentials.
            UriBuilder builder = new UriBuilder(BaseUrl + "BatchPrintOrderStatus/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            // Only a positive number adds the order_no parameter. For example, orderNo 57 sends
            // encrypted "57", while orderNo 0 or -1 leaves the key out of the query entirely.
            if (orderNo > 0)
            {
                nvc[_paramNameorder_no] = Protect.EncryptStringAES(orderNo.ToString(), _sCommonPassword, out EncryptKey);
            }

            builder.Query = nvc.ToQueryString();
            // The body data is sent whether or not an order number was added.
            var rtn = this.Post<SimpleResultOp>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorMessage = rtn.Result,
                ErrorBody = data
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:他自治体共同印刷HTTP通信メソッド（取得：GET）
        /// </summary>
        /// <returns>検索結果：CSV形式文字列として戻る</returns>
        public SimpleResultOp GetRengoBatchPrint(DsamContext Cntxt, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Takes no filters; the query holds only the three encrypted credentials.
            UriBuilder builder = new UriBuilder(BaseUrl + "RengoBatchPrint/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // The response text comes back in Result and is also copied into the log's ErrorBody.
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });


            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:他自治体共同印刷HTTP通信メソッド（更新：POST）
        /// </summary>
        /// <param name="data">配列データの文字列</param>
        /// <returns>結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp UpdateRengoBatchPrint(DsamContext Cntxt, String data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Posts to the same path that GetRengoBatchPrint reads from.
            UriBuilder builder = new UriBuilder(BaseUrl + "RengoBatchPrint/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // The log entry here stores Result in ErrorBody and sets no ErrorMessage, and the
            // posted data is not logged, which differs from the other POST methods.
            var rtn = this.Post<SimpleResultOp>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:後見促進法人一覧印刷HTTP通信メソッド（取得：GET）
        /// </summary>
        /// <returns>検索結果：CSV形式文字列として戻る</returns>
        public SimpleResultOp GetSocietyBatchPrint(DsamContext Cntxt, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // A credentials-only GET, like GetRengoBatchPrint, against the SocietyBatchPrint path.
            UriBuilder builder = new UriBuilder(BaseUrl + "SocietyBatchPrint/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // Result goes into the log's ErrorBody, as in the other GET methods.
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });


            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:後見促進法人一覧印刷HTTP通信メソッド（更新：POST）
        /// </summary>
        /// <param name="data">配列データの文字列</param>
        /// <returns>結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp UpdateSocietyBatchPrint(DsamContext Cntxt, String data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Posts to the same path that GetSocietyBatchPrint reads from.
            UriBuilder builder = new UriBuilder(BaseUrl + "SocietyBatchPrint/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // Follows the usual POST log layout: Result in ErrorMessage and the posted data in
            // ErrorBody.
            var rtn = this.Post<SimpleResultOp>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorMessage = rtn.Result,
                ErrorBody = data
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:事業所成果報告書HTTP通信メソッド（取得：GET）
        /// </summary>
        /// <param name="UniKCd">運営主体コード</param>
        /// <returns>検索結果：CSV形式文字列として戻る</returns>
        public SimpleResultOp GetJigyoshoReport(DsamContext Cntxt, long UniKCd, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Adds one filter, UniKCd, to the credentials; it is a long and is turned into a
            // string before encryption.
            UriBuilder builder = new UriBuilder(BaseUrl + "JigyoshoReport/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            // This value is set between the organisation code and the user id; it is a separate
            // key from _paramNametarget_unikcd, which GetBatchPrintSWKMonth uses.
            nvc[_paramNameBPunikcd] = Protect.EncryptStringAES(UniKCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // The GET result and its error code are logged, with Result in ErrorBody.
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });


            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:帳票印刷サマリHTTP通信メソッド（取得：GET）
        /// </summary>
        /// <param name="target">印刷対象区分</param>
        /// <returns>検索結果：CSV形式文字列として戻る</returns>
        public SimpleResultOp GetPrintReport(
            DsamContext Cntxt,
            int target,
            int tyohyo,
            ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Sends two integer selectors along with the credentials.
            UriBuilder builder = new UriBuilder(BaseUrl + "PrintReport/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);
            // Both selectors are always sent, turned into strings with ToString, so a value of 0
            // is sent as encrypted "0" rather than left out.
            nvc[_paramNametarget] = Protect.EncryptStringAES(target.ToString(), _sCommonPassword, out EncryptKey);
            // The second selector is encrypted the same way as the first.
            nvc[_paramNametyohyo] = Protect.EncryptStringAES(tyohyo.ToString(), _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // Result goes into ErrorBody of the log entry, as in the other GETs.
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });


            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:帳票印刷サマリHTTP通信メソッド（登録：POST）
        /// </summary>
        /// <param name="data">配列データの文字列</param>
        /// <returns>結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp UpdatePrintReport(DsamContext Cntxt, String data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Posts to the same path that GetPrintReport reads from, with credentials only in the
            // query.
            UriBuilder builder = new UriBuilder(BaseUrl + "PrintReport/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // The posted data and Result are both recorded in the log entry that follows.
            var rtn = this.Post<SimpleResultOp>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorMessage = rtn.Result,
                ErrorBody = data
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:一括印刷対象取得（業務単位）HTTP通信メソッド（取得：GET）
        /// </summary>
        /// <returns>検索結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp GetBatchPrintSWKMonth(DsamContext Cntxt,
            string UniKCd, string FromDate, string ToDate,
            ref SafeList<LogMgr.stLogData> logdatas)
        {
            // The three filters are optional, unlike the always-present filters of the other GET
            // methods.
            UriBuilder builder = new UriBuilder(BaseUrl + "BatchPrintSWKMonth/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);
            // Only an exact empty string leaves the key out; any other value, including
            // whitespace, is encrypted and sent. For example, UniKCd "" omits the key and "123"
            // sends encrypted "123".
            if (UniKCd != "")
                nvc[_paramNametarget_unikcd] = Protect.EncryptStringAES(UniKCd, _sCommonPassword, out EncryptKey);
            // The start date follows the same rule: "" omits the key and any other string is sent.
            if (FromDate != "")
                nvc[_paramNamefrom_kaiday] = Protect.EncryptStringAES(FromDate, _sCommonPassword, out EncryptKey);
            // The end date follows the same rule, so any mix of the three filters can be sent,
            // down to credentials only.
            if (ToDate != "")
                nvc[_paramNameto_kaiday] = Protect.EncryptStringAES(ToDate, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // Result and ErrCode of the GET are logged, with Result in ErrorBody.
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });

            return rtn;
        }


        /// <summary>
        /// ポータルサーバ:事前調査先欄指示書発行HTTP通信メソッド（取得：GET）
        /// </summary>
        /// <returns>検索結果：CSV形式文字列として戻る</returns>
        public SimpleResultOp GetPrecheckIndication(DsamContext Cntxt, int BatchProc, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Adds one integer selector, BatchProc, to the credentials.
            UriBuilder builder = new UriBuilder(BaseUrl + "PrecheckIndication/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            // Always sent, as the decimal string of BatchProc, with no range check here.
            nvc[_paramNamebatch_proc_clss] = Protect.EncryptStringAES(BatchProc.ToString(), _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });


            return rtn;
        }


        /// <summary>
        /// ポータルサーバ:事前調査先欄指示書発行HTTP通信メソッド（登録：POST）
        /// </summary>
        /// <param name="data">配列データの文字列</param>
        /// <returns>結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp UpdatePrecheckIndication(DsamContext Cntxt, String data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Posts to the same path that GetPrecheckIndication reads from.
            UriBuilder builder = new UriBuilder(BaseUrl + "PrecheckIndication/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // The standard POST log follows: Result in ErrorMessage and data in ErrorBody.
            var rtn = this.Post<SimpleResultOp>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorMessage = rtn.Result,
                ErrorBody = data
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:全プリンタグループ取得HTTP通信メソッド（取得：GET）
        /// </summary>
        /// <returns>結果：配列形式文字列として戻る</returns>
        public SimpleResultOp GetAllPrinterGroups(DsamContext Cntxt, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Sends only the credentials to PrinterGroup.
            UriBuilder builder = new UriBuilder(BaseUrl + "PrinterGroup/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // The response is logged with Result in ErrorBody, as in the other GET methods.
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });


            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:更新プリンタグループ更新HTTP通信メソッド（更新：POST）
        /// </summary>
        /// <returns>結果：配列形式文字列として戻る</returns>
        public SimpleResultOp UpdatePrinterGroup(DsamContext Cntxt, String data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Posts to the same PrinterGroup path that GetAllPrinterGroups reads from.
            UriBuilder builder = new UriBuilder(BaseUrl + "PrinterGroup/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // The posted data and the result are both logged after the call.
            var rtn = this.Post<SimpleResultOp>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorMessage = rtn.Result,
                ErrorBody = data
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:最終印刷日更新HTTP通信メソッド（登録：POST）
        /// </summary>
        /// <param name="data">配列データの文字列</param>
        /// <returns>結果：JSON形式文字列として戻る</returns>
        public SimpleResultOp UpdateLastPrintDate   (DsamContext Cntxt, String data, ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Posts to BatchPrintLastDate with credentials only; the dates to record travel in the
            // data body.
            UriBuilder builder = new UriBuilder(BaseUrl + "BatchPrintLastDate/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);

            builder.Query = nvc.ToQueryString();
            // Uses the standard POST log layout: Result in ErrorMessage and data in ErrorBody.
            var rtn = this.Post<SimpleResultOp>(builder.Uri, data);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorMessage = rtn.Result,
                ErrorBody = data
            });

            return rtn;
        }

        /// <summary>
        /// ポータルサーバ:一括印刷目標達成状況を取得する。（GET）
        /// </summary>
        /// <returns>検索結果：CSV形式文字列として戻る</returns>
        public SimpleResultOp GetPrintAchievement(
            DsamContext Cntxt,
            String from_ym, String to_ym,
            ref SafeList<LogMgr.stLogData> logdatas)
        {
            // Takes a from and to year-month range plus three fixed empty parameters.
            UriBuilder builder = new UriBuilder(BaseUrl + "BatchPrintMonthAchieve/");
            NameValueCollection nvc = new NameValueCollection();
            String EncryptKey = String.Empty;
            nvc[_paramNameBPkikcd] = Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPuserid] = Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out EncryptKey);
            nvc[_paramNameBPpass] = Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out EncryptKey);
            // from_ym and to_ym are passed as the caller supplies them, with no format check or
            // empty-string skip.
            nvc[_paramNamefrom_year_month] = Protect.EncryptStringAES(from_ym, _sCommonPassword, out EncryptKey);
            nvc[_paramNameto_year_month] = Protect.EncryptStringAES(to_ym, _sCommonPassword, out EncryptKey);

            // These three keys carry encrypted empty strings, so they appear in both the request
            // query and the log.
            nvc[_paramNamefrom_kikcd] = Protect.EncryptStringAES("", _sCommonPassword, out EncryptKey);       //未使用
            nvc[_paramNameto_kikcd] = Protect.EncryptStringAES("", _sCommonPassword, out EncryptKey);         //未使用
            nvc[_paramNameuni_k_cd_list] = Protect.EncryptStringAES("", _sCommonPassword, out EncryptKey);    //未使用

            builder.Query = nvc.ToQueryString();
            var rtn = this.Get<SimpleResultOp>(builder.Uri);

            // LOG
            logdatas.Add(new LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + ToLogUri(builder, nvc),
                ErrorCode = rtn.ErrCode,
                ErrorBody = rtn.Result
            });


            // Returns the GET result after its log entry has been appended.
            return rtn;
        }

    }

}
