/*
 * Runs the evidence viewer window: a thumbnail column on the left, the selected document image on
 * the right, a movable guide line, and operation panels that either appear on hover or stay fixed.
 * Buttons and key presses are turned into one Keys value and handed to CViewerAction. Requests
 * that arrive as E_ACTION values go through DoAction, which starts a background thread whose only
 * job is to Invoke Action back on the UI thread. Thumbnails are rebuilt from _viewDatas[0].dr by
 * MakeThumbsControl and placed in a grid by ShowThumbs, and selection usually flows
 * SelectThumb(int) → DispSyohyo, which fills the main image and labels. A download timer and the
 * public GetNonImageList/RestImgFile methods let other threads choose which images still need
 * fetching, tracked in the shared DownloadedUuids and RequestingUuids sets, while zoom ratios,
 * splitter width, window bounds and guide line position are read from CEV1Ini at start and written
 * back on close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Evnevo.VM1EX.SyohyoData;
using Evnevo.VM1EX.UControl;

/// <summary>
/// 証憑ビューワ
/// </summary>
namespace Evnevo.VM1EX
{
    public partial class FSyohyoView : Form
    {
        #region プロパティ

        /// <summary>
        /// Exposes the dataset this viewer works on; the constructor fills it from the CData passed
        /// in, and FormClosing saves it through CImageDownloader.
        /// </summary>
        public DsSyohyo DsSyohyo
        {
            get { return _dsSyohyo; }
            set { _dsSyohyo = value; }
        }

        #endregion

        #region 定義

        /// <summary>
        /// Pairs one array of image rows with counters; the form reads dr, and the numeric fields
        /// are set to 0 in InitTabData.
        /// </summary>
        private class VIEWDATA
        {
            // 伝種
            public DsSyohyo.DaImageRow[] dr;
            // データ
            public int SwkSerNo;
            // 伝票
            public int denno;

            // データ解析結果
            public short Result;
            // データ編集
            public short isEdit;
        }
        /// <summary>
        /// InitTabData clears this list and adds exactly one VIEWDATA, and every other method reads
        /// it as _viewDatas[0], so it must be filled before any thumbnail or page method runs.
        /// </summary>
        private List<VIEWDATA> _viewDatas = new List<VIEWDATA>();

        #endregion

        #region 変数

        private DsSyohyo _dsSyohyo;
        /// <summary>
        /// Shared application data from the constructor: it supplies the dataset, the window handle
        /// that narrowing requests are sent to, the ClickedImage slot passed from OnThumbClick to
        /// SetFocusThumbnail, and the thumbnail dictionary reset at construction.
        /// </summary>
        private CData _data;

        // Panel位置合わせ用
        private bool mouseDownFlg = false;

        // 表示倍率
        private int _viewRitu = 100;
        // 表示倍率（サムネイル）
        private int _thumbRitu = 100;

        // 基準線
        private bool _bSLineDisp = false;
        /// <summary>
        /// Guide line label, created on first use by InitLine inside pnl証憑画像; _nLinePos below is
        /// the trackbar value, loaded from CEV1Ini and clamped to 0..Maximum by SetLine.
        /// </summary>
        private Label _objLine = null;
        private int _nLinePos = 0;

        // サムネイル
        public List<UcImage> _thumbs = null;

        /// <summary>
        /// Index into _thumbs of the selected thumbnail; SelectThumb(int) clamps it and
        /// RemoveThumbImageControls resets it to 0, so it can be 0 while the list is empty, which
        /// GetActiveThumb guards against.
        /// </summary>
        private int _activeThumb = 0;

        // 画面
        private Rectangle _formRect;

        //ホバー用
        private ToolTip _ttipTipHelp;

        /// <summary>
        /// Created on the first thumbnail click and reused; it waits one system double-click
        /// interval, and if no double click arrives its Tick runs OnThumbClick with the sender and
        /// args kept in lastClickSender and lastClickArgs.
        /// </summary>
        private System.Windows.Forms.Timer clickTimer;
        /// <summary>
        /// Set by ImgThumb_DoubleClick; the click timer's Tick skips the single-click action while
        /// it is true and then clears it.
        /// </summary>
        private bool doubleClickFlag = false;
        private object lastClickSender = null;
        private EventArgs lastClickArgs = null;

        /// <summary>
        /// _pendingSameGroup records at click time whether the clicked thumbnail shares a non-empty
        /// LeadJoin and DocKbn with the image on display; _doubleClickInProgress keeps that value
        /// from being recomputed on the click that follows a double click.
        /// </summary>
        private bool _pendingSameGroup = false;
        private bool _doubleClickInProgress = false;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FSyohyoView(CData data)
        {
            _data = data;

            // Creates the designer controls; every handler and property assignment below depends
            // on them existing.
            InitializeComponent();

            // events
            this.FormClosed += new FormClosedEventHandler(FSyohyoView_FormClosed);
            this.FormClosing += new FormClosingEventHandler(FSyohyoView_FormClosing);
            this.SizeChanged += new System.EventHandler(this.FSyohyoView_SizeChanged);
            this.KeyDown += new KeyEventHandler(FSyohyoView_KeyDown);
            // Moving the splitter changes the thumbnail column width, so the thumbnails are
            // re-gridded by ShowThumbsResize without being rebuilt.
            this.spl証憑.SplitterMoved += new SplitterEventHandler(Spl証憑_SplitterMoved);

            // ボタンイベント
            this.btnHelp.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            // Most buttons share ButtonFunc_Click, which sends each button's UpFuncKey so a click
            // behaves like pressing that key combination; the two page buttons call the page
            // methods directly.
            this.btn拡大.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btn縮小.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btn右回転.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btnサムネイル領域拡大.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btnサムネイル領域縮小.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btn添付資料.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btn前頁.ButtonClick += new System.EventHandler(this.ButtonPrev_Click);
            this.btn次頁.ButtonClick += new System.EventHandler(this.ButtonNext_Click);

            // パネル操作のイベント
            this.btn操作パネル_証憑_閉じる.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            // The close and pin buttons start inactive with WhiteSmoke/Gray inactive colours, and
            // the pins show CornflowerBlue/White when pinned, replacing the designer colours.
            this.btn操作パネル_証憑_閉じる.UpNonActBackColor = Color.WhiteSmoke;
            this.btn操作パネル_証憑_閉じる.UpNonActForeColor = Color.Gray;
            this.btn操作パネル_証憑_閉じる.SetActive(false);
            this.btn操作パネル_証憑_ピン留め.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btn操作パネル_証憑_ピン留め.UpActBackColor = Color.CornflowerBlue;
            this.btn操作パネル_証憑_ピン留め.UpNonActBackColor = Color.WhiteSmoke;
            this.btn操作パネル_証憑_ピン留め.UpActForeColor = Color.White;
            this.btn操作パネル_証憑_ピン留め.UpNonActForeColor = Color.Gray;
            this.btn操作パネル_証憑_ピン留め.SetActive(false);

            this.btn操作パネル_サムネイル_閉じる.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btn操作パネル_サムネイル_閉じる.UpNonActBackColor = Color.WhiteSmoke;
            this.btn操作パネル_サムネイル_閉じる.UpNonActForeColor = Color.Gray;
            this.btn操作パネル_サムネイル_閉じる.SetActive(false);
            this.btn操作パネル_サムネイル_ピン留め.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btn操作パネル_サムネイル_ピン留め.UpActBackColor = Color.CornflowerBlue;
            this.btn操作パネル_サムネイル_ピン留め.UpNonActBackColor = Color.WhiteSmoke;
            this.btn操作パネル_サムネイル_ピン留め.UpActForeColor = Color.White;
            this.btn操作パネル_サムネイル_ピン留め.UpNonActForeColor = Color.Gray;
            this.btn操作パネル_サムネイル_ピン留め.SetActive(false);

            // Dragging an operation panel by its title bar: MouseDown arms the drag only when that
            // panel is pinned, and MouseUp moves the panel to the cursor.
            this.pnl操作パネル_サムネイル_Title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Pnl操作パネル_サムネイル_Title_MouseDown);
            this.pnl操作パネル_サムネイル_Title.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Pnl操作パネル_サムネイル_Title_MouseUp);

            this.pnl操作パネル_証憑_Title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Pnl操作パネル_証憑_Title_MouseDown);
            this.pnl操作パネル_証憑_Title.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Pnl操作パネル_証憑_Title_MouseUp);

            // マウスイベント
            this.pnl証憑IMG.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Pnl証憑画像_MouseMove);
            this.pnl証憑画像.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Pnl証憑画像_MouseMove);
            this.img証憑.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Pnl証憑画像_MouseMove);
            this.img証憑.ImageMouseMove += new System.Windows.Forms.MouseEventHandler(this.Pnl証憑画像_MouseMove);
            // The same hover handler is attached to the image, its containers and every control on
            // the image operation panel, so moving over any of them re-runs the show/hide check.
            foreach (Control item in this.pnl操作パネル_証憑.Controls) {
                item.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Pnl証憑画像_MouseMove);
            }

            this.pnlサムネイル_IMG用.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Pnlサムネイル_MouseMove);
            foreach (Control item in this.pnl操作パネル_サムネイル.Controls) {
                item.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Pnlサムネイル_MouseMove);
            }

            // バーイベント
            this.tbar証憑ライン.ValueChanged += new System.EventHandler(this.Tbar証憑ライン_ValueChanged);

            this.lbl証憑番号.MouseEnter += new System.EventHandler(this.lbl証憑番号_MouseEnter);

            // タイマーイベント
            this.timGetImage.Tick += new System.EventHandler(this.timGetImage_Tick);

            // データ受け渡し用クラス
            _dsSyohyo = _data.DsSyohyo;

            // サイズ
            _viewRitu = CCom.ToInt(CEV1Ini.Instance.SizeView);

            // Whatever CCom.ToInt makes of the saved strings is clamped below into
            // C_SIZE_MIN..C_SIZE_MAX and C_THUMB_SIZE_MIN..C_THUMB_SIZE_MAX, so a missing or odd
            // setting still yields a size inside the allowed range.
            _thumbRitu = CCom.ToInt(CEV1Ini.Instance.SizeThumbnail);

            // 設定値の正規化
            if (_viewRitu < CComDef.C_SIZE_MIN)
            {
                _viewRitu = CComDef.C_SIZE_MIN;
            }
            if (_viewRitu > CComDef.C_SIZE_MAX)
            {
                _viewRitu = CComDef.C_SIZE_MAX;
            }
            if (_thumbRitu < CComDef.C_THUMB_SIZE_MIN)
            {
                _thumbRitu = CComDef.C_THUMB_SIZE_MIN;
            }
            if (_thumbRitu > CComDef.C_THUMB_SIZE_MAX)
            {
                _thumbRitu = CComDef.C_THUMB_SIZE_MAX;
            }

            // 基準線
            _bSLineDisp = (CEV1Ini.Instance.SLineDisp == "1" ? true : false);

            // If SLinePos is not a number, TryParse leaves _nLinePos at 0; the value reaches the
            // trackbar later in InitLine.
            int.TryParse(CEV1Ini.Instance.SLinePos, out _nLinePos);

            this.btn操作ライン.ButtonClick += new System.EventHandler(this.ButtonFunc_Click);
            this.btn操作ライン.UpActBackColor = Color.CornflowerBlue;
            this.btn操作ライン.UpActForeColor = Color.White;
            this.btn操作ライン.UpNonActBackColor = Color.Gray;
            this.btn操作ライン.UpNonActForeColor = Color.White;
            // The button's active state follows the saved SLineDisp flag, where "1" means shown.
            btn操作ライン.SetActive(_bSLineDisp);

            // Each viewer starts with an empty thumbnail dictionary in the shared data.
            _data.dicThumbImage = new Dictionary<string, UcImage>();

            // InitTabData must run before FormInit: FormInit calls ClearSyohyo, which calls
            // SelectThumb(-1) and loops over _thumbs, and InitTabData is what creates that list.
            InitTabData();

            // フォーム初期処理
            FormInit();
        }

        /// <summary>
        /// 証憑ビューワが消される前のイベント
        /// </summary>
        private void FSyohyoView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while CData reports a download in progress, so no settings are
            // written in that case.
            if (CData.Instance.Downloading)
            {
                e.Cancel = true;
                return;
            }
            // ClosingイベントではMe.Left, Top, Width, Heightからは正しい値が取れれない
            // 値を取るのにはこのイベントで取るべき

            CEV1Ini m = CEV1Ini.Instance;

            // While minimized, Left/Top/Width/Height do not hold the normal bounds, so the last
            // bounds captured in SizeChanged are saved instead; the "left,top,width,height" format
            // is the one FormInit splits back into four parts.
            if (WindowState == FormWindowState.Minimized)
            {
                // 画面を最大化又は最小化するとMe.Left,Topが変になる。それを保存
                m.SizeForm = String.Format("{0},{1},{2},{3}", _formRect.Left, _formRect.Top, _formRect.Width, _formRect.Height);
            }
            else
            {
                m.SizeForm = String.Format("{0},{1},{2},{3}", Left, Top, Width, Height);
            }

            // The thumbnail column width is stored as the splitter position; FormInit restores it
            // with a 50-pixel guard.
            m.SizeSprit = pnlサムネイル.Width.ToString();

            m.SizeView = _viewRitu.ToString();
            m.SizeThumbnail = _thumbRitu.ToString();

            // 基準線
            if (_bSLineDisp)
            {
                m.SLineDisp = "1";
                // Only a shown guide line keeps its position; a hidden one is stored as 0.
                m.SLinePos = tbar証憑ライン.Value.ToString();
            }
            else
            {
                m.SLineDisp = "0";
                m.SLinePos = "0";
            }

            // The dataset is saved only when this handler runs on the UI thread.
            if (!this.InvokeRequired)
            {
                CImageDownloader imgd = new CImageDownloader();
                imgd.SaveSyohyoData(_dsSyohyo);
            }
        }

        /// <summary>
        /// 証憑ビューワが消された後のイベント
        /// </summary>
        private void FSyohyoView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Timerの破棄（忘れると残って止まらないので注意）
            if (clickTimer != null)
            {
                // Disposing the click timer here keeps a pending single-click Tick from running
                // after the form is gone.
                clickTimer.Stop();
                clickTimer.Dispose();
                clickTimer = null;
            }

            // After the timer is released, a MSG with id 116 is handed to a new CViewerAction;
            // this happens on every close that FormClosing did not cancel.
            MSG m = new MSG();
            m.id = 116;
            CViewerAction n = new CViewerAction();
            n.Action(m);
        }

        /// <summary>
        /// FormのクラススタイルにCS_NOCLOSEを立てる
        /// </summary>
        protected override CreateParams CreateParams
        {
            // CS_NOCLOSE (0x200) is the Windows class style that disables the Close item of the
            // window menu and the title-bar close button; OR-ing it in keeps every other style
            // from the base parameters.
            [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                const int CS_NOCLOSE = 0x200;

                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CS_NOCLOSE;
                return cp;
            }
        }

        /// <summary>
        /// 証憑ビューワ Resize
        /// </summary>
        private void FSyohyoView_SizeChanged(object sender, EventArgs e)
        {
            // 画面サイズ
            if (WindowState != FormWindowState.Minimized)
            {
                // _formRect keeps the last non-minimized bounds so FormClosing can store them when
                // the form is closed while minimized.
                _formRect = this.Bounds;
            }

            // 基準線
            SetLine(0);
        }

        /// <summary>
        /// 証憑ビューワ KeyDown
        /// </summary>
        private void FSyohyoView_KeyDown(object sender, KeyEventArgs e)
        {
            CViewerAction ac = new CViewerAction();
            // Builds one Keys value from the key code and the held modifiers, e.g. Ctrl+N gives
            // Keys.N | Keys.Control, the same form as the UpFuncKey values the buttons send;
            // KeyPreview is on in the designer, so the form sees keys before its child controls.
            Keys key = e.KeyCode |
                       (e.Control ? Keys.Control : Keys.None) |
                       (e.Shift ? Keys.Shift : Keys.None) |
                       (e.Alt ? Keys.Alt : Keys.None);

            ac.DoKeyAction(key);
        }

        /// <summary>
        /// 操作系のボタン
        /// </summary>
        private void ButtonFunc_Click(object sender, EventArgs e)
        {
            CViewerAction ac = new CViewerAction();
            Type typ = sender.GetType();

            // Pin buttons flip their own state and then fall through to the generic dispatch at
            // the end, sending their UpFuncKey, which the designer sets to Keys.None.
            if (sender == btn操作パネル_サムネイル_ピン留め || sender == btn操作パネル_証憑_ピン留め)
            {
                UcIconButton obj = (UcIconButton)sender;
                obj.SetActive(!obj.UpIsActive);
            }

            // A close button sits in a title panel inside an operation panel, so Parent.Parent is
            // the operation panel being hidden; clearing the pin hands the panel back to the hover
            // logic.
            if (sender == btn操作パネル_サムネイル_閉じる)
            {
                ((UcIconButton)sender).Parent.Parent.Hide();
                btn操作パネル_サムネイル_ピン留め.SetActive(false);
                return;
            }

            if (sender == btn操作パネル_証憑_閉じる)
            {
                ((UcIconButton)sender).Parent.Parent.Hide();
                btn操作パネル_証憑_ピン留め.SetActive(false);
                return;
            }

            // The guide line button toggles locally instead of sending a key; InitLine then shows
            // or hides the trackbar and line to match.
            if (sender == btn操作ライン)
            {
                UcIconButton obj = (UcIconButton)sender;
                obj.SetActive(!obj.UpIsActive);
                _bSLineDisp = !_bSLineDisp;
                InitLine();
                return;
            }

            // Exact type comparison picks the cast needed to read UpFuncKey, which CViewerAction
            // handles like a key press.
            if (typ.Equals(typeof(UcIconButton)))
            {
                ac.DoKeyAction(((UcIconButton)sender).UpFuncKey);
            }
            if (typ.Equals(typeof(UcTextButton)))
            {
                ac.DoKeyAction(((UcTextButton)sender).UpFuncKey);
            }
        }

        /// <summary>
        /// サムネイルクリック
        /// </summary>
        private void ImgThumb_Click(object sender, EventArgs e)
        {
            // クリックされたオブジェクトと引数を保存
            lastClickSender = sender;
            lastClickArgs = e;
            // _pendingSameGroup is computed against the image shown before SelectThumb below
            // replaces it; a click that arrives while a double click is in progress keeps the
            // earlier value and only clears the flag.
            if (!_doubleClickInProgress)
            {
                DsSyohyo.DaImageRow clickedShohyo = ((UcImage)sender).DrSyohyo;
                _pendingSameGroup = (
                    img証憑.DrSyohyo != null &&
                    !string.IsNullOrEmpty(clickedShohyo.LeadJoin) &&
                    img証憑.DrSyohyo.LeadJoin == clickedShohyo.LeadJoin && 
                    img証憑.DrSyohyo.DocKbn == clickedShohyo.DocKbn);
            }
            _doubleClickInProgress = false;

            // Selection and display happen at once; only the narrowing or expand/collapse step
            // waits for the timer.
            SelectThumb((UcImage)sender);

            // タイマー設定
            if (clickTimer == null)
            {
                // The Tick handler is attached only when the timer is created, so later clicks do
                // not add it again.
                clickTimer = new System.Windows.Forms.Timer();
                clickTimer.Interval = SystemInformation.DoubleClickTime;
                // Tick 関数はここで定義（毎回定義しなおされません）
                clickTimer.Tick += (s, ev) =>
                {
                    clickTimer.Stop();

                    if (!doubleClickFlag)
                    {
                        //シングルクリック時の動作
                        OnThumbClick(lastClickSender, lastClickArgs);
                    }

                    doubleClickFlag = false;
                };
            }
            // Restarting on every click makes the single-click action wait a full double-click
            // interval after the latest click.
            clickTimer.Stop();
            clickTimer.Start();
        }
        /// <summary>
        /// Deferred single-click step: when the click was in the same join group as the image shown
        /// at click time it toggles the group's expansion now, otherwise it asks the window at
        /// _data.HandleMa1 to narrow to this image, leaving ClickedImage set for SetFocusThumbnail,
        /// which NOTICE_SWK_NARROW also runs.
        /// </summary>
        private void OnThumbClick(object sender, EventArgs e)
        {
            var thumb = sender as UcImage;
            // A rebuild between the click and the timer tick may have disposed the thumbnail or
            // dropped the sender.
            if (thumb == null || thumb.IsDisposed || thumb.DrSyohyo == null) return;

            DsSyohyo.DaImageRow drSyohyo = thumb.DrSyohyo;
            _data.ClickedImage = drSyohyo;

            if (_pendingSameGroup)
            {
                SetFocusThumbnail();
            } else
            {
                // 同一結合でない場合はMA1に絞り込みメッセージを送信
                DT_REQ_SWK_NARROW prm = new DT_REQ_SWK_NARROW();
                // The key is the row's Uuid string parsed as a Guid and sent as its 16-byte array.
                prm.ShohyoKey = new Guid(drSyohyo.Uuid).ToByteArray();
                CCom.SendMsg(_data.HandleMa1, CComDef.ID_REQ_SWK_NARROW, prm);
            }
        }
        /// <summary>
        /// サムネイルダブルクリック
        /// </summary>
        private void ImgThumb_DoubleClick(object sender, EventArgs e)
        {
            // Stopping the timer is what cancels the pending single-click step; doubleClickFlag is
            // cleared again right after, so it does not affect a later Tick.
            doubleClickFlag = true;
            _doubleClickInProgress = true;
            if (clickTimer != null)
            {
                clickTimer.Stop();
            }
            doubleClickFlag = false;

            // 証憑表示は共通処理でやるので、ここでは何もしない。
        }

        /// <summary>
        /// Consumes _data.ClickedImage once, toggles the expansion of its join group when that row
        /// is page 1, rebuilds the thumbnails from the cached rows and reselects the clicked image
        /// by Uuid.
        /// </summary>
        private void SetFocusThumbnail()
        {
            if (_data.ClickedImage != null)
            {
                DsSyohyo.DaImageRow drSyohyo = _data.ClickedImage;
                _data.ClickedImage = null;

                // 紐づく結合群すべてのエクスパンド状態を反転
                bool expand = drSyohyo.expand;
                string UUID = drSyohyo.Uuid;

                string[] joinDatas = drSyohyo.JoinInfo.Split('/');
                // JoinInfo is read as "page/total", e.g. "1/3"; only page 1 toggles, because
                // MakeThumbsControl shows just page 1 of a collapsed group.
                if (joinDatas.Length >= 2 && int.Parse(joinDatas[0]) == 1)
                {
                    foreach (DsSyohyo.DaImageRow tmprow in _viewDatas[0].dr)
                    {
                        // Every row with the same LeadJoin and DocKbn gets the opposite of the
                        // clicked row's previous state, so the whole group expands or collapses
                        // together.
                        if (tmprow.LeadJoin == drSyohyo.LeadJoin && tmprow.DocKbn == drSyohyo.DocKbn)
                        {
                            tmprow.expand = !expand;
                        }
                    }
                    // false reuses _viewDatas[0].dr instead of fetching rows again, so the rows
                    // whose expand flags were just changed are the ones laid out.
                    ShowThumbs(false);
                }

                // サムネイル画像を選択状態へ
                // リサイズ＋自動スクロールによってオブジェクトが変わるので、引き直す
                for (int i = 0; i < _thumbs.Count; i++)
                {
                    // ShowThumbs creates new UcImage controls, so the selection is found again by
                    // Uuid rather than by the old control.
                    if (_thumbs[i].DrSyohyo.Uuid == UUID)
                    {
                        SelectThumb(i);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the displayed image's join group to a given expansion: returns when nothing is
        /// shown, the image is not joined, the state already matches, or collapsing would hide it;
        /// otherwise updates the group's rows, rebuilds thumbnails from cached rows and reselects
        /// by Uuid.
        /// </summary>
        private void SetThumbExpand(bool expand)
        {
            var currentRow = img証憑.DrSyohyo;
            if (currentRow == null) return;
            if (string.IsNullOrEmpty(currentRow.LeadJoin)) return;
            if (!expand)
            {
                // 結合データが展開しかない場合
                var joinInfo= currentRow.JoinInfo.Split('/');
                // A collapsed group keeps only page 1, so collapsing is skipped while another page
                // is shown; e.g. JoinInfo "2/3" returns here.
                if (joinInfo.Length >= 2 && int.Parse(joinInfo[0]) != 1)
                {
                    return;
                }
            }
            if (currentRow.expand == expand) return;    //状態に変化がない場合は何もしない
            var UUID = currentRow.Uuid;

            foreach (DsSyohyo.DaImageRow tmprow in _viewDatas[0].dr)
            {
                if (tmprow.LeadJoin == currentRow.LeadJoin && tmprow.DocKbn == currentRow.DocKbn)
                {
                    tmprow.expand = expand;
                }
            }
            ShowThumbs(false);

            // サムネイル画像を選択状態へ
            // リサイズ＋自動スクロールによってオブジェクトが変わるので、引き直す
            for (int i = 0; i < _thumbs.Count; i++)
            {
                if (_thumbs[i].DrSyohyo.Uuid == UUID)
                {
                    SelectThumb(i);
                    break;
                }
            }
        }

        /// <summary>
        /// スプリッター位置変更
        /// </summary>
        private void Spl証憑_SplitterMoved(object sender, SplitterEventArgs e)
        {
            ShowThumbsResize();
        }

        /// <summary>
        /// 証憑パネルマウスの移動
        /// </summary>
        private void Pnl証憑画像_MouseMove(object sender, MouseEventArgs e)
        {
            // A pinned panel stays where it is, so hover show/hide is skipped.
            if (btn操作パネル_証憑_ピン留め.UpIsActive)
            {
                return;
            }
            // The cursor is converted to pnl証憑画像 coordinates whichever control raised the event,
            // so one handler serves every control wired to it.
            Point p = pnl証憑画像.PointToClient(Cursor.Position);
            MouseMove_ActPanel(pnl証憑画像, pnl操作パネル_証憑, p, 1);
        }

        /// <summary>
        /// サムネイルパネルマウスの移動
        /// </summary>
        private void Pnlサムネイル_MouseMove(object sender, MouseEventArgs e)
        {
            if (btn操作パネル_サムネイル_ピン留め.UpIsActive)
            {
                return;
            }
            Point p = pnlサムネイル_IMG用.PointToClient(Cursor.Position);
            MouseMove_ActPanel(pnlサムネイル_IMG用, pnl操作パネル_サムネイル, p, 0);
        }

        /// <summary>
        /// パネル移動：マウスダウン
        /// </summary>
        private void Pnl操作パネル_サムネイル_Title_MouseDown(object sender, MouseEventArgs e)
        {
            // The drag is armed only for a pinned panel; MouseUp on an unarmed drag just clears
            // the flag.
            if (!btn操作パネル_サムネイル_ピン留め.UpIsActive) return;
            ActPanel_MouseDown();
        }

        /// <summary>
        /// パネル移動：マウスアップ
        /// </summary>
        private void Pnl操作パネル_サムネイル_Title_MouseUp(object sender, MouseEventArgs e)
        {
            ActPanel_MouseUp(pnl操作パネル_サムネイル);
        }

        /// <summary>
        /// パネル移動：マウスダウン
        /// </summary>
        private void Pnl操作パネル_証憑_Title_MouseDown(object sender, MouseEventArgs e)
        {
            if (!btn操作パネル_証憑_ピン留め.UpIsActive) return;
            ActPanel_MouseDown();
        }

        /// <summary>
        /// パネル移動：マウスアップ
        /// </summary>
        private void Pnl操作パネル_証憑_Title_MouseUp(object sender, MouseEventArgs e)
        {
            ActPanel_MouseUp(pnl操作パネル_証憑);
        }

        /// <summary>
        /// 証憑選択バー変更
        /// </summary>
        private void Tbar証憑ライン_ValueChanged(object sender, EventArgs e)
        {
            // SetLine(0) re-clamps the value and moves the line label to match the trackbar.
            SetLine(0);
        }

        /// <summary>
        /// 証憑用紙イメージタイマーイベント
        /// </summary>
        private void timGetImage_Tick(object sender, EventArgs e)
        {
            // The download check is queued as an action, and the next interval is then chosen from
            // the current download count.
            DoAction(E_ACTION.SYOHYO_DOWNLOAD_IMGFILE);

            timGetImage.Interval = GetNextTimerWait();
        }

        /// <summary>
        /// 証憑用紙イメージ画像取得のタイマー間隔取得
        /// </summary>
        private int GetNextTimerWait()
        {
            // A count of 0 uses the GetFileTimerWait setting; any other count uses
            // C_GET_FILE_TIMER_WAIT_BUSY.
            if (CData.Instance.DownloadImgCount == 0)
            {
                return Properties.Settings.Default.GetFileTimerWait;
            }
            else
            {
                return CComDef.C_GET_FILE_TIMER_WAIT_BUSY;
            }
        }

        /// <summary>
        /// アクション呼び出し
        /// </summary>
        public void DoAction(E_ACTION action, object param = null)
        {
            // 別スレッドで実行する（フォームの実行）
            Thread t = new Thread(new ParameterizedThreadStart(ThreadAction));
            // Background so it does not keep the process alive; the thread only Invokes Action on
            // the UI thread, so DoAction returns without waiting for the action to finish.
            t.IsBackground = true;
            ACT_PARAM p = new ACT_PARAM();
            p.action = action;
            p.param = param;
            t.Start(p);
        }

        /// <summary>
        /// スレッド呼び出し時処理
        /// </summary>
        private void ThreadAction(object param)
        {
            try
            {
                this.Invoke(new delgateAction(Action), new object[] { param });
            }
            catch (Exception e)
            {
                // Invoke fails once the form is disposed; those failures are dropped quietly,
                // while any other exception is logged.
                if (this.IsDisposed || this.Disposing)
                {
                    return;
                }
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
            }
        }
        /// <summary>
        /// 証憑ビューワ処理（マルチスレッドで動作）
        /// </summary>
        private void Action(ACT_PARAM param)
        {
            E_ACTION action = param.action;

            // IsActionExec returns true for every action, as its switch has only a default branch.
            if (!IsActionExec(action))
            {
                return;
            }

            try {
                switch (action)
                {
                    case E_ACTION.HELP:
                        ShowHelp();
                        break;
                    case E_ACTION.INIT_SHOW:
                        // 強制的にサムネイルをリセット（チェックが入らないこともある）
                        InitShow();
                        break;
                    case E_ACTION.MOVE_FIRST:
                    case E_ACTION.MOVE_BACK:
                    case E_ACTION.MOVE_NEXT:
                    case E_ACTION.MOVE_LAST:
                        // param must hold a boxed int step count; after moving, SyohyoRefine sends
                        // a narrowing request for the newly shown image.
                        SelectThumb(action, (int)param.param);
                        SyohyoRefine();
                        break;
                    case E_ACTION.IMAGE_SIZE_UP:
                    case E_ACTION.IMAGE_SIZE_DOWN:
                    case E_ACTION.IMAGE_ROLL_RIGHT:
                    case E_ACTION.IMAGE_ROLL_LEFT:
                    case E_ACTION.IMAGE_SIZE_FIT:
                    case E_ACTION.IMAGE_POTITION:
                        // 証憑用紙 伝票画像アクション
                        ImageActionSyohyo(action, param.param);
                        // Image actions may change the zoom inside img証憑, so the ratio is copied
                        // back for DispSyohyo to reuse and for FormClosing to save.
                        _viewRitu = img証憑.SizeRitu;
                        break;
                    case E_ACTION.ATTACH_SHOW:
                        ShowAttachFile();
                        break;

                    case E_ACTION.MOVE_SELECT:
                        SyohyoMoveSelect((object[])param.param);
                        break;

                    case E_ACTION.SYOHYO_CLEAR:
                        ClearSyohyo();
                        break;

                    case E_ACTION.DATA_READ:
                        ReGetViewData();
                        break;

                    case E_ACTION.DECIDE_LINK_TEMP:
                        // 結合一時確定
                        DT_NOTICE_LINK_TEMP prm = (DT_NOTICE_LINK_TEMP)param.param;
                        // The link update is skipped when both SwkSerNo and denno are 0.
                        if (prm.SwkSerNo != 0 || prm.denno != 0)
                        {
                            PRM_LINK_UPDATE upd = new PRM_LINK_UPDATE();

                            upd.swkSerNo = prm.SwkSerNo;
                            upd.denno = (short)prm.denno;
                            upd.shohyoKey = prm.ShohyoKey;
                            upd.status = E_SYOHYO_STATUS.KARI_DECIDE;
                            LinkStatusUpdate(upd);
                        }
                        break;

                    case E_ACTION.DECIDE_LINK_TEMP_CAN:
                        // 結合一時確定取消
                        DT_NOTICE_LINK_TEMP prm2 = (DT_NOTICE_LINK_TEMP)param.param;
                        if (prm2.SwkSerNo != 0 || prm2.denno != 0)
                        {
                            PRM_LINK_UPDATE upd2 = new PRM_LINK_UPDATE();
                            upd2.swkSerNo = prm2.SwkSerNo;
                            upd2.denno = (short)prm2.denno;
                            upd2.shohyoKey = prm2.ShohyoKey;
                            upd2.status = E_SYOHYO_STATUS.KARI_CAN;
                            LinkStatusUpdate(upd2);

                            // After a temporary link is cancelled, the thumbnails are rebuilt from
                            // freshly fetched rows, since ShowThumbs defaults to isReget true.
                            ShowThumbs();
                        }
                        break;

                    case E_ACTION.TUM_IMAGE_SIZE_UP:
                    case E_ACTION.TUM_IMAGE_SIZE_DOWN:
                        // 表示サイズ調整（小）
                        ZoomThumnaineImage(action);
                        break;

                    case E_ACTION.SLINE_DISP:
                        // Same toggle as the guide line button, reached by key or message instead
                        // of a click.
                        _bSLineDisp = !_bSLineDisp;
                        btn操作ライン.SetActive(_bSLineDisp);
                        InitLine();
                        break;
                    case E_ACTION.SLINE_UP:
                        // SLINE_UP passes -1, which SetLine turns into trackbar value + 1, and a
                        // higher value puts the line nearer the top.
                        SetLine(-1);
                        break;
                    case E_ACTION.SLINE_DOWN:
                        SetLine(1);
                        break;

                    case E_ACTION.SYOHYO_DOWNLOAD_IMGFILE:
                        // 証憑イメージ取得開始
                        if (!CData.Instance.Downloading && !CData.Instance.EndRequested)
                        {
                            // 表示開始してからTIMERストップ
                            CViewerAction act = new CViewerAction();
                            // The message with id 904 is passed on only when no download is
                            // running and no end has been requested.
                            act.Action(new MSG() { id = 904 });
                        }
                        break;

                    case E_ACTION.NOTICE_SWK_NARROW:
                        // 絞り込み更新
                        SetFocusThumbnail();
                        break;
                    case E_ACTION.THUMB_EXPAND:
                        // 結合展開
                        SetThumbExpand(true);
                        break;
                    case E_ACTION.THUMB_COLLAPSE:
                        // 結合一致
                        SetThumbExpand(false);
                        break;
                    case E_ACTION.PAGE_PREV:
                        // 前頁
                        MovePagePrev();
                        break;
                    case E_ACTION.PAGE_NEXT:
                        // 次頁
                        MovePageNext();
                        break;
                }
            }
            catch (Exception e)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// 証憑用紙イメージ画像取得ページ遷移
        /// </summary>
        private void OnStartDownloadTimerStart()
        {
            // The first tick comes after 100 ms; timGetImage_Tick replaces the interval with
            // GetNextTimerWait on every tick.
            timGetImage.Interval = 100; // MIN数値を指定しただけで、Intervalはここでは使われない
            timGetImage.Start();
        }

        /// <summary>
        /// 証憑用紙イメージ画像取得ページ遷移
        /// </summary>
        public void StartDownloadTimerStart()
        {
            // Callable from other threads: Invoke runs OnStartDownloadTimerStart on the UI thread,
            // and a form disposed or not ready during the call is logged instead of thrown.
            if (this.IsDisposed)
            {
                return;
            }
            try
            {
                this.Invoke(new DelegateStartDownloadTimerStart(OnStartDownloadTimerStart));
            }
            catch (Exception e) when (e is ObjectDisposedException || e is InvalidOperationException)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
                return;
            }
        }

        /// <summary>
        /// Chooses up to GetFileBlockSize rows whose images still need fetching, trying four
        /// sources in order and stopping at the first that yields any: thumbnails on screen,
        /// thumbnails from two before the selection onward, all thumbnails, then every row in
        /// _viewDatas. The chosen keys go into RequestingUuids so later calls skip them.
        /// </summary>
        private List<Guid> OnGetNonImageList()
        {
            List<Guid> shohyoKeys = new List<Guid>();
            int count = 0;
            // ClientRectangle starts at (0,0) and a child's Bounds in an auto-scrolled panel are
            // relative to the visible area, so intersecting them keeps the thumbnails currently on
            // screen.
            Rectangle currentArea = pnlサムネイル_IMG用.ClientRectangle;
            // スクロールで表示されているサムネイル
            foreach (UcImage ctrl in _thumbs)
            {
                if (IsNonImageFile(ctrl) && currentArea.IntersectsWith(ctrl.Bounds))
                {
                    shohyoKeys.Add(new Guid(ctrl.DrSyohyo.Uuid));
                    if (++count >= Properties.Settings.Default.GetFileBlockSize)
                    {
                        break;
                    }
                }
            }
            if (count > 0)
            {
                CLog.Instance.Out(string.Format("[GetNonImageList]表示範囲, count={0}", count));

                SetRequestingUuids(shohyoKeys);
                return shohyoKeys;
            }

            // 選択中の画像の近傍
            UcImage currentThumb = GetActiveThumb();
            // The neighbour pass runs only when the selected thumbnail itself still lacks an image
            // and is not index 0; e.g. with _activeThumb 5 it scans from index 3 to the end.
            if (_activeThumb > 0 && currentThumb != null && IsNonImageFile(currentThumb))
            {
                for (int i = (_activeThumb - 2); i < _thumbs.Count; i++)
                {
                    if (i >= 0)
                    {
                        // サムネイルリストからひとつずつ処理する
                        UcImage ctrl = _thumbs[i];
                        if (IsNonImageFile(ctrl))
                        {
                            shohyoKeys.Add(new Guid(_thumbs[i].DrSyohyo.Uuid));
                            if (++count >= Properties.Settings.Default.GetFileBlockSize)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            if (count > 0)
            {
                CLog.Instance.Out(string.Format("[GetNonImageList]選択中の近傍, count={0}", count));

                SetRequestingUuids(shohyoKeys);
                return shohyoKeys;
            }

            // タブ全体から取得
            foreach (UcImage ctrl in _thumbs)
            {
                if (IsNonImageFile(ctrl))
                {
                    shohyoKeys.Add(new Guid(ctrl.DrSyohyo.Uuid));
                    if (++count >= Properties.Settings.Default.GetFileBlockSize)
                    {
                        break;
                    }
                }
            }
            if (count > 0)
            {
                CLog.Instance.Out(string.Format("[GetNonImageList]タブ全体, count={0}", count));

                SetRequestingUuids(shohyoKeys);
                return shohyoKeys;
            }

            // タブに存在しないもの
            foreach (var tabData in _viewDatas)
            {
                foreach (DsSyohyo.DaImageRow drSyohyo in tabData.dr)
                {
                    // These rows may have no thumbnail control, so they are checked only by Uuid
                    // and by whether their file exists.
                    if (IsDownloadedUuid(drSyohyo.Uuid) || File.Exists(drSyohyo.FileName))
                    {
                        continue;
                    }
                    shohyoKeys.Add(new Guid(drSyohyo.Uuid));
                    if (++count >= Properties.Settings.Default.GetFileBlockSize)
                    {
                        break;
                    }
                }
            }
            if (count > 0)
            {
                CLog.Instance.Out(string.Format("[GetNonImageList]Tabデータ, count={0}", count));
                
                SetRequestingUuids(shohyoKeys);
            }
            return shohyoKeys;
        }

        /// <summary>
        /// True only when the thumbnail shows no image, has a row, is neither downloaded nor
        /// already requested, and its file name is null or missing on disk.
        /// </summary>
        private bool IsNonImageFile(UcImage thumb)
        {
            if (!thumb.IsNoImage)
            {
                return false;
            }
            if (thumb.DrSyohyo == null)
            {
                return false;
            }
            if (IsDownloadedUuid(thumb.DrSyohyo.Uuid))
            {
                return false;
            }
            if (thumb.DrSyohyo.IsFileNameNull() ||
                !File.Exists(thumb.DrSyohyo.FileName))
            {
                return true;
            }
            return false;
        }

        private bool IsDownloadedUuid(String uuid)
        {
            if (String.IsNullOrEmpty(uuid))
            {
                return false;
            }
            // Each shared set is locked while read, the same object SetRequestingUuids locks; a
            // Uuid counts as handled when it is in either set.
            HashSet<string> downloadedUuids = CData.Instance.DownloadedUuids;
            lock (downloadedUuids)
            {
                if (CData.Instance.DownloadedUuids.Contains(uuid))
                {
                    return true;
                }
            }
            HashSet<string> requestingUuids = CData.Instance.RequestingUuids;
            lock (requestingUuids)
            {
                return CData.Instance.RequestingUuids.Contains(uuid);
            }
        }

        /// <summary>
        /// Keys are stored as Guid.ToString("N"), 32 hex digits without hyphens, the form the row
        /// Uuids are compared in elsewhere in this class.
        /// </summary>
        private void SetRequestingUuids(List<Guid> uuids)
        {
            lock (CData.Instance.RequestingUuids)
            {
                foreach (Guid shohyoKey in uuids)
                {
                    String requestKey = shohyoKey.ToString("N");
                    CData.Instance.RequestingUuids.Add(requestKey);
                }
            }
        }

        /// <summary>
        /// Entry for other threads: Invoke runs the selection on the UI thread, which owns _thumbs
        /// and the controls, and returns its list.
        /// </summary>
        public List<Guid> GetNonImageList()
        {
            return (List<Guid>)this.Invoke(new DelegateGetNonImageList(OnGetNonImageList));
        }

        /// <summary>
        /// Re-runs INIT_SHOW on every thumbnail and on the main image that is still marked
        /// IsNoImage, so they load again after a failed download.
        /// </summary>
        private void OnRestImgFile()
        {
            // ダウンロードに失敗している画像はリセット
            foreach (UcImage thumb in _thumbs)
            {
                if (thumb.IsNoImage)
                {
                    thumb.Action(E_ACTION.INIT_SHOW);
                }
            }
            // 選択中の画像が画像未取得の場合
            if (img証憑.IsNoImage)
            {
                img証憑.Action(E_ACTION.INIT_SHOW);
            }
        }
        public void RestImgFile()
        {
            this.Invoke(new DelegateRestImgFile(OnRestImgFile));
        }

        /// <summary>
        /// Stops the download timer if it is running; unlike StartDownloadTimerStart this does not
        /// Invoke, so it acts on the calling thread.
        /// </summary>
        public void StopDownloadTimer()
        {
            if (timGetImage.Enabled)
            {
                timGetImage.Stop();
            }
        }

        /// <summary>
        /// フォーム初期化処理
        /// </summary>
        private bool FormInit()
        {
            try
            {
                // SuspendLayout-ResumeLayoutの間で、Controlが持つ残りの「内部状態」も触っているので
                // ResizeイベントなどのLayoutイベントを遅延させている時はペアで使用しておかないと
                // プロセスが終了しない原因となります。
                this.SuspendLayout();

                this.MinimumSize = new Size(600, 500);

                // Every UcIconButton anywhere on the form leaves design mode and applies its font.
                foreach (Control c in CCom.GetAllControls(this))
                {
                    System.Type typ = c.GetType();
                    if (typ.Equals(typeof(UcIconButton)))
                    {
                        ((UcIconButton)c)._designMode = false;
                        ((UcIconButton)c).SetFont();
                    }
                }

                // 上部、左右スプリッター
                pnlタイトル.Dock = DockStyle.Top;
                // The designer leaves these panels at fixed positions; docking them here puts the
                // title bar on top and lets the main area fill the rest.
                pnl証憑MAIN.Dock = DockStyle.Fill;

                // 伝票画像
                img証憑.Location = new Point(0, 0);
                // The image starts at its container's size, 10 pixels narrower, and is anchored on
                // all sides so it follows container resizes.
                img証憑.Height = pnl証憑画像.Height;
                img証憑.Width = pnl証憑画像.Width - 10;
                img証憑.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

                pnl操作パネル_証憑.BringToFront();
                pnl操作パネル_サムネイル.BringToFront();

                // 証憑ビューワ 画面サイズ取得
                CEV1Ini m = CEV1Ini.Instance;
                // Saved bounds are applied only when the string has exactly four comma-separated
                // parts.
                string[] sizeForm = m.SizeForm.Split(',');
                if (sizeForm.Length == 4)
                {
                    Left = CCom.ToInt(sizeForm[0]);
                    Top = CCom.ToInt(sizeForm[1]);
                    Width = CCom.ToInt(sizeForm[2]);
                    Height = CCom.ToInt(sizeForm[3]);
                }

                //--------------------
                //  画面表示位置調整
                //--------------------
                bool bMove = false;
                foreach (Screen s in Screen.AllScreens)
                {
                    Rectangle r = s.Bounds;
                    // The window counts as visible when any corner lies inside a screen or it
                    // spans a screen across or down; if no screen matches, it moves to the
                    // top-left of the working area at its current location.
                    if ((Left >= r.Left && Left <= r.Right && Top >= r.Top && Top <= r.Bottom) ||
                        (Right >= r.Left && Right <= r.Right && Top >= r.Top && Top <= r.Bottom) ||
                        (Left >= r.Left && Left <= r.Right && Bottom >= r.Top && Bottom <= r.Bottom) ||
                        (Right >= r.Left && Right <= r.Right && Bottom >= r.Top && Bottom <= r.Bottom) ||
                        (Left < r.Left && Right > r.Right) ||
                        (Top < r.Top && Bottom > r.Bottom))
                    {
                        bMove = true;
                        break;
                    }
                }
                if (bMove == false)
                {
                    Rectangle r = Screen.GetWorkingArea(this.Location);
                    this.Location = new Point(r.Left, r.Top);
                }

                //--------------------
                //  画面表示（自動、ピン止め）
                //--------------------
                if (Properties.Settings.Default.PanelAuto == 1)
                {
                    // PanelAuto 1 starts both operation panels hidden and lets MouseMove_ActPanel
                    // show them on hover; any other value keeps them shown, removes their title
                    // bars with pin and close, and shrinks them by the title height, e.g. 225 - 14
                    // = 211 for the image panel.
                    pnl操作パネル_サムネイル.Visible = false;
                    pnl操作パネル_証憑.Visible = false;
                }
                else
                {
                    pnl操作パネル_サムネイル.Height = pnl操作パネル_サムネイル.Height - pnl操作パネル_サムネイル_Title.Height;
                    pnl操作パネル_サムネイル_Title.Visible = false;
                    pnl操作パネル_サムネイル.Visible = true;

                    pnl操作パネル_証憑.Height = pnl操作パネル_証憑.Height - pnl操作パネル_証憑_Title.Height;
                    pnl操作パネル_証憑_Title.Visible = false;
                    pnl操作パネル_証憑.Visible = true;
                }

                // Resets image, labels and page buttons; _thumbs is already empty from
                // InitTabData.
                ClearSyohyo();
                this.ResumeLayout();

                int nData = CCom.ToInt(m.SizeSprit);
                // The saved width is used only when pnl証憑IMG is wider than 50 + that width; e.g.
                // saved 180 with a 200-pixel image area gives 200 - 50 = 150.
                pnlサムネイル.Width = (pnl証憑IMG.ClientSize.Width > 50 + nData ? CCom.ToInt(m.SizeSprit) : pnl証憑IMG.ClientSize.Width - 50);

                // 基準線
                InitLine();

                SetPopHint();
            }
            catch (Exception e)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
            }
            finally
            {
                this.ResumeLayout();
            }
            // Returns true even after a logged exception.
            return true;
        }

        /// <summary>
        /// 初期表示
        /// </summary>
        private bool InitShow()
        {
            // Recreates the single view entry and an empty thumbnail list, then ShowThumbs fetches
            // the rows again and lays them out.
            InitTabData();
            ShowThumbs();
            return true;
        }

        /// <summary>
        /// ViewData作成
        /// </summary>
        private void InitTabData()
        {
            // Clearing and re-adding keeps exactly one entry, which all other methods read as
            // _viewDatas[0].
            _viewDatas.Clear();
            VIEWDATA cls = new VIEWDATA();
            // ここで初期化を行っている
            cls.dr = CCom.GetViewData();
            cls.denno = 0;
            cls.SwkSerNo = 0;
            cls.Result = 0;
            cls.isEdit = 0;
            _viewDatas.Add(cls);

            _thumbs = new List<UcImage>();
        }

        /// <summary>
        /// delegate実行クラスData再作成
        /// </summary>
        private void ReGetViewData()
        {
            // Refreshes entry 0's rows from CCom.GetViewData; DATA_READ and MakeThumbsControl with
            // isReget true both come here.
            _viewDatas[0].dr = CCom.GetViewData();
        }

        /// <summary>
        /// 絞り込まれた伝票に移動
        /// </summary>
        private void SyohyoMoveSelect(object[] param)
        {
            try
            {
                // param[0] and param[1] are the head and the item list; only the first item's
                // ShohyoKey picks a thumbnail, and a null or empty list does nothing.
                DT_NOTICE_SWK_HEAD head = (DT_NOTICE_SWK_HEAD)param[0];
                List<DT_NOTICE_SWK_ITEM> items = (List<DT_NOTICE_SWK_ITEM>)param[1];

                if (items == null || items.Count == 0)
                {
                    return;
                }

                // 証憑用紙を選択する
                Guid shohyoKey = new Guid(items[0].ShohyoKey);
                for (int i = 0; i < _thumbs.Count; i++)
                {
                    UcImage img = _thumbs[i];
                    if (shohyoKey == new Guid(img.DrSyohyo.Uuid))
                    {
                        // 結合単位の選択では、アクティブにしない
                        if (img証憑.DrSyohyo != null && 
                            !string.IsNullOrEmpty(img.DrSyohyo.LeadJoin) && 
                            img証憑.DrSyohyo.LeadJoin == img.DrSyohyo.LeadJoin && 
                            img証憑.DrSyohyo.DocKbn == img.DrSyohyo.DocKbn)
                        {
                            // A target in the same join group as the shown image leaves the
                            // selection unchanged, so narrowing to a joined set does not move the
                            // view.
                            break;
                        }
                        SelectThumb(i);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// 証憑用紙伝票絞込
        /// </summary>
        private void SyohyoRefine()
        {
            // Sends the shown image's Uuid, as Guid bytes, to _data.HandleMa1 as a narrowing
            // request.
            DsSyohyo.DaImageRow drSyohyo = img証憑.DrSyohyo;

            DT_REQ_SWK_NARROW prm = new DT_REQ_SWK_NARROW();
            prm.ShohyoKey = new Guid(drSyohyo.Uuid).ToByteArray();
            CCom.SendMsg(_data.HandleMa1, CComDef.ID_REQ_SWK_NARROW, prm);
        }

        /// <summary>
        /// サムネイルクラス生成
        /// </summary>
        private void MakeThumbsControl(int tab = -1, bool isReget = true)
        {
            try {
                // ありったけ消す
                RemoveThumbImageControls();

                // Counts thumbnail files regenerated in this call; at most C_THUMB_MAKE_LIMIT are
                // made per rebuild and the rest are left as they are.
                int nMakeCount = 0;

                for (int vd = 0; vd < _viewDatas.Count; vd++)
                {
                    if (tab == -1 || vd == tab)
                    {
                        if (isReget)
                        {
                            // データ再取得
                            ReGetViewData();
                        }

                        VIEWDATA vdata = _viewDatas[vd];
                        DsSyohyo.DaImageRow[] rows = vdata.dr;
                        // Distinct join groups in first-seen row order, found through
                        // PDF_JOIN_GROUP equality; a group's index gives its letter, e.g. first
                        // "A", 27th "AA", and rows with empty LeadJoin get no group.
                        List<PDF_JOIN_GROUP> groups = new List<PDF_JOIN_GROUP>();
                        foreach (DsSyohyo.DaImageRow row in rows)
                        {
                            PDF_JOIN_GROUP group = new PDF_JOIN_GROUP
                            {
                                sentoEviNo = row.LeadJoin,
                                docKbn = row.DocKbn
                            };
                            if (group.sentoEviNo != "" && !groups.Contains(group))
                            {
                                groups.Add(group);
                            }
                        }

                        for (int vdr = 0; vdr < vdata.dr.Length; vdr++)
                        {
                            DsSyohyo.DaImageRow row = vdata.dr[vdr];

                            // Only rows whose upper-cased file extension equals C_EXT_JPG_ get a
                            // thumbnail.
                            if (System.IO.Path.GetExtension(row.FileName).ToUpper().CompareTo(CComDef.C_EXT_JPG_) == 0)
                            {
                                if (nMakeCount < CComDef.C_THUMB_MAKE_LIMIT && !CCom.IsThumbUpToDate(row.FileNameThumb))
                                {
                                    if (CCom.MakeThumb(row.FileName, row.FileNameThumb))
                                    {
                                        nMakeCount++;
                                    }
                                }
                                string[] joinDatas = row.JoinInfo.Split('/');
                                // A row is shown when it is not joined (JoinInfo has fewer than
                                // two parts), is page 1 of its join, or its group is expanded.
                                if (joinDatas.Length < 2 || int.Parse(joinDatas[0]) == 1 || row.expand)
                                {
                                    PDF_JOIN_GROUP group = new PDF_JOIN_GROUP
                                    {
                                        sentoEviNo = row.LeadJoin,
                                        docKbn = row.DocKbn
                                    };
                                    // JoinGroup is "" for unjoined rows and otherwise the letter
                                    // of the row's group index in the list built above.
                                    UcImage img = new UcImage()
                                    {
                                        IsThumb = true,
                                        DrSyohyo = row,
                                        SizeRitu = 100,
                                        JoinGroup = (row.LeadJoin == "" ? "" : ToAlphabet(groups.IndexOf(group))),
                                    };
                                    // Hidden until ShowThumbs places it; the click handlers feed
                                    // the single/double click logic, and the move handlers keep
                                    // the thumbnail operation panel's hover working.
                                    img.Visible = false;
                                    img.ImageClick += new System.EventHandler(this.ImgThumb_Click);
                                    img.ImageDoubleClick += new EventHandler(this.ImgThumb_DoubleClick);
                                    img.MouseMove += new MouseEventHandler(this.Pnlサムネイル_MouseMove);
                                    img.ImageMouseMove += new MouseEventHandler(this.Pnlサムネイル_MouseMove);
                                    _thumbs.Add(img);
                                }
                            }
                        }
                    }
                }
                if (nMakeCount > 0)
                {
                    CLog.Instance.Out(String.Format("\t[サムネイル作り直し]{0}件", nMakeCount));
                }
            }
            catch (Exception e)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// サムネイル表示
        /// </summary>
        private void ShowThumbs(bool isReget = true)
        {
            // Pending window messages are processed before the rebuild starts.
            Application.DoEvents();
            try {
                this.SuspendLayout();
                // The container stays hidden during the rebuild and is shown again in finally,
                // even after an error.
                pnlサムネイル_IMG用.Visible = false;

                MakeThumbsControl(-1, isReget);

                // The old controls were disposed in MakeThumbsControl; Clear drops whatever the
                // container still holds.
                pnlサムネイル_IMG用.Controls.Clear();
                if (_thumbs.Count == 0)
                {
                    ClearSyohyo();
                }

                Point p = new Point()
                {
                    X = 5,
                    Y = 5
                };
                Size size = GetSize(CComDef.C_THUMB_SIZE, _thumbRitu);
                // Thumbs per row = panel width / (thumb width + 5), at least 1; e.g. width 180
                // with thumbs 80 wide gives 180 / 85 = 2.1, so 2 per row at X 10 and 95, and each
                // new row moves Y down by thumb height + 10.
                int maxLine = (int)Math.Truncate(pnlサムネイル_IMG用.Width / (double)(size.Width + 5));
                if (maxLine < 1)
                {
                    maxLine = 1;
                }
                int nLine = 0;
                int nRow = 0;
                for (int i = 0; i < _thumbs.Count; i++)
                {
                    UcImage img = _thumbs[i];

                    if (nLine >= maxLine)
                    {
                        nRow++;
                        nLine = 0;
                        p.Y += size.Height + 10;
                    }
                    p.X = (size.Width + 5) * nLine + 10;
                    img.SetBounds(p.X, p.Y, size.Width, size.Height, BoundsSpecified.All);
                    nLine++;
                    pnlサムネイル_IMG用.Controls.Add(img);
                    img.pnlMain.AutoScroll = false;
                    img.Visible = true;

                    // Each thumbnail is initialised after it is added to the container and made
                    // visible.
                    img.Action(E_ACTION.INIT_SHOW);
                }

                // 先頭のサムネイルを選択
                SelectThumb(0);
            }
            catch (Exception e)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
            }
            finally
            {
                pnlサムネイル_IMG用.Visible = true;
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// サムネイル表示（リサイズのみ）
        /// </summary>
        private void ShowThumbsResize()
        {
            //スクロールの位置を左上に戻す（引数０、０は左上）
            try
            {
                this.SuspendLayout();

                // In an auto-scrolled panel, SetBounds positions are taken relative to the
                // scrolled view, so scrolling back to (0,0) first makes the computed grid
                // positions absolute.
                pnlサムネイル_IMG用.AutoScrollPosition = new System.Drawing.Point(0, 0);

                Point p = new Point()
                {
                    X = 5,
                    Y = 5
                };
                // Same grid as ShowThumbs, but it only moves and resizes the existing controls.
                Size size = GetSize(CComDef.C_THUMB_SIZE, _thumbRitu);
                int maxLine = (int)Math.Truncate(pnlサムネイル_IMG用.Width / (double)(size.Width + 5));
                if (maxLine < 1)
                {
                    maxLine = 1;
                }
                int nLine = 0;
                int nRow = 0;
                for (int i = 0; i < _thumbs.Count; i++)
                {
                    UcImage img = _thumbs[i];

                    if (nLine >= maxLine)
                    {
                        nRow++;
                        nLine = 0;
                        p.Y += size.Height + 10;
                    }
                    p.X = (size.Width + 5) * nLine + 10;
                    img.SetBounds(p.X, p.Y, size.Width, size.Height, BoundsSpecified.All);
                    nLine++;
                }
            }
            catch (Exception e)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
            }
            finally
            {
                this.ResumeLayout();
            }

            // 表示されているサムネイルを初期化する
            // これがないと最下行が表示されない。
            ScroolThumb(_activeThumb);
        }

        /// <summary>
        /// サムネイル選択
        /// </summary>
        private void SelectThumb(Guid shohyoKey)
        {
            //他にサムネイルが表示されたままなら、同じ結合グループで対象を探す
            if (_thumbs.Count > 0)
            {
                //同じ結合グループなら探す
                PDF_JOIN_GROUP targetGroup = new PDF_JOIN_GROUP();
                PDF_JOIN_GROUP activeGroup = new PDF_JOIN_GROUP();
                // Rows are read from the whole DaImage table in GroupNo, JunNo order to find the
                // join groups of the target key and of the active thumbnail.
                string orderBy = "GroupNo, JunNo";
                DataRow[] rows = CData.Instance.DsSyohyo.DaImage.Select("", orderBy);
                UcImage activeThumb = GetActiveThumb();
                string activeUuid = (activeThumb != null && activeThumb.DrSyohyo != null) ?
                    activeThumb.DrSyohyo.Uuid : null;
                foreach (DsSyohyo.DaImageRow row in rows)
                {
                    if (row.Uuid == shohyoKey.ToString("N"))
                    {
                        targetGroup.sentoEviNo = row.LeadJoin;
                        targetGroup.docKbn = row.DocKbn;
                    }
                    if (activeUuid != null && row.Uuid == activeUuid)
                    {
                        activeGroup.sentoEviNo = row.LeadJoin;
                        activeGroup.docKbn = row.DocKbn;
                    }
                }

                // 結合していて、同じグループのデータは検索しない
                if (activeGroup.sentoEviNo == "" ||
                    targetGroup.sentoEviNo != activeGroup.sentoEviNo ||
                    targetGroup.docKbn != activeGroup.docKbn)
                {
                    // Jumps only when the active image is not joined or the target lies in another
                    // group; the index found in _viewDatas[0].dr is passed to SelectThumb(int).
                    int vd = 0;
                    for (int vdr = 0; vdr < _viewDatas[vd].dr.Length; vdr++)
                    {
                        //(引数の)shohyoKeyをもキーにサムネイルにジャンプ
                        if (_viewDatas[vd].dr[vdr].Uuid == shohyoKey.ToString("N"))
                        {
                            SelectThumb(vdr);
                            return;
                        }
                    }
                }
            }
            else
            {
                // With no thumbnails the index is looked up the same way, and SelectThumb(int)
                // then meets an empty list and clears the display.
                int vd = 0;
                for (int vdr = 0; vdr < _viewDatas[vd].dr.Length; vdr++)
                {
                    if (_viewDatas[vd].dr[vdr].Uuid == shohyoKey.ToString("N"))
                    {
                        SelectThumb(vdr);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// サムネイル選択
        /// </summary>
        private void SelectThumb(UcImage image)
        {
            // Matches by reference, so only a control still in the current list is found.
            for (int i = 0; i < _thumbs.Count; i++)
            {
                if (_thumbs[i] == image)
                {
                    SelectThumb(i);
                    return;
                }
            }
        }
        /// <summary>
        /// サムネイル選択
        /// </summary>
        private void SelectThumb(E_ACTION action, int counter)
        {
            // counter is the step size: MOVE_BACK from 3 with counter 5 gives -2, clamped to 0,
            // and MOVE_NEXT clamps to the last index; either returns at once when already at the
            // end it moves toward.
            int no;
            switch (action)
            {
                case E_ACTION.MOVE_FIRST:
                    no = 0;
                    break;
                case E_ACTION.MOVE_BACK:
                    if (_activeThumb <= 0)
                    {
                        return;
                    }
                    no = _activeThumb - counter;
                    if (no < 0)
                    {
                        no = 0;
                    }
                    break;
                case E_ACTION.MOVE_NEXT:
                    if(_activeThumb >= (_thumbs.Count - 1))
                    {
                        return;
                    }
                    no = _activeThumb + counter;
                    if (no >= (_thumbs.Count - 1))
                    {
                        no = (_thumbs.Count - 1);
                    }
                    break;
                case E_ACTION.MOVE_LAST:
                    no = _thumbs.Count - 1;
                    break;
                default:
                    return;
            }

            SelectThumb(no);
        }
        /// <summary>
        /// サムネイル選択
        /// </summary>
        private void SelectThumb(int no)
        {
            try
            {
                this.SuspendLayout();

                // A negative index deselects every thumbnail without changing _activeThumb or the
                // display; ClearSyohyo relies on this.
                if (no < 0)
                {
                    foreach (UcImage item in _thumbs)
                    {
                        item.ImageSelect(false);
                    }
                    return;
                }
                // Indexes past the end clamp to the last thumbnail; an empty list gives -1, which
                // becomes 0 below and leads to DispSyohyo(null).
                if (_thumbs.Count > no)
                {
                    _activeThumb = no;
                }
                else
                {
                    _activeThumb = _thumbs.Count - 1;
                }
                if (_activeThumb < 0)
                {
                    _activeThumb = 0;
                }
                
                foreach (UcImage item  in _thumbs)
                {
                    // Rows are compared by reference, so every thumbnail built from the active row
                    // is highlighted.
                    if (_thumbs[_activeThumb].DrSyohyo == item.DrSyohyo)
                    {
                        item.ImageSelect(true);
                    }
                    else
                    {
                        item.ImageSelect(false);
                    }
                }

                // An empty list passes null, which clears the display through ClearSyohyo.
                DsSyohyo.DaImageRow dr = (_thumbs.Count > 0 ? _thumbs[_activeThumb].DrSyohyo : null);
                DispSyohyo(dr);

                // 選択されたサムネイルが見えるようスクロールを調整
                ScroolThumb(_activeThumb);
            }
            catch (Exception e)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, e);
            }
            finally
            {
                //ResumeLayout
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// 証憑表示
        /// </summary>
        private void DispSyohyo(DsSyohyo.DaImageRow row)
        {
            try
            {
                //証憑ビューワのRowにセット
                this.SuspendLayout();
                if (row == null)
                {
                    ClearSyohyo();
                    return;
                }
                // The same row is not redrawn, which keeps reselection after a rebuild from
                // flickering; the finally block still resumes layout.
                if (img証憑.DrSyohyo == row)
                {
                    // 変わらない場合は何もしない（この後行っている処理はちらつくため）
                    return;
                }
                img証憑.DrSyohyo = row;

                this.lbl証憑番号.Visible = false;
                this.lbl証憑番号.Text = "";
                this.lblメモ.Visible = false;
                this.lblメモ.Text = "";
                if (row != null)
                {
                    this.lbl証憑番号.Visible = true;
                    this.lbl証憑番号.Text = row.EviNo;
                    this.lblメモ.Visible = true;
                    this.lblメモ.Text = row.UserMemo;
                    // JoinInfo "current/total" drives the page buttons: "2/3" shows both, "1/3"
                    // only next, "3/3" only previous, and a value without a slash hides both.
                    string[] joinDatas = row.JoinInfo.Split('/');
                    if (joinDatas.Length > 1)
                    {
                        int current = int.Parse(joinDatas[0]);
                        int ubound = int.Parse(joinDatas[1]);
                        this.btn前頁.Visible = (current > 1);
                        this.btn次頁.Visible = (current < ubound);
                    } else
                    {
                        this.btn前頁.Visible = false;
                        this.btn次頁.Visible = false;
                    }
                }

                // The current zoom ratio is applied before INIT_SHOW so each newly shown image
                // keeps the user's zoom.
                img証憑.SizeRitu = _viewRitu;
                img証憑.Action(E_ACTION.INIT_SHOW);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// 証憑クリア
        /// </summary>
        private void ClearSyohyo()
        {
            // The main image is cleared first, then SelectThumb(-1) deselects all thumbnails and
            // returns before reaching DispSyohyo, so the two methods do not call each other in a
            // loop.
            img証憑.DrSyohyo = null;
            img証憑.Refresh();
            SelectThumb(-1);

            this.lbl証憑番号.Visible = false;
            this.lbl証憑番号.Text = "";
            this.lblメモ.Visible = false;
            this.lblメモ.Text = "";
            this.btn前頁.Visible = false;
            this.btn次頁.Visible = false;
        }

        /// <summary>
        /// ヘルプの起動
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                // Opens the UrlHelp setting with Process.Start; any failure is ignored.
                string path = Properties.Settings.Default.UrlHelp;
                Process p = new Process();
                p.StartInfo.FileName = path;
                p.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 添付画像の表示
        /// </summary>
        private void ShowAttachFile()
        {
            // Each attachment whose file exists is opened with Process.Start; missing files are
            // skipped and a null result does nothing.
            DsSyohyo.DaImageRow[] rows = CCom.GetAttachFile();
            if (rows == null)
            {
                return;
            }
            for (int i = 0; i < rows.Length; i++)
            {
                string path = rows[i].FileName;
                if (File.Exists(path))
                {
                    Process p = new Process();
                    p.StartInfo.FileName = path;
                    p.Start();
                }
            }
        }

        /// <summary>
        /// 表示サイズ調整（小）
        /// </summary>
        private void ZoomThumnaineImage(E_ACTION action)
        {
            switch (action)
            {
                case E_ACTION.TUM_IMAGE_SIZE_UP:
                    // Steps by C_UP_RITU_THUMB within C_THUMB_SIZE_MIN..C_THUMB_SIZE_MAX;
                    // ShowThumbsResize then resizes the existing thumbnails without rebuilding
                    // them.
                    int nUp = _thumbRitu + CComDef.C_UP_RITU_THUMB;
                    if (nUp > CComDef.C_THUMB_SIZE_MAX)
                    {
                        nUp = CComDef.C_THUMB_SIZE_MAX;
                    }
                    _thumbRitu = nUp;
                    break;

                case E_ACTION.TUM_IMAGE_SIZE_DOWN:
                    int nDown = _thumbRitu - CComDef.C_UP_RITU_THUMB;
                    if (nDown < CComDef.C_THUMB_SIZE_MIN)
                    {
                        nDown = CComDef.C_THUMB_SIZE_MIN;
                    }
                    _thumbRitu = nDown;
                    break;
            }
            ShowThumbsResize();
        }

        /// <summary>
        /// 伝票画像アクション
        /// </summary>
        private void ImageActionSyohyo(E_ACTION action, object param)
        {
            img証憑.Action(action, param);
        }

        /// <summary>
        /// アクション実効チェック
        /// </summary>
        /// <param name="action">E_ACTION:アクション</param>
        /// <returns>bool:可能(true)/不可能(false)</returns>
        public bool IsActionExec(E_ACTION action)
        {
            switch (action)
            {
                default:
                    return true;
            }
        }

        /// <summary>
        /// 結合状態変化
        /// </summary>
        /// <param name="prm">パラメータ</param>
        private void LinkStatusUpdate(PRM_LINK_UPDATE prm)
        {
            // The key bytes are turned back into a Guid string in "N" form to find the row; an
            // unknown key does nothing.
            DsSyohyo.DaImageRow row = CCom.GetViewDataByUuid(new Guid(prm.shohyoKey).ToString("N"));
            if (row == null)
            {
                return;
            }

            switch (prm.status)
            {
                // NONE and KARI_CAN remove the link, DECIDE and KARI_DECIDE create it with the
                // given status; any other status changes no data but still redraws.
                case E_SYOHYO_STATUS.NONE:
                case E_SYOHYO_STATUS.KARI_CAN:
                    CCom.DeleteLinkData(prm.swkSerNo, prm.shohyoKey);
                    break;

                case E_SYOHYO_STATUS.DECIDE:
                case E_SYOHYO_STATUS.KARI_DECIDE:
                    CCom.MakeLinkData(prm.swkSerNo, prm.denno, prm.shohyoKey, prm.status);
                    if (prm.status == E_SYOHYO_STATUS.NONE || prm.status == E_SYOHYO_STATUS.KARI_CAN)
                    {
                        CCom.DeleteLinkData(0, prm.shohyoKey);
                    }
                    break;
            }

            // Only the matching thumbnail and, when it is on display, the main image are redrawn.
            RedrawImage(row.Uuid);
        }

        /// <summary>
        /// Rituを元にしたImageサイズ取得
        /// </summary>
        private Size GetSize(Size baseSize, int ritu)
        {
            Size ret = new Size(baseSize.Width, baseSize.Height);
            // Scales by ritu percent and rounds up: a 120x160 base at 75 gives 90x120, and at 33
            // gives ceil(39.6) = 40 by ceil(52.8) = 53.
            ret.Width = (int)Math.Ceiling(ret.Width * (float)(ritu / 100f));
            ret.Height = (int)Math.Ceiling(ret.Height * (float)(ritu / 100f));

            return ret;
        }

        /// <summary>
        /// アクティブなサムネイルを取得
        /// </summary>
        /// <returns></returns>
        private UcImage GetActiveThumb()
        {
            // Returns null for a missing list or an out-of-range index, e.g. _activeThumb 0 with
            // no thumbnails.
            if (_thumbs == null)
            {
                return null;
            }
            if (_activeThumb < 0 || _activeThumb >= _thumbs.Count)
            {
                return null;
            }
            return _thumbs[_activeThumb];
        }

        /// <summary>
        /// 選択されたサムネイルが見えるようスクロールを調整
        /// </summary>
        /// <param name="no">サムネイル番号</param>
        private void ScroolThumb(int no)
        {
            // ScrollControlIntoView scrolls the thumbnail container just far enough to show that
            // thumbnail; an index past the list does nothing.
            if (_thumbs != null && _thumbs.Count > no) {
                pnlサムネイル_IMG用.ScrollControlIntoView(_thumbs[no]);
            }
        }

        /// <summary>
        /// 再描画（結合状態変化時）
        /// </summary>
        /// <param name="shohyoKey">証憑キー</param>
        private void RedrawImage(string shohyoKey)
        {
            foreach (UcImage thumb in _thumbs)
            {
                if (thumb.DrSyohyo.Uuid == shohyoKey)
                {
                    thumb.Action(E_ACTION.INIT_SHOW);
                    break;
                }
            }
            if (img証憑.DrSyohyo != null && 
                img証憑.DrSyohyo.Uuid == shohyoKey)
            {
                img証憑.Action(E_ACTION.INIT_SHOW);
            }
        }

        /// <summary>
        /// サムネイルイメージ全体消去
        /// </summary>
        private void RemoveThumbImageControls()
        {
            // Controls are disposed before the list is cleared; the click timer is stopped and
            // lastClickSender dropped so no pending single-click step runs for a disposed
            // thumbnail.
            for (int i = _thumbs.Count - 1; i >= 0; i--)
            {
                UcImage ucImage = _thumbs[i];
                if (ucImage != null) ucImage.Dispose();
            }
            if (clickTimer != null)
            {
                clickTimer.Stop();
            }
            lastClickSender = null;
            _thumbs.Clear();
            _activeThumb = 0;
        }

        /// <summary>
        /// ActPanel MouseMove
        /// </summary>
        private void MouseMove_ActPanel(Panel ownerPanel, Panel actPanel, Point p, int side)
        {
            // Hover show/hide applies only when PanelAuto is 1; otherwise the panels stay where
            // FormInit placed them.
            if (Properties.Settings.Default.PanelAuto != 1)
            {
                return;
            }
            // While the guide line trackbar is shown, its width shifts the right-edge hot strip
            // inward.
            int vsL = (tbar証憑ライン.Visible == true ? tbar証憑ライン.Width : 0);
            int nBorderW = 5;
            Rectangle rc;
            // side 0 uses a 5-pixel strip at the owner's left edge (thumbnails), side 1 a 5-pixel
            // strip at its right edge (image).
            if (side == 0)
            {
                rc = new Rectangle(ownerPanel.Left, ownerPanel.Top, nBorderW, ownerPanel.Height);
            }
            else
            {
                rc = new Rectangle(ownerPanel.Right - nBorderW - vsL, ownerPanel.Top, nBorderW, ownerPanel.Height);
            }

            // Entering the strip shows a hidden panel beside that edge about 20 pixels above the
            // cursor, e.g. cursor Y 100 gives Top 80 when the panel fits, otherwise its bottom
            // meets the strip bottom, and Top is kept at 0 or more.
            if (p.X >= rc.Left && p.X <= rc.Right && p.Y >= rc.Top && p.Y <= rc.Bottom)
            {
                if (actPanel.Visible == false)
                {
                    if (side == 0)
                    {
                        actPanel.Left = nBorderW;
                    }
                    else
                    {
                        actPanel.Left = ownerPanel.Width - actPanel.Width - nBorderW + vsL;
                    }

                    if (p.Y + actPanel.Height - 20 <= rc.Bottom)
                    {
                        actPanel.Top = p.Y - 20;
                    }
                    else
                    {
                        actPanel.Top = rc.Bottom - actPanel.Height;
                    }

                    if (actPanel.Top < 0)
                    {
                        actPanel.Top = 0;
                    }
                    actPanel.Visible = true;
                }
                return;
            }

            // 操作パネル上ならそのまま
            if (actPanel.Visible && p.X >= actPanel.Left && p.X <= actPanel.Right && p.Y >= actPanel.Top && p.Y <= actPanel.Bottom)
            {
                return;
            }

            // OFF処理
            if (actPanel.Visible)
            {
                // Leaving both the strip and the visible panel hides it.
                actPanel.Visible = false;
            }
        }

        /// <summary>
        /// One flag serves both operation panels; MouseUp on either title clears it.
        /// </summary>
        private void ActPanel_MouseDown()
        {
            mouseDownFlg = true;
        }

        private void ActPanel_MouseUp(Panel pnl)
        {
            if (mouseDownFlg)
            {
                // The panel's top-left moves to the cursor, clamped so the whole panel stays
                // inside its parent; e.g. a 71-pixel-wide panel in a 498-pixel parent stops at X
                // 427.
                Point p = pnl.Parent.PointToClient(Cursor.Position);

                if (p.X < 0)
                {
                    p.X = 0;
                }
                if (p.Y < 0)
                {
                    p.Y = 0;
                }

                if (p.X + pnl.Width > pnl.Parent.Width)
                {
                    p.X = pnl.Parent.Width - pnl.Width;
                }
                if (p.Y + pnl.Height > pnl.Parent.Height)
                {
                    p.Y = pnl.Parent.Height - pnl.Height;
                }
                pnl.Location = p;
            }
            mouseDownFlg = false;

        }

        /// <summary>
        /// 線描画・初期化
        /// </summary>
        private void InitLine()
        {
            // When the line is off, trackbar and label are hidden but the label is kept for reuse.
            if (!_bSLineDisp)
            {
                tbar証憑ライン.Visible = false;
                if (_objLine != null)
                {
                    _objLine.Visible = false;
                }
                return;
            }

            tbar証憑ライン.Visible = true;

            // Made once, 5 pixels high and as wide as the image, anchored left and right so it
            // stretches with the image area.
            if (_objLine == null)
            {
                _objLine = new Label();
                _objLine.Top = 0;
                _objLine.Left = 0;
                _objLine.Height = 5;
                _objLine.Width = img証憑.Width;
                _objLine.BackColor = Color.Gray;
                _objLine.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
                pnl証憑画像.Controls.Add(_objLine);
            }
            _objLine.Visible = true;
            _objLine.BringToFront();
            // Restores the saved position to the trackbar; SetLine then moves the label.
            tbar証憑ライン.Value = _nLinePos;
            SetLine(0);
        }

        /// <summary>
        /// 線描画
        /// </summary>
        private void SetLine(int value)
        {
            if (!_bSLineDisp)
            {
                return;
            }

            if (_objLine == null)
            {
                return;
            }

            // value is subtracted, so -1 raises the trackbar value by 1 and moves the line up; the
            // result is clamped to 0..Maximum before being written back.
            _nLinePos = (tbar証憑ライン.Value + (-value));
            if (_nLinePos < 0)
            {
                _nLinePos = 0;
            }
            if (_nLinePos > tbar証憑ライン.Maximum)
            {
                _nLinePos = tbar証憑ライン.Maximum;
            }
            tbar証憑ライン.Value = _nLinePos;

            // Maps the value onto the trackbar height less 24 pixels, offset by 10: with height
            // 371 and Maximum 50 each step is 347 / 50 = 6.94 pixels, so value 50 puts the line at
            // Top 10 and value 0 at 10 + 347 = 357.
            double thm = (double)(tbar証憑ライン.Height - 24) / tbar証憑ライン.Maximum;
            double val = (double)(tbar証憑ライン.Maximum - tbar証憑ライン.Value);

            _objLine.Top = 10 + (int)(thm * val);
        }

        /// <summary>
        /// Shows the C_HINT_DENNO hint at the cursor for 3 seconds, using the ToolTip that
        /// SetPopHint creates during FormInit.
        /// </summary>
        private void lbl証憑番号_MouseEnter(object sender, EventArgs e)
        {
            Control obj = ((Control)sender);

            Point point = Control.MousePosition;
            Point objpoint = obj.PointToClient(point);


            _ttipTipHelp.Show(CComDef.C_HINT_DENNO, obj, objpoint, 3000);
        }

        /// <summary>
        /// ポップヒント
        /// </summary>
        private void SetPopHint()
        {
            // ToolTipオブジェクト作成
            if (_ttipTipHelp == null)
            {
                // One ToolTip is shared by the number label and the two title buttons; it is
                // created once, so repeated calls only reassign the texts.
                _ttipTipHelp = new ToolTip();

                _ttipTipHelp.AutoPopDelay = 3000;
                _ttipTipHelp.ShowAlways = false;
            }

            btn添付資料.UpTipHelp = _ttipTipHelp;
            btn添付資料.UpTipHelpComment = CComDef.C_HINT_TEMP;
            btnHelp.UpTipHelp = _ttipTipHelp;
            btnHelp.UpTipHelpComment = CComDef.C_HINT_HELP;
        }

        // サムネイルのグループ番号をA～Z、AA…の表記に変換する
        private string ToAlphabet(int columnNo)
        {
            // Turns a 0-based group index into letters; the table starts with Z because a
            // remainder of 0 stands for the 26th letter. E.g. 0 → 1 → "A"; 25 → 26, remainder 0
            // gives "Z" and quotient 1 drops to 0; 26 → 27 gives "A", then quotient 1 gives "A",
            // so "AA".
            string COLUMN_NAMES = "ZABCDEFGHIJKLMNOPQRSTUVWXY";
            string columnName = String.Empty;

            columnNo++;
            int worknum;
            do
            {
                worknum = columnNo % 26;
                columnName = COLUMN_NAMES[worknum] + columnName;
                columnNo = columnNo / 26;
                if (worknum == 0)
                {
                    columnNo--;
                }
            } while (0 < columnNo);

            return columnName;
        }

        /// <summary>
        /// Delegates used with Invoke to run these methods on the UI thread.
        /// </summary>
        private delegate void delgateAction(ACT_PARAM param);
        public delegate void DelegateStartDownloadTimerStart();
        public delegate void DelegateRestImgFile();
        public delegate List<Guid> DelegateGetNonImageList();

        private void ButtonPrev_Click(object sender, EventArgs e)
        {
            MovePagePrev();
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            MovePageNext();
        }

        /// <summary>
        /// Shows the previous page of the current join: rows with the same LeadJoin and DocKbn
        /// sorted by JunNo, the current one found by JunNo; e.g. JunNo 1, 2, 3 showing 2 moves to
        /// 1, while unjoined images and page 1 do nothing.
        /// </summary>
        private void MovePagePrev()
        {
            if (img証憑.DrSyohyo == null)
            {
                return;
            }

            DsSyohyo.DaImageRow dr = img証憑.DrSyohyo;
            if (string.IsNullOrEmpty(dr.LeadJoin))
            {
                return;
            }
            DsSyohyo.DaImageRow[] rows = this._viewDatas[0].dr.Where(r => r.LeadJoin == dr.LeadJoin && r.DocKbn == dr.DocKbn)
                .OrderBy(r => r.JunNo).ToArray();
            if (rows.Length > 1)
            {
                int indexShohyo = -1;
                for (int i = 0; i < rows.Length; i++)
                {
                    if (dr.JunNo == rows[i].JunNo)
                    {
                        indexShohyo = i;
                        break;
                    }
                }
                if (indexShohyo > 0)
                {
                    DsSyohyo.DaImageRow shohyo = rows[indexShohyo - 1];
                    DispSyohyo(shohyo);
                    // The highlight moves only when the new page has a thumbnail; a collapsed
                    // group has none for pages after the first, so the old highlight stays.
                    if (_thumbs.Any(r => r.DrSyohyo.Uuid == shohyo.Uuid))
                    {
                        foreach (var item in _thumbs)
                        {
                            item.ImageSelect(shohyo == item.DrSyohyo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of MovePagePrev toward the next JunNo; nothing happens on the last page or when
        /// the current row's JunNo is not found.
        /// </summary>
        private void MovePageNext()
        {
            if (img証憑.DrSyohyo == null)
            {
                return;
            }

            DsSyohyo.DaImageRow dr = img証憑.DrSyohyo;
            if (string.IsNullOrEmpty(dr.LeadJoin))
            {
                return;
            }
            DsSyohyo.DaImageRow[] rows = this._viewDatas[0].dr.Where(r => r.LeadJoin == dr.LeadJoin && r.DocKbn == dr.DocKbn)
                .OrderBy(r => r.JunNo).ToArray();
            if (rows.Length > 1)
            {
                int indexShohyo = -1;
                for (int i = 0; i < rows.Length; i++)
                {
                    if (dr.JunNo == rows[i].JunNo)
                    {
                        indexShohyo = i;
                        break;
                    }
                }
                if (indexShohyo != -1 && indexShohyo < rows.Length - 1)
                {
                    DsSyohyo.DaImageRow shohyo = rows[indexShohyo + 1];
                    DispSyohyo(shohyo);
                    if (_thumbs.Any(r => r.DrSyohyo.Uuid == shohyo.Uuid))
                    {
                        foreach (var item in _thumbs)
                        {
                            item.ImageSelect(shohyo == item.DrSyohyo);
                        }
                    } 
                }
            }
        }
    }
}
