// The viewer's log: each line with its time goes to EV1Log.txt in the viewer's folder under
// My Documents, and to the message window (FMsg) when it is shown.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Evnevo.VM1EX
{
    public class CLog
    {
        private static readonly CLog _instance = new CLog();
        private readonly object _lock = new object();

        private CLog()
        {
            FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Evnevo\EV1", "EV1Log.txt");
        }

        public static CLog Instance
        {
            get { return _instance; }
        }

        public string FilePath { get; set; }

        /// <summary>メッセージ表示用ウインドウ</summary>
        public FMsg FMsg { get; set; }

        public void Out(string msg)
        {
            string line = $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff} [{System.Threading.Thread.CurrentThread.ManagedThreadId}] {msg}";
            lock (_lock)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.AppendAllText(FilePath, line + Environment.NewLine, Encoding.UTF8);
                }
                catch (IOException)
                {
                }
            }
            FMsg?.AddLog(line);
        }

        public void OutErrorMsg(string method, Exception ex)
        {
            Out($"[ERROR]{method}:{ex}");
        }

        public void OutSendMsg(IntPtr hwnd, int msgId, object data)
        {
            var sb = new StringBuilder($"[SEND]{CCom.GetMsgIDName(msgId)} hWnd={hwnd}");
            if (data is DT_NOTICE_STATUS status)
            {
                sb.Append($" Status={status.nStatus} {status.StatusComment}");
            }
            else if (data is DT_NOTICE_END_JUDGE judge)
            {
                sb.Append($" Result={judge.Result}");
            }
            else if (data is DT_REQ_SEND_AUTO_SWK_HEAD head)
            {
                sb.Append($" SwkCount={head.SwkCount}");
            }
            Out(sb.ToString());
        }
    }
}
