/*
 * Exposes a COM-visible object through which a caller shows a progress window over its own window
 * handle, keeps it responsive while the caller works, and closes it. ShowProgressForm creates the
 * form and stores it in _progressForm, and ProcessMessage pumps queued messages while that form
 * exists. CloseProgressForm or Term dispose the form and reset the field, so a new form can be
 * shown later.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Evnevo.DSAM.Forms;
using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.ComDef.Views
{
	/// <summary>プロジェクト共通インタフェース</summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ICommonView))]
	[ComVisible(true)]
    [Guid("88A82D3A-BB55-49B7-A605-CD0E297B0E92")]
    [ProgId("Evnevo.DSAM.ComDef.Views.CommonView.4")]
    public class CommonView : ICommonView
	{
		/// <summary>構築処理</summary>
		public CommonView()
		{
			_progressForm = null;
		}
		/// <summary>初期化処理</summary>
		/// <param name="ProductSymbolVer">派生コンポーネント製品識別文字列</param>
		public void Init(string ProductSymbolVer)
		{
		}

		/// <summary>終了時処理</summary>
		public void Term()
		{
			if (_progressForm != null)
			{
				// Term disposes without calling Close first, unlike CloseProgressForm.
				_progressForm.Dispose();
				_progressForm = null;
			}
		}
		/// <summary>進捗フォーム表示</summary>
		/// <param name="Parent">親ウィンドウのハンドル</param>
		/// <param name="Title">タイトル文字列</param>
		/// <param name="Message">テキスト文字列</param>
		public void ShowProgressForm(IntPtr Parent, string Title, string Message)
		{
			// While a form exists, further calls do nothing, so a new title or message is not
			// applied until the form is closed.
			if (_progressForm == null)
			{
				_progressForm = new ProgressForm();
				_progressForm.CanCancel = false;
				_progressForm.Text = Title;
				_progressForm.ReportProgressMessage(Message);
				// The raw handle is wrapped as IWin32Window so the form is shown owned by the
				// caller's window.
				IWin32Window parentWnd = new WindowWrapper(Parent);
				_progressForm.ParentWnd = parentWnd;
				_progressForm.Show(parentWnd);
			}
		}
		/// <summary>アプリケーションへメッセージ処理処理を引き渡す</summary>
		public void ProcessMessage()
		{
            if (_progressForm != null)
            {
                IntPtr hWnd = _progressForm.Handle;
                // The final PeekMessage argument 1 removes each message it returns. First every
                // message for the form itself is dispatched; then, for any window, every message
                // outside 0x00A0–0x0109 and 0x0200–0x020E. Messages in 0x00AA–0x0109 are never
                // removed and stay queued.
                NativeMethods.MSG msg;
                //ウィンドウメッセージの取得
                while (NativeMethods.PeekMessage(out msg, hWnd, 0, 0, 1))
                {
                    NativeMethods.TranslateMessage(ref msg);
                    NativeMethods.DispatchMessage(ref msg);
                }
                //キーボードメッセージ以外を処理する
                while (NativeMethods.PeekMessage(out msg, IntPtr.Zero, 0x0000, 0x009F, 1))
                {
                    NativeMethods.TranslateMessage(ref msg);
                    NativeMethods.DispatchMessage(ref msg);
                }
                while (NativeMethods.PeekMessage(out msg, IntPtr.Zero, 0x010A, 0x01FF, 1))
                {
                    NativeMethods.TranslateMessage(ref msg);
                    NativeMethods.DispatchMessage(ref msg);
                }
                while (NativeMethods.PeekMessage(out msg, IntPtr.Zero, 0x020F, uint.MaxValue, 1))
                {
                    NativeMethods.TranslateMessage(ref msg);
                    NativeMethods.DispatchMessage(ref msg);
                }
                //マウスメッセージのうち、プログレスフォームのウィンドウメッセージを処理する
                while (NativeMethods.PeekMessage(out msg, IntPtr.Zero, 0x00A0, 0x00A9, 1))
                {
                    // Messages in this range are removed either way, but only those addressed to
                    // the form's own handle are dispatched; those for any other handle, such as
                    // the parent window, are discarded.
                    if (msg.HWnd == hWnd)
                    {
                        NativeMethods.TranslateMessage(ref msg);
                        NativeMethods.DispatchMessage(ref msg);
                    }
                }
                while (NativeMethods.PeekMessage(out msg, IntPtr.Zero, 0x0200, 0x020E, 1))
                {
                    if (msg.HWnd == hWnd)
                    {
                        NativeMethods.TranslateMessage(ref msg);
                        NativeMethods.DispatchMessage(ref msg);
                    }
                }
                //親ウィンドウにフォーカスを取らせないようにする
                IntPtr hActiveWnd = NativeMethods.GetActiveWindow();
                // Reactivates the form whenever another window has become active, so the parent
                // cannot keep focus while progress is shown.
                if (hWnd != hActiveWnd) NativeMethods.SetActiveWindow(hWnd);
            }
            else
            {
                // Without a progress form, falls back to the WinForms message pump for the whole
                // thread.
                System.Windows.Forms.Application.DoEvents();
            }
		}
		/// <summary>進捗フォームを閉じる</summary>
		public void CloseProgressForm()
		{
			if (_progressForm != null)
			{
				// Close then Dispose. Nulling the field lets a later ShowProgressForm create a
				// fresh form.
				_progressForm.Close();
				_progressForm.Dispose();
				_progressForm = null;
			}
		}
		Evnevo.DSAM.Forms.ProgressForm _progressForm;
    }
}
