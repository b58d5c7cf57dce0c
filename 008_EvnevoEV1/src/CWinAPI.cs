// Windows API calls of the viewer. On Windows they go to user32/kernel32. Elsewhere (Mono on Linux)
// there is no user32 to carry WM_COPYDATA between processes: SendMessage and IsWindowEnabled go to
// the message transport stand-in of stubs/WinMsg, MsgWaitForMultipleObjects waits the timeout and
// MoveFileEx moves with System.IO.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Evnevo.VM1EX
{
    public static class CWinAPI
    {
        /// <summary>
        /// Computed once when the class is first used; only PlatformID.Win32NT counts, so every
        /// other platform value takes the non-Windows branch in all four wrappers for the whole
        /// run.
        /// </summary>
        private static readonly bool _isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// Entry points carry a Win suffix so that the public methods can keep the Win32 names and
        /// signatures.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessageWin(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "IsWindowEnabled")]
        private static extern bool IsWindowEnabledWin(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "MsgWaitForMultipleObjects")]
        private static extern uint MsgWaitForMultipleObjectsWin(uint nCount, IntPtr pHandles, bool bWaitAll, uint dwMilliseconds, uint dwWakeMask);

        [DllImport("kernel32.dll", EntryPoint = "MoveFileExW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool MoveFileExWin(string lpExistingFileName, string lpNewFileName, uint dwFlags);

        public static int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
        {
            return _isWindows ? SendMessageWin(hWnd, Msg, wParam, lParam) : WinMsg.Transport.SendMessage(hWnd, Msg, wParam, lParam);
        }

        public static bool IsWindowEnabled(IntPtr hWnd)
        {
            return _isWindows ? IsWindowEnabledWin(hWnd) : WinMsg.Transport.IsWindowEnabled(hWnd);
        }

        /// <summary>
        /// Off Windows the handle count, handles, wait-all flag and wake mask are ignored, so no
        /// handle or input can end the wait early. The uint-to-int cast maps INFINITE (0xFFFFFFFF)
        /// to -1, which Thread.Sleep treats as waiting forever.
        /// </summary>
        public static uint MsgWaitForMultipleObjects(uint nCount, IntPtr pHandles, bool bWaitAll, uint dwMilliseconds, uint dwWakeMask)
        {
            if (_isWindows) return MsgWaitForMultipleObjectsWin(nCount, pHandles, bWaitAll, dwMilliseconds, dwWakeMask);
            System.Threading.Thread.Sleep((int)dwMilliseconds);
            return 0x102; // WAIT_TIMEOUT
        }

        /// <summary>
        /// Off Windows dwFlags is ignored: an existing target is always deleted before the move,
        /// and a missing source returns false. Exceptions from File.Delete or File.Move reach the
        /// caller instead of becoming false. On Windows, SetLastError lets the caller read the
        /// error code after a false result.
        /// </summary>
        public static bool MoveFileEx(string lpExistingFileName, string lpNewFileName, uint dwFlags)
        {
            if (_isWindows) return MoveFileExWin(lpExistingFileName, lpNewFileName, dwFlags);
            if (!File.Exists(lpExistingFileName)) return false;
            if (File.Exists(lpNewFileName)) File.Delete(lpNewFileName);
            File.Move(lpExistingFileName, lpNewFileName);
            return true;
        }
    }
}
