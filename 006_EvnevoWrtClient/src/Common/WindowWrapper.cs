/*
 * Wraps a raw window handle as an IWin32Window so that it can own message boxes.
 */
using System;
using System.Windows.Forms;

namespace Evnevo.Wrt.Client.Common
{
	/// <summary>
	/// WPF実装時におけるメッセージボックス表示でのウィンドウオーナー設定用クラス
	/// </summary>
	public class WindowWrapper : IWin32Window
	{
		private IntPtr _hwnd;

		public WindowWrapper(IntPtr handle)
		{
			_hwnd = handle;
		}

		public IntPtr Handle
		{
			get { return _hwnd; }
		}
	}
}
