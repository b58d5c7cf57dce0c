// The viewer's message window: its handle is the one the host (MA1) sends WM_COPYDATA to. Each
// message is copied (CCom.GetMessage) and queued for CViewerAction through the task; the answer is 1.
// Shown (Settings.ShowMsgWindow) it lists the log lines.
using System;
using System.Windows.Forms;

namespace Evnevo.VM1EX
{
    public class FMsg : Form
    {
        private readonly CData _data;
        private readonly ListBox _lst = new ListBox();

        public FMsg(CData data)
        {
            _data = data;
            Text = "EV1";
            ShowInTaskbar = false;
            _lst.Dock = DockStyle.Fill;
            _lst.HorizontalScrollbar = true;
            Controls.Add(_lst);
            CreateHandle();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == CComDef.WM_COPYDATA_)
            {
                MSG msg = CCom.GetMessage(m);
                CLog.Instance.Out($"[RECV]{CCom.GetMsgIDName(msg.id)} size={msg.size}");
                if (_data.Task != null)
                {
                    _data.Task.AddTask(msg);
                }
                else
                {
                    CCom.FreeMemory(msg.data);
                }
                m.Result = new IntPtr(1);
                return;
            }
            base.WndProc(ref m);
        }

        public void AddLog(string line)
        {
            if (!Visible || IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(AddLog), line);
                return;
            }
            _lst.Items.Add(line);
            _lst.TopIndex = _lst.Items.Count - 1;
        }
    }
}
