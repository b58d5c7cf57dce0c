/*
 * Builds and sends HTTP requests to a clinic web API, with one method per endpoint. Each method
 * appends a fixed route to BaseUrl and fills a NameValueCollection with parameters, each passed
 * through IACC.PassProtect.Protect.EncryptStringAES with _sCommonPassword. It then turns the
 * collection into the query string and sends the request through the inherited Get, Post, Put or
 * Delete. Afterwards every method appends one stLogData entry to the caller's SafeList, holding
 * the verb, the final URI, ErrCode and either the response text or the sent payload, and returns
 * the SimpleResultOp as received. The three auth methods take credentials as arguments, the MA1
 * methods use class-level ID and pass values, and the remaining methods read credentials from a
 * DsamContext.
 */
using System;
using System.Collections.Specialized;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Web;

namespace Evnevo.DSAM.ClinicWeb
{
    /// <summary>
    /// RestClient subclass whose endpoint methods all return SimpleResultOp. Each method creates
    /// its own UriBuilder and NameValueCollection locally, so calls share only BaseUrl, Timeout and
    /// whatever the base client itself holds.
    /// </summary>
    class RestClientOp : RestClient
    {
        /// <summary>
        /// Every endpoint method builds its URI by plain string concatenation onto this value. With
        /// base "x/api/" and route "ClinicRole/" the result is "x/api/ClinicRole/", so the base
        /// must end with a slash for the route to become its own path segment rather than being
        /// glued onto the last one.
        /// </summary>
        public string BaseUrl { get; private set; }
        /// <summary>
        /// Copy of the timeout handed to the base constructor; the private setter means only the
        /// constructor in this class assigns it.
        /// </summary>
        public int Timeout { get; private set; }

        /// <summary>
        /// Passes both values to the RestClient constructor first, then copies them into the
        /// properties. Nothing is validated here, so a null or malformed baseUrl only shows up
        /// later, when a method concatenates a route onto it and UriBuilder parses the result.
        /// </summary>
        public RestClientOp(string baseUrl, int timeout)
            :base(baseUrl, timeout)
        {
            this.BaseUrl = baseUrl;
            this.Timeout = timeout;
        }

