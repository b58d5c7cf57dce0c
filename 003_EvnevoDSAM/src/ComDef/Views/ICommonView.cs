/*
 * Declares a COM dual interface under a fixed GUID. ShowProgressForm takes a native parent window
 * handle as IntPtr with a BSTR title and message, while ProcessMessage and CloseProgressForm take
 * no arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.ComDef.Views
{
    [ComVisible(true)]
    [Guid("A739BADE-6E54-4FE7-AE1C-C68FFA120F63")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICommonView
    {
        void Init([MarshalAs(UnmanagedType.BStr)] string ProductSymbolVer);
        void Term();

        void ShowProgressForm(
            IntPtr Parent,
            [MarshalAs(UnmanagedType.BStr)] string Title,
            [MarshalAs(UnmanagedType.BStr)] string Message);

        void ProcessMessage();
        void CloseProgressForm();
    }
}
