/*
 * A clickable button made of a filled text label and a smaller function-key caption docked below
 * it. Clicks on either label raise one ButtonClick event. The public properties update the labels
 * as soon as they are set, and SetActive switches between two colour schemes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evnevo.VM1EX.UControl
{
    /// <summary>
    /// ボタン
    /// </summary>
    public class UcTextButton : UcButtonBase
    {
        private string _text;

        private bool _dispFuncKey = true;

        /// <summary>
        /// Shortcut key; the caption shows GetFuncKeyString's text for it.
        /// </summary>
        private Keys _funcKeys;

        private int _fontSizeText = 20;

        private int _fontSizeFunc = 20;

        private IContainer components = null;

        private Panel pnlMain;

        private Label lblText;

        private Label lblFunc;

        /// <summary>
        /// ボタンテキスト
        /// </summary>
        [Browsable(true),
        Description("テキストを指定します。")]
        public string UpText {
            get { return _text; }
            set {
                _text = value;
                // The label updates at once, even after the control is shown.
                lblText.Text = _text;
            }
        }

        /// <summary>
        /// ボタンファンクションキー
        /// </summary>
        [Browsable(true),
        Description("ファンクションキーを指定します。[Ctrl+??]")]
        public Keys UpFuncKey
        {
            get { return _funcKeys; }
            set
            {
                _funcKeys = value;
                // Only the caption changes; this setter does not bind any key.
                lblFunc.Text = GetFuncKeyString(_funcKeys);
            }
        }

         /// <summary>
        /// ファンクションキー表示
        /// </summary>
        [Browsable(true),
        Description("ファンクションキー表示")]
        public bool UpDispFuncKey
        {
            get { return _dispFuncKey; }
            set{
                this._dispFuncKey = value;
                // Hiding the caption lets lblText, which is docked Fill, take the freed height.
                lblFunc.Visible = _dispFuncKey;
            }
        }

        /// <summary>
        /// アイコンのフォントサイズ
        /// </summary>
        [Browsable(true),
        Description("アイコンのフォントサイズ")]
        public int UpFontSizeText
        {
            get { return _fontSizeText; }
            set { _fontSizeText = value; }
        }

        /// <summary>
        /// ファンクションのフォントサイズ
        /// </summary>
        [Browsable(true),
        Description("ファンクションのフォントサイズ")]
        public int UpFontSizeFunc
        {
            get { return _fontSizeFunc; }
            set
            {
                _fontSizeFunc = value;
                // Builds a new Font that keeps the family, style and GDI charset and changes only
                // the size in points.
                lblFunc.Font = new Font(lblFunc.Font.FontFamily, _fontSizeFunc, lblFunc.Font.Style, GraphicsUnit.Point, lblFunc.Font.GdiCharSet);
            }
        }

        /// <summary>
        /// 貼り付け先コントロールのコンストラクタ
        /// </summary>
        public UcTextButton()
        {
            InitializeComponent();

            // ラベルイベント
            lblText.Click += new EventHandler(BtnFnc_Click);
            // The labels cover the panel, so both route their clicks to one handler, and a click
            // anywhere raises ButtonClick.
            lblFunc.Click += new EventHandler(BtnFnc_Click);


            AttachAllEvents();

            // Applies the default of true, so the caption shows until UpDispFuncKey is set.
            lblFunc.Visible = _dispFuncKey;
        }


        /// <summary>
        /// クリック時イベント
        /// </summary>
        [Description("クリック時に発生します。")]
        public event EventHandler ButtonClick;

        /// <summary>
        /// クリック時
        /// </summary>
        /// <param name="e">イベントArgs</param>
        protected virtual void OnButtonClicked(EventArgs e)
        {
            ButtonClick?.Invoke(this, e);
        }

        /// <summary>
        /// クリック
        /// </summary>
        /// <param name="sender">送信オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void BtnFnc_Click(object sender, EventArgs e)
        {
            OnButtonClicked(e);
        }

        /// <summary>
        /// ボタンの見た目切り替え
        /// </summary>
        /// <param name="active">true:選択時</param>
        public void SetActive(bool active)
        {
            if (active)
            {
                // Active shows CornflowerBlue, inactive shows Gray; the text is white in both.
                this.BackColor = Color.CornflowerBlue;
                this.ForeColor = Color.White;
            }
            else
            {
                this.BackColor = Color.Gray;
                this.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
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
            this.lblText = new Label();
            this.lblFunc = new Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = Color.Transparent;
            this.pnlMain.Controls.Add(this.lblText);
            this.pnlMain.Controls.Add(this.lblFunc);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Margin = new Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(150, 54);
            this.pnlMain.TabIndex = 2;
            // 
            // lblText
            // 
            this.lblText.Dock = DockStyle.Fill;
            this.lblText.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblText.Location = new Point(0, 0);
            this.lblText.Margin = new Padding(0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(150, 38);
            this.lblText.TabIndex = 6;
            this.lblText.Text = "Text";
            this.lblText.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblFunc
            // 
            this.lblFunc.Dock = DockStyle.Bottom;
            this.lblFunc.Font = new Font("MS UI Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblFunc.Location = new Point(0, 38);
            this.lblFunc.Margin = new Padding(0);
            this.lblFunc.Name = "lblFunc";
            this.lblFunc.Size = new Size(150, 16);
            this.lblFunc.TabIndex = 5;
            this.lblFunc.Text = "Key";
            this.lblFunc.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UcTextButton
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "UcTextButton";
            this.Size = new Size(150, 54);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