        /// <summary>
        /// print web診断オプション認証処理
        /// </summary>
        public SimpleResultOp MRAuth(int kikCd, string userId, string password, string Serial, string productCd, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Option authentication route. Compared with MAAuth, it sends a product code, uses the
            // plain serial parameter name and sends no private flag.
            var builder = new System.UriBuilder(this.BaseUrl + "OptionAuth/");

            // A fresh collection is built per call. The NameValueCollection indexer replaces any
            // value already stored under the same key, so setting one parameter twice keeps only
            // the last value.
            var queries = new NameValueCollection();
            // Serves as the out target that EncryptStringAES requires; each encryption call below
            // writes to it in turn.
            string iv = string.Empty;
            // kikCd is turned into decimal text before encryption, so a code of 1234 is encrypted
            // as the string "1234".
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(kikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(userId, _sCommonPassword, out iv);
            // The password is encrypted like every other field and travels in the query of the
            // actual request; it is taken out again before the log entry is built.
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(password, _sCommonPassword, out iv);
            queries[_paramNameSerial] = IACC.PassProtect.Protect.EncryptStringAES(Serial, _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(productCd, _sCommonPassword, out iv);
            // The query must be assigned before builder.Uri is read for the request, because Uri
            // is produced from the builder's current state.
            builder.Query = queries.ToQueryString();

            // Sends a GET through the base client, typed as SimpleResultOp. The result is used
            // below without a null check, so the logging step relies on this call returning an
            // object.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            // Removes the password entry after the request has gone out, so the URI recorded in
            // the log no longer carries it. The removal changes the collection, not the builder,
            // which is why the query is rebuilt on the next line.
            queries.Remove(_paramNamePassword);
            // Reassigning Query replaces the string used for the request, so builder.Uri now holds
            // only the kikCd, userId, serial and product-code parameters.
            builder.Query = queries.ToQueryString();
            // The timestamp is taken after the call returns, so it marks completion in local time.
            // For a GET the response text is stored in ErrorBody.
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            // The result is handed back untouched. ErrCode is not inspected here, so deciding
            // whether authentication succeeded is left to the caller.
            return result;
        }

        /// <summary>
        /// ⅿrint web医療オプション認証処理
        /// </summary>
        public SimpleResultOp MAAuth(int kikCd, string userId, string password, string Serial, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Medical option authentication route. It sends the serial under the account-serial
            // parameter name, adds a private flag and sends no product code.
            var builder = new System.UriBuilder(this.BaseUrl + "Auth/");

            var queries = new NameValueCollection();
            string iv = string.Empty;
            // Same encryption pattern as MRAuth. Each value is converted to text and encrypted
            // separately under _sCommonPassword before it enters the collection.
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(kikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(userId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(password, _sCommonPassword, out iv);
            queries[_paramNameAccSerialNumber] = IACC.PassProtect.Protect.EncryptStringAES(Serial, _sCommonPassword, out iv);
            // The private flag is always the literal "0" here, encrypted like the other values;
            // MARoleAuth sends the same constant.
            queries[_paramPrivate] = IACC.PassProtect.Protect.EncryptStringAES("0", _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();

            // The GET is sent with the password still in the query, since the request needs every
            // credential.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            // As in MRAuth, the password key is removed and the query rebuilt, so only the request
            // and not the log entry carries it.
            queries.Remove(_paramNamePassword);
            builder.Query = queries.ToQueryString();
            // Logged URI holds kikCd, userId, the account serial and the private flag; ErrorBody
            // receives the response text.
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// print web医療通常版認証処理
        /// </summary>
        public SimpleResultOp MARoleAuth(int kikCd, string userId, string password, int userClassification, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Role authentication route. It identifies the user by id, password and numeric
            // classification instead of a serial or product code.
            var builder = new System.UriBuilder(this.BaseUrl + "MARole/");

            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(kikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(userId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(password, _sCommonPassword, out iv);
            // The classification is sent as decimal text, so 2 is encrypted as "2". The
            // context-based methods below send (int)Cntxt.UserClass in the same form.
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(userClassification.ToString(), _sCommonPassword, out iv);
            queries[_paramPrivate] = IACC.PassProtect.Protect.EncryptStringAES("0", _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();

            // Request goes out with all five encrypted parameters, password included.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            // Password is dropped from the collection before the log URI is rebuilt, leaving
            // kikCd, userId, classification and the private flag.
            queries.Remove(_paramNamePassword);
            builder.Query = queries.ToQueryString();
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            // Returned unchanged; any role value the server sends is inside result.Result for the
            // caller to parse.
            return result;
        }

        /// <summary>
        ///医療情報除外情報格納処理
        /// </summary>
        public SimpleResultOp SendClinicExclusion(DsamContext Cntxt, long uniKCd, string exclusion, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Exclusion data is posted to this route. CancelExclusion sends a DELETE to the same
            // route with an extra sync-mode parameter, so the HTTP verb is what separates the two
            // operations.
            UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicExclusion/");

            //APIの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            // From here on, credentials come from the DsamContext. The context must already hold
            // KikCd, UserId, Password, UserClass and ProductCd, and a null string property is
            // passed to EncryptStringAES as it is.
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            // UserClass is cast to int before ToString so that its number is sent; a class whose
            // numeric value is 3 is encrypted as "3".
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            // uniKCd is a long and is sent as its full decimal text, e.g. 9000000000 becomes
            // "9000000000" before encryption.
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);

            builder.Query = queries.ToQueryString();
            // The exclusion string is sent as the request body. Only the query values are
            // encrypted in this method; the body is handed to Post as received.
            var result = this.Post<SimpleResultOp>(builder.Uri, exclusion);
            // For POST and PUT, the log keeps the response text in ErrorMessage and the sent
            // payload in ErrorBody. This is the reverse of the GET and DELETE entries, where
            // ErrorBody holds the response.
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = exclusion
            });
            return result;
        }

        /// <summary>
        /// Removes exclusion data for one uniKCd. The request has no body, so every input,
        /// including the sync mode, travels in the encrypted query.
        /// </summary>
        public SimpleResultOp CancelExclusion(DsamContext Cntxt, long uniKCd, SyncMode syncMode, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicExclusion/");

            //APIの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            // Uses the same six credential and unit parameters as SendClinicExclusion, so both
            // calls address the same clinic, user, unit and product.
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            // syncMode is cast to byte before ToString, so its numeric value is sent; a mode whose
            // underlying value is 1 is encrypted as "1".
            queries[_paramNameSyncMode] = IACC.PassProtect.Protect.EncryptStringAES(((byte)(syncMode)).ToString(), _sCommonPassword, out iv);

            builder.Query = queries.ToQueryString();
            // Sent through the base Delete with no payload.
            var result = this.Delete<SimpleResultOp>(builder.Uri);
            // The verb label here is written "Delete " in mixed case while the other entries use
            // upper-case verbs, so log searches by verb have to match this spelling literally.
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "Delete " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関権限取得処理
        /// </summary>

        public SimpleResultOp GetClinicRole(DsamContext Cntxt,ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Reads the clinic's role information. It identifies the install by Cntxt.Serial and
            // ProductCd and sends no user classification.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicRole/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            // Serial comes from the context here, whereas MRAuth and MAAuth receive it as an
            // argument.
            queries[_paramNameSerial] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Serial, _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Plain GET; the query built on the line above is used for both the request and the
            // log entry.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            // Response text is logged in ErrorBody alongside the returned ErrCode.
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            // Returned as received; the role data is inside result.Result.
            return result;
        }

        /// <summary>
        /// オプション管理関与リスト取得処理
        /// </summary>
        public SimpleResultOp GetOptionKanyoList(DsamContext Cntxt, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Fetches the option list for the context's clinic and user. The parameters are the
            // common credential set plus classification and product code, with no unit code.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "OptionKanyoList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            // Product code comes from Cntxt.ProductCd; a context without one passes null or empty
            // text into the encryption call.
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Whatever list the server returns arrives in SimpleResultOp.Result and is logged
            // whole in ErrorBody, so large responses make correspondingly large log entries.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関施鍵使用状況取得処理
        /// </summary>
        public SimpleResultOp GetClinicLock(DsamContext Cntxt, long UniKCd, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Queries lock usage for the unit given by UniKCd. The query holds clinic code, user
            // credentials, classification and unit code only, with no product code.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicLock/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            // The unit code is the method's own argument, not a context property, so the caller
            // chooses which unit to check.
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(UniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Sent as a GET; the lock state, if any, comes back in result.Result.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// オプション管理除外日リスト取得処理
        /// </summary>
        public SimpleResultOp GetOptionExclusionList(DsamContext Cntxt, int SbrCd, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Reads the exclusion-date list for the code given as SbrCd.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "OptionExclusionList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            // SbrCd takes the place of the unit code used by most other reads; it is an int
            // converted to decimal text before encryption.
            queries[_paramNameSbrCd] = IACC.PassProtect.Protect.EncryptStringAES(SbrCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The response, as text, is both returned and logged in ErrorBody.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[日次]取得処理
        /// </summary>
        public SimpleResultOp GetClinicDayList(DsamContext Cntxt, long uniKCd, int Start, int End, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Daily data read for one unit over a Start to End range. UploadClinicDayData POSTs to
            // the same route.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicDayList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            // End is added before Start, and NameValueCollection keeps insertion order, so EDate
            // precedes SDate in the collection. Both are sent exactly as given; nothing here
            // checks that Start does not exceed End.
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The range read is a single GET; there is no paging loop, so whatever the server
            // returns for the whole range arrives in one result.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[日次]書込み処理
        /// </summary>
        public SimpleResultOp UploadClinicDayData(DsamContext Cntxt, long uniKCd,string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // POSTs daily data for a unit to the route that GetClinicDayList reads. The range
            // parameters are absent and ProductCd is added; the payload carries the records
            // themselves.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicDayList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            // ProductCd is inserted before the unit code here; the monthly and commit update
            // methods insert them in the opposite order, with the same set of keys.
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // data is sent as the body and also copied into the log entry's ErrorBody, so the log
            // grows with the payload size.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            // ErrorMessage holds the server's response text and ErrorBody the posted data,
            // matching the other write methods.
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody=data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[月次]取得処理
        /// </summary>
        public SimpleResultOp GetClinicMonthList(DsamContext Cntxt, long uniKCd, int Start, int End, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Monthly counterpart of GetClinicDayList. It uses the same seven parameters, and only
            // the route differs.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicMonthList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            // As in the daily read, End is placed before Start and neither value is checked here.
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Single GET for the whole monthly range.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[月次]書込み処理
        /// </summary>
        public SimpleResultOp UploadClinicMonthData(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // POST to the monthly route. UpdateClinicMonthData sends the same parameter set with
            // PUT, so the HTTP verb is the only difference between the two.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicMonthList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The payload goes out as the POST body and is logged with the response text.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[月次]書込み処理
        /// </summary>
        public SimpleResultOp UpdateClinicMonthData(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Same route and same parameter keys as UploadClinicMonthData. UniKCd is inserted
            // before ProductCd here, which changes only the collection's order.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicMonthList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Uses the base Put, so the server receives the same query and body as the POST
            // variant under a different verb.
            var result = this.Put<SimpleResultOp>(builder.Uri, data);
            // The entry is labelled "PUT ", so the monthly upload and update calls can be told
            // apart in the log only by this prefix.
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "PUT " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[commit]取得処理
        /// </summary>
        public SimpleResultOp GetClinicCommitList(DsamContext Cntxt, long uniKCd, int Start, int End, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Commit-data read for one unit over a Start to End range, with the same seven
            // parameters as the daily and monthly reads.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicCommitList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            // End and Start are passed through as given, End first in the collection.
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The commit records come back as text in result.Result.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[commit]書込み処理
        /// </summary>
        public SimpleResultOp UploadClinicCommitData(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // POSTs commit data for the unit to the route GetClinicCommitList reads; ProductCd
            // replaces the range parameters.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicCommitList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Body is data as given; the server's reply is logged in ErrorMessage.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[commit]書込み処理
        /// </summary>
        public SimpleResultOp UpdateClinicCommitData(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // PUT twin of UploadClinicCommitData, with identical keys and route.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicCommitList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Same query and body as the POST variant; only the verb and the log label differ.
            var result = this.Put<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "PUT " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[tax]取得処理
        /// </summary>
        public SimpleResultOp GetClinicTaxList(DsamContext Cntxt, long uniKCd, int Start, int End, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Tax-data read for one unit over a range. Its parameter set is identical to the other
            // range reads, under the ClinicTaxList route.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicTaxList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Single GET whose response is logged in ErrorBody.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }
        /// <summary>
        /// 医療機関情報[tax]書込み処理
        /// </summary>
        public SimpleResultOp UploadClinicTaxData(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // POSTs tax data for the unit to the route GetClinicTaxList reads.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicTaxList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Payload goes out as the body and is kept in the log entry.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[Tax]書込み処理
        /// </summary>
        public SimpleResultOp UpdateClinicTaxData(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // PUT twin of UploadClinicTaxData, with the same route, keys and insertion order.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicTaxList/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Same request as the POST variant apart from the verb.
            var result = this.Put<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "PUT " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        #region "用紙送信"
        /// <summary>
        /// 医療情報用紙送信情報書込み処理
        /// </summary>
        public SimpleResultOp UpdateBenefitSend(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Sends paper-send information for a unit. Although the method name begins with
            // Update, the request is a POST, and the payload is logged in ErrorBody like the other
            // writes.
            UriBuilder builder = new System.UriBuilder(this.BaseUrl + "BenefitSend/");

            //APIの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            // Uses the same credential, classification, product and unit keys as the other write
            // methods.
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The body is data as given; the server's reply is recorded in ErrorMessage.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        #endregion

        #region "1年間値処理"

        /// <summary>
        /// 医療情報管理表Comp．３期末データファイル入手
        /// </summary>
        public SimpleResultOp DownloadComp3TermSheet(DsamContext Cntxt, long uniKCd, long summary, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Fetches a processed file for the unit from ClinicProcessFile. The date range comes
            // from Cntxt.SDate and Cntxt.EDate rather than from arguments, so the context must
            // hold the wanted period before the call.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicProcessFile/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            // EDate and SDate are converted with their own ToString, so the server receives
            // whatever text those context properties produce, encrypted.
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.EDate.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.SDate.ToString(), _sCommonPassword, out iv);
            // summary is a long sent as decimal text; its meaning is settled by the server.
            queries[_paramNameSummary] = IACC.PassProtect.Protect.EncryptStringAES(summary.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Whatever the server returns arrives in result.Result and is also written in full to
            // the log's ErrorBody.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療情報管理表Comp．５期末データファイル入手
        /// </summary>
        public SimpleResultOp DownloadComp5TermSheet(DsamContext Cntxt, long uniKCd, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Uses the ClinicQuinaryProcess route and sends only the end date from the context,
            // with no start date and no summary.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicQuinaryProcess/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            // Only Cntxt.EDate is read here, so a change to the context's start date has no effect
            // on this request.
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.EDate.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The response is returned and logged the same way as the other GET methods.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }
        #endregion


        /// <summary>
        /// 医療情報管理表データファイル入手
        /// </summary>
        public SimpleResultOp DownloadClinicDataFile(DsamContext Cntxt, long uniKCd, long summary, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Same parameters as DownloadComp3TermSheet, including the context dates and summary,
            // sent to the ClinicDataFile route instead.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicDataFile/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            // The period again comes from the context, so callers reuse whatever SDate and EDate
            // the DsamContext holds at the time of the call.
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.EDate.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.SDate.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSummary] = IACC.PassProtect.Protect.EncryptStringAES(summary.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // One GET; the file data, if returned, sits in result.Result.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        #region "新MR２"

        /// <summary>
        /// 医療機関情報[月次]取得処理
        /// </summary>
        public SimpleResultOp GetClinicMonthListMr2(DsamContext Cntxt, long uniKCd, int Start, int End, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Monthly read against the ClinicMonthListMr2 route, with the same seven parameters as
            // GetClinicMonthList.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicMonthListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The response for the whole range arrives in one GET.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[月次]書込み処理
        /// </summary>
        public SimpleResultOp UploadClinicMonthDataMr2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // POST to ClinicMonthListMr2. Its query matches UploadClinicMonthData, with ProductCd
            // before the unit code.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicMonthListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // data is the body and is kept in the log entry's ErrorBody.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[月次]書込み処理
        /// </summary>
        public SimpleResultOp UpdateClinicMonthDataMr2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // PUT twin of UploadClinicMonthDataMr2 on the same route, with the unit code inserted
            // before ProductCd.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicMonthListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Only the verb separates this request from the POST above.
            var result = this.Put<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "PUT " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[commit]取得処理
        /// </summary>
        public SimpleResultOp GetClinicCommitListMr2(DsamContext Cntxt, long uniKCd, int Start, int End, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Commit-data read on the ClinicCommitListMr2 route, with the same range parameters as
            // GetClinicCommitList.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicCommitListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Response is returned unchanged and logged in ErrorBody.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[commit]書込み処理
        /// </summary>
        public SimpleResultOp UploadClinicCommitDataMr2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // POSTs commit data to ClinicCommitListMr2; the range keys are absent and ProductCd is
            // present.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicCommitListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The reply text goes into ErrorMessage and data into ErrorBody.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[commit]書込み処理
        /// </summary>
        public SimpleResultOp UpdateClinicCommitDataMr2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // PUT twin of UploadClinicCommitDataMr2, with identical keys and insertion order.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicCommitListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Same query and body as the POST variant.
            var result = this.Put<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "PUT " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[tax]取得処理
        /// </summary>
        public SimpleResultOp GetClinicTaxListMr2(DsamContext Cntxt, long uniKCd, int Start, int End, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Tax-data read on the ClinicTaxListMr2 route over Start to End for one unit.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicTaxListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Single GET; the result is logged before it is returned.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }
        /// <summary>
        /// 医療機関情報[tax]書込み処理
        /// </summary>
        public SimpleResultOp UploadClinicTaxDataMr2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // POSTs tax data to ClinicTaxListMr2, with ProductCd inserted before the unit code.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicTaxListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Payload is sent as the body and recorded in the log.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[Tax]書込み処理
        /// </summary>
        public SimpleResultOp UpdateClinicTaxDataMr2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // PUT twin of UploadClinicTaxDataMr2, with the same route and keys.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicTaxListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Differs from the POST variant only in verb and log label.
            var result = this.Put<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "PUT " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[Kyuyo]取得処理
        /// </summary>
        public SimpleResultOp GetClinicKyuyoDataMr2(DsamContext Cntxt, long uniKCd, int Start, int End, int Kubun, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Range read on ClinicKyuyoListMr2 that adds Kubun to the usual clinic, user, unit and
            // date parameters.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicKyuyoListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            // Kubun is an int sent as decimal text; the set of valid values is decided by the
            // server, and nothing here restricts it.
            queries[_paramNameKubun] = IACC.PassProtect.Protect.EncryptStringAES(Kubun.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Response text is returned and logged in ErrorBody.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }
        /// <summary>
        /// 医療機関情報[Kyuyo]書込み処理
        /// </summary>
        public SimpleResultOp UploadClinicKyuyoDataMr2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // POSTs data to ClinicKyuyoListMr2. Kubun is not sent on writes, so the body must
            // carry whatever distinguishes the records.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicKyuyoListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // data is sent as given and kept in the log entry.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[Kyuyo]書込み処理
        /// </summary>
        public SimpleResultOp UpdateClinicKyuyoDataMr2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // PUT twin of UploadClinicKyuyoDataMr2, with the same keys and order.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicKyuyoListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Same request as the POST variant apart from the verb.
            var result = this.Put<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "PUT " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[MasterMr2]取得処理
        /// </summary>
        public SimpleResultOp GetClinicMonthMasterMr2(DsamContext Cntxt, long uniKCd, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Reads master data for one unit from ClinicMonthMasterMr2. It takes no range, no
            // Kubun and no product code.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicMonthMasterMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // The master data returned by the server arrives in result.Result.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[KyuyoMasterMr2]取得処理
        /// </summary>
        public SimpleResultOp GetClinicKyuyoMasterMr2(DsamContext Cntxt, long uniKCd, int Kubun, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Reads master data from ClinicKyuyoMasterMr2 for one unit, filtered by the Kubun
            // argument.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicKyuyoMasterMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            // Kubun is encrypted as decimal text, as in GetClinicKyuyoDataMr2.
            queries[_paramNameKubun] = IACC.PassProtect.Protect.EncryptStringAES(Kubun.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Single GET, logged with the response in ErrorBody.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }
        #endregion

        /// <summary>
        /// Reads ClinicAutoSwkListMr2 with the widest parameter set in the class: data kind, date
        /// range, a diff value, a time list, a stored-status value and a retrieval time. Integer
        /// inputs are sent as decimal text, and the two string inputs are encrypted exactly as
        /// passed, so their format is whatever caller and server agree on.
        /// </summary>
        public SimpleResultOp GetClinicAutoSwkMR2(DsamContext Cntxt, long UniKCd, int DataKbn, int Start, int End, int Diff, string ShiwakeGetTimeList, int Stored, string DataGetTime, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Route shared with UpdateClinicAutoSwkMR2, which writes through PUT.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicAutoSwkListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(UniKCd.ToString(), _sCommonPassword, out iv);
            // DataKbn is sent under the data-kind key, which is separate from the Kubun key used
            // by the Kyuyo and Suito methods.
            queries[_paramNameDataKubun] = IACC.PassProtect.Protect.EncryptStringAES(DataKbn.ToString(), _sCommonPassword, out iv);
            queries[_paramNameEDate] = IACC.PassProtect.Protect.EncryptStringAES(End.ToString(), _sCommonPassword, out iv);
            queries[_paramNameSDate] = IACC.PassProtect.Protect.EncryptStringAES(Start.ToString(), _sCommonPassword, out iv);
            // Diff is an int sent as decimal text, so a value of 1 becomes "1".
            queries[_paramNameDiffOnly] = IACC.PassProtect.Protect.EncryptStringAES(Diff.ToString(), _sCommonPassword, out iv);
            // ShiwakeGetTimeList is encrypted as one string, so any list structure inside it has
            // to be encoded by the caller beforehand.
            queries[_paramNameShiwakeGetTimeList] = IACC.PassProtect.Protect.EncryptStringAES(ShiwakeGetTimeList, _sCommonPassword, out iv);
            queries[_paramNameStoreStatus] = IACC.PassProtect.Protect.EncryptStringAES(Stored.ToString(), _sCommonPassword, out iv);
            // DataGetTime is also passed as a ready-made string; no date parsing or formatting
            // happens here.
            queries[_paramNameGetTime] = IACC.PassProtect.Protect.EncryptStringAES(DataGetTime, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // With all twelve parameters encrypted, the query string is noticeably long; the whole
            // URI is also written to the log.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// Writes back to ClinicAutoSwkListMr2 using PUT. The class offers no POST for this route,
        /// so writes to it go through this method only.
        /// </summary>
        public SimpleResultOp UpdateClinicAutoSwkMR2(DsamContext Cntxt, long uniKCd, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicAutoSwkListMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameProductCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.ProductCd, _sCommonPassword, out iv);
            // The unit code follows ProductCd, as in the tax write methods.
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // data is the body; the log keeps it in ErrorBody and the reply in ErrorMessage.
            var result = this.Put<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "PUT " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            return result;
        }

        /// <summary>
        /// 医療機関情報[SuitoMasterMr2]取得処理
        /// </summary>
        public SimpleResultOp GetClinicSuitoMasterMR2(DsamContext Cntxt, long uniKCd, int Kubun, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Reads master data from ClinicSuitoMasterMr2 for one unit, selected by Kubun, with
            // the same keys as GetClinicKyuyoMasterMr2.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "ClinicSuitoMasterMr2/");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameKikCd] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.KikCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameUserId] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.UserId, _sCommonPassword, out iv);
            queries[_paramNamePassword] = IACC.PassProtect.Protect.EncryptStringAES(Cntxt.Password, _sCommonPassword, out iv);
            queries[_paramNameUserClassification] = IACC.PassProtect.Protect.EncryptStringAES(((int)Cntxt.UserClass).ToString(), _sCommonPassword, out iv);
            queries[_paramNameUniKCd] = IACC.PassProtect.Protect.EncryptStringAES(uniKCd.ToString(), _sCommonPassword, out iv);
            queries[_paramNameKubun] = IACC.PassProtect.Protect.EncryptStringAES(Kubun.ToString(), _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Response is returned as received and logged in ErrorBody.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        #region MA1
        /// <summary>
        /// MA1医療機関トライアル情報を取得する
        /// </summary>
        public SimpleResultOp GetMA1TrialInfo(DsamContext Cntxt, string MA1TrialID,ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Unlike every other route in the class, this one has no trailing slash, so the URI
            // ends in "MA1TrialInfo" exactly as concatenated.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "MA1TrialInfo");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            // Authentication here uses the class-level _paramID and _paramPass values instead of
            // the context's user id and password. Both are encrypted under the same
            // _sCommonPassword as every other field.
            queries[_paramNameID] = IACC.PassProtect.Protect.EncryptStringAES(_paramID, _sCommonPassword, out iv);
            queries[_paramNamePass] = IACC.PassProtect.Protect.EncryptStringAES(_paramPass, _sCommonPassword, out iv);
            // The trial identifier is the only request-specific value; a null MA1TrialID is passed
            // to the encryption call as it is.
            queries[_paramNameMA1TrialID] = IACC.PassProtect.Protect.EncryptStringAES(MA1TrialID, _sCommonPassword, out iv);
            builder.Query = queries.ToQueryString();
            // Single GET; the trial information comes back in result.Result.
            var result = this.Get<SimpleResultOp>(builder.Uri);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "GET " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorBody = result.Result
            });
            return result;
        }

        /// <summary>
        /// MA1医療機関トライアル情報登録処理
        /// </summary>
        public SimpleResultOp RegMA1TrialInfo(DsamContext Cntxt, string data, ref SafeList<Mgrs.LogMgr.stLogData> logdatas)
        {
            // Same route as GetMA1TrialInfo, including the missing trailing slash, but written
            // with POST.
            System.UriBuilder builder = new System.UriBuilder(this.BaseUrl + "MA1TrialInfo");

            //ＡＰＩの認証部とパラメータを作成
            var queries = new NameValueCollection();
            string iv = string.Empty;
            queries[_paramNameID] = IACC.PassProtect.Protect.EncryptStringAES(_paramID, _sCommonPassword, out iv);
            queries[_paramNamePass] = IACC.PassProtect.Protect.EncryptStringAES(_paramPass, _sCommonPassword, out iv);
            // Only the ID and pass values go into the query; everything being registered travels
            // in the body.
            builder.Query = queries.ToQueryString();
            // data is posted as given, and the log keeps it in ErrorBody with the reply in
            // ErrorMessage.
            var result = this.Post<SimpleResultOp>(builder.Uri, data);
            logdatas.Add(new Mgrs.LogMgr.stLogData()
            {
                processTime = DateTime.Now,
                processURI = "POST " + builder.Uri.AbsoluteUri,
                ErrorCode = result.ErrCode,
                ErrorMessage = result.Result,
                ErrorBody = data
            });
            // Returned as received, so registration success is judged by the caller from ErrCode
            // and Result.
            return result;

        }
        #endregion

    }
}
