/*
 * Holds one session's identity, its authentication state, and the user flags and roles a remote
 * service returns. Setting KikCd, UserId, Password, AccSerialNumber or ProductCd to a different
 * value drops authentication, clears the master cache service and resets UserClass to Unknown.
 * After that, IsAuthenticated is true again only once Authenticate or MRAuth succeeds. Each remote
 * method creates an option REST client, collects log entries in a SafeList, writes them under
 * ProductCd, and then copies the decoded JSON result into properties. MARoleMatch sends the
 * UserClass that an earlier authentication set, and GetClinicUserRole uses UserClass to decide
 * whether to ask the server at all.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

using Evnevo.DSAM.ClinicWeb;
using Evnevo.DSAM.Web;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.ClinicEntities;

namespace Evnevo.DSAM
{
    internal class DsamContext
    {
        #region 認証情報プロパティ
        /// <summary>医療法人コード</summary>
        private int _kikCd;

        /// <summary>クリニック委員会ユーザーID</summary>
        private string _userId;

        /// <summary>パスワード</summary>
        private string _password;

        /// <summary>受注番号</summary>
        private string _accSerialNumber;

        /// <summary>製品コード</summary>
        private string _productCd;

        /// <summary>認証済み</summary>
        public bool IsAuthenticated { get; protected set; }

        /// <summary>利用者区分</summary>
        public UserClassification UserClass { get; protected set; }

        /// <summary>
        /// マスター開示可否 開示可(1)/開示不可(-1)
        /// </summary>
        public int MADisclosure { get; protected set; }

        /// <summary>
        /// 事業者コード
        /// </summary>
        public int UniUCd { get; protected set; }

        /// <summary>
        /// 本支所コード
        /// </summary>
        public int UniRCd { get; protected set; }

        /// <summary>
        /// 体育施設数フラグ 未提供(0)/提供(1)
        /// </summary>
        public int GymFlg { get; protected set; }

        /// <summary>
        /// 物販ロール
        /// </summary>
        public int BkRole { get; protected set; }

        /// <summary>
        /// マスター管理ロール
        /// </summary>
        public int MaRole { get; protected set; }

        /// <summary>
        /// 権限一覧
        /// </summary>
        public List<KengenInfo> RoleList { get; set; }

        /// <summary>
        /// 会社名
        /// </summary>
        public string KaiName { get; protected set; }

        /// <summary>
        /// VisitedMenu 表示/非表示フラグ
        /// </summary>
        public int VMFlg { get; protected set; }

        /// <summary>
        /// 業務別帳票出力フラグ
        /// </summary>
        public int WorkLedgerFlg { get; protected set; }

        /// <summary>
        /// 一括印刷フラグ
        /// </summary>
        public int BatchPrintFlg { get; protected set; }

        #endregion

        #region 共有情報プロパティ
        /// <summary>窓Pａｙクリニック権限（2017/06）</summary>
        public int WindowsRoll { get; private set; }

        /// <summary>税Pａｙクリニック権限（2017/06）</summary>
        public int TaxRoll { get; private set; }

        /// <summary>すぐ入力Pクリニック権限（2017/06）</summary>
        public int InSiwakeRoll { get; private set; }

        /// <summary>アナライザークリニック権限（2017/06）</summary>
        public int AnalyzerRoll { get; private set; }

        /// <summary>クリニックマスタキャッシュ</summary>
        public IClinicCacheSvc ClinicCache { get { return this._clinicCache; } }

        /// <summary>クリニックマスタキャッシュ</summary>
        public IClinicCacheSvcMr2 ClinicCacheMr2 { get { return this._clinicCacheMr2; } }

        /// <summary>作機器:アナライザー のシリアルナンバー</summary>
        public string Serial { get; set; }

        /// <summary>
        /// 診療所用送信ファイル保存フォルダパス
        /// </summary>
        public string OptionFolderPath { get; set; }

        /// <summary>データ取得希望開始日</summary>
        public long SDate { get; set; }

        /// <summary>データ取得終了日</summary>
        public long EDate { get; set; }

        /// <summary>
        /// 会計事務所記号
        /// </summary>
        public string AccSymbol { get; set; }

        /// <summary>
        /// 共有ランタイム
        /// </summary>
        public IMasterCacheService Service { get { return this._service; } }

        /// <summary>
        /// Ｄｓａｍマスタ情報サービス
        /// </summary>
        private IMasterCacheService _service = new MasterCacheService();

        /// <summary>
        /// クリニックマスタキャッシュ
        /// </summary>
        private IClinicCacheSvc _clinicCache = new ClinicCacheSvc();

        /// <summary>
        /// クリニックマスタキャッシュ
        /// </summary>
        private IClinicCacheSvcMr2 _clinicCacheMr2 = new ClinicCacheSvcMr2();
        #endregion

        #region 共有情報プロパティ
        /// <summary>医療法人コード</summary>
        public int KikCd
        {
            get { return _kikCd; }
            set
            {
                // Returning early on an unchanged value means re-assigning the same code keeps an
                // existing login and the cached masters instead of discarding them.
                if (this._kikCd == value) return;
                this._kikCd = value;
                this.IsAuthenticated = false;
                this.Service.ClearAll();
                this.UserClass = UserClassification.Unknown;
            }
        }

        /// <summary>クリニック委員会ユーザーID</summary>
        public string UserId
        {
            get { return _userId; }
            set
            {
                // EqualityComparer<string>.Default compares by value and handles null on either
                // side, so assigning null over null also counts as unchanged and resets nothing.
                if (System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._userId, value)) return;
                this._userId = value;
                this.IsAuthenticated = false;
                this.Service.ClearAll();
                this.UserClass = UserClassification.Unknown;
            }
        }

        /// <summary>パスワード</summary>
        public string Password
        {
            get { return _password; }
            set
            {
                if (System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._password, value)) return;
                this._password = value;
                this.IsAuthenticated = false;
                this.Service.ClearAll();
                this.UserClass = UserClassification.Unknown;
            }
        }

        /// <summary>
        /// 受注番号
        /// </summary>
        public string AccSerialNumber
        {
            get { return _accSerialNumber; }
            set
            {
                if (System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._accSerialNumber, value)) return;
                this._accSerialNumber = value;
                this.IsAuthenticated = false;
                this.Service.ClearAll();
                this.UserClass = UserClassification.Unknown;
            }
        }

        /// <summary>
        /// 製品コード
        /// </summary>
        public string ProductCd
        {
            get { return _productCd; }
            set
            {
                if (System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._productCd, value)) return;
                this._productCd = value;
                this.IsAuthenticated = false;
                this.Service.ClearAll();
                this.UserClass = UserClassification.Unknown;
            }
        }

        public long ShokokaiMode
        {
            get;
            set;
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// DsamContextクラスコンストラクタ
        /// ・認証情報の初期化
        /// </summary>
        public DsamContext()
        {
            // Field initializers have already created the three cache services, so Service and
            // ClinicCache can be cleared here; the constructor applies the same reset as the
            // identity setters and also zeroes the four clinic roles.
            this.IsAuthenticated = false;
            this.Service.ClearAll();
            this.UserClass = UserClassification.Unknown;
            this.WindowsRoll = 0;
            this.TaxRoll = 0;
            this.InSiwakeRoll = 0;
            this.AnalyzerRoll = 0;
            this.ClinicCache.ClearAll();
            RoleList = new System.Collections.Generic.List<KengenInfo>();
            KaiName = null;
        }
        #endregion

        /// <summary>
        /// 認証チェック
        /// </summary>
        public AuthResult Authenticate()
        {
            // State is reset before the call, so a failed attempt leaves the context
            // unauthenticated with UserClass Unknown instead of keeping an earlier login.
            this.IsAuthenticated = false;
            this.Service.ClearAll();
            this.UserClass = UserClassification.Unknown;

            AuthResult res = new AuthResult();

            RestClientOp rest = ClientFactory.CreateOptionRestClient();
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            // logdatas is passed by ref for the client to fill; its entries are written next,
            // before the result is checked, so failed calls are logged too.
            SimpleResultOp result = rest.MAAuth(this.KikCd, this.UserId, this.Password, this.AccSerialNumber, ref logdatas);
            LogMgr logMgr = new LogMgr();
            logMgr.WriteLog(this.ProductCd, logdatas);

            // On failure the server's code is returned and Result is passed through as the
            // message; MADisclosure, BkRole and the other flags keep their earlier values, since
            // only IsAuthenticated and UserClass were reset.
            if (result.ErrCode != (int)DsamResultCode.Succeeded)
            {
                res.ErrCode = result.ErrCode;
                res.ErrMessage = result.Result;
                return res;
            }

            this.IsAuthenticated = true;
            // On success Result holds the JSON user record, whose fields are copied one by one
            // into the context.
            var user = JsonUtil.Deserialize<MAUSer>(result.Result);
            this.UserClass = user.UserClassification.ToUserClassification();
            this.MADisclosure = user.Disclosure;
            this.UniUCd = user.UniUCd;
            this.UniRCd = user.UniRCd;
            this.GymFlg = user.GymFlg;
            // BkRole is taken only when BkFlg is exactly 1; for any other flag value it is forced
            // to 0, so a role sent while the flag is off is ignored.
            if (user.BkFlg == 1)
            {
                this.BkRole = user.BkRole;
            }
            else
            {
                this.BkRole = 0;
            }
            this.MaRole = user.MaRole;
            this.KaiName = user.KaiName;
            this.VMFlg = user.VMFlg;
            this.WorkLedgerFlg = user.WorkLedgerFlg;
            this.BatchPrintFlg = user.BatchPrintFlg;

            // Result is blanked before it is copied to ErrMessage, so a successful AuthResult
            // carries the success code and an empty message rather than the user JSON.
            result.Result = String.Empty;
            res.ErrCode = result.ErrCode;
            res.ErrMessage = result.Result;
            return res;
        }

        /// <summary>
        /// マスター管理MACアドレス整合性チェック
        /// </summary>
        /// <returns>リザルトオペレータ</returns>
        public ResultBaseOp MacAddressMatch()
        {
            RestClientOp rest = ClientFactory.CreateOptionRestClient();
            MacKanrenInfo mackanren = new MacKanrenInfo();
            // The OS name, PC name and one MAC address are gathered into a MacKanrenInfo,
            // serialized to JSON and sent together with this context.
            mackanren.OS = PCInfoMgr.GetOSInfo(out String CheckSum);
            mackanren.PcName = PCInfoMgr.GetPCName();
            string mac = PCInfoMgr.GetPriorityMACAddress(out CheckSum);
            mackanren.DetailList.Add(new MacInfo { MacAddress = mac });

            string serialize = JsonUtil.SerializeToString(mackanren);
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            SimpleResultOp result = rest.MacAddressMatch(this, serialize, ref logdatas);
            LogMgr logMgr = new LogMgr();
            logMgr.WriteLog(this.ProductCd, logdatas);
            // Unlike the other calls, the client's result is returned as is, without checking
            // ErrCode and without touching authentication state.
            return result;
        }

        /// <summary>
        /// マスター管理ロール情報取得
        /// </summary>
        /// <returns>リザルトオペレータ</returns>
        public AuthResult MARoleMatch()
        {
            AuthResult res = new AuthResult();
            RestClientOp rest = ClientFactory.CreateOptionRestClient();
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            // UserClass is sent as its integer value, so the request depends on an earlier
            // Authenticate or MRAuth having set it; after any reset it sends Unknown.
            SimpleResultOp result = rest.MARoleAuth(this.KikCd, this.UserId, this.Password, (int)this.UserClass, ref logdatas);
            LogMgr logMgr = new LogMgr();
            logMgr.WriteLog(this.ProductCd, logdatas);

            // On failure RoleList keeps its previous contents.
            if (result.ErrCode != (int)DsamResultCode.Succeeded)
            {
                res.ErrCode = result.ErrCode;
                res.ErrMessage = result.Result;
                return res;
            }

            // On success Result is a JSON array of role entries. RoleList is cleared first, so it
            // ends up holding exactly the server's list: two entries returned give a Count of 2,
            // whatever was there before.
            var kengenList = JsonUtil.Deserialize<IEnumerable<KengenRole>>(result.Result);

            RoleList.Clear();
            foreach (var kengen in kengenList)
            {
                KengenInfo info = new KengenInfo();
                info.KcatCode = kengen.KcatCode;
                info.Role = kengen.Role;
                RoleList.Add(info);
            }

            // As in Authenticate, the payload is blanked so the returned message is empty on
            // success.
            result.Result = String.Empty;
            res.ErrCode = result.ErrCode;
            res.ErrMessage = result.Result;
            return res;
        }

        /// <summary>
        /// 認証状態解除
        /// </summary>
        public void NotAutheticated()
        {
            // Only the flag is dropped; UserClass, the cached masters and RoleList stay as they
            // are, unlike with the identity setters.
            this.IsAuthenticated = false;
            return;
        }

        /// <summary>
        /// ＲＭ認証
        /// </summary>
        /// <returns>リザルトオペレータ</returns>
        public ResultBaseOp MRAuth()
        {
            // The same reset as in Authenticate runs first, so a failure leaves the context
            // unauthenticated.
            this.IsAuthenticated = false;
            this.Service.ClearAll();
            this.UserClass = UserClassification.Unknown;

            RestClientOp rest = ClientFactory.CreateOptionRestClient();
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            // This variant sends Serial and ProductCd in place of AccSerialNumber.
            SimpleResultOp result = rest.MRAuth(this.KikCd, this.UserId, this.Password, this.Serial, this.ProductCd, ref logdatas);
            LogMgr logMgr = new LogMgr();
            logMgr.WriteLog(this.ProductCd, logdatas);

            // On success the Result string itself is the user class, converted through
            // ToUserClassification and then blanked; on failure the result comes back unchanged
            // with the server's message.
            if (result.ErrCode == (int)DsamResultCode.Succeeded)
            {
                this.IsAuthenticated = true;
                this.UserClass = result.Result.ToUserClassification();
                result.Result = String.Empty;
            }

            return result;
        }

        /// <summary>クリニック委員会ユーザー権限取得処理</summary>
        public ResultBaseOp GetClinicUserRole()
        {
            // For the KaikeiJimusho user class, all four roles are set to 1 locally and success is
            // returned without any server call.
            if (this.UserClass == UserClassification.KaikeiJimusho)
            {
                // 会計事務所の場合、実施
                this.WindowsRoll = 1;
                this.TaxRoll = 1;
                this.InSiwakeRoll = 1;
                this.AnalyzerRoll = 1;
                return new SimpleResultOp
                {
                    ErrCode = DsamResultCode.Succeeded,
                    Result = null,
                };
            }

            RestClientOp parser = ClientFactory.CreateOptionRestClient();
            SafeList<LogMgr.stLogData> logdatas = new SafeList<LogMgr.stLogData>();
            // The context itself is handed to the client for this request.
            SimpleResultOp result = parser.GetClinicRole(this, ref logdatas);

            LogMgr logMgr = new LogMgr();
            logMgr.WriteLog(this.ProductCd, logdatas);

            if (result.ErrCode == (int)DsamResultCode.Succeeded)
            {
                // A successful but empty Result is returned as is and leaves the four roles at
                // their previous values, which are 0 after construction.
                if (String.IsNullOrEmpty(result.Result))
                {
                    return result;
                }
                var _Role = JsonUtil.Deserialize<ClinicUserRole>(result.Result);

                this.WindowsRoll = _Role.WindowsRoll;
                this.TaxRoll = _Role.TaxRoll;
                this.InSiwakeRoll = _Role.InSiwakeRoll;
                this.AnalyzerRoll = _Role.AnalyzerRoll;
                // The JSON is blanked once the four roles are copied, so callers see an empty
                // Result on success.
                result.Result = String.Empty;
            }

            return result;
        }
    }
}
