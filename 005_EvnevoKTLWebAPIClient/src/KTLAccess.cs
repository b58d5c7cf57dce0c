/*
 * The COM class the host program creates to exchange the tax-return data of a member with the KTL
 * and minkaku web services. The Set* calls hold the context (URLs, office, user, password, year, user
 * code, rules, proxy INI); the MAUpdate* calls collect the host's data, one section per call, until
 * InItAllList clears it. UpdateKTLDataInfo posts the collected data to the KTL Web API URL and
 * UpdateMinkakuDataInfo posts the member data and the rest to the minkaku member and registration
 * URLs. The Get* calls fetch lists and the PDF, GetCheckAPI and InsertSubGroup call their URLs, and
 * the Open* calls open the web pages. Every call is a POST of a KTLRequest (JSON) whose call
 * parameters travel in the query string. Results are KTLResultCode values; no exception leaves a call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using Evnevo.KTLWebAPI.Client.Constants;
using Evnevo.KTLWebAPI.Client.Helper;
using Evnevo.KTLWebAPI.Client.KTLStructs;
using Evnevo.KTLWebAPI.Client.Utilities;
using Evnevo.KTLWebAPI.Client.Web;

namespace Evnevo.KTLWebAPI.Client
{
    /// <summary>
    /// KTLAccess (COM接続クラス)
    /// </summary>
    [Guid("6C1E3A52-8B0D-4F7A-9E21-5D4C3B2A1F08")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IKTLAccess))]
    [ComVisible(true)]
    [ProgId("Evnevo.KTLWebAPI.Client.KTLAccess")]
    public class KTLAccess : IKTLAccess
    {
        /// <summary>
        /// Section names the minkaku send uses to split the member and family sections from the
        /// rest; MAUpdateMemberInfo also uses its name to drop an earlier member section.
        /// </summary>
        private const string MemberSection = "MAUpdateMemberInfo";
        private const string FamilySection = "MAUpdateFamilyInfo";

        /// <summary>
        /// Sections in the order they were collected, each holding its data already serialized to
        /// JSON. Collect appends and InItAllList clears. A name may appear more than once; only the
        /// member section is replaced.
        /// </summary>
        private readonly List<KTLSection> _sections = new List<KTLSection>();
        /// <summary>
        /// Last member handed to MAUpdateMemberInfo. NewRequest takes the agri, branch and member
        /// codes of every request from it, and uses a default MemberInfo while it is null.
        /// </summary>
        private MemberInfo? _member;
        /// <summary>
        /// Context copied into every KTLRequest by NewRequest; kikCd, userCode and year also go
        /// into the query of the Open* pages.
        /// </summary>
        private int _kikCd;
        private string _userId = string.Empty;
        private string _password = string.Empty;
        private int _year;
        private string _userCode = string.Empty;
        private int _riyorule;
        private int _kojinrule;
        /// <summary>
        /// Starts as a fresh helper and is replaced on each SetProxyInfo; GetProxy reads it at
        /// every Post.
        /// </summary>
        private ProxyHelper _proxy = new ProxyHelper();

        #region 設定

        /// <summary>
        /// The URL setters store on ConfigHelper.Default, not on this object; Post and Open read
        /// the URL from there at call time, so a setter called later takes effect on the next call.
        /// </summary>
        public void SetWebKTLUrl(string sWebKTLUrl) { ConfigHelper.Default.WebKTLUrl = sWebKTLUrl; }

        public void SetWebApiKTLUrl(string sWebApiKTLUrl) { ConfigHelper.Default.WebApiKTLUrl = sWebApiKTLUrl; }

        public void SetGetWktdatalistUrl(string sGetWktdatalistUrl) { ConfigHelper.Default.GetWktdatalistUrl = sGetWktdatalistUrl; }

        public void SetWebMinkakuApiCheckUrl(string sWebMinkakuApiCheckUrl) { ConfigHelper.Default.WebMinkakuApiCheckUrl = sWebMinkakuApiCheckUrl; }

        public void SetWebMinkakuApiRenUrl(string sWebMinkakuApiRenUrl) { ConfigHelper.Default.WebMinkakuApiRenUrl = sWebMinkakuApiRenUrl; }

        public void SetWebMinkakuApiMemberUrl(string sWebMinkakuApiMemberUrl) { ConfigHelper.Default.WebMinkakuApiMemberUrl = sWebMinkakuApiMemberUrl; }

        public void SetWebMinkakuApiSubGroupUrl(string sWebMinkakuApiSubGroupUrl) { ConfigHelper.Default.WebMinkakuApiSubGroupUrl = sWebMinkakuApiSubGroupUrl; }

        public void SetKikCd(int kikCd) { _kikCd = kikCd; }

        /// <summary>
        /// Null is stored as "", so the request JSON and the query never carry null for these
        /// strings.
        /// </summary>
        public void SetUserId(string userId) { _userId = userId ?? string.Empty; }

        public void SetPassword(string password) { _password = password ?? string.Empty; }

        public void SetYear(int year) { _year = year; }

        public void SetUserCode(string ucd) { _userCode = ucd ?? string.Empty; }

        public void SetRiyorule(int riyorule) { _riyorule = riyorule; }

        public void SetKojinrule(int kojinrule) { _kojinrule = kojinrule; }

        /// <summary>
        /// プロキシ設定をINIファイル([NetConn])から読み込む
        /// </summary>
        public void SetProxyInfo(string FilePath)
        {
            // A new helper is made before reading, so values from a previously read INI file are
            // not kept on the old object.
            _proxy = new ProxyHelper();
            _proxy.GetProxyInfo(FilePath);
        }

        #endregion

        #region データ収集

        /// <summary>
        /// 収集したデータをすべて破棄する
        /// </summary>
        public void InItAllList()
        {
            // Only the collected data is dropped; the Set* context, the URLs and the proxy stay
            // for the next round.
            _sections.Clear();
            _member = null;
        }

        /// <summary>
        /// Each MAUpdate* call appends one more section even if the same name was collected before,
        /// so calling twice sends both copies.
        /// </summary>
        public int MAUpdateFudosanInfo(FudosanInfo Info, out string errorMessage) { return Collect("MAUpdateFudosanInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateIppanInfo(IppanInfo Info, out string errorMessage) { return Collect("MAUpdateIppanInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateNogyoInfo(NogyoInfo Info, out string errorMessage) { return Collect("MAUpdateNogyoInfo", Info, 0, 0, out errorMessage); }

        /// <summary>
        /// Only the first Size entries are kept (see Take), and form and type travel with the
        /// section for the server to tell variants apart.
        /// </summary>
        public int MAUpdateKamokuDetailListInfo(KamokuDetailInfo[] Info, int Size, out string errorMessage, int form, int type) { return Collect("MAUpdateKamokuDetailListInfo", Take(Info, Size), form, type, out errorMessage); }

        public int MAUpdateShunyuDetailInfo(ShunyuDetailInfo Info, out string errorMessage) { return Collect("MAUpdateShunyuDetailInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateTanaoroshiDetailInfo(TanaoroshiDetailInfo Info, out string errorMessage) { return Collect("MAUpdateTanaoroshiDetailInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateFudosanShunyuDetailInfo(FudosanShunyuDetailInfo Info, out string errorMessage) { return Collect("MAUpdateFudosanShunyuDetailInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateHoyuInfo(HoyuInfo Info, out string errorMessage) { return Collect("MAUpdateHoyuInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateIkuseiDetailInfo(IkuseiDetailInfo Info, out string errorMessage) { return Collect("MAUpdateIkuseiDetailInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateYatoiDetailInfo(YatoiDetailInfo[] Info, int arraySize, YatoiInfo Info2, out string errorMessage)
        {
            // The detail list and the summary are two sections; the summary is only collected when
            // the first step returned 0, and errorMessage comes from whichever step ran last.
            int code = Collect("MAUpdateYatoiDetailInfo", Take(Info, arraySize), 0, 0, out errorMessage);
            return code != 0 ? code : Collect("MAUpdateYatoiInfo", Info2, 0, 0, out errorMessage);
        }

        public int MAUpdateChidaiChinshakuDetailInfo(ChidaiChinshakuDetailInfo[] Info, int arraySize, out string errorMessage) { return Collect("MAUpdateChidaiChinshakuDetailInfo", Take(Info, arraySize), 0, 0, out errorMessage); }

        public int MAUpdateZatsuDetailInfo(ZatsuDetailInfo[] Info, int arraySize, out string errorMessage) { return Collect("MAUpdateZatsuDetailInfo", Take(Info, arraySize), 0, 0, out errorMessage); }

        public int MAUpdateUriageShiireInfo(UriageShiireInfo[] Info, int arraySize1, UriageShiireInfo[] Info2, int arraySize2, out string errorMessage)
        {
            // Both lists go under the same section name and differ only by Form: 1 for the first
            // list, 2 for the second.
            int code = Collect("MAUpdateUriageShiireInfo", Take(Info, arraySize1), 1, 0, out errorMessage);
            return code != 0 ? code : Collect("MAUpdateUriageShiireInfo", Take(Info2, arraySize2), 2, 0, out errorMessage);
        }

        public int MAUpdateShuzenDetailInfo(ShuzenDetailInfo[] Info, int arraySize, out string errorMessage) { return Collect("MAUpdateShuzenDetailInfo", Take(Info, arraySize), 0, 0, out errorMessage); }

        /// <summary>
        /// The int type is widened to the long Type field of the section.
        /// </summary>
        public int MAUpdateKashidaoreInfo(KashidaoreInfo Info, out string errorMessage, int type) { return Collect("MAUpdateKashidaoreInfo", Info, 0, type, out errorMessage); }

        public int MAUpdateKyuryoInfo(KyuryoDetailInfo[] Info, int arraySize, KyuryoInfo Info2, out string errorMessage, long type)
        {
            // Detail and summary sections carry the same type value.
            int code = Collect("MAUpdateKyuryoDetailInfo", Take(Info, arraySize), 0, type, out errorMessage);
            return code != 0 ? code : Collect("MAUpdateKyuryoInfo", Info2, 0, type, out errorMessage);
        }

        public int MAUpdateHoshuDetailInfo(HoshuDetailInfo[] Info, int arraySize, out string errorMessage, long type) { return Collect("MAUpdateHoshuDetailInfo", Take(Info, arraySize), 0, type, out errorMessage); }

        public int MAUpdateSenjuDetailInfo(SenjuDetailInfo[] Info, int arraySize, out string errorMessage, long type) { return Collect("MAUpdateSenjuDetailInfo", Take(Info, arraySize), 0, type, out errorMessage); }

        public int MAUpdateChidaiYachinDetailInfo(ChidaiYachinDetailInfo[] Info, int arraySize, out string errorMessage, long type) { return Collect("MAUpdateChidaiYachinDetailInfo", Take(Info, arraySize), 0, type, out errorMessage); }

        public int MAUpdateRishiDetailInfo(RishiDetailInfo[] Info, int arraySize, out string errorMessage, long type) { return Collect("MAUpdateRishiDetailInfo", Take(Info, arraySize), 0, type, out errorMessage); }

        public int MAUpdateShinkokuInfo(ShinkokuInfo Info, out string errorMessage) { return Collect("MAUpdateShinkokuInfo", Info, 0, 0, out errorMessage); }

        /// <summary>
        /// 会員情報 (送信先の会員を決める)
        /// </summary>
        public int MAUpdateMemberInfo(MemberInfo Info, out string errorMessage)
        {
            // Any earlier member section is removed first, so a request holds at most one member
            // section and it matches _member.
            _sections.RemoveAll(s => s.Name == MemberSection);
            _member = Info;
            // _member is already replaced even if the serialization in Collect fails and no
            // section is added.
            return Collect(MemberSection, Info, 0, 0, out errorMessage);
        }

        public int MAUpdateGenkaDetailInfo(GenkaDetailInfo Info, out string errorMessage, int type) { return Collect("MAUpdateGenkaDetailInfo", Info, 0, type, out errorMessage); }

        public int MAUpdateGenkaKubunInfo(GenkaKubunInfo Info, out string errorMessage) { return Collect("MAUpdateGenkaKubunInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateTsukibetsuUriageShiireInfo(TsukibetsuUriageShiireInfo Info, out string errorMessage) { return Collect("MAUpdateTsukibetsuUriageShiireInfo", Info, 0, 0, out errorMessage); }

        public int MAUpdateFamilyInfo(FamilyInfo[] Info, int arraySize, out string errorMessage) { return Collect(FamilySection, Take(Info, arraySize), 0, 0, out errorMessage); }

        #endregion

        #region 送信

        /// <summary>
        /// 収集したデータをKTL Web APIへ送信する
        /// </summary>
        public int UpdateKTLDataInfo(out string errorMessage)
        {
            // Sends every collected section, member and family included, with no query string; the
            // result is the server's code unless the transport failed.
            return Simple(ConfigHelper.Default.WebApiKTLUrl, null, NewRequest(_sections), out errorMessage);
        }

        /// <summary>
        /// 会員情報(会員・家族)を最格の構成員URLへ、その他のデータを受入検査連携票URLへ送信する
        /// </summary>
        public int UpdateMinkakuDataInfo(out string errorMessage)
        {
            // Member and family sections go to the member URL; all other sections go to the
            // registration URL.
            var members = _sections.Where(s => s.Name == MemberSection || s.Name == FamilySection).ToList();
            int code = Simple(ConfigHelper.Default.WebMinkakuApiMemberUrl, null, NewRequest(members), out errorMessage);
            // A failure on the first post returns at once, so the registration URL is not called
            // and errorMessage describes the member post.
            if (code != KTLResultCode.Succeeded.ToInt())
            {
                return code;
            }

            // The remaining sections keep their collected order.
            return Simple(ConfigHelper.Default.WebMinkakuApiRenUrl, null, NewRequest(_sections.Except(members).ToList()), out errorMessage);
        }

        public int GetCheckAPI(int nTargetYear, out string errorMessage)
        {
            // Sends only the context with an empty section list; the year travels in the query.
            return Simple(ConfigHelper.Default.WebMinkakuApiCheckUrl, Query("year", nTargetYear), NewRequest(null), out errorMessage);
        }

        public int InsertSubGroup(int nTargetYear, out string errorMessage)
        {
            return Simple(ConfigHelper.Default.WebMinkakuApiSubGroupUrl, Query("year", nTargetYear), NewRequest(null), out errorMessage);
        }

        #endregion

        #region 取得

        public int GetWktdatalist(int nTargetYear, int nAgriCode, int nBranchCode, out WKTDataList[] DataList, out string errorMessage)
        {
            // Set before the call so the caller gets an empty array, not null, on any failure.
            DataList = new WKTDataList[0];
            Wktdatalist result;
            int code = Post(ConfigHelper.Default.GetWktdatalistUrl, Query("year", nTargetYear, "agriCode", nAgriCode, "branchCode", nBranchCode), NewRequest(null), out result, out errorMessage);
            // A nonzero code here is a transport or URL code from Post and result is still its
            // default.
            if (code != 0)
            {
                return code;
            }

            // The server's message is passed on even when its Code is 0.
            errorMessage = result.Message ?? string.Empty;
            DataList = (result.datalist ?? new List<DataList>()).Select(d =>
            {
                // The code text is parsed with the invariant culture into the long Code field.
                var w = new WKTDataList { Code = long.Parse(d.Code, CultureInfo.InvariantCulture) };
                SplitTime(d.UpdateTime, out w.UpdateDate, out w.UpdateTime);
                return w;
            }).ToArray();
            // The call returns the server's own Code once the transport succeeded.
            return result.Code;
        }

        public int GetWktprintdatalist(int nTargetYear, int nSCode, string sUserId, out WKTPrintDataList[] DataList, out string errorMessage)
        {
            DataList = new WKTPrintDataList[0];
            Wktprintdatalist result;
            // Uses GetWktprintdatalistUrl from ConfigHelper.Default; this class has no setter for
            // it.
            int code = Post(ConfigHelper.Default.GetWktprintdatalistUrl, Query("year", nTargetYear, "sCode", nSCode, "userId", sUserId), NewRequest(null), out result, out errorMessage);
            if (code != 0)
            {
                return code;
            }

            errorMessage = result.Message ?? string.Empty;
            DataList = (result.datalist ?? new List<PrintDataList>()).Select(d =>
            {
                // The Div values are copied as status fields; each server time text is split into
                // a date and time pair below.
                var w = new WKTPrintDataList { JCode = d.Code, ErrchkStatus = d.ErrchkDiv, InputEndStatus = d.InputEndDiv, TaxFinishStatus = d.TaxFinishDiv };
                SplitTime(d.UpdateTime, out w.UpdateDate, out w.UpdateTime);
                SplitTime(d.ErrchkTime, out w.ErrchkDate, out w.ErrchkTime);
                SplitTime(d.InputEndTime, out w.InputEndDate, out w.InputEndTime);
                SplitTime(d.TaxFinishTime, out w.TaxFinishDate, out w.TaxFinishTime);
                return w;
            }).ToArray();
            return result.Code;
        }

        public int GetWktMembersDatalist(int nTargetYear, out WKTMembersDataList[] DataList, out string errorMessage)
        {
            DataList = new WKTMembersDataList[0];
            WktMemberslist result;
            // The member URL doubles as the list source: list=1 in the query selects the list
            // call.
            int code = Post(ConfigHelper.Default.WebMinkakuApiMemberUrl, Query("year", nTargetYear, "list", 1), NewRequest(null), out result, out errorMessage);
            if (code != 0)
            {
                return code;
            }

            errorMessage = result.Message ?? string.Empty;
            DataList = (result.datalist ?? new List<MembersDataList>()).Select(d =>
            {
                int birthday;
                // A birthday text that is not an integer, or null, leaves Birthday at 0.
                int.TryParse(d.birthday, out birthday);
                var w = new WKTMembersDataList
                {
                    JCode = d.Code, Name = d.Name, Kana = d.Kana, Birthday = birthday, Addr1 = d.Addr1, Addr2 = d.Addr2, DataID = d.DataID,
                    ErrchkStatus = d.ErrchkDiv, DisallowedStatus = d.DisallowedDiv, InputEndStatus = d.InputEndDiv, TaxFinishStatus = d.TaxFinishDiv,
                };
                SplitTime(d.UpdateTime, out w.UpdateDate, out w.UpdateTime);
                SplitTime(d.ErrchkTime, out w.ErrchkDate, out w.ErrchkTime);
                SplitTime(d.InputEndTime, out w.InputEndDate, out w.InputEndTime);
                SplitTime(d.TaxFinishTime, out w.TaxFinishDate, out w.TaxFinishTime);
                return w;
            }).ToArray();
            return result.Code;
        }

        /// <summary>
        /// 鍵管理票PDFを取得してsPdfPathへ書き込む
        /// </summary>
        public int GetWktPdf3(int nTargetYear, int nSCode, string sJCode, string sUserId, string sChecklist, string sPdfPath, out string errorMessage)
        {
            WktPdfResult result;
            // The user id and checklist go in the query as given, alongside the context in the
            // body.
            int code = Post(ConfigHelper.Default.GetWktPdf3Url, Query("year", nTargetYear, "sCode", nSCode, "jCode", sJCode, "userId", sUserId, "checklist", sChecklist), NewRequest(null), out result, out errorMessage);
            if (code != 0)
            {
                return code;
            }

            errorMessage = result.Message ?? string.Empty;
            // A server error returns before the file is opened, so no file is created or
            // truncated.
            if (result.Code != 0)
            {
                return result.Code;
            }

            try
            {
                // FileMode.Create truncates an existing file, and the parts are written back to
                // back in the order received; a null Result still leaves an empty file.
                using (var fs = new FileStream(sPdfPath, FileMode.Create, FileAccess.Write))
                {
                    foreach (var part in result.Result ?? new List<byte[]>())
                    {
                        fs.Write(part, 0, part.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                // File errors (bad path, access denied) are reported as ClientException with the
                // exception text.
                errorMessage = ex.Message;
                return KTLResultCode.ClientException.ToInt();
            }

            return result.Code;
        }

        #endregion

        #region 画面

        public int OpenWebKTL(out string errorMessage)
        {
            // Only kikCd, userCode and year go into the page URL; user id and password are not
            // sent.
            return Open(ConfigHelper.Default.WebKTLUrl, Query("kikCd", _kikCd, "userCode", _userCode, "year", _year), out errorMessage);
        }

        public int OpenMinkaku(out string errorMessage)
        {
            return Open(ConfigHelper.Default.WebMinkakuUrl, Query("kikCd", _kikCd, "userCode", _userCode, "year", _year), out errorMessage);
        }

        public int OpenMinkakuFromKMA1(out string errorMessage)
        {
            // Same page as OpenMinkaku with from=KMA1 added to the query.
            return Open(ConfigHelper.Default.WebMinkakuUrl, Query("kikCd", _kikCd, "userCode", _userCode, "year", _year, "from", "KMA1"), out errorMessage);
        }

        #endregion

        #region 内部処理

        private static T[] Take<T>(T[] info, int size)
        {
            // Null becomes an empty array, a negative size is taken as 0, and a size past the end
            // keeps the whole array; with 5 entries, size 3 keeps 3, size 10 keeps 5, size -1
            // keeps none.
            return (info ?? new T[0]).Take(Math.Max(0, size)).ToArray();
        }

        private int Collect<T>(string name, T info, int form, long type, out string errorMessage)
        {
            // Empty on success so callers can read it without checking the code first.
            errorMessage = string.Empty;
            try
            {
                // The data is serialized now, so the section holds the values as they were at
                // collect time; a serialization failure adds no section.
                _sections.Add(new KTLSection { Name = name, Form = form, Type = type, Data = JsonUtil.SerializeToString(info) });
                return KTLResultCode.Succeeded.ToInt();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return KTLResultCode.ClientException.ToInt();
            }
        }

        private KTLRequest NewRequest(List<KTLSection> sections)
        {
            // Reads the fields at send time, so Set* calls made after collecting still apply to
            // the request.
            var member = _member ?? default(MemberInfo);
            return new KTLRequest
            {
                KikCd = _kikCd, UserId = _userId, Password = _password, Year = _year, UserCode = _userCode,
                Riyorule = _riyorule, Kojinrule = _kojinrule,
                AgriCode = member.AgriCode, BranchCode = member.BranchCode, MemberCode = member.memberCode,
                Sections = sections ?? new List<KTLSection>(),
            };
        }

        private static NameValueCollection Query(params object[] pairs)
        {
            // Pairs alternate name and value; with ("year", 7, "list", 1) the query becomes year=7
            // and list=1.
            var query = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                // Values are formatted with the invariant culture, so numbers have no group
                // separators; a repeated name overwrites the earlier value.
                query[(string)pairs[i]] = Convert.ToString(pairs[i + 1], CultureInfo.InvariantCulture);
            }

            return query;
        }

        /// <summary>
        /// "yyyy/MM/dd HH:mm:ss" を YYYYMMDD と HHMMSS に分ける (空は0)
        /// </summary>
        private static void SplitTime(string text, out int date, out int time)
        {
            // Both outputs start at 0, so null, empty or any text not in the exact format gives 0
            // and 0.
            DateTime dt;
            date = 0;
            time = 0;
            if (DateTime.TryParseExact(text ?? string.Empty, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                // Packs the parts as decimal digits: hour 4, minute 5, second 6 gives time 40506,
                // and the date packs the same way as year·10000 + month·100 + day.
                date = dt.Year * 10000 + dt.Month * 100 + dt.Day;
                time = dt.Hour * 10000 + dt.Minute * 100 + dt.Second;
            }
        }

        private int Simple(string url, NameValueCollection query, KTLRequest request, out string errorMessage)
        {
            SimpleResultKTL result;
            // Transport and URL failures return their code; otherwise the server's Code and
            // Message become the result.
            int code = Post(url, query, request, out result, out errorMessage);
            if (code != 0)
            {
                return code;
            }

            errorMessage = result.Message ?? string.Empty;
            return result.Code.ToInt();
        }

        /// <summary>
        /// URLへリクエストをPOSTし、JSONの応答を受け取る。通信できない場合はClientException、
        /// HTTPエラーはServerException、URLが空か不正な場合はBadUrlを返す。
        /// </summary>
        private int Post<TResult>(string url, NameValueCollection query, KTLRequest request, out TResult result, out string errorMessage)
        {
            // Outputs are set first so every early return leaves result at its default and
            // errorMessage defined.
            result = default(TResult);
            errorMessage = string.Empty;
            Uri uri;
            // Empty, null or relative URLs fail here without any network traffic, and the bad URL
            // is put in the message.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                errorMessage = "URL: " + url;
                return KTLResultCode.BadUrl.ToInt();
            }

            try
            {
                if (query != null)
                {
                    // Setting Query replaces any query already in the configured URL.
                    uri = new UriBuilder(uri) { Query = query.ToQueryString() }.Uri;
                }

                var req = (HttpWebRequest)WebRequest.Create(uri);
                req.Method = "POST";
                req.ContentType = "application/json; charset=utf-8";
                // Timeout is a TimeSpan in the config and is cast to whole milliseconds.
                req.Timeout = (int)ConfigHelper.Default.Timeout.TotalMilliseconds;
                req.Proxy = GetProxy();
                byte[] body = JsonUtil.SerializeToByteArray(request);
                // ContentLength is set from the serialized body before the request stream is
                // opened.
                req.ContentLength = body.Length;
                using (var rs = req.GetRequestStream())
                {
                    rs.Write(body, 0, body.Length);
                }

                using (var res = (HttpWebResponse)req.GetResponse())
                using (var stream = res.GetResponseStream())
                {
                    // A response that cannot be deserialized lands in the general catch and is
                    // reported as ClientException.
                    result = JsonUtil.Deserialize<TResult>(stream);
                }

                return KTLResultCode.Succeeded.ToInt();
            }
            catch (WebException ex)
            {
                errorMessage = ex.Message;
                // GetResponse throws WebException for HTTP error statuses, which carry a Response
                // and map to ServerException; failures with no response, such as timeouts or
                // refused connections, map to ClientException.
                return ex.Response != null ? KTLResultCode.ServerException.ToInt() : KTLResultCode.ClientException.ToInt();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return KTLResultCode.ClientException.ToInt();
            }
        }

        private IWebProxy GetProxy()
        {
            if (!_proxy.ProxyUsed)
            {
                // A null proxy makes the request go direct, ignoring any system proxy.
                return null;
            }

            if (_proxy.ProxyBrowserUsed)
            {
                // With the browser option on, the system proxy is used and the address and
                // credentials from the INI file are ignored.
                return WebRequest.GetSystemWebProxy();
            }

            // The port is appended after a colon only when the INI gave one.
            var proxy = new WebProxy(_proxy.ProxyAddress + (string.IsNullOrEmpty(_proxy.ProxyPort) ? string.Empty : ":" + _proxy.ProxyPort));
            // Credentials are always attached, even when the user id and password are empty.
            proxy.Credentials = new NetworkCredential(_proxy.ProxyUserID, _proxy.ProxyPassword);
            return proxy;
        }

        private static int Open(string url, NameValueCollection query, out string errorMessage)
        {
            errorMessage = string.Empty;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                errorMessage = "URL: " + url;
                return KTLResultCode.BadUrl.ToInt();
            }

            try
            {
                // The full URL with its query is handed to the shell, which opens it in the
                // default browser; the call does not wait for the page.
                Process.Start(new UriBuilder(uri) { Query = query.ToQueryString() }.Uri.AbsoluteUri);
                return KTLResultCode.Succeeded.ToInt();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return KTLResultCode.ClientException.ToInt();
            }
        }

        #endregion
    }
}
