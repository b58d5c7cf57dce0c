/*
 * A COM-visible class that lets a caller set up a shared context (`_ctx`) and then authenticate,
 * download master data and read what the context holds. Setters for office code, user ID,
 * password, serial number, accounting symbol and parent window store values with no checks.
 * `Authenticate`, `DownloadMasterData`, `MAAuth` and `MARoleAuth` run a worker procedure behind a
 * modal progress form and turn its outcome into an integer code plus an out error message. Most
 * `MA*` readers and `CheckGetAccDataUser` first test `_ctx.IsAuthenticated` and return the
 * unauthenticated code, with zeroed out parameters, when it is false. `Encrypt` and `Decrypt` form
 * a pair over `EncryptUtil`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Utilities;
using ConstFileShareService = Evnevo.DSAM.ComDef.FileShareService;

namespace Evnevo.DSAM
{
    /// <summary>
    /// DSAccess COM API
    /// </summary>
    [ComVisible(true)]
    [Guid("F3005637-3D6C-4A56-9BBC-0046D8D173C3")]
    [ProgId("Evnevo.DSAM.DSAccess.4")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class DSAccess : IDSAccess
    {
        /// <summary>
        /// Owner for the progress forms shown here; `SetParentWnd` sets it, and it stays null when
        /// a zero handle is given.
        /// </summary>
        private IWin32Window _parentWnd;
        private long _uniKCd;
        private SyncMode _syncMode;
        private Kanyo _kanyo;
        private DsamFileInfo[] _dsamFiles;
        private long _populationKind;
        private ConstFileShareService.FssFileInfo[] _fssFileInfos;
        /// <summary>
        /// In the code shown, only `Authenticate` reads this flag, using it to start its progress
        /// window minimized.
        /// </summary>
        private bool _progresshide;
        private int _yearMax;

        // SBS(新)

        private BPS_Settings _SBSSettings;
        private int _order_no;
        private int _order_sub_no;
        private List<OrderSubNoListUnit> _orderSubNoList;
        private int[] _UniKCdList;
        private BPS_ReportSettings[] _RepSettings;
        private int _target;                              //0:協会けんぽ,1:健保組合
        private string _KikCd;                 //選択している事業所
        private string _KikName;                 //選択している事業所名
        private BPS_Order[] _Orders;                      //発注情報
        private string _OrderPath;                        //発注書込先パス

        // BPR
        private BPR_Order _Order;
        private BPR_Order[] _BPrOrders;
        private BPR_PrintRecord _PrtRecord;
        private BPR_PrintRecord[] _BPrPrtRecords;
        private BPR_GeneralSettings _BPrSettings;
        private BPR_ReportSettings[] _BPrRepSettings;
        private BPR_FindInfo _Findinfo;
        private int _tyohyo;
        private bool _update;
        private List<BPR_PrinterGroup> _PrnGrpList;
        private BPR_MonthAchieveInfo[] _BPrMonthAchieveInfo;
        private string _From_YM;
        private string _To_YM;
        private int _stage;

        /// <summary>
        /// 事業所整理記号 5桁の設定(DS_ACCESS32)
        /// </summary>
        /// <param name="kikCd">整理記号5桁</param>
        public void SetKikCd(int kikCd)
        {
            // Stored in the shared context as given, with no range or digit-count check.
            this._ctx.KikCd = kikCd;
        }

        /// <summary>
        /// ログインユーザーIDの設定(DS_ACCESS32)
        /// </summary>
        /// <param name="userId">ユーザーID</param>
        public void SetUserId(string userId)
        {
            this._ctx.UserId = userId;
        }

        /// <summary>
        /// ログインパスワードの設定(DS_ACCESS32)
        /// </summary>
        /// <param name="password">ログインパスワード</param>
        public void SetPassword(string password)
        {
            this._ctx.Password = password;
        }

        /// <summary>
        /// サービス利用シリアルナンバーの設定(DS_ACCESS32)
        /// </summary>
        /// <param name="accSerialNumber">サービス利用シリアルナンバー</param>
        public void SetAccSerialNumber(string accSerialNumber)
        {
            this._ctx.AccSerialNumber = accSerialNumber;
        }

        /// <summary>
        /// 親ウィンドウハンドルの設定(DS_ACCESS32)
        /// </summary>
        /// <param name="handle">親ウィンドウのハンドル</param>
        public void SetParentWnd(IntPtr handle)
        {
            // A zero handle leaves the forms without an owner; any other handle is wrapped so that
            // WinForms can treat a native caller window as `IWin32Window`.
            if (handle != IntPtr.Zero)
                this._parentWnd = new Evnevo.DSAM.Forms.WindowWrapper(handle);
            else
                this._parentWnd = null;
        }

        /// <summary>
        /// ユーザー分類の取得(DS_ACCESS32)
        /// </summary>
        /// <returns>ユーザー分類</returns>
        public int GetUserClassification()
        {
            if (string.IsNullOrEmpty(this._ctx.ProductCd) || this._ctx.ProductCd.IndexOf(Constants.ProductCode.MA.ToString()) == -1)
                return (int)this._ctx.UserClass;
            else
                return (int)this._ctx.UserClass;
        }

        /// <summary>
        /// ログイン認証(DS_ACCESS32)
        /// </summary>
        /// <param name="errorMessage">ログイン認証に失敗した時のエラーメッセージ</param>
        /// <returns>ログイン認証コード</returns>
        public int Authenticate(out string errorMessage)
        {
            try
            {
                // `ProductCd` is assigned before `Setup` runs; `MAAuth` and `MARoleAuth` repeat
                // the same two steps before they start their workers.
                ServicePointManagerConfig.Inst().ProductCd = _ctx.ProductCd;
                ServicePointManagerConfig.Inst().Setup();
                var progressWnd = new Forms.ProgressForm();
                progressWnd.ParentWnd = this._parentWnd;
                progressWnd.CanCancel = false;
                progressWnd.ReportProgressMessage("ログイン中です。しばらくお待ちください...");
                progressWnd.Text = this._progressWndText;
                // `DownloadMasterData` does not set `WindowState`, so `_progresshide` affects only
                // this login window.
                progressWnd.WindowState = this._progresshide ? FormWindowState.Minimized : FormWindowState.Normal;
                // `DialogResult` is read right after `RunWorker`, so this code relies on it
                // already being set when `RunWorker` returns.
                progressWnd.RunWorker(new DoWorkEventHandler(this.AuthenticateProc));
                switch (progressWnd.DialogResult)
                {
                    case DialogResult.OK:
                        // 認証終了
                        var result = progressWnd.Result as Evnevo.DSAM.Web.ResultBase;
                        errorMessage = result.ErrMessage;
                        return (int)result.ErrCode;

                    // The worker's exception becomes the inner exception of a `DsamException`, so
                    // the `ToString` text built in the catch includes both.
                    case DialogResult.Abort:
                        // 認証失敗
                        throw new DsamException("別スレッドの処理で例外が発生しました", progressWnd.Error);
                }
                // Any other dialog result, such as `Cancel`, reaches here and is likewise turned
                // into `DS_LOGIN_ABNORMAL` by the catch.
                throw new InvalidOperationException();
            }
            catch (Exception e)
            {
                // The message is the full exception text, stack trace included, not just
                // `Message`.
                errorMessage = e.ToString();
                return (int)ResultCode.DS_LOGIN_ABNORMAL;
            }
        }

        /// <summary>
        /// マスタデータダウンロード(DSAccess32)
        /// </summary>
        /// <param name="errorMessage">エラーメッセージムォ表す文字列</param>
        /// <returns>転送クライアント処理結果コード</returns>
        public int DownloadMasterData(out string errorMessage)
        {
            int num;
            ProgressForm progressWnd = null;
            try
            {
                // Without authentication no form is created, the message stays null and
                // `DS_NOLOGIN` is returned through `num`.
                if (!this._ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    num = (int)ResultCode.DS_NOLOGIN;
                }
                else
                {
                    progressWnd = new ProgressForm();
                    progressWnd.ParentWnd = this._parentWnd;
                    progressWnd.CanCancel = false;
                    progressWnd.ReportProgressMessage("最新の同期情報を取得中です。しばらくお待ちください...");
                    progressWnd.Text = this._progressWndText;
                    // Same worker pattern as `Authenticate`, but it runs `BuildMasterCacheProc`
                    // and does not read `_progresshide`.
                    progressWnd.RunWorker(new DoWorkEventHandler(this.BuildMasterCacheProc));
                    switch (progressWnd.DialogResult)
                    {
                        case DialogResult.OK:
                            Evnevo.DSAM.Web.ResultBase result = progressWnd.Result as Evnevo.DSAM.Web.ResultBase;
                            errorMessage = result.ErrMessage;
                            // Returning from inside `try` still runs the `finally` below, so the
                            // form is disposed before the caller gets the code.
                            return (int)result.ErrCode;
                        case DialogResult.Abort:
                            // Worker failures and unexpected dialog results both land in the catch
                            // and become `DS_TRANSAC_ABNORMAL`, with the exception text as the
                            // message.
                            throw new DsamException("別スレッドの処理で例外が発生しました", progressWnd.Error);
                        default:
                            throw new InvalidOperationException();
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                num = (int)ResultCode.DS_TRANSAC_ABNORMAL;
            }
            finally
            {
                // `progressWnd` is null on the unauthenticated path or when the form's constructor
                // threw, hence the check.
                if (progressWnd != null) progressWnd.Dispose();
            }
            // Reached only from the unauthenticated branch or the catch; a successful run returns
            // from inside the switch.
            return num;
        }

        /// <summary>
        /// 会計ソフト記号の設定
        /// </summary>
        /// <param name="Symbol">会計ソフト記号（クリニックデータの保存フォルダ名）</param>
        public void SetAccSymbol(string Symbol)
        {
            this._ctx.AccSymbol = Symbol;
        }

        /// <summary>
        /// 商工会モードの設定（SetProxyInfo で読む設定の切替え）
        /// </summary>
        /// <param name="ShokokaiMode">商工会モード（1:商工会）</param>
        public void SetShokokaiMode(long ShokokaiMode)
        {
            this._ctx.ShokokaiMode = ShokokaiMode;
        }

        /// <summary>
        /// プロダクトコードの取得
        /// </summary>
        /// <param name="ProductCd">プロダクトコード</param>
        public void GetProductCd(out string ProductCd)
        {
            ProductCd = this._ctx.ProductCd;
        }

        /// <summary>
        /// 利用者共通コードの取得
        /// </summary>
        /// <returns>利用者共通コード</returns>
        public int GetUniUCd()
        {
            return this._ctx.UniUCd;
        }

        /// <summary>
        /// 顧問先担当者共通コードの取得
        /// </summary>
        /// <returns>顧問先担当者共通コード</returns>
        public int GetUniRCd()
        {
            return this._ctx.UniRCd;
        }

        /// <summary>
        /// 業務フラグの取得
        /// </summary>
        /// <returns>業務フラグ</returns>
        public int GetGymFlg()
        {
            return this._ctx.GymFlg;
        }

        /// <summary>
        /// バックアップ権限の取得
        /// </summary>
        /// <returns>バックアップ権限</returns>
        public int GetBkRole()
        {
            return this._ctx.BkRole;
        }

        /// <summary>
        /// MA権限の取得
        /// </summary>
        /// <returns>MA権限</returns>
        public int GetMaRole()
        {
            return this._ctx.MaRole;
        }

        /// <summary>
        /// 会計事務所名の取得
        /// </summary>
        /// <param name="KaiName">会計事務所名</param>
        public void GetKaiName(out string KaiName)
        {
            KaiName = this._ctx.KaiName;
        }

        /// <summary>
        /// VMフラグの取得
        /// </summary>
        /// <returns>VMフラグ</returns>
        public int GetVMFlg()
        {
            return this._ctx.VMFlg;
        }

        /// <summary>
        /// 工事台帳フラグの取得
        /// </summary>
        /// <returns>工事台帳フラグ</returns>
        public int GetKojiFlg()
        {
            return this._ctx.WorkLedgerFlg;
        }

        /// <summary>
        /// 一括印刷フラグの取得
        /// </summary>
        /// <returns>一括印刷フラグ</returns>
        public int GetBatchPrintFlg()
        {
            return this._ctx.BatchPrintFlg;
        }

        /// <summary>
        /// 認証状態の解除
        /// </summary>
        public void NotAuthenticated()
        {
            this._ctx.NotAutheticated();
        }

        /// <summary>
        /// データ公開設定の取得
        /// </summary>
        /// <param name="Value">データ公開設定</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0:正常、903:未認証</returns>
        public int MAGetDataKokaiSettei(out int Value, out string errorMessage)
        {
            // Out parameters are assigned first because C# requires it on every return path; an
            // unauthenticated caller therefore sees 0 and null.
            errorMessage = null;
            Value = 0;
            if (!this._ctx.IsAuthenticated)
            {
                return (int)DsamResultCode.Unauthenticated;
            }
            Value = this._ctx.MADisclosure;
            return 0;
        }

        /// <summary>
        /// 権限一覧の取得（MARoleAuth で取得した権限）
        /// </summary>
        /// <param name="kengenInfos">権限一覧</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0:正常、903:未認証</returns>
        public int GetKengenList(out KengenInfo[] kengenInfos, out string errorMessage)
        {
            errorMessage = null;
            kengenInfos = null;
            if (!this._ctx.IsAuthenticated)
            {
                return (int)DsamResultCode.Unauthenticated;
            }
            // `ToArray` gives the caller a new array, so replacing its entries leaves `RoleList`
            // unchanged.
            kengenInfos = this._ctx.RoleList.ToArray();
            return 0;
        }

        /// <summary>
        /// 権限の取得（MARoleAuth で取得した権限一覧から）
        /// </summary>
        /// <param name="KengenTyp">権限種別（KcatCode）</param>
        /// <param name="Permission">権限（一覧になければ 0）</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0:正常、903:未認証</returns>
        public int MAGetKengen(int KengenTyp, out int Permission, out string errorMessage)
        {
            errorMessage = null;
            Permission = 0;
            if (!this._ctx.IsAuthenticated)
            {
                return (int)DsamResultCode.Unauthenticated;
            }
            // The first entry whose `KcatCode` matches wins and later duplicates are ignored. For
            // example, entries (5, role 2) then (5, role 1) with `KengenTyp` 5 give 2, and no
            // match leaves 0 while still returning 0.
            foreach (var kengen in this._ctx.RoleList)
            {
                if (kengen.KcatCode == KengenTyp)
                {
                    Permission = kengen.Role;
                    break;
                }
            }
            return 0;
        }

        /// <summary>
        /// 関与先データを指定の利用者が指定の同期モードで使用しているかの確認（マスタキャッシュの排他情報から）
        /// </summary>
        /// <param name="SyncMode">同期モード</param>
        /// <param name="UniKCd">関与先共通コード</param>
        /// <param name="UniUCd">利用者共通コード（会計事務所）</param>
        /// <param name="UniRCd">顧問先担当者共通コード（関与先）</param>
        /// <param name="Value">1:使用している、0:使用していない</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>0:正常、901:例外、903:未認証</returns>
        public int CheckGetAccDataUser(int SyncMode, int UniKCd, int UniUCd, int UniRCd, out int Value, out string errorMessage)
        {
            errorMessage = null;
            Value = 0;
            try
            {
                if (!this._ctx.IsAuthenticated)
                {
                    return (int)DsamResultCode.Unauthenticated;
                }
                // Entries are first narrowed to the given `UniKCd` and `SyncMode`; a zero user or
                // rep code means that code is not compared. With `UniUCd`=0 and `UniRCd`=12, only
                // entries whose `UniRCd` is 12 count; with both zero, `Value` is always 0.
                bool used = this._ctx.Service.ExclusionEntites
                    .Where(x => x.UniKCd == UniKCd && (int)x.SyncMode == SyncMode)
                    .Any(x => (UniUCd != 0 && x.UniUCd == UniUCd) || (UniRCd != 0 && x.UniRCd == UniRCd));
                Value = used ? 1 : 0;
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception while reading the exclusion entries, for example from `Service`,
                // is returned as `ClientException` with its full text.
                errorMessage = ex.ToString();
                return (int)DsamResultCode.ClientException;
            }
        }

        /// <summary>
        /// オプション認証（MAAuth）
        /// </summary>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>認証コード</returns>
        public int MAAuth(out string errorMessage)
        {
            ServicePointManagerConfig.Inst().ProductCd = _ctx.ProductCd;
            ServicePointManagerConfig.Inst().Setup();
            // Unlike `MARoleAuth`, no `IsAuthenticated` check comes first, so this runs in any
            // state; `ShowProcess` receives the proc, owner window, title and message.
            return ShowProcess(new DoWorkEventHandler(this.MAAuthProc), this._parentWnd, this._progressWndText, "ログイン中です。しばらくお待ちください...", out errorMessage);
        }

        /// <summary>
        /// 権限認証（MARoleAuth）
        /// </summary>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <returns>認証コード</returns>
        public int MARoleAuth(out string errorMessage)
        {
            // The unauthenticated case returns before any network configuration or progress form
            // is touched.
            if (!this._ctx.IsAuthenticated)
            {
                errorMessage = null;
                return (int)DsamResultCode.Unauthenticated;
            }
            ServicePointManagerConfig.Inst().ProductCd = _ctx.ProductCd;
            ServicePointManagerConfig.Inst().Setup();
            return ShowProcess(new DoWorkEventHandler(this.MARoleAuthProc), this._parentWnd, this._progressWndText, "権限を確認中です。しばらくお待ちください...", out errorMessage);
        }

        private void MAAuthProc(object sender, DoWorkEventArgs e)
        {
            // Both procs accept only a `ProgressForm` sender; any other sender throws
            // `ArgumentException` before the context is called.
            if (!(sender is ProgressForm)) { throw new ArgumentException(nameof(sender)); }
            // Whatever `MRAuth` returns becomes `e.Result`, the value that `Authenticate` reads
            // back from the form's `Result` for its own proc.
            e.Result = this._ctx.MRAuth();
        }

        private void MARoleAuthProc(object sender, DoWorkEventArgs e)
        {
            if (!(sender is ProgressForm)) { throw new ArgumentException(nameof(sender)); }
            // Same pattern as `MAAuthProc`, but it stores the outcome of `MARoleMatch` from the
            // context.
            e.Result = this._ctx.MARoleMatch();
        }

        /// <summary>
        /// 文字列の暗号化（Web ページへ渡すパラメータ、保存するパスワード）
        /// </summary>
        internal string Encrypt(string source)
        {
            // Forwards to `EncryptUtil`; its output is meant to be reversed only by `Decrypt`
            // below.
            return EncryptUtil.Encrypt(source);
        }

        /// <summary>
        /// Encrypt で暗号化した文字列の復号化
        /// </summary>
        internal string Decrypt(string source)
        {
            // Forwards to `EncryptUtil.Decrypt`, reversing strings produced by `Encrypt`.
            return EncryptUtil.Decrypt(source);
        }
    }
}
