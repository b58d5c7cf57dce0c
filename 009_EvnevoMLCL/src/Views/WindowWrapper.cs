/*
 * Wraps a raw window handle as IWin32Window so a native window can own WinForms dialogs.
 */
using System;
using System.Windows.Forms;

namespace Evnevo.MLCL.Views
{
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
