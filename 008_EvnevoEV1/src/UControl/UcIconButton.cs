/*
 * Icon button built on UcButtonBase: a large label shows the icon glyph and a small label below it
 * shows the key combination. Setting UpIcon only shows the icon's enum name until SetFont loads
 * the icon font, applies UpIconSize and swaps in the glyph from GetChar. The four color properties
 * only store values, which SetActive applies to the control. Clicks on either label raise
 * ButtonClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evnevo.VM1EX.UControl
{
  /// <summary>
  /// アイコン付きのボタンのコントロール
  /// </summary>
  public partial class UcIconButton : UcButtonBase
  {
    #region プロパティ
    private E_ICON _icon;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("アイコンを指定します。")]
    public E_ICON UpIcon
    {
      get => _icon;
      set
      {
        _icon = value;
        lblIcon.Text = _icon.ToString();
      }
    }

    private Keys _funcKeys;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("ファンクションキーを指定します。[Ctrl+??]")]
    public Keys UpFuncKey
    {
      get => _funcKeys;
      set
      {
        _funcKeys = value;
        // Example: Keys.Control | Keys.S shows "Ctrl+S".
        lblFunc.Text = GetFuncKeyString(_funcKeys);
      }
    }
    private bool _dispFuncKey = true;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("ファンクションキー表示有無")]
    public bool UpDispFuncKey
    {
      get => _dispFuncKey;
      set
      {
        _dispFuncKey = value;
        lblFunc.Visible = _dispFuncKey;
      }
    }

    private int _iconSize = 20;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("アイコンのフォントサイズ")]
    public int UpIconSize
    {
      get => _iconSize;
      set
      {
        // Only stored; the new size takes effect on the next SetFont call.
        _iconSize = value;
      }
    }

    private int _fontSizeFunc = 10;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("ファンクションのフォントサイズ")]
    public int UpFontSizeFunc
    {
      get => _fontSizeFunc;
      set
      {
        _fontSizeFunc = value;
        // Keeps the current font family and changes only the size.
        var font = new Font(lblFunc.Font.FontFamily, _fontSizeFunc, FontStyle.Regular);
        lblFunc.Font = font;
      }
    }

    private bool _isActive = false;
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("選択状態")]
    public bool UpIsActive
    {
      get => _isActive;
      set
      {
        // Stores the flag without recoloring; SetActive is what changes the colors.
        _isActive = value;
      }
    }

    private Color _actForeColor = Color.CornflowerBlue;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("選択状態の背景色")]
    public Color UpActForeColor
    {
      get => _actForeColor;
      set
      {
        _actForeColor = value;
      }
    }

    private Color _actBackColor = Color.CornflowerBlue;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("選択状態の背景色")]
    public Color UpActBackColor
    {
      get => _actBackColor;
      set
      {
        _actBackColor = value;
      }
    }

    private Color _nonActForeColor = Color.Gray;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("非選択状態の背景色")]
    public Color UpNonActForeColor
    {
      get => _nonActForeColor;
      set
      {
        _nonActForeColor = value;
      }
    }
    private Color _nonActBackColor = Color.Gray;

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("非選択状態の背景色")]
    public Color UpNonActBackColor
    {
      get => _nonActBackColor;
      set
      {
        _nonActBackColor = value;
      }
    }
    #endregion

    public UcIconButton()
    {
      InitializeComponent();
      // Only the two labels forward clicks; clicks on the panel around them do not raise
      // ButtonClick.
      lblIcon.Click += BtnFnc_Click;
      lblFunc.Click += BtnFnc_Click;

      // Runs after InitializeComponent so the panel and labels added here also drive the base
      // tooltip.
      AttachAllEvents();
    }


    /// <summary>
    /// ボタンがクリックされた時に発生するイベント
    /// </summary>
    public event EventHandler ButtonClick;

    /// <summary>
    /// 外部クラスからイベントを呼び出す
    /// </summary>
    /// <param name="e">EventObject</param>
    protected virtual void OnButtonClicked(EventArgs e)
    {
      // Raised with this control as sender, whichever label was clicked.
      ButtonClick?.Invoke(this, e);
    }
    private void BtnFnc_Click(object sender, EventArgs e)
    {
      OnButtonClicked(e);
    }

    public void SetFont()
    {
      // Checked before InitFont because in design mode InitFont returns true without loading a
      // font, and Families[0] would then be read from a null collection.
      if (_designMode) return;

      if (InitFont())
      {
        var font = new Font(_fontCollection.Families[0], _iconSize, FontStyle.Regular);
        lblIcon.Font = font;

        // アイコン表示
        lblIcon.Text = GetChar(_icon);
      }
    }

    /// <summary>
    /// 押されている状態にする
    /// </summary>
    /// <param name="active"></param>
    public void SetActive(bool active)
    {
      // Also sets the UpIsActive backing field, so that property reflects the last call.
      if (active)
      {
        this.BackColor = _actBackColor;
        this.ForeColor = _actForeColor;
      }
      else
      {
        this.BackColor = _nonActBackColor;
        this.ForeColor = _nonActForeColor;
      }
      _isActive = active;
    }
  }
}
