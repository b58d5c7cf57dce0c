/*
 * Base user control that gives derived buttons an icon font, icon code points, key-combination
 * text and a delayed tooltip. The constructor picks one of two font files by operating-system
 * version. InitFont later loads that file once into a PrivateFontCollection, and GetChar returns
 * the glyph for an E_ICON, with two icons mapped differently per font file. Mouse enter, move and
 * leave on the control and its children go to one set of handlers. Entering starts a timer, and
 * after 5 s UpTipHelpComment is shown unless the pointer has left the client area. Derived classes
 * call AttachAllEvents after adding their own children so those children are covered.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Evnevo.VM1EX.UControl
{
  /// <summary>
  /// ボタンのベースコントロール
  /// </summary>
  public partial class UcButtonBase : UserControl
  {
    private const string _fontAwesome4 = "fontawesome-webfont.ttf";
    private const string _fontAwesome5 = "Font Awesome 5 Free-Solid-900.otf";
    /// <summary>
    /// Chosen once in the constructor; it decides both the file InitFont loads and the code points
    /// GetChar uses for two icons.
    /// </summary>
    private string _fontName = "";

    /// <summary>
    /// Null until InitFont loads a font, and set back to null if the file is missing; it is
    /// disposed with the control.
    /// </summary>
    public PrivateFontCollection _fontCollection;
    /// <summary>
    /// When set, InitFont reports success without loading any font.
    /// </summary>
    public bool _designMode;

    private Timer _tipTimer;
    private Point _lastMousePos;
    /// <summary>
    /// Set when the timer fires, so the tooltip is shown at most once per mouse entry.
    /// </summary>
    private bool _mouseStopped;

    #region プロパティ
    private string _tipHelpComment;
    public string UpTipHelpComment { get => _tipHelpComment; set => _tipHelpComment = value; }

    private ToolTip _tipHelp;
    public ToolTip UpTipHelp { get => _tipHelp; set => _tipHelp = value; }

    #endregion

    public UcButtonBase()
    {
      // Set before InitializeComponent so that GetChar and InitFont always see a chosen file.
      _fontName = GetFontName();
      InitializeComponent();

      _tipTimer = new Timer();
      _tipTimer.Interval = 5000;
      _tipTimer.Tick += TipTimer_Tick;
      // The timer and font collection are not designer components, so they are freed here when the
      // control is disposed.
      this.Disposed += (s, e) =>
      {
        _tipTimer.Stop();
        _tipTimer.Dispose();
        _fontCollection?.Dispose();
      };

      AttachEvents(this);
    }

    private void AttachEvents(Control parent)
    {
      // 再帰的に子を含む全てのコントロールにイベントをアタッチ
      parent.MouseEnter += (s, e) => OnMouseEnterControl(this, EventArgs.Empty);
      // Every handler gets this control rather than the child, so hovering any child counts as
      // hovering the control.
      parent.MouseLeave += (s, e) => OnMouseLeaveControl(this, e);
      parent.MouseMove += (s, e) => OnMouseMoveControl(this, e);
      foreach (Control child in parent.Controls)
      {
        AttachEvents(child);
      }
    }

    /// <summary>
    /// 指定アイコンの指定文字を返す
    /// </summary>
    /// <param name="icon"></param>
    /// <returns></returns>
    public string GetChar(E_ICON icon)
    {
      // Code strings are parsed as hex by UnicodeToChar; NONE and unmapped icons give an empty
      // string.
      switch (icon)
      {
        case E_ICON.NONE: return "";
        case E_ICON.CLOSE: return UnicodeToChar("f057"); // 閉じる
        // This icon and the separator use a different code point for each of the two font files.
        case E_ICON.DENPYO_FILE: return _fontName == _fontAwesome4 ? UnicodeToChar("f0f6") : UnicodeToChar("f570"); // 証票ファイル
        case E_ICON.ATTACH_FILE: return UnicodeToChar("f0c6"); // 証憑ファイル
        case E_ICON.HELP: return UnicodeToChar("f059"); // ヘルプ
        case E_ICON.SIZE_UP: return UnicodeToChar("f00e"); // 拡大
        case E_ICON.SIZE_DOWN: return UnicodeToChar("f010"); // 縮小
        case E_ICON.SIZE_UP_THUMB: return UnicodeToChar("f0fe"); // 拡大（サムネ）
        case E_ICON.SIZE_DOWN_THUMB: return UnicodeToChar("f146"); // 縮小（サムネ）
        case E_ICON.ROLL_RIGHT: return UnicodeToChar("f021"); // 回転
        case E_ICON.PIN_UP: return UnicodeToChar("f08d"); // ピン留め
        case E_ICON.LINK: return UnicodeToChar("f0c1"); // リンク
        case E_ICON.LINK_NONE: return UnicodeToChar("f127"); // 切離し
        case E_ICON.COMMENT: return UnicodeToChar("f075"); // コメント
        case E_ICON.PAGE_LEFT: return UnicodeToChar("f104"); // ページ左
        case E_ICON.PAGE_RIGHT: return UnicodeToChar("f105"); // ページ右
        case E_ICON.SLINE: return _fontName == _fontAwesome4 ? UnicodeToChar("f068") : UnicodeToChar("f545"); // 区切線
        default: return "";
      }
    }

    /// <summary>
    /// フォント情報をセットする
    /// </summary>
    /// <returns></returns>
    public bool InitFont()
    {
      try
      {
        // In design mode this returns true while _fontCollection may still be null, so callers
        // check design mode before reading Families.
        if (_designMode)
        {
          return true;
        }
        // The font is loaded once per control, and later calls reuse the collection.
        if (_fontCollection != null) return true;

        _fontCollection = new PrivateFontCollection();
        string sFile = System.IO.Path.Combine(CCom.GetBasePath(), _fontName);
        if (System.IO.File.Exists(sFile))
        {
          _fontCollection.AddFontFile(sFile);
        }
        else
        {
          // このエラーは握りつぶしてOKとする
          string s = "★[ERR]フォントファイルなし。 " + sFile;
          CLog.Instance.Out(s);
          // Clearing the collection lets a later call try the file again and keeps the null check
          // above meaningful.
          _fontCollection.Dispose();
          _fontCollection = null;
          return false;
        }
      }
      catch (Exception ex)
      {
        CLog.Instance.OutErrorMsg(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
        return false;
      }

      return true;
    }

    /// <summary>
    /// ファンクションキー文字列を取得する
    /// </summary>
    /// <param name="funcKey"></param>
    /// <returns></returns>
    public string GetFuncKeyString(Keys funcKey)
    {
      // Modifiers are added in the fixed order Ctrl, Shift, Alt and joined by "+", followed by the
      // key. Example: Keys.Control | Keys.Shift | Keys.F5 gives "Ctrl+Shift+F5", and Keys.Right
      // alone gives "→".
      string keyStr = "";
      if ((funcKey & Keys.Control) > 0) keyStr = "Ctrl";
      if ((funcKey & Keys.Shift) > 0)
      {
        if (keyStr != "") keyStr += "+";
        keyStr += "Shift";
      }
      if ((funcKey & Keys.Alt) > 0)
      {
        if (keyStr != "") keyStr += "+";
        keyStr += "Alt";
      }
      if (keyStr != "") keyStr += "+";
      // Masking off the modifier bits leaves the key code. A value with no Keys name adds nothing
      // after the prefix.
      Keys fKey = funcKey & ~Keys.Control & ~Keys.Shift & ~Keys.Alt;
      switch (fKey)
      {
        case Keys.Left: keyStr += "←"; break;
        case Keys.Right: keyStr += "→"; break;
        default: keyStr += Enum.GetName(typeof(Keys), fKey); break;
      }

      return keyStr;
    }

    /// <summary>
    /// Call this after child controls have been added, so they too route mouse events to the
    /// tooltip logic.
    /// </summary>
    public void AttachAllEvents()
    {
      AttachEvents(this);
    }

    private string UnicodeToChar(string unicode)
    {
      // Example: "f057" parses to 0xF057 (61527) and converts to a one-character string.
      int code = int.Parse(unicode, NumberStyles.HexNumber);
      return char.ConvertFromUtf32(code);
    }

    private string GetFontName()
    {
      // Major version 6 with minor below 3, or any major version below 6, selects the first file.
      // Version 6.3 and any higher version select the second.
      OperatingSystem os = System.Environment.OSVersion;
      if (os.Version.Major == 6)
      {
        if (os.Version.Minor < 3)
        {
          return _fontAwesome4;
        }
        else
        {
          return _fontAwesome5;
        }
      }
      else if (os.Version.Major > 6)
      {
        return _fontAwesome5;
      }
      else
      {
        return _fontAwesome4;
      }
    }

    private void OnMouseEnterControl(object sender, EventArgs e)
    {
      // マウスポインタが子コントロールに移動したときのイベント
      if (_tipHelp == null || string.IsNullOrEmpty(_tipHelpComment)) return;

      // Each entry restarts the 5 s countdown and allows one more tooltip.
      _mouseStopped = false;
      _lastMousePos = this.PointToClient(Control.MousePosition);
      _tipTimer.Stop();
      _tipTimer.Start();
    }
    private void OnMouseMoveControl(object sender, MouseEventArgs e)
    {
      // 子コントロールでマウス移動が発生 → 親にも伝える
      _lastMousePos = this.PointToClient(Control.MousePosition);
    }
    private void OnMouseLeaveControl(object sender, EventArgs e)
    {
      // Moving from a child onto the control also raises MouseLeave; checking the pointer position
      // ignores that case so the countdown keeps running.
      Point mouse = this.PointToClient(Control.MousePosition);

      // まだ自身の Rectangle 内にいるなら無視
      if (this.ClientRectangle.Contains(mouse))
      {
        return;
      }

      _tipTimer.Stop();
      if (_tipHelp != null)
      {
        _tipHelp.Hide(this);
      }
    }
    private void TipTimer_Tick(object sender, EventArgs e)
    {
      // Stopped before showing, so the timer does not fire again every 5 s.
      _tipTimer.Stop();

      if (_mouseStopped) return;

      _mouseStopped = true;
      if (_tipHelp != null && !string.IsNullOrEmpty(_tipHelpComment))
      {
        Point mouse = this.PointToClient(Control.MousePosition);
        // Shown 10 px right of and below the pointer, for 3 s.
        _tipHelp.Show(_tipHelpComment, this, mouse.X + 10, mouse.Y + 10, 3000);
      }
    }
  }
}
