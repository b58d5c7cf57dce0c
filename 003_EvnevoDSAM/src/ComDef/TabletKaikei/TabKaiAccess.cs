/*
 * Exposes to COM callers a polled Begin/End interface over an asynchronous web API access model
 * for fourteen operations: five list fetches, a process state check, two attachment downloads, an
 * update request and five list uploads. Init loads configuration, builds the app and network
 * setting models, creates the access model and subscribes one completion handler per operation;
 * Term detaches the handlers and disposes the model. Each operation owns a state, an exception and
 * a result field: Begin moves the state from Ready to InProgress and starts the call, and the
 * matching handler stores the error or result and marks the state Completed. End accepts only
 * Completed, takes and clears the stored values, returns the state to Ready and turns the result
 * into status codes, output arrays or saved files. SetShokokaiMode must run before Init, which
 * reads the mode while loading configuration, and SetProxyInfo must run after Init, since it
 * writes into the network model Init creates.
 */
namespace Evnevo.DSAM.ComDef.TabletKaikei {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography;
	using System.Text;
	using Evnevo.DSAM.Constants;
	using Evnevo.DSAM.Models.Settings;
	using Evnevo.DSAM.Models.TabletKaikei;
	using Evnevo.DSAM.Utilities;

	/// <summary>
	/// 媒体出納APIアクセス
	/// </summary>
	[ComVisible(true)]
	[Guid("AEBAF2D6-9A45-4316-B371-374C66E826CD")]
	[ProgId("Evnevo.DSAM.ComDef.TabletKaikei.TabKaiAccess.4")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ITabKaiAccess))]
	public class TabKaiAccess : ITabKaiAccess {
		#region メンバ

		/// <summary>
		/// 内部状態
		/// </summary>
		private enum TabKaiAccessState {
			/// <summary>
			/// Resting state, set by the constructor and by every End that gets past its guard. A
			/// Begin is accepted only in this state, so each operation has at most one call
			/// outstanding at a time.
			/// </summary>
			Ready = 0,		// 待機
			/// <summary>
			/// Set by a Begin just before it starts the asynchronous call. While an operation is in
			/// this state, both its Begin and its End return ParameterError, so callers poll End
			/// until it stops returning that code.
			/// </summary>
			InProgress,		// 実行中
			/// <summary>
			/// Set only by the completion handlers, after they have stored the exception or the
			/// result. End is accepted only in this state and moves it straight back to Ready.
			/// </summary>
			Completed,		// 終了
		}

		/// <summary>
		/// システム共通情報
		/// </summary>
		private readonly DsamContext _sci = new DsamContext();

		/// <summary>
		/// アプリ設定モデル
		/// </summary>
		private IAppSettingModel _appModel;

		/// <summary>
		/// ネットワーク設定モデル
		/// </summary>
		private INetworkSettingModel _netModel;

		/// <summary>
		/// 媒体出納APIアクセスモデル
		/// </summary>
		private ITabKaiApiAccessModel _tabKaiModel;

		/// <summary>
		/// GetAccountList状態
		/// </summary>
		private TabKaiAccessState _getAccountListState;

		/// <summary>
		/// GetAccountList例外
		/// </summary>
		private Exception _getAccountListException;

		/// <summary>
		/// GetAccountList結果
		/// </summary>
		private TabKaiApiAccessResult _getAccountListResult;

		/// <summary>
		/// GetJournalList状態
		/// </summary>
		private TabKaiAccessState _getJournalListState;

		/// <summary>
		/// GetJournalList例外
		/// </summary>
		private Exception _getJournalListException;

		/// <summary>
		/// GetJournalList結果
		/// </summary>
		private TabKaiApiAccessResult _getJournalListResult;

		/// <summary>
		/// GetKaikeiKikanList状態
		/// </summary>
		private TabKaiAccessState _getKaikeiKikanListState;

		/// <summary>
		/// GetKaikeiKikanList例外
		/// </summary>
		private Exception _getKaikeiKikanListException;

		/// <summary>
		/// GetKaikeiKikanList結果
		/// </summary>
		private TabKaiApiAccessResult _getKaikeiKikanListResult;

		/// <summary>
		/// GetKamokuList状態
		/// </summary>
		private TabKaiAccessState _getKamokuListState;

		/// <summary>
		/// GetKamokuList例外
		/// </summary>
		private Exception _getKamokuListException;

		/// <summary>
		/// GetKamokuList結果
		/// </summary>
		private TabKaiApiAccessResult _getKamokuListResult;

		/// <summary>
		/// GetKisyuZandakaList状態
		/// </summary>
		private TabKaiAccessState _getKisyuZandakaListState;

		/// <summary>
		/// GetKisyuZandakaList例外
		/// </summary>
		private Exception _getKisyuZandakaListException;

		/// <summary>
		/// GetKisyuZandakaList結果
		/// </summary>
		private TabKaiApiAccessResult _getKisyuZandakaListResult;

		/// <summary>
		/// GetProcessState状態
		/// </summary>
		private TabKaiAccessState _getProcessStateState;

		/// <summary>
		/// GetProcessState例外
		/// </summary>
		private Exception _getProcessStateException;

		/// <summary>
		/// GetProcessState結果
		/// </summary>
		private TabKaiApiAccessResult _getProcessStateResult;

		/// <summary>
		/// GetResourceImage状態
		/// </summary>
		private TabKaiAccessState _getResourceImageState;

		/// <summary>
		/// GetResourceImage例外
		/// </summary>
		private Exception _getResourceImageException;

		/// <summary>
		/// GetResourceImage結果
		/// </summary>
		private TabKaiApiAccessResult _getResourceImageResult;

		/// <summary>
		/// GetResourceData状態
		/// </summary>
		private TabKaiAccessState _getResourceDataState;

		/// <summary>
		/// GetResourceData例外
		/// </summary>
		private Exception _getResourceDataException;

		/// <summary>
		/// GetResourceData結果
		/// </summary>
		private TabKaiApiAccessResult _getResourceDataResult;

		/// <summary>
		/// ProcessUpdate状態
		/// </summary>
		private TabKaiAccessState _processUpdateState;

		/// <summary>
		/// ProcessUpdate例外
		/// </summary>
		private Exception _processUpdateException;

		/// <summary>
		/// ProcessUpdate結果
		/// </summary>
		private TabKaiApiAccessResult _processUpdateResult;

		/// <summary>
		/// SendJournalList状態
		/// </summary>
		private TabKaiAccessState _sendJournalListState;

		/// <summary>
		/// SendJournalList例外
		/// </summary>
		private Exception _sendJournalListException;

		/// <summary>
		/// SendJournalList結果
		/// </summary>
		private TabKaiApiAccessResult _sendJournalListResult;

		/// <summary>
		/// SendKaikeiKikanList状態
		/// </summary>
		private TabKaiAccessState _sendKaikeiKikanListState;

		/// <summary>
		/// SendKaikeiKikanList例外
		/// </summary>
		private Exception _sendKaikeiKikanListException;

		/// <summary>
		/// SendKaikeiKikanList結果
		/// </summary>
		private TabKaiApiAccessResult _sendKaikeiKikanListResult;

		/// <summary>
		/// SendKamokuLinkList状態
		/// </summary>
		private TabKaiAccessState _sendKamokuLinkListState;

		/// <summary>
		/// SendKamokuLinkList例外
		/// </summary>
		private Exception _sendKamokuLinkListException;

		/// <summary>
		/// SendKamokuLinkList結果
		/// </summary>
		private TabKaiApiAccessResult _sendKamokuLinkListResult;

		/// <summary>
		/// SendKamokuList状態
		/// </summary>
		private TabKaiAccessState _sendKamokuListState;

		/// <summary>
		/// SendKamokuList例外
		/// </summary>
		private Exception _sendKamokuListException;

		/// <summary>
		/// SendKamokuList結果
		/// </summary>
		private TabKaiApiAccessResult _sendKamokuListResult;

		/// <summary>
		/// SendKisyuZandakaList状態
		/// </summary>
		private TabKaiAccessState _sendKisyuZandakaListState;

		/// <summary>
		/// SendKisyuZandakaList例外
		/// </summary>
		private Exception _sendKisyuZandakaListException;

		/// <summary>
		/// SendKisyuZandakaList結果
		/// </summary>
		private TabKaiApiAccessResult _sendKisyuZandakaListResult;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TabKaiAccess() {
			// The three models stay null until Init. A Begin called before Init fails on the null
			// access model inside its try block, so it returns SystemProblem and puts its state
			// back to Ready instead of throwing to the COM caller.
			this._appModel = null;
			this._netModel = null;
			this._tabKaiModel = null;

			// Every operation starts Ready with no stored exception or result, so an End called
			// before any Begin returns ParameterError, and the first Begin of each operation is
			// accepted.
			this._getAccountListState = TabKaiAccessState.Ready;
			this._getAccountListException = null;
			this._getAccountListResult = null;

			this._getJournalListState = TabKaiAccessState.Ready;
			this._getJournalListException = null;
			this._getJournalListResult = null;

			this._getKaikeiKikanListState = TabKaiAccessState.Ready;
			this._getKaikeiKikanListException = null;
			this._getKaikeiKikanListResult = null;

			this._getKamokuListState = TabKaiAccessState.Ready;
			this._getKamokuListException = null;
			this._getKamokuListResult = null;

			this._getKisyuZandakaListState = TabKaiAccessState.Ready;
			this._getKisyuZandakaListException = null;
			this._getKisyuZandakaListResult = null;

			this._getProcessStateState = TabKaiAccessState.Ready;
			this._getProcessStateException = null;
			this._getProcessStateResult = null;

			this._getResourceImageState = TabKaiAccessState.Ready;
			this._getResourceImageException = null;
			this._getResourceImageResult = null;

			this._getResourceDataState = TabKaiAccessState.Ready;
			this._getResourceDataException = null;
			this._getResourceDataResult = null;

			this._processUpdateState = TabKaiAccessState.Ready;
			this._processUpdateException = null;
			this._processUpdateResult = null;

			this._sendJournalListState = TabKaiAccessState.Ready;
			this._sendJournalListException = null;
			this._sendJournalListResult = null;

			this._sendKaikeiKikanListState = TabKaiAccessState.Ready;
			this._sendKaikeiKikanListException = null;
			this._sendKaikeiKikanListResult = null;

			this._sendKamokuLinkListState = TabKaiAccessState.Ready;
			this._sendKamokuLinkListException = null;
			this._sendKamokuLinkListResult = null;

			this._sendKamokuListState = TabKaiAccessState.Ready;
			this._sendKamokuListException = null;
			this._sendKamokuListResult = null;

			this._sendKisyuZandakaListState = TabKaiAccessState.Ready;
			this._sendKisyuZandakaListException = null;
			this._sendKisyuZandakaListResult = null;
		}
		#endregion

		#region インターフェース(ITabKaiAccess)
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="ProductSymbolVer">プロダクトシンボル(バージョン付き。例："10", "19")</param>
		public void Init(string ProductSymbolVer) {
			// Configuration is loaded with the current ShokokaiMode from the shared context, which
			// is why SetShokokaiMode has to be called before Init for the mode to take effect on
			// the loaded values.
			ConfigHelper configHelper = new ConfigHelper();
			configHelper.Load(false, this._sci.ShokokaiMode);

			// The app settings model takes the caller's product symbol and copies the remaining
			// values one by one from the loaded configuration; a setting that is not copied here
			// never reaches the access model.
			this._appModel = new AppSettingModel();
			this._appModel.ProductSymbolVer = ProductSymbolVer;
			this._appModel.TabkaiWebApiUrl = configHelper.TabkaiWebApiUrl;
			this._appModel.OptionWebApiUrl = configHelper.OptionWebApiUrl;
			this._appModel.OutLog = configHelper.OutLog;
			this._appModel.ReportUrl = configHelper.ReportUrl;
			this._appModel.SendFileRetryCount = configHelper.SendFileRetryCount;
			this._appModel.SoapKeepAliveEnabled = configHelper.SoapKeepAliveEnabled;
			this._appModel.SoapUrl = configHelper.SoapUrl;
			this._appModel.SplitSize = configHelper.SplitSize;
			this._appModel.UploadFilesRetryCount = configHelper.UploadFilesRetryCount;
			this._appModel.WebApiUrl = configHelper.WebApiUrl;

			// Proxy defaults: empty host and credentials, port 80, no bypass list, and both
			// UseProxy and UseSystemProxy set to true. SetProxyInfo can overwrite the host,
			// credentials, port and both flags on this same instance afterwards.
			this._netModel = new NetworkSettingModel();
			this._netModel.BypassProxyOnLocal = false;
			this._netModel.Expect100Continue = configHelper.Expect100Continue;
			this._netModel.ProxyBypassList = new string[0];
			this._netModel.ProxyHost = string.Empty;
			this._netModel.ProxyPassword = string.Empty;
			this._netModel.ProxyPort = 80;
			this._netModel.ProxyUserId = string.Empty;
			this._netModel.UseProxy = true;
			this._netModel.UseSystemProxy = true;
			// The configured TimeSpan is turned into whole milliseconds by the int cast, which
			// drops any fraction; for example a timeout of 90.5 seconds gives 90500.
			this._netModel.WebRequestTimeout = (int)configHelper.Timeout.TotalMilliseconds;

			// The access model is built with both setting instances, and then one handler is
			// attached per completion event. Each handler writes only its own operation's three
			// fields, so operations never overwrite each other's results.
			this._tabKaiModel = new TabKaiApiAccessModel(this._appModel, this._netModel);
			this._tabKaiModel.GetAccountListCompleted += this.OnGetAccountListCompleted;
			this._tabKaiModel.GetJournalListCompleted += this.OnGetJournalListCompleted;
			this._tabKaiModel.GetKaikeiKikanListCompleted += this.OnGetKaikeiKikanListCompleted;
			this._tabKaiModel.GetKamokuListCompleted += this.OnGetKamokuListCompleted;
			this._tabKaiModel.GetKisyuZandakaListCompleted += this.OnGetKisyuZandakaListCompleted;
			this._tabKaiModel.GetProcessStateCompleted += this.OnGetProcessStateCompleted;
			this._tabKaiModel.GetResourceImageCompleted += this.OnGetResourceImageCompleted;
			this._tabKaiModel.GetResourceDataCompleted += this.OnGetResourceDataCompleted;
			this._tabKaiModel.ProcessUpdateCompleted += this.OnProcessUpdateCompleted;
			this._tabKaiModel.SendJournalListCompleted += this.OnSendJournalListCompleted;
			this._tabKaiModel.SendKaikeiKikanListCompleted += this.OnSendKaikeiKikanListCompleted;
			this._tabKaiModel.SendKamokuLinkListCompleted += this.OnSendKamokuLinkListCompleted;
			this._tabKaiModel.SendKamokuListCompleted += this.OnSendKamokuListCompleted;
			this._tabKaiModel.SendKisyuZandakaListCompleted += this.OnSendKisyuZandakaListCompleted;
		}

		/// <summary>
		/// 終了
		/// </summary>
		public void Term() {
			// Term does nothing before Init, and a second call does nothing because the model is
			// set to null at the end of the first call.
			if (this._tabKaiModel != null) {
				// The handlers are detached before Dispose, so a completion raised afterwards no
				// longer reaches this object; detaching must match the fourteen subscriptions made
				// in Init one for one.
				this._tabKaiModel.GetAccountListCompleted -= this.OnGetAccountListCompleted;
				this._tabKaiModel.GetJournalListCompleted -= this.OnGetJournalListCompleted;
				this._tabKaiModel.GetKaikeiKikanListCompleted -= this.OnGetKaikeiKikanListCompleted;
				this._tabKaiModel.GetKamokuListCompleted -= this.OnGetKamokuListCompleted;
				this._tabKaiModel.GetKisyuZandakaListCompleted -= this.OnGetKisyuZandakaListCompleted;
				this._tabKaiModel.GetProcessStateCompleted -= this.OnGetProcessStateCompleted;
				this._tabKaiModel.GetResourceImageCompleted -= this.OnGetResourceImageCompleted;
				this._tabKaiModel.GetResourceDataCompleted -= this.OnGetResourceDataCompleted;
				this._tabKaiModel.ProcessUpdateCompleted -= this.OnProcessUpdateCompleted;
				this._tabKaiModel.SendJournalListCompleted -= this.OnSendJournalListCompleted;
				this._tabKaiModel.SendKaikeiKikanListCompleted -= this.OnSendKaikeiKikanListCompleted;
				this._tabKaiModel.SendKamokuLinkListCompleted -= this.OnSendKamokuLinkListCompleted;
				this._tabKaiModel.SendKamokuListCompleted -= this.OnSendKamokuListCompleted;
				this._tabKaiModel.SendKisyuZandakaListCompleted -= this.OnSendKisyuZandakaListCompleted;

				// After Dispose the field is nulled, so any later Begin throws inside its try
				// block and returns SystemProblem until Init is called again. The per-operation
				// state fields are left as they are.
				this._tabKaiModel.Dispose();
				this._tabKaiModel = null;
			}
		}

		/// <summary>
		/// プロキシ設定を行う
		/// </summary>
		/// <param name="ProxyInfo">プロキシ情報</param>
		public void SetProxyInfo(ref ProxyInfo ProxyInfo) {
			// This writes straight into the network model built by Init, so it throws
			// NullReferenceException to the caller if Init has not run yet; there is no try block
			// here.
			this._netModel.ProxyHost = ProxyInfo.Address;
			this._netModel.ProxyPassword = ProxyInfo.Password;
			// The port arrives as text and is applied only if it parses as an integer. For example
			// "8080" gives 8080, while "abc", an empty string or null keeps the previous port,
			// which is 80 after Init.
			int port;
			if (Int32.TryParse(ProxyInfo.Port, out port)) {
				this._netModel.ProxyPort = port;
			}
			this._netModel.ProxyUserId = ProxyInfo.UserId;
			// The caller's UseProxy and UseIESetting flags replace the defaults of true set in
			// Init; UseIESetting is stored as UseSystemProxy.
			this._netModel.UseProxy = ProxyInfo.UseProxy;
			this._netModel.UseSystemProxy = ProxyInfo.UseIESetting;
		}

		/// <summary>
		/// オンライントラブル制御用 招考会モード設定メソッド 
		/// </summary>
		/// <param name="ShokokaiMode">PGで扱う招考会モード</param>
		public void SetShokokaiMode(long ShokokaiMode) {
			// The mode is only stored in the shared context here. Init reads it when loading
			// configuration, so calling this after Init does not change settings that were already
			// loaded.
			this._sci.ShokokaiMode = ShokokaiMode;
		}

		/// <summary>
		/// 媒体出納データ口座情報取得処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <returns>ステータスコード</returns>
		public int BeginGetAccountList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd) {
			// Rejects a second start while a previous call is still running, or while its
			// completed result has not yet been collected by EndGetAccountList. Other operations
			// keep their own states and are not affected.
			if (this._getAccountListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			// The state is set before the call starts, so a completion that arrives quickly marks
			// it Completed afterwards rather than having that value overwritten. Leftover values
			// from an earlier run are cleared at the same time.
			this._getAccountListState = TabKaiAccessState.InProgress;
			this._getAccountListException = null;
			this._getAccountListResult = null;

			try {
				GetAccountListParam param = new GetAccountListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;

				// Only starts the request. The outcome arrives later through
				// OnGetAccountListCompleted, and the caller collects it with EndGetAccountList.
				this._tabKaiModel.GetAccountListAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._getAccountListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ口座情報取得処理を終了する
		/// </summary>
		/// <param name="TabKaiAccountInfos">口座情報（読取）配列</param>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndGetAccountList(out TabKaiAccountInfo[] TabKaiAccountInfos, out string ErrMessage) {
			// The out values are set first, so every return path, including ParameterError, leaves
			// a null array and an empty message unless a later step fills them.
			TabKaiAccountInfos = null;
			ErrMessage = string.Empty;

			// ParameterError covers both "never begun" and "still running", so a caller that polls
			// cannot tell these two cases apart from the code alone.
			if (this._getAccountListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// The stored values are taken into locals and the fields cleared, and the state is
			// reset before any conversion work. A failure while converting still lets the
			// operation begin again, and the same result is never handed out twice.
			Exception exception = this._getAccountListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._getAccountListResult;
			this._getAccountListException = null;
			this._getAccountListResult = null;
			this._getAccountListState = TabKaiAccessState.Ready;

			try {
				// A failure reported by the asynchronous call becomes SystemProblem, with the
				// exception's full ToString text, including the stack trace, as the message.
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				// Completed without an exception or a result happens only when the handler
				// received a null Result and no error; this is reported as SystemProblem with an
				// empty message.
				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// Any error code that does not map to Success is reported as SystemProblem rather
				// than as the mapped code. On failure the Result text is passed back as the
				// message; on success the same field holds the JSON body.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				// A successful reply with a null or empty body returns Success while the out array
				// is still null, not empty, so callers must handle a null array alongside Success.
				if (string.IsNullOrEmpty(tabKaiApiAccessResult.Result)) {
					return (int)dsamResultCode;
				}

				// The body is parsed as a JSON array of accounts. Malformed JSON throws here and
				// ends in the catch below, with the out array still null.
				var res = JsonUtil.Deserialize<List<TabkaiAccount>>(tabKaiApiAccessResult.Result);

				var infos = new List<TabKaiAccountInfo>();
				// Each parsed account is copied field by field into the COM-visible info type. A
				// field added to the reply is lost unless it is also copied here.
				foreach (var data in res) {
					TabKaiAccountInfo tabKaiAccountInfo = new TabKaiAccountInfo();
					tabKaiAccountInfo.TabkaiKmkId = data.TabkaiKmkId;
					tabKaiAccountInfo.TabkaiKozId = data.TabkaiKozId;
					tabKaiAccountInfo.KozUpdateStatus = data.KozUpdateStatus;
					tabKaiAccountInfo.TabkaiKozName = data.TabkaiKozName;
					tabKaiAccountInfo.TabKaiUpdateDate = data.TabKaiUpdateDate;
					infos.Add(tabKaiAccountInfo);
				}
				// The array is assigned only after every element has been copied, so a failure
				// partway through never hands out a partial array. A body of [] gives an empty,
				// non-null array.
				TabKaiAccountInfos = infos.ToArray();

				return (int)dsamResultCode;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ取引情報取得処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="StartDate">抽出開始期間</param>
		/// <param name="EndDate">抽出終了期間</param>
		/// <returns>ステータスコード</returns>
		public int BeginGetJournalList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, int StartDate, int EndDate) {
			// Same single-outstanding-call guard as the other Begin methods, here for the journal
			// fetch.
			if (this._getJournalListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._getJournalListState = TabKaiAccessState.InProgress;
			this._getJournalListException = null;
			this._getJournalListResult = null;

			try {
				GetJournalListParam param = new GetJournalListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				param.StartDate = StartDate;
				// StartDate and EndDate are passed through as integers without any range or order
				// check here; validation, if any, is left to the model or the server.
				param.EndDate = EndDate;

				// Starts the journal fetch; OnGetJournalListCompleted records the outcome for
				// EndGetJournalList to collect.
				this._tabKaiModel.GetJournalListAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._getJournalListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ取引情報取得処理を終了する
		/// </summary>
		/// <param name="TabKaiJournalInfos">取引情報（読取）配列</param>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndGetJournalList(out TabKaiJournalInfo[] TabKaiJournalInfos, out string ErrMessage) {
			// Null array and empty message are the values returned on every early exit, including
			// ParameterError while the fetch is still running.
			TabKaiJournalInfos = null;
			ErrMessage = string.Empty;

			if (this._getJournalListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset before converting, so the operation is Ready again whatever
			// the conversion below does.
			Exception exception = this._getJournalListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._getJournalListResult;
			this._getJournalListException = null;
			this._getJournalListResult = null;
			this._getJournalListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// A non-Success error code gives SystemProblem with the server text as the
				// message; the parsing below runs only for Success.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				// An empty successful body means Success with a null journal array rather than an
				// empty one.
				if (string.IsNullOrEmpty(tabKaiApiAccessResult.Result)) {
					return (int)dsamResultCode;
				}

				// The body is a JSON array of journal rows; each row carries paired fields
				// prefixed DR and CR, which are copied side by side without being combined or
				// checked against each other.
				var res = JsonUtil.Deserialize<List<TabKaiJournal>>(tabKaiApiAccessResult.Result);
				var infos = new List<TabKaiJournalInfo>();
				foreach (var data in res) {
					TabKaiJournalInfo tabKaiJournalInfo = new TabKaiJournalInfo();
					tabKaiJournalInfo.IAccDataNo = data.IAccDataNo;
					tabKaiJournalInfo.TabKaiEventId = data.TabKaiEventId;
					tabKaiJournalInfo.TabKaiJournalId = data.TabKaiJournalId;
					tabKaiJournalInfo.TabKaiJournalDetailId = data.TabKaiJournalDetailId;
					tabKaiJournalInfo.GyoNo = data.GyoNo;
					tabKaiJournalInfo.MonthKind = data.MonthKind;
					tabKaiJournalInfo.TorihikiDate = data.TorihikiDate;
					tabKaiJournalInfo.DoitsuTorihikibinaiJun = data.DoitsuTorihikibinaiJun;
					tabKaiJournalInfo.DRKnjKmkCode = data.DRKnjKmkCode;
					tabKaiJournalInfo.DRKozId = data.DRKozId;
					tabKaiJournalInfo.DRKin = data.DRKin;
					tabKaiJournalInfo.DRShohizeiKin = data.DRShohizeiKin;
					tabKaiJournalInfo.DRKazeiKubun = data.DRKazeiKubun;
					tabKaiJournalInfo.DRZeiShori = data.DRZeiShori;
					tabKaiJournalInfo.DRShohizeiRate = data.DRShohizeiRate;
					tabKaiJournalInfo.CRKnjKmkCode = data.CRKnjKmkCode;
					tabKaiJournalInfo.CRKozId = data.CRKozId;
					tabKaiJournalInfo.CRKin = data.CRKin;
					tabKaiJournalInfo.CRShohizeiKin = data.CRShohizeiKin;
					tabKaiJournalInfo.CRKazeiKubun = data.CRKazeiKubun;
					tabKaiJournalInfo.CRZeiShori = data.CRZeiShori;
					tabKaiJournalInfo.CRShohizeiRate = data.CRShohizeiRate;
					tabKaiJournalInfo.Tekiyo = data.Tekiyo;
					tabKaiJournalInfo.Memo = data.Memo;
					tabKaiJournalInfo.Torihikisaki = data.Torihikisaki;
					tabKaiJournalInfo.Hinmoku = data.Hinmoku;
					tabKaiJournalInfo.DRResId = data.DRResId;
					tabKaiJournalInfo.CRResId = data.CRResId;
					tabKaiJournalInfo.SwkUpdateStatus = data.SwkUpdateStatus;
					tabKaiJournalInfo.TabKaiUpdateDate = data.TabKaiUpdateDate;
					infos.Add(tabKaiJournalInfo);
				}
				// Assigned only after the whole loop has finished, so an exception in any row
				// leaves the out array null.
				TabKaiJournalInfos = infos.ToArray();

				return (int)dsamResultCode;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ会計期間情報取得処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <returns>ステータスコード</returns>
		public int BeginGetKaikeiKikanList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd) {
			// Guard for the fiscal period fetch; a second Begin before EndGetKaikeiKikanList has
			// collected the result returns ParameterError.
			if (this._getKaikeiKikanListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._getKaikeiKikanListState = TabKaiAccessState.InProgress;
			this._getKaikeiKikanListException = null;
			this._getKaikeiKikanListResult = null;

			try {
				GetKaikeiKikanListParam param = new GetKaikeiKikanListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;

				// Starts the period fetch; the result is recorded by
				// OnGetKaikeiKikanListCompleted.
				this._tabKaiModel.GetKaikeiKikanListAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._getKaikeiKikanListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ会計期間情報取得処理を終了する
		/// </summary>
		/// <param name="AccKaikeiKikanInfos">会計期間情報（読取）配列</param>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndGetKaikeiKikanList(out AccKaikeiKikanInfo[] AccKaikeiKikanInfos, out string ErrMessage) {
			// Defaults for every exit path: null period array and empty message.
			AccKaikeiKikanInfos = null;
			ErrMessage = string.Empty;

			if (this._getKaikeiKikanListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take and clear the stored values and reset to Ready before converting, so a
			// conversion failure does not leave the operation blocked.
			Exception exception = this._getKaikeiKikanListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._getKaikeiKikanListResult;
			this._getKaikeiKikanListException = null;
			this._getKaikeiKikanListResult = null;
			this._getKaikeiKikanListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				// An empty body on success returns Success with a null period array.
				if (string.IsNullOrEmpty(tabKaiApiAccessResult.Result)) {
					return (int)dsamResultCode;
				}

				// The reply is parsed into the same AccKaikeiKikan type that
				// BeginSendKaikeiKikanList builds for upload, and each element is copied into the
				// COM info type.
				var res = JsonUtil.Deserialize<List<AccKaikeiKikan>>(tabKaiApiAccessResult.Result);

				var infos = new List<AccKaikeiKikanInfo>();
				foreach (var data in res) {
					AccKaikeiKikanInfo accKaikeiKikanInfo = new AccKaikeiKikanInfo();
					accKaikeiKikanInfo.IAccDataNo = data.IAccDataNo;
					accKaikeiKikanInfo.StartDate = data.StartDate;
					accKaikeiKikanInfo.EndDate = data.EndDate;
					accKaikeiKikanInfo.ShinkoNendo = data.ShinkoNendo;
					accKaikeiKikanInfo.TabKaiRenkeiTaisho = data.TabKaiRenkeiTaisho;
					infos.Add(accKaikeiKikanInfo);
				}
				// A body of [] gives an empty array; a parse failure leaves the array null and
				// returns SystemProblem from the catch.
				AccKaikeiKikanInfos = infos.ToArray();

				return (int)dsamResultCode;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ科目情報取得処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <returns>ステータスコード</returns>
		public int BeginGetKamokuList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd) {
			// Guard for the account item fetch; only one call can be outstanding, and its result
			// must be collected before the next Begin.
			if (this._getKamokuListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._getKamokuListState = TabKaiAccessState.InProgress;
			this._getKamokuListException = null;
			this._getKamokuListResult = null;

			try {
				GetKamokuListParam param = new GetKamokuListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;

				// Starts the item fetch; OnGetKamokuListCompleted stores its outcome.
				this._tabKaiModel.GetKamokuListAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._getKamokuListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ科目情報取得処理を終了する
		/// </summary>
		/// <param name="TabKaiKamokuInfos">科目情報（読取）配列</param>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndGetKamokuList(out TabKaiKamokuInfo[] TabKaiKamokuInfos, out string ErrMessage) {
			// Null item array and empty message are what the caller sees on ParameterError and on
			// every failure path.
			TabKaiKamokuInfos = null;
			ErrMessage = string.Empty;

			if (this._getKamokuListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// The stored exception and result are consumed here, so calling End again after this
			// returns ParameterError until a new Begin completes.
			Exception exception = this._getKamokuListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._getKamokuListResult;
			this._getKamokuListException = null;
			this._getKamokuListResult = null;
			this._getKamokuListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// The mapped code decides success; any other code returns SystemProblem with the
				// server text as the message.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				if (string.IsNullOrEmpty(tabKaiApiAccessResult.Result)) {
					return (int)dsamResultCode;
				}

				// Parses the JSON array of items and copies each field; hierarchy, flag and type
				// values are passed through unchanged, with no range checks.
				var res = JsonUtil.Deserialize<List<TabKaiKamoku>>(tabKaiApiAccessResult.Result);
				var infos = new List<TabKaiKamokuInfo>();
				foreach (var data in res) {
					TabKaiKamokuInfo tabKaiKamokuInfo = new TabKaiKamokuInfo();
					tabKaiKamokuInfo.IAccDataNo = data.IAccDataNo;
					tabKaiKamokuInfo.TabkaiKmkId = data.TabkaiKmkId;
					tabKaiKamokuInfo.KmkUpdateStatus = data.KmkUpdateStatus;
					tabKaiKamokuInfo.Order = data.Order;
					tabKaiKamokuInfo.KmkCode = data.KmkCode;
					tabKaiKamokuInfo.KaisoLevel = data.KaisoLevel;
					tabKaiKamokuInfo.Name = data.Name;
					tabKaiKamokuInfo.ShortName = data.ShortName;
					tabKaiKamokuInfo.RensoName = data.RensoName;
					tabKaiKamokuInfo.GokeiTitle = data.GokeiTitle;
					tabKaiKamokuInfo.MidashiFlag = data.MidashiFlag;
					tabKaiKamokuInfo.GokeiFlag = data.GokeiFlag;
					tabKaiKamokuInfo.KamokuType = data.KamokuType;
					tabKaiKamokuInfo.TaishakuKubun = data.TaishakuKubun;
					tabKaiKamokuInfo.DRKazeiKubun = data.DRKazeiKubun;
					tabKaiKamokuInfo.CRKazeiKubun = data.CRKazeiKubun;
					tabKaiKamokuInfo.TabKaiUpdateDate = data.TabKaiUpdateDate;
					infos.Add(tabKaiKamokuInfo);
				}
				// The array is built only after a complete copy, so partial results are never
				// returned.
				TabKaiKamokuInfos = infos.ToArray();

				return (int)dsamResultCode;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ期首残高情報取得処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <returns>ステータスコード</returns>
		public int BeginGetKisyuZandakaList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd) {
			// Guard for the opening balance fetch; rejects a start while a previous call is
			// pending or uncollected.
			if (this._getKisyuZandakaListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._getKisyuZandakaListState = TabKaiAccessState.InProgress;
			this._getKisyuZandakaListException = null;
			this._getKisyuZandakaListResult = null;

			try {
				GetKisyuZandakaListParam param = new GetKisyuZandakaListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;

				// Starts the balance fetch; OnGetKisyuZandakaListCompleted stores its outcome.
				this._tabKaiModel.GetKisyuZandakaListAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._getKisyuZandakaListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ期首残高情報取得処理を終了する
		/// </summary>
		/// <param name="TabKaiKisyuZandakaInfos">期首残高情報（読取）配列</param>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndGetKisyuZandakaList(out TabKaiKisyuZandakaInfo[] TabKaiKisyuZandakaInfos, out string ErrMessage) {
			// Defaults returned on every early exit: null balance array and empty message.
			TabKaiKisyuZandakaInfos = null;
			ErrMessage = string.Empty;

			if (this._getKisyuZandakaListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take and clear, then reset to Ready, before any work that might throw.
			Exception exception = this._getKisyuZandakaListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._getKisyuZandakaListResult;
			this._getKisyuZandakaListException = null;
			this._getKisyuZandakaListResult = null;
			this._getKisyuZandakaListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// Only a Success code reaches the parsing below; any other code returns
				// SystemProblem with the Result text as the message.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				if (string.IsNullOrEmpty(tabKaiApiAccessResult.Result)) {
					return (int)dsamResultCode;
				}

				// Parses the balance rows; the two pairs of amount fields for each side are copied
				// as they are, without any arithmetic between them.
				var res = JsonUtil.Deserialize<List<TabKaiKisyuZandaka>>(tabKaiApiAccessResult.Result);

				var infos = new List<TabKaiKisyuZandakaInfo>();
				foreach (var data in res) {
					TabKaiKisyuZandakaInfo tabKaiKisyuZandakaInfo = new TabKaiKisyuZandakaInfo();
					tabKaiKisyuZandakaInfo.TabkaiKmkId = data.TabkaiKmkId;
					tabKaiKisyuZandakaInfo.TabkaiKozId = data.TabkaiKozId;
					tabKaiKisyuZandakaInfo.DRKinZ = data.DRKinZ;
					tabKaiKisyuZandakaInfo.DRKin = data.DRKin;
					tabKaiKisyuZandakaInfo.CRKinZ = data.CRKinZ;
					tabKaiKisyuZandakaInfo.CRKin = data.CRKin;
					infos.Add(tabKaiKisyuZandakaInfo);
				}
				// Assigned after the loop; a failure in any row leaves the array null and returns
				// SystemProblem.
				TabKaiKisyuZandakaInfos = infos.ToArray();

				return (int)dsamResultCode;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ取得状態確認処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <returns>ステータスコード</returns>
		public int BeginGetProcessState(int KikCd, string UserId, string Password, int UserClassification, int UniKCd) {
			// Guard for the process state query; like the others, it allows only one outstanding
			// call.
			if (this._getProcessStateState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._getProcessStateState = TabKaiAccessState.InProgress;
			this._getProcessStateException = null;
			this._getProcessStateResult = null;

			try {
				GetProcessStateParam param = new GetProcessStateParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;

				// Starts the state query; the reply is a single object rather than a list and is
				// stored by OnGetProcessStateCompleted.
				this._tabKaiModel.GetProcessStateAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._getProcessStateState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ取得状態確認処理を終了する
		/// </summary>
		/// <param name="ProcessStateInfo">処理状態情報（読取）</param>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndGetProcessState(out ProcessStateInfo ProcessStateInfo, out string ErrMessage) {
			// ProcessStateInfo is an out struct, so each of its fields must be assigned before any
			// return. These defaults (0, -1, -1, 0, 0) are what the caller receives on
			// ParameterError, on any failure and on an empty successful body.
			ProcessStateInfo.TabKaiRenkeiStatus = 0;
			ProcessStateInfo.TabKaiLastImportDate = -1;
			ProcessStateInfo.TabKaiLastImportTime = -1;
			ProcessStateInfo.ProcessCondition = 0;
			ProcessStateInfo.LastProcessResult = 0;
			ErrMessage = string.Empty;

			// Returns ParameterError while the query is still running or was never begun, leaving
			// the defaults above in place.
			if (this._getProcessStateState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take and clear the stored values and return to Ready before converting the reply.
			Exception exception = this._getProcessStateException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._getProcessStateResult;
			this._getProcessStateException = null;
			this._getProcessStateResult = null;
			this._getProcessStateState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				// An empty body on success returns Success with the defaults, so a last import
				// date and time of -1 can come back together with Success.
				if (string.IsNullOrEmpty(tabKaiApiAccessResult.Result)) {
					return (int)dsamResultCode;
				}

				// Parses one state object and copies its five values; TabKaiRenkeiStatus is cast
				// to int because the parsed type holds it as a different type.
				var res = JsonUtil.Deserialize<GetProcessStateResult>(tabKaiApiAccessResult.Result);
				ProcessStateInfo.TabKaiRenkeiStatus = (int)res.TabKaiRenkeiStatus;
				ProcessStateInfo.TabKaiLastImportDate = res.TabKaiLastImportDate;
				ProcessStateInfo.TabKaiLastImportTime = res.TabKaiLastImportTime;
				ProcessStateInfo.ProcessCondition = res.ProcessCondition;
				ProcessStateInfo.LastProcessResult = res.LastProcessResult;

				return (int)dsamResultCode;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納添付画像取得処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="ResId">リソースID</param>
		/// <returns>ステータスコード</returns>
		public int BeginGetResourceImage(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, int ResId) {
			// Guard for the attachment image fetch; one outstanding call only.
			if (this._getResourceImageState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._getResourceImageState = TabKaiAccessState.InProgress;
			this._getResourceImageException = null;
			this._getResourceImageResult = null;

			try {
				GetResourceImageParam param = new GetResourceImageParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				// ResId selects the resource; it is passed through unchecked.
				param.ResId = ResId;

				// Starts the image fetch; the Base64 payload arrives later through
				// OnGetResourceImageCompleted.
				this._tabKaiModel.GetResourceImageAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._getResourceImageState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納添付画像取得処理を終了する
		/// </summary>
		/// <param name="SavePath">添付画像（ファイル名を含めた保存パス）</param>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndGetResourceImage(string SavePath, out string ErrMessage) {
			// SavePath is an input here, the full file path to write; only the message is returned
			// as an out value.
			ErrMessage = string.Empty;

			// ParameterError while the fetch is still running or was never begun; no file is
			// touched.
			if (this._getResourceImageState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset to Ready before decoding, so a write failure does not block
			// the next Begin.
			Exception exception = this._getResourceImageException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._getResourceImageResult;
			this._getResourceImageException = null;
			this._getResourceImageResult = null;
			this._getResourceImageState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				// An empty successful body returns Success without creating or changing any file.
				if (string.IsNullOrEmpty(tabKaiApiAccessResult.Result)) {
					return (int)dsamResultCode;
				}

				// The parent folder of SavePath is created when missing, so callers may pass a
				// path inside a folder that does not exist yet.
				var res = JsonUtil.Deserialize<GetResourceImageResult>(tabKaiApiAccessResult.Result);
				if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(SavePath))) {
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(SavePath));
				}

				// FromBase64Transform decodes in blocks; IgnoreWhiteSpaces lets line breaks or
				// spaces inside the payload pass without error.
				using (System.Security.Cryptography.FromBase64Transform fromBase64 = new System.Security.Cryptography.FromBase64Transform(System.Security.Cryptography.FromBase64TransformMode.IgnoreWhiteSpaces)) {
					byte[] arrBytOutput = new byte[fromBase64.OutputBlockSize];
					// Base64 text uses only ASCII characters, so the ASCII encoding yields exactly
					// one input byte per character for the transform.
					byte[] arrByteInput = new System.Text.ASCIIEncoding().GetBytes(res.Base64Data);

					// FileMode.Create replaces any existing file at SavePath, and FileShare.None
					// keeps other openers out while it is written.
					using (System.IO.FileStream fileStream = new System.IO.FileStream(SavePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None)) {
						int pos = 0;

						// Four characters form one Base64 group that decodes to at most three
						// bytes. The loop runs while more than four remain, so the last one to
						// four go to TransformFinalBlock, which handles padding; for 12 characters
						// the loop decodes positions 0 and 4 and leaves 4 for the final block.
						while ((arrByteInput.Length - pos) > 4) {
							// Only byteCount bytes are written, because a group that contains
							// skipped whitespace or padding can decode to fewer than three.
							int byteCount = fromBase64.TransformBlock(arrByteInput, pos, 4, arrBytOutput, 0);
							pos += 4;
							fileStream.Write(arrBytOutput, 0, byteCount);
						}

						// The final call decodes the remaining characters, including any trailing
						// padding, and returns a fresh array sized to the bytes it produced.
						arrBytOutput = fromBase64.TransformFinalBlock(arrByteInput, pos, (arrByteInput.Length - pos));
						fileStream.Write(arrBytOutput, 0, arrBytOutput.Length);

						// Resets the transform after the last block; the using block then disposes
						// it.
						fromBase64.Clear();
					}
				}

				// Success is returned only after the file has been fully written and closed by the
				// inner using block.
				return (int)dsamResultCode;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納添付データ取得処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="ResId">リソースID</param>
		/// <returns>ステータスコード</returns>
		public int BeginGetResourceData(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, int ResId) {
			// Guard for the attachment data fetch, which can return either an image or a statement
			// detail.
			if (this._getResourceDataState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._getResourceDataState = TabKaiAccessState.InProgress;
			this._getResourceDataException = null;
			this._getResourceDataResult = null;

			try {
				GetResourceDataParam param = new GetResourceDataParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				param.ResId = ResId;

				// Starts the data fetch; OnGetResourceDataCompleted stores the outcome.
				this._tabKaiModel.GetResourceDataAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._getResourceDataState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納添付データ取得処理を終了する
		/// </summary>
		/// <param name="SaveFolderPath">保存先フォルダパス</param>
		/// <param name="SaveFileTitle">保存ファイル名</param>
		/// <param name="SaveFilePath">保存したファイルのフルパス</param>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndGetResourceData(string SaveFolderPath, string SaveFileTitle, out string SaveFilePath, out string ErrMessage) {

			// SaveFilePath stays empty on every path that writes no file, so a caller can tell
			// from it whether a file was produced.
			ErrMessage = string.Empty;
			SaveFilePath = string.Empty;

			// ParameterError before completion; nothing is written and both outputs stay empty.
			if (this._getResourceDataState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset to Ready before writing anything to disk.
			Exception exception = this._getResourceDataException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._getResourceDataResult;
			this._getResourceDataException = null;
			this._getResourceDataResult = null;
			this._getResourceDataState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				// An empty successful body returns Success with an empty SaveFilePath and no file.
				if (string.IsNullOrEmpty(tabKaiApiAccessResult.Result)) {
					return (int)dsamResultCode;
				}

				var res = JsonUtil.Deserialize<GetResourceDataResult>(tabKaiApiAccessResult.Result);
				// The whole target folder is created when missing; the file name is built below
				// from SaveFileTitle plus an extension.
				if (!System.IO.Directory.Exists(SaveFolderPath)) {
					System.IO.Directory.CreateDirectory(SaveFolderPath);
				}

				// DataType 0 means Data holds Base64 image bytes, saved as SaveFileTitle plus
				// ".jpg"; any other value means Data holds a JSON statement detail, saved as
				// SaveFileTitle plus ".txt". For example, a title of "r1" gives r1.jpg or r1.txt
				// inside SaveFolderPath.
				if (res.DataType == 0) {
					// 画像
					SaveFilePath = System.IO.Path.Combine(SaveFolderPath, SaveFileTitle + ".jpg");
					using (System.Security.Cryptography.FromBase64Transform fromBase64 = new System.Security.Cryptography.FromBase64Transform(System.Security.Cryptography.FromBase64TransformMode.IgnoreWhiteSpaces)) {
						byte[] arrBytOutput = new byte[fromBase64.OutputBlockSize];
						byte[] arrByteInput = new System.Text.ASCIIEncoding().GetBytes(res.Data);

						using (System.IO.FileStream fileStream = new System.IO.FileStream(SaveFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None)) {
							int pos = 0;

							// Same four-character Base64 chunking as EndGetResourceImage, with the
							// last one to four characters left for TransformFinalBlock.
							while ((arrByteInput.Length - pos) > 4) {
								int byteCount = fromBase64.TransformBlock(arrByteInput, pos, 4, arrBytOutput, 0);
								pos += 4;
								fileStream.Write(arrBytOutput, 0, byteCount);
							}

							arrBytOutput = fromBase64.TransformFinalBlock(arrByteInput, pos, (arrByteInput.Length - pos));
							fileStream.Write(arrBytOutput, 0, arrBytOutput.Length);

							fromBase64.Clear();
						}
					}
				} else {
					// 明細テキストファイル
					SaveFilePath = System.IO.Path.Combine(SaveFolderPath, SaveFileTitle + ".txt");
					// Data is a JSON string nested inside the outer JSON reply, so it is parsed a
					// second time into the statement detail.
					AccountStatementDetail accountStatementDetail = JsonUtil.Deserialize<AccountStatementDetail>(res.Data);
					// The false argument overwrites any existing file, and Encoding.UTF8 writes a
					// byte order mark at the start of the text.
					using (System.IO.StreamWriter sw = new System.IO.StreamWriter(SaveFilePath, false, System.Text.Encoding.UTF8)) {
						sw.WriteLine(string.Format("[金融機関名] {0}", accountStatementDetail.AccountNm));
						// The financial institution line is always written; the account line is
						// added only when AccountType is 1.
						if (accountStatementDetail.AccountType == 1) {
							sw.WriteLine(string.Format("[口座] {0}", accountStatementDetail.KamokuNm));
						}
						sw.WriteLine();
						// Date is an eight-digit integer split by arithmetic: year = Date / 10000,
						// month = (Date % 10000) / 100, day = Date % 100, padded to 4, 2 and 2
						// digits. For example 12345678 prints as 1234/56/78, because the parts are
						// not validated.
						sw.WriteLine(string.Format("[取引日付] {0:D4}/{1:D2}/{2:D2}", accountStatementDetail.Date / 10000, (accountStatementDetail.Date % 10000) / 100, accountStatementDetail.Date % 100));
						// The amount uses #,0 grouping, so 1234567 prints as ¥1,234,567 with the
						// current culture's group separator. TradeType 1 is labelled 入金 and any
						// other value 出金.
						sw.WriteLine(string.Format("[取引金額] ¥{0:#,0} ({1})", accountStatementDetail.Amount, accountStatementDetail.TradeType == 1 ? "入金" : "出金"));
						sw.WriteLine();
						string strTekiyo = string.Empty;
						// When both Tekiyo and SubTekiyo are present they are joined with a
						// full-width slash; otherwise whichever one is non-empty is used, and with
						// neither the content line is left blank after its label.
						if (!string.IsNullOrEmpty(accountStatementDetail.Tekiyo) && !string.IsNullOrEmpty(accountStatementDetail.SubTekiyo)) {
							strTekiyo = accountStatementDetail.Tekiyo + "／" + accountStatementDetail.SubTekiyo;
						} else if (!string.IsNullOrEmpty(accountStatementDetail.Tekiyo)) {
							strTekiyo = accountStatementDetail.Tekiyo;
						} else if (!string.IsNullOrEmpty(accountStatementDetail.SubTekiyo)) {
							strTekiyo = accountStatementDetail.SubTekiyo;
						}
						sw.WriteLine(string.Format("[取引内容] {0}", strTekiyo));
						// A ManualFlg of 1 appends a blank line and a note marking the entry as
						// manually entered; other values add nothing.
						if (accountStatementDetail.ManualFlg == 1) {
							sw.WriteLine();
							sw.WriteLine("※この明細は手入力された明細です。");
						}
					}
				}

				return (int)dsamResultCode;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				SaveFilePath = string.Empty;
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ取得要求処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="ProcessMode">処理モード</param>
		/// <returns>ステータスコード</returns>
		public int BeginProcessUpdate(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, int ProcessMode) {
			// Guard for the update request; a start while one is pending or uncollected returns
			// ParameterError.
			if (this._processUpdateState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._processUpdateState = TabKaiAccessState.InProgress;
			this._processUpdateException = null;
			this._processUpdateResult = null;

			try {
				ProcessUpdateParam param = new ProcessUpdateParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				// ProcessMode is forwarded unchanged; its allowed values are not checked here.
				param.ProcessMode = ProcessMode;

				// Starts the update request; OnProcessUpdateCompleted stores its outcome.
				this._tabKaiModel.ProcessUpdateAsync(param);

				return (int)DsamResultCode.Success;

			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._processUpdateState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 媒体出納データ取得要求処理を終了する
		/// </summary>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndProcessUpdate(out string ErrMessage) {
			// Only a message is returned; the update produces no data for the caller.
			ErrMessage = string.Empty;

			// ParameterError until the handler has marked the request Completed.
			if (this._processUpdateState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset to Ready before interpreting the outcome.
			Exception exception = this._processUpdateException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._processUpdateResult;
			this._processUpdateException = null;
			this._processUpdateResult = null;
			this._processUpdateState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// Only the error code matters here: on success the Result body is not read and a
				// plain Success is returned, and on failure its text becomes the message.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				ErrMessage = e.ToString();

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 仕訳送信処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="AccSiwakeInfos">仕訳情報（送信）配列</param>
		/// <param name="Size">AccSiwakeInfos の要素数</param>
		/// <returns>ステータスコード</returns>
		public int BeginSendJournalList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, AccSiwakeInfo[] AccSiwakeInfos, int Size) {
			// Guard for the journal upload; one outstanding call only.
			if (this._sendJournalListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._sendJournalListState = TabKaiAccessState.InProgress;
			this._sendJournalListException = null;
			this._sendJournalListResult = null;

			try {
				Evnevo.DSAM.Models.TabletKaikei.SendJournalListParam param = new Evnevo.DSAM.Models.TabletKaikei.SendJournalListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				// The list starts empty, so a null input array is sent as an empty list instead of
				// failing.
				param.SiwakeList = new List<AccSiwake>();

				if (AccSiwakeInfos != null) {
					// Every element of the array is converted, field by field, into the upload
					// type. This type also carries fields, such as DenSerNo, DenNo, the HojKmkCode
					// pair and the JigyoBunrui pair, that the fetched journal rows do not have.
					foreach (var info in AccSiwakeInfos) {
						AccSiwake accSiwake = new AccSiwake();
						accSiwake.TabKaiEventId = info.TabKaiEventId;
						accSiwake.TabKaiJournalId = info.TabKaiJournalId;
						accSiwake.IAccDataNo = info.IAccDataNo;
						accSiwake.SwkUpdateStatus = info.SwkUpdateStatus;
						accSiwake.DenSerNo = info.DenSerNo;
						accSiwake.GyoNo = info.GyoNo;
						accSiwake.DenNo = info.DenNo;
						accSiwake.MonthKind = info.MonthKind;
						accSiwake.TorihikiDate = info.TorihikiDate;
						accSiwake.DoitsuTorihikibinaiJun = info.DoitsuTorihikibinaiJun;
						accSiwake.DRKnjKmkCode = info.DRKnjKmkCode;
						accSiwake.DRHojKmkCode = info.DRHojKmkCode;
						accSiwake.DRKozId = info.DRKozId;
						accSiwake.DRKin = info.DRKin;
						accSiwake.DRShohizeiKin = info.DRShohizeiKin;
						accSiwake.DRKazeiKubun = info.DRKazeiKubun;
						accSiwake.DRZeiShori = info.DRZeiShori;
						accSiwake.DRShohizeiRate = info.DRShohizeiRate;
						accSiwake.DRJigyoBunrui = info.DRJigyoBunrui;
						accSiwake.CRKnjKmkCode = info.CRKnjKmkCode;
						accSiwake.CRHojKmkCode = info.CRHojKmkCode;
						accSiwake.CRKozId = info.CRKozId;
						accSiwake.CRKin = info.CRKin;
						accSiwake.CRShohizeiKin = info.CRShohizeiKin;
						accSiwake.CRKazeiKubun = info.CRKazeiKubun;
						accSiwake.CRZeiShori = info.CRZeiShori;
						accSiwake.CRShohizeiRate = info.CRShohizeiRate;
						accSiwake.CRJigyoBunrui = info.CRJigyoBunrui;
						accSiwake.Tekiyo = info.Tekiyo;
						accSiwake.Memo = info.Memo;
						param.SiwakeList.Add(accSiwake);
					}
				}

				// Starts the upload with the completed list; OnSendJournalListCompleted stores the
				// server's reply.
				this._tabKaiModel.SendJournalListAsync(param);

				// Success here means only that the upload started; the server outcome comes from
				// EndSendJournalList.
				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._sendJournalListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 仕訳送信処理を終了する
		/// </summary>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndSendJournalList(out string ErrMessage) {
			// Empty message is returned on ParameterError and on success.
			ErrMessage = string.Empty;

			if (this._sendJournalListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset to Ready, so a failed upload can be begun again straight away.
			Exception exception = this._sendJournalListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._sendJournalListResult;
			this._sendJournalListException = null;
			this._sendJournalListResult = null;
			this._sendJournalListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// A non-Success code returns SystemProblem with the server text; the reply body is
				// otherwise ignored.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 会計期間送信処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="AccKaikeiKikanInfos">会計期間情報（送信）配列</param>
		/// <param name="Size">AccKaikeiKikanInfos の要素数</param>
		/// <returns>ステータスコード</returns>
		public int BeginSendKaikeiKikanList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, AccKaikeiKikanInfo[] AccKaikeiKikanInfos, int Size) {
			// Guard for the fiscal period upload.
			if (this._sendKaikeiKikanListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._sendKaikeiKikanListState = TabKaiAccessState.InProgress;
			this._sendKaikeiKikanListException = null;
			this._sendKaikeiKikanListResult = null;

			try {

				SendKaikeiKikanListParam param = new SendKaikeiKikanListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				// An empty list is sent when the input array is null.
				param.KaikeiKikanList = new List<AccKaikeiKikan>();

				// Each period is copied into the same AccKaikeiKikan type that
				// EndGetKaikeiKikanList parses from the server, so the upload and the fetch share
				// one format.
				if (AccKaikeiKikanInfos != null) {
					foreach (var info in AccKaikeiKikanInfos) {
						AccKaikeiKikan accKaikeiKikan = new AccKaikeiKikan();
						accKaikeiKikan.IAccDataNo = info.IAccDataNo;
						accKaikeiKikan.StartDate = info.StartDate;
						accKaikeiKikan.EndDate = info.EndDate;
						accKaikeiKikan.ShinkoNendo = info.ShinkoNendo;
						accKaikeiKikan.TabKaiRenkeiTaisho = info.TabKaiRenkeiTaisho;
						param.KaikeiKikanList.Add(accKaikeiKikan);
					}
				}

				// Starts the period upload; OnSendKaikeiKikanListCompleted records the reply.
				this._tabKaiModel.SendKaikeiKikanListAsync(param);

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._sendKaikeiKikanListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 会計期間送信処理を終了する
		/// </summary>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndSendKaikeiKikanList(out string ErrMessage) {
			// Only a message is returned for this upload.
			ErrMessage = string.Empty;

			if (this._sendKaikeiKikanListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset to Ready before checking the outcome.
			Exception exception = this._sendKaikeiKikanListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._sendKaikeiKikanListResult;
			this._sendKaikeiKikanListException = null;
			this._sendKaikeiKikanListResult = null;
			this._sendKaikeiKikanListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// Only the mapped error code is checked; any code other than Success returns
				// SystemProblem with the Result text.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 科目リンク送信処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="AccKamokuLinkInfos">科目リンク情報（送信）配列</param>
		/// <param name="Size">AccKamokuLinkInfos の要素数</param>
		/// <returns>ステータスコード</returns>
		public int BeginSendKamokuLinkList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, AccKamokuLinkInfo[] AccKamokuLinkInfos, int Size) {
			// Guard for the item link upload.
			if (this._sendKamokuLinkListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._sendKamokuLinkListState = TabKaiAccessState.InProgress;
			this._sendKamokuLinkListException = null;
			this._sendKamokuLinkListResult = null;

			try {
				SendKamokuLinkListParam param = new SendKamokuLinkListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				// Starts as an empty list, so a null input array uploads no links rather than
				// failing.
				param.KamokuLinkList = new List<AccKamokuLink>();

				if (AccKamokuLinkInfos != null) {
					// Each link's source code, target code and aggregation value are copied as
					// they are; duplicates or self links are not filtered here.
					foreach (var info in AccKamokuLinkInfos) {
						AccKamokuLink accKamokuLink = new AccKamokuLink();
						accKamokuLink.IAccDataNo = info.IAccDataNo;
						accKamokuLink.LinkMotoKmkCode = info.LinkMotoKmkCode;
						accKamokuLink.LinkSakiKmkCode = info.LinkSakiKmkCode;
						accKamokuLink.ShukeiDosa = info.ShukeiDosa;
						param.KamokuLinkList.Add(accKamokuLink);
					}
				}

				// Starts the link upload; OnSendKamokuLinkListCompleted stores the reply.
				this._tabKaiModel.SendKamokuLinkListAsync(param);

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._sendKamokuLinkListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 科目リンク送信処理を終了する
		/// </summary>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndSendKamokuLinkList(out string ErrMessage) {
			// Only a message is returned for this upload.
			ErrMessage = string.Empty;

			if (this._sendKamokuLinkListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset to Ready before checking the reply.
			Exception exception = this._sendKamokuLinkListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._sendKamokuLinkListResult;
			this._sendKamokuLinkListException = null;
			this._sendKamokuLinkListResult = null;
			this._sendKamokuLinkListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// The mapped error code alone decides the result; on failure the Result text
				// becomes the message.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}


		/// <summary>
		/// 科目送信処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="AccKamokuInfos">科目情報（送信）配列</param>
		/// <param name="Size">AccKamokuInfos の要素数</param>
		/// <returns>ステータスコード</returns>
		public int BeginSendKamokuList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, AccKamokuInfo[] AccKamokuInfos, int Size) {
			// Guard for the account item upload.
			if (this._sendKamokuListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._sendKamokuListState = TabKaiAccessState.InProgress;
			this._sendKamokuListException = null;
			this._sendKamokuListResult = null;

			try {
				SendKamokuListParam param = new SendKamokuListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				// An empty list is sent when the input array is null.
				param.KamokuList = new List<AccKamoku>();

				if (AccKamokuInfos != null) {
					// Each item is copied field by field, including both KmkCode and OldKmkCode,
					// with no check that either is present or that they differ.
					foreach (var info in AccKamokuInfos) {
						AccKamoku accKamoku = new AccKamoku();
						accKamoku.IAccDataNo = info.IAccDataNo;
						accKamoku.KmkUpdateStatus = info.KmkUpdateStatus;
						accKamoku.KmkCode = info.KmkCode;
						accKamoku.OldKmkCode = info.OldKmkCode;
						accKamoku.TabkaiKmkId = info.TabkaiKmkId;
						accKamoku.Order = info.Order;
						accKamoku.KaisoLevel = info.KaisoLevel;
						accKamoku.Name = info.Name;
						accKamoku.ShortName = info.ShortName;
						accKamoku.RensoName = info.RensoName;
						accKamoku.GokeiTitle = info.GokeiTitle;
						accKamoku.MidashiFlag = info.MidashiFlag;
						accKamoku.GokeiFlag = info.GokeiFlag;
						accKamoku.KamokuType = info.KamokuType;
						accKamoku.TaishakuKubun = info.TaishakuKubun;
						accKamoku.ShukeiDosa = info.ShukeiDosa;
						accKamoku.DRKazeiKubun = info.DRKazeiKubun;
						accKamoku.CRKazeiKubun = info.CRKazeiKubun;
						accKamoku.SeikakuCode = info.SeikakuCode;
						param.KamokuList.Add(accKamoku);
					}
				}

				// Starts the item upload; OnSendKamokuListCompleted stores the reply.
				this._tabKaiModel.SendKamokuListAsync(param);

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._sendKamokuListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 科目送信処理を終了する
		/// </summary>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndSendKamokuList(out string ErrMessage) {
			// Only a message is returned for this upload.
			ErrMessage = string.Empty;

			if (this._sendKamokuListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset to Ready before checking the reply.
			Exception exception = this._sendKamokuListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._sendKamokuListResult;
			this._sendKamokuListException = null;
			this._sendKamokuListResult = null;
			this._sendKamokuListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// A non-Success mapped code gives SystemProblem with the server text; on success
				// the body is not read.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 期首残高送信処理を開始する
		/// </summary>
		/// <param name="KikCd">機関コード</param>
		/// <param name="UserId">ユーザーID</param>
		/// <param name="Password">パスワード</param>
		/// <param name="UserClassification">利用者区分</param>
		/// <param name="UniKCd">UNI機関コード</param>
		/// <param name="AccKisyuZandakaInfos">期首残高情報（送信）配列</param>
		/// <param name="Size">AccKisyuZandakaInfos の要素数</param>
		/// <returns>ステータスコード</returns>
		public int BeginSendKisyuZandakaList(int KikCd, string UserId, string Password, int UserClassification, int UniKCd, AccKisyuZandakaInfo[] AccKisyuZandakaInfos, int Size) {
			// Guard for the opening balance upload.
			if (this._sendKisyuZandakaListState != TabKaiAccessState.Ready) {
				return (int)DsamResultCode.ParameterError;
			}

			this._sendKisyuZandakaListState = TabKaiAccessState.InProgress;
			this._sendKisyuZandakaListException = null;
			this._sendKisyuZandakaListResult = null;

			try {
				SendKisyuZandakaListParam param = new SendKisyuZandakaListParam();
				param.KikCd = KikCd;
				param.UserId = UserId;
				param.Password = Password;
				param.UserClassification = UserClassification;
				param.UniKCd = UniKCd;
				// An empty list is sent when the input array is null.
				param.KisyuZandakaList = new List<AccKisyuZandaka>();

				if (AccKisyuZandakaInfos != null) {
					// Each balance is copied, including both amount pairs and the account id;
					// unlike the fetched balances it carries KnjKmkCode and HojKmkCode codes
					// instead of the item and account ids used there.
					foreach (var info in AccKisyuZandakaInfos) {
						AccKisyuZandaka accKisyuZandaka = new AccKisyuZandaka();
						accKisyuZandaka.IAccDataNo = info.IAccDataNo;
						accKisyuZandaka.KnjKmkCode = info.KnjKmkCode;
						accKisyuZandaka.HojKmkCode = info.HojKmkCode;
						accKisyuZandaka.DRKinZ = info.DRKinZ;
						accKisyuZandaka.DRKin = info.DRKin;
						accKisyuZandaka.CRKinZ = info.CRKinZ;
						accKisyuZandaka.CRKin = info.CRKin;
						accKisyuZandaka.KozId = info.KozId;
						param.KisyuZandakaList.Add(accKisyuZandaka);
					}
				}

				// Starts the balance upload; OnSendKisyuZandakaListCompleted stores the reply.
				this._tabKaiModel.SendKisyuZandakaListAsync(param);

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());

				this._sendKisyuZandakaListState = TabKaiAccessState.Ready;

				return (int)DsamResultCode.SystemProblem;
			}
		}

		/// <summary>
		/// 期首残高送信処理を終了する
		/// </summary>
		/// <param name="ErrMessage">エラー時の理由</param>
		/// <returns>ステータスコード</returns>
		public int EndSendKisyuZandakaList(out string ErrMessage) {
			// Only a message is returned for this upload.
			ErrMessage = string.Empty;

			if (this._sendKisyuZandakaListState != TabKaiAccessState.Completed) {
				return (int)DsamResultCode.ParameterError;
			}

			// Take, clear and reset to Ready before checking the reply.
			Exception exception = this._sendKisyuZandakaListException;
			TabKaiApiAccessResult tabKaiApiAccessResult = this._sendKisyuZandakaListResult;
			this._sendKisyuZandakaListException = null;
			this._sendKisyuZandakaListResult = null;
			this._sendKisyuZandakaListState = TabKaiAccessState.Ready;

			try {
				if (exception != null) {
					ErrMessage = exception.ToString();
					return (int)DsamResultCode.SystemProblem;
				}

				if (tabKaiApiAccessResult == null) {
					return (int)DsamResultCode.SystemProblem;
				}

				// Only the mapped error code is checked; a failure returns SystemProblem with the
				// Result text as the message.
				DsamResultCode dsamResultCode = tabKaiApiAccessResult.ErrCode.ToDsamResultCode();
				if (dsamResultCode != DsamResultCode.Success) {
					ErrMessage = tabKaiApiAccessResult.Result;
					return (int)DsamResultCode.SystemProblem;
				}

				return (int)DsamResultCode.Success;
			} catch (Exception e) {
				Trace.TraceError(e.ToString());
				ErrMessage = e.ToString();
				return (int)DsamResultCode.SystemProblem;
			}
		}
		#endregion

		#region イベントハンドラ
		/// <summary>
		/// 口座情報取得処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetAccountListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// An error and a result are exclusive: when HasError is set only the exception is
			// kept, and the result field stays null as cleared by Begin, so End reports the
			// exception.
			if (e.HasError) {
				this._getAccountListException = e.Error;

			} else {
				this._getAccountListResult = e.Result;
			}
			// Completed is set last, after the value has been stored, so EndGetAccountList, which
			// checks the state first, finds the stored value already in place.
			this._getAccountListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 取引情報取得処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetJournalListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the journal reply; End checks the exception before the
			// result.
			if (e.HasError) {
				this._getJournalListException = e.Error;

			} else {
				this._getJournalListResult = e.Result;
			}
			// Marking Completed here is the only way the journal fetch becomes collectable by
			// EndGetJournalList.
			this._getJournalListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 会計期間情報取得処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetKaikeiKikanListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the period reply for EndGetKaikeiKikanList.
			if (e.HasError) {
				this._getKaikeiKikanListException = e.Error;

			} else {
				this._getKaikeiKikanListResult = e.Result;
			}
			// Set after storing, so End never sees Completed with the value not yet written.
			this._getKaikeiKikanListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 科目情報取得処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetKamokuListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the item reply for EndGetKamokuList.
			if (e.HasError) {
				this._getKamokuListException = e.Error;

			} else {
				this._getKamokuListResult = e.Result;
			}
			// Completed unblocks EndGetKamokuList, which then returns the state to Ready.
			this._getKamokuListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 期首残高情報取得処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetKisyuZandakaListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the balance reply for EndGetKisyuZandakaList.
			if (e.HasError) {
				this._getKisyuZandakaListException = e.Error;

			} else {
				this._getKisyuZandakaListResult = e.Result;
			}
			// Set after storing the value, matching the other handlers.
			this._getKisyuZandakaListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 取得状態確認処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetProcessStateCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the single state object reply for EndGetProcessState.
			if (e.HasError) {
				this._getProcessStateException = e.Error;

			} else {
				this._getProcessStateResult = e.Result;
			}
			// Until this runs, EndGetProcessState returns ParameterError with its default values.
			this._getProcessStateState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 添付画像取得処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetResourceImageCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the Base64 image reply; the decoding and file writing
			// happen later in EndGetResourceImage, not here.
			if (e.HasError) {
				this._getResourceImageException = e.Error;

			} else {
				this._getResourceImageResult = e.Result;
			}
			// Completed lets EndGetResourceImage write the file to the path the caller supplies at
			// that point.
			this._getResourceImageState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 添付データ取得処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGetResourceDataCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the data reply; EndGetResourceData decides later
			// between the image file and the text file.
			if (e.HasError) {
				this._getResourceDataException = e.Error;

			} else {
				this._getResourceDataResult = e.Result;
			}
			// Set after storing, so EndGetResourceData finds the reply in place.
			this._getResourceDataState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 取得要求処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnProcessUpdateCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the update reply; EndProcessUpdate later reads only its
			// error code.
			if (e.HasError) {
				this._processUpdateException = e.Error;

			} else {
				this._processUpdateResult = e.Result;
			}
			// Completed unblocks EndProcessUpdate.
			this._processUpdateState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 仕訳送信処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSendJournalListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the journal upload reply for EndSendJournalList.
			if (e.HasError) {
				this._sendJournalListException = e.Error;

			} else {
				this._sendJournalListResult = e.Result;
			}
			// Until this runs, another BeginSendJournalList is refused, because the state is still
			// InProgress.
			this._sendJournalListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 会計期間送信処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSendKaikeiKikanListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the period upload reply for EndSendKaikeiKikanList.
			if (e.HasError) {
				this._sendKaikeiKikanListException = e.Error;

			} else {
				this._sendKaikeiKikanListResult = e.Result;
			}
			// Set after storing, matching the other handlers.
			this._sendKaikeiKikanListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 科目リンク送信処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSendKamokuLinkListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the link upload reply for EndSendKamokuLinkList.
			if (e.HasError) {
				this._sendKamokuLinkListException = e.Error;

			} else {
				this._sendKamokuLinkListResult = e.Result;
			}
			// Completed unblocks EndSendKamokuLinkList.
			this._sendKamokuLinkListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 科目送信処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSendKamokuListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the item upload reply for EndSendKamokuList.
			if (e.HasError) {
				this._sendKamokuListException = e.Error;

			} else {
				this._sendKamokuListResult = e.Result;
			}
			// Set after storing, so EndSendKamokuList sees a complete outcome.
			this._sendKamokuListState = TabKaiAccessState.Completed;
		}

		/// <summary>
		/// 期首残高送信処理終了時のイベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSendKisyuZandakaListCompleted(object sender, TabKaiApiAccessCompletedEventArgs e) {
			// Stores either the failure or the balance upload reply for EndSendKisyuZandakaList.
			if (e.HasError) {
				this._sendKisyuZandakaListException = e.Error;

			} else {
				this._sendKisyuZandakaListResult = e.Result;
			}
			// Completed unblocks EndSendKisyuZandakaList; a new upload can start only after that
			// End has run.
			this._sendKisyuZandakaListState = TabKaiAccessState.Completed;
		}
		#endregion
	}
}
