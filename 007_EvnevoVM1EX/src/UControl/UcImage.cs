/*
 * Shows one document image from a bound DaImageRow, either as a cropped thumbnail or as a full
 * view that fits the panel and can be zoomed, rotated and nudged to an edge. GetImage picks the
 * file and falls back to a placeholder. GetCurrentImage and LoadImage keep the decoded bitmap in
 * memory. Action and SetImageSize work out _drawRectangle, and PicImage_Paint draws the image and
 * then its status overlays. Every instance shares one static list, oldest first, and one byte
 * total; once the total passes a 64 MiB estimate, the oldest instances' images are released.
 * Callers set DrSyohyo and then call Action(E_ACTION.INIT_SHOW) to lay the image out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Evnevo.VM1EX.Properties;
using Evnevo.VM1EX.SyohyoData;

namespace Evnevo.VM1EX.UControl
{
    public class UcImage : UserControl
    {
        /// <summary>画像を読み込んだ画像ファイルパス名</summary>
        private string _cacheFile;

        /// <summary>_currentImageを読み込んだ時点の画像ファイルの最終更新時刻（UTC）</summary>
        private DateTime _cacheStamp = DateTime.MinValue;

        /// <summary>_currentImageを読み込んだ時点の画像ファイルのサイズ</summary>
        private long _cacheLength;

        /// <summary>_currentImageを読み込んだ時点のロール値（回転）</summary>
        private short _cacheRoll = -1;

        /// <summary>このインスタンスが保持するキャッシュサイズ（概算バイト）</summary>
        private long _cacheBytes;

        /// <summary>表示対象の画像（<see cref="GetCurrentImage"/>で解決）</summary>
        private Image _currentImage;

        /// <summary><see cref="_currentImage"/>の実体であるMemoryStream（Imageのライフタイムに追従）</summary>
        private MemoryStream _currentStream;

        /// <summary>
        /// Scale from image pixels to drawn pixels, rebuilt from scratch on each SetImageSize call.
        /// </summary>
        private double _zoomRatio = 1.0;

        /// <summary>
        /// Target rectangle inside picImage where the bitmap is drawn; PicImage_Paint can also move
        /// its X and Y, and the move stays until the next layout.
        /// </summary>
        private Rectangle _drawRectangle;

        /// <summary>
        /// Button recorded at MouseDown, so the double-click handler can ignore clicks that are not
        /// left clicks.
        /// </summary>
        private MouseButtons _mouseButton = MouseButtons.Left;

        /// <summary>
        /// Last layout action; SetImageSize reads it to decide how _sizeRitu changes.
        /// </summary>
        private E_ACTION _action = E_ACTION.IMAGE_SIZE_FIT;

        /// <summary>
        /// Edge to snap the image to on the next paint; Action resets it to Keys.None on every
        /// call.
        /// </summary>
        private Keys _pottionKey = Keys.None;

        /// <summary>
        /// Path actually drawn: the thumbnail, the full-size file or the placeholder; empty when no
        /// row is bound.
        /// </summary>
        private string _imageFile;

        /// <summary>
        /// Location of the last MouseDown, compared with the MouseUp location to detect a drag.
        /// </summary>
        private Point _imagePoint;

        private bool _select = false;

        /// <summary>
        /// True until GetImage finds a non-empty file for the row, so a placeholder or no row both
        /// report true.
        /// </summary>
        private bool _isNoImage = true;

        /// <summary>
        /// Pixel size of the loaded bitmap after rotation, or Size.Empty when nothing loaded.
        /// </summary>
        private Size _imageSize;

        /// <summary>
        /// Static, so the icon font file is loaded once for the process and shared by every
        /// instance.
        /// </summary>
        private static PrivateFontCollection _pfc;
        private static Font _awesomeFont;

        private DsSyohyo.DaImageRow _drSyohyo;

        /// <summary>
        /// Created on first hover over a thumbnail and disposed in UcImage_Disposed.
        /// </summary>
        private ToolTip _toolTip;

        private IContainer components = null;

        internal PictureBox picImage;

        public Panel pnlMain;

        /// <summary>
        ///  PDFデータ
        /// </summary>
        [Browsable(true),
        Description("証憑管理データRow")]
        public DsSyohyo.DaImageRow DrSyohyo {
            get { return _drSyohyo; }
            // Assigning a row loads its image and size right away, but layout waits for Action.
            set
            {
                _drSyohyo = value;

                GetImage();
            }
        }

        private bool _isThumb = false;

        /// <summary>
        /// サムネイル表示
        /// </summary>
        [Browsable(true),
        Description("サムネイル表示")]
        public bool IsThumb {
            get { return _isThumb; }
            set { _isThumb = value; }
        }

        /// <summary>
        /// Zoom percentage applied on top of the fit ratio; changing it directly has no effect
        /// until SetImageSize runs again.
        /// </summary>
        private int _sizeRitu = 100;

        [Browsable(true),
        Description("表示倍率を指定します。")]
        public int SizeRitu {
            get { return _sizeRitu; }
            set { _sizeRitu = value; }
        }

        [Browsable(true),
        Description("回転（0:なし 1:90度右回転 2:180度 3:270度）")]
        public Int16 ImageRoll{
            get {
                // With no row bound the rotation reads as 0, meaning not rotated.
                return _drSyohyo == null ? (short)0 : _drSyohyo.imageRoll;
            }
            set {
                if (_drSyohyo == null)
                {
                    return;
                }

                _drSyohyo.imageRoll = value;
                // Besides updating the row, the new value is passed to CCom.SetImageRoll under the
                // row's Uuid.
                CCom.SetImageRoll(_drSyohyo.Uuid, value);
            }
        }

        [Browsable(true),
        Description("イメージファイル有無（true:イメージなし）")]
        public bool IsNoImage {
            get { return _isNoImage; }
        }


        private string _joinGroup = "";

        /// <summary>
        /// JoinGroup
        /// </summary>
        [Browsable(true),
            Description("PDF結合グループを設定します。")]
        public string JoinGroup {
            get { return _joinGroup; }
            set { _joinGroup = value; }
        }

        public UcImage()
        {
            InitializeComponent();

            // Paint and mouse handlers are attached to the inner PictureBox, because it covers the
            // panel where the clicks land.
            this.picImage.Paint += new PaintEventHandler(PicImage_Paint);
            this.picImage.Click += new EventHandler(PicImage_Click);
            this.picImage.DoubleClick += new EventHandler(PicImage_DoubleClick);
            this.picImage.MouseMove += new MouseEventHandler(PicImage_MouseMove);

            this.Disposed += new EventHandler(UcImage_Disposed);

            _action = E_ACTION.IMAGE_SIZE_FIT;
            _pottionKey = Keys.None;
            _isNoImage = true;

            // Runs on every construction, but the font loads only while the shared collection is
            // still null.
            InitializeResources();
        }

        /// <summary>
        /// 必要な静的リソースの初期化
        /// </summary>
        private void InitializeResources()
        {
            // If the font file is absent, _pfc stays null, so the next instance tries again;
            // _awesomeFont also stays null and the join icon is skipped.
            if (_pfc == null) {
                string ttfPath = Path.Combine(CCom.GetBasePath(), "Font Awesome 5 Free-Solid-900.otf");
                if (File.Exists(ttfPath))
                {
                    _pfc = new PrivateFontCollection();
                    _pfc.AddFontFile(ttfPath);
                    _awesomeFont = new Font(_pfc.Families[0], 12);
                }
            }
        }

        /// <summary>
        /// クリック時イベント
        /// </summary>
        [Description("クリック時に発生します。")]
        public event EventHandler ImageClick;

        /// <summary>
        /// クリック時
        /// </summary>
        /// <param name="e">イベントArgs</param>
        protected virtual void OnImageClicked(EventArgs e)
        {
            ImageClick?.Invoke(this, e);
        }

        /// <summary>
        /// クリック時
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベントArgs</param>
        private void PicImage_Click(object sender, EventArgs e)
        {
            OnImageClicked(e);
        }

        /// <summary>
        /// ダブルクリック時イベント
        /// </summary>
        [Description("ダブルクリック時に発生します。")]
        public event EventHandler ImageDoubleClick;

        /// <summary>
        /// ダブルクリック時
        /// </summary>
        /// <param name="e">イベントArgs</param>
        protected virtual void OnImageDoubleClicked(EventArgs e)
        {
            ImageDoubleClick?.Invoke(this, e);
        }

        /// <summary>
        /// ダブルクリック時
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベントArgs</param>
        private void PicImage_DoubleClick(object sender, EventArgs e)
        {
            // 左ボタンのみ（スクロールホイールのホイールクリックは除く）
            if (_mouseButton.Equals(MouseButtons.Left))
            {
                OnImageDoubleClicked(e);
            }
        }

        /// <summary>
        /// マウス移動時イベント
        /// </summary>
        [Description("マウス移動時に発生します。")]
        public event MouseEventHandler ImageMouseMove;

        /// <summary>
        /// マウス移動時
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected virtual void OnImageMouseMove(MouseEventArgs e)
        {
            ImageMouseMove?.Invoke(this, e);
        }

        /// <summary>
        /// マウス移動時
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">MouseEventArgs</param>
        private void PicImage_MouseMove(object sender, MouseEventArgs e)
        {
            OnImageMouseMove(e);
        }

        /// <summary>
        /// 右クリックでのスクロール
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">MouseEventArgs</param>
        private void PicImage_MouseUp(object sender, MouseEventArgs e)
        {
            // Thumbnails fill their panel, so drag-to-edge has no meaning there.
            if (_isThumb) return;

            // A drag longer than 50 pixels on an axis snaps to that edge. Refresh paints at once,
            // so each matching direction is applied in turn. Example: a press at (100,100) and
            // release at (30,200) first paints Down, setting Y, then Left, setting X, and both
            // moves stay.
            if (e.Location.Y < _imagePoint.Y - 50)
            {
                Action(E_ACTION.IMAGE_POTITION, Keys.Up);
                picImage.Refresh();
            }

            if (e.Location.Y > _imagePoint.Y + 50)
            {
                Action(E_ACTION.IMAGE_POTITION, Keys.Down);
                picImage.Refresh();
            }

            if (e.Location.X < _imagePoint.X - 50)
            {
                Action(E_ACTION.IMAGE_POTITION, Keys.Left);
                picImage.Refresh();
            }

            if (e.Location.X > _imagePoint.X + 50)
            {
                Action(E_ACTION.IMAGE_POTITION, Keys.Right);
                picImage.Refresh();
            }
        }

        /// <summary>
        /// マウス押下
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">MouseEventArgs</param>
        private void PicImage_MouseDown(object sender, MouseEventArgs e)
        {
            _mouseButton = e.Button;            // 決定ボタン種別
            // Saved for the MouseUp drag check and the left-only double-click filter.
            _imagePoint = e.Location;           // 下位置を取得
        }

        /// <summary>
        /// イメージ表示
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <param name="e">PaintEventArgs</param>
        private void PicImage_Paint(object sender, PaintEventArgs e)
        {
            if (string.IsNullOrEmpty(_imageFile))
            {
                // With nothing to show, the PictureBox shrinks to zero size, which also hides the
                // overlays below.
                this.picImage.Location = new Point();
                this.picImage.Size = new Size();
                return;
            }

            // May reload from disk here if the rotation or file changed since the last load.
            Image newImage = GetCurrentImage();

            // Edge snapping changes _drawRectangle itself, not a copy, so the new position lasts
            // across later paints. Right and Down give a negative offset when the image is larger
            // than the panel, which shows its far side.
            switch (_pottionKey)
            {
                case Keys.Right:    _drawRectangle.X = pnlMain.ClientRectangle.Width - _drawRectangle.Width;    break;
                case Keys.Left:     _drawRectangle.X = 0;                                   break;
                case Keys.Up:       _drawRectangle.Y = 0;                                   break;
                case Keys.Down:     _drawRectangle.Y = pnlMain.ClientRectangle.Height - _drawRectangle.Height;  break;
            }

            if (newImage != null)
            {
                // Thumbnails are scaled down a lot, so they use bicubic sampling; TileFlipXY makes
                // the samples at the edges come from mirrored pixels instead of the background.
                if (_isThumb)
                {
                    InterpolationMode prevInterpolation = e.Graphics.InterpolationMode;
                    PixelOffsetMode prevPixelOffset = e.Graphics.PixelOffsetMode;

                    e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    using (ImageAttributes attr = new ImageAttributes())
                    {
                        attr.SetWrapMode(WrapMode.TileFlipXY);

                        e.Graphics.DrawImage(
                            newImage,
                            _drawRectangle,
                            0, 0,
                            newImage.Width, newImage.Height,
                            GraphicsUnit.Pixel,
                            attr
                        );
                    }

                    // Restored so the overlays below draw with the Graphics' earlier settings.
                    e.Graphics.PixelOffsetMode = prevPixelOffset;
                    e.Graphics.InterpolationMode = prevInterpolation;
                }
                else {
                    // The full view uses the default quality, stretching the image into
                    // _drawRectangle.
                    e.Graphics.DrawImage(newImage, _drawRectangle);
                }
            }

            // 色
            Rectangle r = new Rectangle(0, 0, picImage.Width, picImage.Height);
            // An alpha of 20 gives a faint status tint across the whole PictureBox; Transparent
            // means no tint.
            Color col = GetDispColor();
            if (col != Color.Transparent)
            {
                using (SolidBrush br = new SolidBrush(Color.FromArgb(20, col)))
                {
                    e.Graphics.CompositingQuality =
                       CompositingQuality.GammaCorrected;
                    e.Graphics.FillRectangle(br, r);
                }
            }

            // 選択
            if (_select)
            {
                // Selection is drawn as a 5-pixel frame around the PictureBox bounds.
                using (Pen pen = new Pen(Color.FromArgb(255, CComDef.C_IMG_COLOR_SELECT_WAKU), 5))
                {
                    e.Graphics.CompositingQuality =
                        CompositingQuality.GammaCorrected;
                    e.Graphics.DrawRectangle(pen, r);
                }
            }

            // デバック
            if (Settings.Default.Debug && _drSyohyo != null)
            {
                Font makeFont;
                if (_isThumb)
                {
                    makeFont = new Font("MS UI Gothic", 12, FontStyle.Bold);
                }
                else
                {
                    makeFont = new Font("MS UI Gothic", 12, FontStyle.Bold);
                }
                string sStatus = "";
                switch ((E_SYOHYO_STATUS)_drSyohyo.status)
                {
                    case E_SYOHYO_STATUS.NONE:      sStatus = "未紐付"; break;
                    case E_SYOHYO_STATUS.DECIDE:    sStatus = "確定"; break;
                    case E_SYOHYO_STATUS.KARI_DECIDE:   sStatus = "仮紐付"; break;
                    case E_SYOHYO_STATUS.KARI_CAN:  sStatus = "仮紐付解除"; break;
                }
                string DebugMsg = string.Format("{0}:{1}\n{2}", _drSyohyo.EviNo, sStatus, _drSyohyo.Uuid);

                e.Graphics.DrawString(DebugMsg, makeFont, Brushes.Blue, 0, 0);
                // The font is built on each paint, so it is disposed right after use.
                makeFont.Dispose();
            }

            // JoinInfo is read as "n/…". A value with no '/' or with a first part of 1 draws the
            // icon glyph at (3,5); any other number gives an aqua wash with alpha 60. A first part
            // that is not numeric makes int.Parse throw.
            if (_isThumb && _drSyohyo != null && _drSyohyo.JoinInfo != "")
            {
                string[] sJoin = _drSyohyo.JoinInfo.Split('/');

                if (sJoin.Length < 2 || int.Parse(sJoin[0]) == 1)
                {
                    if (_awesomeFont != null)
                    {
                        using (var fontBrush = new SolidBrush(Color.Blue))
                        {
                            var faChar = char.ConvertFromUtf32(int.Parse("f5fd", NumberStyles.HexNumber));
                            e.Graphics.DrawString(faChar, _awesomeFont, fontBrush, new Point(3, 5));
                        }
                    }
                }
                else
                {
                    using (SolidBrush br = new SolidBrush(Color.FromArgb(60, Color.Aqua)))
                    {
                        e.Graphics.CompositingQuality =
                           CompositingQuality.GammaCorrected;
                        e.Graphics.FillRectangle(br, r);
                    }
                }
            }
        }

        /// <summary>
        /// サイズ変更
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">EventArgs</param>
        private void UcImage_Resize(object sender, EventArgs e)
        {
            // resize=true reapplies the current zoom percentage without stepping it up or down
            // again.
            SetImageSize(true);
        }

        /// <summary>
        /// コントロール上にしばらくポインター (マウス ポインターなど) があるときに発生します。
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">EventArgs</param>
        private void PicImage_MouseHover(object sender, EventArgs e)
        {
            if (_isThumb)
            {
                // One ToolTip per instance is reused on each hover; the text is set only for rows
                // that have JoinInfo.
                if (_toolTip == null) _toolTip = new ToolTip();
                ToolTip tt = _toolTip;
                if (_drSyohyo != null && _drSyohyo.JoinInfo != "")
                {
                    tt.SetToolTip(picImage, _drSyohyo.EviNo + "\n" + "結合先 " + _drSyohyo.LeadJoin);
                }
            }
        }

        /// <summary>
        /// アクション実行
        /// </summary>
        /// <param name="action">アクションタイプ</param>
        /// <param name="param">アクションによるリターン値（移動先キー）</param>
        public void Action(E_ACTION action, object param = null)
        {
            // Every action drops any pending edge snap; only IMAGE_POTITION sets a new one.
            _pottionKey = Keys.None;

            switch (action)
            {
                // 初期表示
                case E_ACTION.INIT_SHOW:
                    _action = E_ACTION.INIT_SHOW;
                    picImage.Image = null;
                    if (_drSyohyo != null)
                    {
                        // Reloads the file and _imageSize, since the row may have changed since it
                        // was assigned.
                        GetImage();

                        // ドロー領域設定
                        if (!string.IsNullOrEmpty(_imageFile))
                        {
                            // Starts at the image's own size; SetImageSize then replaces the size
                            // and position.
                            _drawRectangle = new Rectangle(0, 0, _imageSize.Width, _imageSize.Height);
                        }
                    }
                    else
                    {
                        // No row: just repaint, with no layout.
                        picImage.Invalidate();
                        return;
                    }

                    if (_isThumb)
                    {
                        // Thumbnails fill the panel; the full view keeps a manual size so the
                        // panel can scroll.
                        picImage.Dock = DockStyle.Fill;
                    }
                    SetImageSize(false);
                    break;

                // 右回転
                case E_ACTION.IMAGE_ROLL_RIGHT:
                    _action = E_ACTION.IMAGE_ROLL_RIGHT;

                    // Each assignment goes through the setter. Example: roll 3 becomes 4, then 4 %
                    // 4 gives 0, so four turns return to the original.
                    ImageRoll += 1;

                    ImageRoll %= 4;
                    // The roll no longer matches _cacheRoll, so the image is reloaded and rotated,
                    // and _imageSize takes the new width and height.
                    GetImage();
                    
                    SetImageSize(false);
                    break;

                // 縮小
                case E_ACTION.IMAGE_SIZE_DOWN:
                    _action = E_ACTION.IMAGE_SIZE_DOWN;

                    SetImageSize(false);
                    break;

                // 拡大
                case E_ACTION.IMAGE_SIZE_UP:
                    _action = E_ACTION.IMAGE_SIZE_UP;

                    SetImageSize(false);
                    break;

                // 幅優先
                case E_ACTION.IMAGE_SIZE_FIT:
                    _action = E_ACTION.IMAGE_SIZE_FIT;

                    SetImageSize(false);
                    break;

                // 位置
                case E_ACTION.IMAGE_POTITION:
                    // param must hold a boxed Keys value; the snap happens during the next paint.
                    _pottionKey = (Keys)param;
                    picImage.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// コントロールを選択
        /// </summary>
        /// <param name="select">true:選択時する</param>
        public void ImageSelect(bool select)
        {
            // An unchanged selection returns early, so there is no border change and no repaint.
            if (_select == select)
            {
                return;
            }

            _select = select;
            if (select)
            {
                BorderStyle = BorderStyle.FixedSingle; 
            }
            else
            {
                BorderStyle = BorderStyle.None;
            }
            picImage.Invalidate();
        }

        /// <summary>
        /// 画像の表示サイズ調整
        /// </summary>
        private void SetImageSize(bool resize = false)
        {
            // No row, or no full-size file name, means no layout; the thumbnail path is not
            // checked here.
            if (_drSyohyo == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(_drSyohyo.FileName))
            {
                return;
            }
            
            // サムネイル
            if (IsThumb)
            {
                // Thumbnails use the larger ratio, so the image covers the panel and is cropped at
                // the right or bottom. Example: a 100x100 panel and a 200x400 image give ratios
                // 0.5 and 0.25; 0.5 is used, so the drawn size is 100x200.
                double rateX = (double)this.pnlMain.ClientRectangle.Width / _imageSize.Width;
                double rateY = (double)this.pnlMain.ClientRectangle.Height / _imageSize.Height;
                
                this._zoomRatio = rateX;
                if (rateX < rateY)
                {
                    this._zoomRatio = rateY;
                }

                _drawRectangle.Location = new Point(0, 0);
                _drawRectangle.Width = (int)Math.Truncate(_imageSize.Width * _zoomRatio); ;
                _drawRectangle.Height = (int)Math.Truncate(_imageSize.Height * _zoomRatio);

                picImage.Invalidate();
                return;
            }


            // Fit to width first, then fall back to height if the scaled height overflows.
            // Example: a 400x300 panel and an 800x1000 image give 0.5, but 500 > 300, so the ratio
            // becomes 0.3.
            this._zoomRatio = (double)this.pnlMain.ClientRectangle.Width / _imageSize.Width;
            if (this.pnlMain.ClientRectangle.Height < (int)Math.Round(_imageSize.Height * this._zoomRatio)){
                this._zoomRatio = (double)this.pnlMain.ClientRectangle.Height / _imageSize.Height ;
            }

            // Scrolling goes back to the top-left so the new layout is not shown offset.
            pnlMain.AutoScrollPosition = new Point();

            switch (_action)
            {
                case E_ACTION.INIT_SHOW:
                case E_ACTION.IMAGE_ROLL_RIGHT:
                case E_ACTION.IMAGE_SIZE_FIT:
                    // These actions keep the current percentage; at 100 the fit ratio is
                    // unchanged.
                    _zoomRatio = _zoomRatio * (_sizeRitu / 100.0);
                    break;

                // 縮小
                case E_ACTION.IMAGE_SIZE_DOWN:
                    if (!resize)
                    {
                        // Steps down by C_UP_RITU but never below C_SIZE_MIN; when resizing, the
                        // step is skipped and the stored percentage is reused.
                        int val = _sizeRitu - CComDef.C_UP_RITU;
                        if (val < CComDef.C_SIZE_MIN)
                        {
                            val = CComDef.C_SIZE_MIN;
                        }
                        _sizeRitu = val;
                    }
                    _zoomRatio = _zoomRatio * (_sizeRitu / 100.0);
                    break;

                // 拡大
                case E_ACTION.IMAGE_SIZE_UP:
                    if (!resize)
                    {
                        // Steps up by C_UP_RITU, capped at C_SIZE_MAX.
                        int val = _sizeRitu + CComDef.C_UP_RITU;
                        if (val > CComDef.C_SIZE_MAX)
                        {
                            val = CComDef.C_SIZE_MAX;
                        }
                        _sizeRitu = val;
                    }
                    _zoomRatio = _zoomRatio * (_sizeRitu / 100.0);
                    break;

                case E_ACTION.IMAGE_ROLL_LEFT:
                    break;
            }

            // 画像サイズ
            _drawRectangle.Width = (int)Math.Truncate(_imageSize.Width * _zoomRatio) - 10;
            _drawRectangle.Height = (int)Math.Truncate(_imageSize.Height * _zoomRatio) - 10;

            Point point = new Point();
            point.X = 0;
            point.Y = 0;
            picImage.Location = point;

            _drawRectangle.X = 0;
            if (_drawRectangle.Width < pnlMain.ClientRectangle.Width)
            {
                // A smaller image is centred and the PictureBox takes the panel size. Example:
                // (400/2) − (230/2) = 85.
                _drawRectangle.X = (int)Math.Round(pnlMain.ClientRectangle.Width / 2.0) - (int)Math.Round(_drawRectangle.Width / 2.0);
                picImage.Width = pnlMain.ClientRectangle.Width;

            }
            else
            {
                // A larger image makes the PictureBox as big as the drawing, so the AutoScroll
                // panel shows scrollbars.
                picImage.Width = _drawRectangle.Width;
            }
            
            _drawRectangle.Y = 0;
            if (_drawRectangle.Height < pnlMain.ClientRectangle.Height)
            {
                // Same rule vertically. Example: (300/2) − (290/2) = 5.
                _drawRectangle.Y = (int)Math.Round(pnlMain.ClientRectangle.Height / 2.0) - (int)Math.Round(_drawRectangle.Height / 2.0);
                picImage.Height = pnlMain.ClientRectangle.Height;
            }
            else { 
                picImage.Height = _drawRectangle.Height;
            }

            picImage.Invalidate();
        }

        /// <summary>
        /// 表示カラー取得
        /// </summary>
        private Color GetDispColor()
        {
            // Maps the row status to a tint colour; no row or an unknown status both use the NONE
            // colour.
            if (_drSyohyo == null)
                return CComDef.C_IMG_COLOR_NONE;

            switch (_drSyohyo.status)
            {
                case (int)E_SYOHYO_STATUS.NONE:
                    return CComDef.C_IMG_COLOR_NONE;
                case (int)E_SYOHYO_STATUS.DECIDE:
                    return CComDef.C_IMG_COLOR_DECIDE;
                case (int)E_SYOHYO_STATUS.KARI_DECIDE:
                    return CComDef.C_IMG_COLOR_KARI_DECIDE;
                case (int)E_SYOHYO_STATUS.KARI_CAN:
                    return CComDef.C_IMG_COLOR_KARI_CAN;
                default:
                    return CComDef.C_IMG_COLOR_NONE;
            }
        }
        
        /// <summary>
        /// 画像ファイル取得
        /// </summary>
        private void GetImage()
        {
            // Thumbnail mode uses FileNameThumb, otherwise FileName.
            if (_drSyohyo != null)
            {
                if (_isThumb)
                {
                    _imageFile = _drSyohyo.FileNameThumb;
                }
                else
                {
                    _imageFile = _drSyohyo.FileName;
                }

                // イメージ無し判定

                _isNoImage = true;
                // A missing file and a zero-length file both count as no image.
                if (File.Exists(_imageFile) && new FileInfo(_imageFile).Length > 0 )
                {
                    _isNoImage = false;
                }

                if (_isNoImage)
                {
                    // The placeholder path is loaded and cached like any other file.
                    _imageFile = CCom.GetNoImageFileName();
                }

                // キャッシュEvictionポリシー ///////////////////
                //  キャッシュしてる画像イメージと異なる場合は破棄
                //
                if (_currentImage != null && _cacheFile == _imageFile && !IsSameFileStamp())
                {
                    // Only a cached copy of the same path whose timestamp or length changed on
                    // disk is dropped here; a different path is reloaded by GetCurrentImage
                    // anyway.
                    ReleaseImage();
                }

                // ★画像が存在しない場合、nullとなってしまうが
                Image image = GetCurrentImage();

                // イメージサイズ取得
                _imageSize = (image != null) ? image.Size : new Size();
            }
            else
            {
                // Unbinding clears the path and frees this instance's cache entry.
                _imageFile = "";
                ReleaseImage();
            }
        }

        /// <summary>
        /// 現在表示すべきImageを取得（キャッシュ優先）
        /// </summary>
        /// <returns>表示イメージ（取得できない場合はnull）</returns>
        private Image GetCurrentImage()
        {
            // An empty path also frees any bitmap still held.
            if (string.IsNullOrEmpty(_imageFile))
            {
                ReleaseImage();
                return null;
            }

            // The cache is keyed on path and rotation, because the rotation is baked into the
            // bitmap when it loads.
            if (_currentImage == null || _cacheFile != _imageFile || _cacheRoll != this.ImageRoll)
            {
                LoadImage();  // キャッシュ再判定
            }
            return _currentImage;
        }

        /// <summary>
        /// キャッシュに無い場合はImageをロードする（FileStreamロック回避のためメモリ上に取り込む）
        /// </summary>
        private void LoadImage()
        {
            // Frees the old bitmap and its byte count before loading, so the total never counts
            // one instance twice.
            ReleaseImage();  // 古いキャッシュを必ず破棄

            if (string.IsNullOrEmpty(_imageFile))
            {
                return;
            }

            MemoryStream stream = null;
            Image image = null;
            try
            {
                FileInfo info = new FileInfo(_imageFile);
                if (!info.Exists)
                {
                    return;
                }

                // The whole file is read into memory, so the file stays unlocked on disk. The
                // stream is kept in _currentStream because a GDI+ Image made from a stream needs
                // that stream for its whole life.
                stream = new MemoryStream(File.ReadAllBytes(_imageFile));
                image = Image.FromStream(stream);
                if (this.ImageRoll > 0)
                {
                    // Rolls 1 to 3 match RotateFlipType's 90°, 180° and 270° clockwise rotations
                    // without a flip.
                    image.RotateFlip((RotateFlipType)this.ImageRoll);
                }

                // The fields are set only after decoding and rotation succeed, so a failure leaves
                // no half-filled cache.
                _currentStream = stream;
                _currentImage = image;
                _cacheFile = _imageFile;
                _cacheStamp = info.LastWriteTimeUtc;
                _cacheLength = info.Length;
                _cacheRoll = this.ImageRoll;

                // キャッシュサイズ見積（デコード後ピクセル＋圧縮バイト）
                _cacheBytes = ((long)image.Width * image.Height * 4) + stream.Length;
                // Estimated size is width×height×4 plus the file bytes; a 1000x1000 image from a
                // 200,000-byte file counts as 4,200,000. The instance goes to the end of the list,
                // which marks it as newest.
                lock (_cacheList)
                {
                    _cacheList.Add(this);
                    _cacheTotalBytes = _cacheTotalBytes + _cacheBytes;
                    // Evicts other instances, oldest first, until the total is back under the
                    // limit; the image just loaded is never evicted here.
                    TrimCache(this);  // 上限超過分を古い順に解放（自分自身は保護）
                }
            }
            catch (Exception ex)
            {
                // On a decode or read failure, the partial objects are disposed and the error is
                // logged; the caller then sees a null image.
                if (image != null) image.Dispose();
                if (stream != null) stream.Dispose();
                ReleaseImage();
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// キャッシュを破棄しImage/MemoryStreamのネイティブリソースを解放
        /// </summary>
        private void ReleaseImage()
        {
            lock (_cacheList)
            {
                // Bytes are subtracted only if this instance was still listed, so a repeated
                // release has no further effect; the total is clamped at zero.
                if (_cacheList.Remove(this))
                {
                    _cacheTotalBytes = _cacheTotalBytes - _cacheBytes;
                    if (_cacheTotalBytes < 0) _cacheTotalBytes = 0;
                }
                _cacheBytes = 0;

                if (_currentImage != null)
                {
                    _currentImage.Dispose();
                    _currentImage = null;
                }
                if (_currentStream != null)
                {
                    _currentStream.Dispose();
                    _currentStream = null;
                }
                _cacheFile = null;
                _cacheStamp = DateTime.MinValue;
                _cacheLength = 0;
                // −1 never matches a roll of 0 to 3, so the next GetCurrentImage always reloads.
                _cacheRoll = -1;
            }
        }

        /// <summary>
        /// キャッシュ総量が上限を超えている間、古い順に解放する
        /// </summary>
        /// <param name="keep">解放対象から除外するインスタンス（読み込み中のもの）</param>
        private static void TrimCache(UcImage keep)
        {
            // _cacheListは追加順（古い順）で保持されているため先頭から解放する
            while (_cacheTotalBytes > C_CACHE_MAX_BYTES && _cacheList.Count > 0)
            {
                // Each ReleaseImage removes its target from the list, so the loop always moves
                // forward. Example: if keep is at index 0 and another instance at index 1, index 1
                // is freed.
                UcImage target = _cacheList[0];
                if (ReferenceEquals(target, keep))
                {
                    // Stops when only the protected instance is left, even if the total still
                    // exceeds the limit.
                    if (_cacheList.Count == 1) break;  // 解放対象が自分しかいない
                    target = _cacheList[1];
                }
                target.ReleaseImage();
            }
        }

        /// <summary>
        /// キャッシュ読み込み後にファイルが差し替わったかを判定（最終更新時刻・サイズ比較）
        /// </summary>
        private bool IsSameFileStamp()
        {
            try
            {
                FileInfo info = new FileInfo(_imageFile);
                // A missing file, a different UTC write time or a different length all count as
                // changed; an exception also returns false, which forces eviction.
                return info.Exists
                    && info.LastWriteTimeUtc == _cacheStamp
                    && info.Length == _cacheLength;
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// 使用画像ファイルキャッシュ（追加順＝古い順で保持。削除ではなく解放を行う）
        /// </summary>
        private static readonly List<UcImage> _cacheList = new List<UcImage>();

        /// <summary>
        /// Imageキャッシュの上限概算（バイト）
        /// </summary>
        private const long C_CACHE_MAX_BYTES = 64L * 1024 * 1024;

        /// <summary>
        /// 全Image/MemoryStreamキャッシュの合計サイズ（概算バイト）
        /// </summary>
        private static long _cacheTotalBytes = 0;

        /// <summary>
        /// dispose
        /// </summary>
        private void UcImage_Disposed(object sender, EventArgs e)
        {
            // Removes this control from the static cache list, which would otherwise keep the
            // disposed control and its bitmap.
            ReleaseImage();
            _toolTip?.Dispose();
            _toolTip = null;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the image cache is freed by the
            // Disposed handler.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッド
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new Panel();
            this.picImage = new PictureBox();
            this.pnlMain.SuspendLayout();
            ((ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Controls.Add(this.picImage);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Margin = new Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(100, 100);
            this.pnlMain.TabIndex = 0;
            this.pnlMain.MouseMove += new MouseEventHandler(this.PicImage_MouseMove);
            // 
            // picImage
            // 
            this.picImage.BackColor = Color.Transparent;
            this.picImage.Location = new Point(16, 14);
            this.picImage.Margin = new Padding(0);
            this.picImage.Name = "picImage";
            this.picImage.Size = new Size(71, 67);
            this.picImage.TabIndex = 1;
            this.picImage.TabStop = false;
            this.picImage.MouseDown += new MouseEventHandler(this.PicImage_MouseDown);
            this.picImage.MouseHover += new EventHandler(this.PicImage_MouseHover);
            this.picImage.MouseMove += new MouseEventHandler(this.PicImage_MouseMove);
            this.picImage.MouseUp += new MouseEventHandler(this.PicImage_MouseUp);
            // 
            // UcImage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Margin = new Padding(0);
            this.Name = "UcImage";
            this.Size = new Size(100, 100);
            this.Resize += new EventHandler(this.UcImage_Resize);
            this.pnlMain.ResumeLayout(false);
            ((ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
