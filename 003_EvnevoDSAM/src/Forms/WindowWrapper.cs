/*
 * Wraps a raw window handle as an IWin32Window so it can act as a WinForms owner such as
 * ProgressForm.ParentWnd.
 */
using System;
using System.Windows.Forms;

namespace Evnevo.DSAM.Forms
{
    // 受け取ったハンドル情報をWin32Windowで使用できるようにするクラス。
    class WindowWrapper : IWin32Window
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
