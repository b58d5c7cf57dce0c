using System;
using System.Collections.Generic;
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
        private IWin32Window _parentWnd;
        private long _uniKCd;
        private SyncMode _syncMode;
        private Kanyo _kanyo;
        private DsamFileInfo[] _dsamFiles;
        private long _populationKind;
        private ConstFileShareService.FssFileInfo[] _fssFileInfos;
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
                ServicePointManagerConfig.Inst().ProductCd = _ctx.ProductCd;
                ServicePointManagerConfig.Inst().Setup();
                var progressWnd = new Forms.ProgressForm();
                progressWnd.ParentWnd = this._parentWnd;
                progressWnd.CanCancel = false;
                progressWnd.ReportProgressMessage("ログイン中です。しばらくお待ちください...");
                progressWnd.Text = this._progressWndText;
                progressWnd.WindowState = this._progresshide ? FormWindowState.Minimized : FormWindowState.Normal;
                progressWnd.RunWorker(new DoWorkEventHandler(this.AuthenticateProc));
                switch (progressWnd.DialogResult)
                {
                    case DialogResult.OK:
                        // 認証終了
                        var result = progressWnd.Result as Evnevo.DSAM.Web.ResultBase;
                        errorMessage = result.ErrMessage;
                        return (int)result.ErrCode;

                    case DialogResult.Abort:
                        // 認証失敗
                        throw new DsamException("別スレッドの処理で例外が発生しました", progressWnd.Error);
                }
                throw new InvalidOperationException();
            }
            catch (Exception e)
            {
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
            try
            {
                if (!this._ctx.IsAuthenticated)
                {
                    errorMessage = null;
                    num = (int)ResultCode.DS_NOLOGIN;
                }
                else
                {
                    ProgressForm progressWnd = new ProgressForm();
                    progressWnd.ParentWnd = this._parentWnd;
                    progressWnd.CanCancel = false;
                    progressWnd.ReportProgressMessage("最新の同期情報を取得中です。しばらくお待ちください...");
                    progressWnd.Text = this._progressWndText;
                    progressWnd.RunWorker(new DoWorkEventHandler(this.BuildMasterCacheProc));
                    switch (progressWnd.DialogResult)
                    {
                        case DialogResult.OK:
                            Evnevo.DSAM.Web.ResultBase result = progressWnd.Result as Evnevo.DSAM.Web.ResultBase;
                            errorMessage = result.ErrMessage;
                            return (int)result.ErrCode;
                        case DialogResult.Abort:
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
            return num;
        }
    }
}
