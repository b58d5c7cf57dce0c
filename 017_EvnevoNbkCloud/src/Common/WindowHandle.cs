/*
 * Wraps a raw window handle as IWin32Window so a native window can own WinForms dialogs
 * (as 013's WindowWrapper).
 */
using System;
using System.Windows.Forms;

namespace Evnevo.Nbk.Cloud.Common
{
    public class WindowHandle : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowHandle(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
