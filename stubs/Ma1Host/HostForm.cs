// Stand-in for the host accounting program "MA1" that starts the evidence viewer EV1 and talks to it
// by WM_COPYDATA (through stubs/WinMsg under Mono). It is not the real host: it starts
// EV1.exe /H<its window> /APV<v> /IFV<n> [mode], answers the viewer's requests (proxy 124 and
// credentials 126: the notice sent back before answering 1; link info 112: 1, then the notice; values
// from its command line;
// suggested entries 143: each taken in as a journal entry; narrowing 136: found), and writes every
// message it receives as a line on standard output ("RECV <id name> ..."). Lines on standard input
// make it send: "keys <Keys>" (e.g. "keys Control, Right"), "feedback <n>", "end", "shutdown",
// "start [mode]" (another EV1), "quit".
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Evnevo.VM1EX;

namespace Ma1Host
{
    public class HostForm : Form
    {
        readonly Dictionary<string, string> _opt;
        readonly Queue<Action> _outbox = new Queue<Action>();
        readonly object _lock = new object();
        IntPtr _viewer;
        int _swkSerNo;

        public HostForm(Dictionary<string, string> opt)
        {
            _opt = opt;
            Text = "MA1 (stand-in)";
            Width = 320;
            Height = 80;
            CreateHandle();
            WinMsg.Transport.Register(this);
            new Thread(SendLoop) { IsBackground = true }.Start();
            new Thread(ReadCommands) { IsBackground = true }.Start();
        }

        public static void Out(string line)
        {
            lock (typeof(HostForm)) { Console.WriteLine(line); Console.Out.Flush(); }
        }

        string Opt(string name, string def = "") => _opt.TryGetValue(name, out var v) ? v : def;

        public void StartViewer(string mode)
        {
            var exe = Opt("ev1");
            var args = $"/H{Handle.ToInt64()} /APV{Opt("apv", "1.0")} /IFV{Opt("ifv", "1")}" + (string.IsNullOrEmpty(mode) ? "" : " " + mode);
            var mono = Environment.OSVersion.Platform != PlatformID.Win32NT;
            var psi = new ProcessStartInfo(mono ? "mono" : exe, mono ? $"\"{exe}\" {args}" : args) { UseShellExecute = false };
            var p = Process.Start(psi);
            Out($"STARTED {p.Id} {args}");
            new Thread(() => { p.WaitForExit(); Out($"EXITED {p.Id} {p.ExitCode}"); }) { IsBackground = true }.Start();
        }

        // ---- receiving ----

        protected override void WndProc(ref Message m)
        {
            if (m.Msg != CComDef.WM_COPYDATA_) { base.WndProc(ref m); return; }
            var cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
            int id = cds.dwData.ToInt32();
            _viewer = m.WParam;
            IntPtr data = cds.lpData;
            switch (id)
            {
                case CComDef.ID_NOTICE_STATUS:
                    var st = Read<DT_NOTICE_STATUS>(data, 0);
                    Out($"RECV STATUS {st.nStatus} {st.StatusComment}");
                    break;
                case CComDef.ID_REQ_PROXY_INFO:
                    Out("RECV REQ_PROXY_INFO");
                    Send(CComDef.ID_NOTICE_PROXY_INFO, new DT_NOTICE_PROXY_INFO { Use = 0, IEProxy = 0, Address = "", Port = "", UserId = "", Password = "" });
                    break;
                case CComDef.ID_REQ_KC_CERT:
                    Out("RECV REQ_KC_CERT");
                    Send(CComDef.ID_NOTICE_KC_CERT, new DT_NOTICE_KC_CERT { Result = 1, UserId = Opt("user"), Password = Opt("password"), Riyu = "" });
                    break;
                case CComDef.ID_REQ_LINK_INFO:
                    Out("RECV REQ_LINK_INFO");
                    PostLinkInfo();
                    break;
                case CComDef.ID_REQ_SEND_AUTO_SWK:
                    ReceiveAutoSwk(data);
                    break;
                case CComDef.ID_REQ_SWK_NARROW:
                    var narrow = Read<DT_REQ_SWK_NARROW>(data, 0);
                    Out($"RECV REQ_SWK_NARROW {new Guid(narrow.ShohyoKey):N}");
                    Post(CComDef.ID_NOTICE_SWK_NARROW, new DT_NOTICE_SWK_NARROW { Result = 1 });
                    break;
                case CComDef.ID_NOTICE_END_JUDGE:
                    Out($"RECV END_JUDGE {Read<DT_NOTICE_END_JUDGE>(data, 0).Result}");
                    break;
                case CComDef.ID_NOTICE_VIEW_END:
                    Out("RECV VIEW_END");
                    break;
                default:
                    Out($"RECV {CCom.GetMsgIDName(id)}");
                    break;
            }
            m.Result = new IntPtr(1);
        }

        static T Read<T>(IntPtr data, int offset) where T : new()
        {
            var t = new T();
            Marshal.PtrToStructure(IntPtr.Add(data, offset), t);
            return t;
        }

        static int Size<T>() => Marshal.SizeOf(typeof(T));

        // the suggested entries: per entry KEY_COUNT, KEY x n, NO_COUNT, NO x n, ITEM
        void ReceiveAutoSwk(IntPtr data)
        {
            var head = Read<DT_REQ_SEND_AUTO_SWK_HEAD>(data, 0);
            int pos = Size<DT_REQ_SEND_AUTO_SWK_HEAD>();
            var blocks = new List<byte[]>();
            var reply = new List<object> { new DT_NOTICE_SEND_AUTO_SWK_HEAD { SwkCount = head.SwkCount } };
            var text = new List<string>();
            for (int i = 0; i < head.SwkCount; i++)
            {
                var keyCount = Read<DT_REQ_SEND_AUTO_SWK_KEY_COUNT>(data, pos); pos += Size<DT_REQ_SEND_AUTO_SWK_KEY_COUNT>();
                reply.Add(keyCount);
                var keys = new List<string>();
                for (int j = 0; j < keyCount.ShohyoKeyCount; j++)
                {
                    var key = Read<DT_REQ_SEND_AUTO_SWK_KEY>(data, pos); pos += Size<DT_REQ_SEND_AUTO_SWK_KEY>();
                    reply.Add(key);
                    keys.Add(new Guid(key.ShohyoKey).ToString("N"));
                }
                var noCount = Read<DT_REQ_SEND_AUTO_SWK_NO_COUNT>(data, pos); pos += Size<DT_REQ_SEND_AUTO_SWK_NO_COUNT>();
                reply.Add(noCount);
                for (int j = 0; j < noCount.ShohyoNoCount; j++)
                {
                    reply.Add(Read<DT_REQ_SEND_AUTO_SWK_NO>(data, pos)); pos += Size<DT_REQ_SEND_AUTO_SWK_NO>();
                }
                var item = Read<DT_REQ_SEND_AUTO_SWK_ITEM>(data, pos); pos += Size<DT_REQ_SEND_AUTO_SWK_ITEM>();
                reply.Add(new DT_NOTICE_SEND_AUTO_SWK_ITEM { LinkStatus = 1, SwkSerNo = ++_swkSerNo, denno = item.dent_no });
                text.Add($"{string.Join("+", keys)}:{item.dent_no}:{item.dr_kingaku}:{item.tekiyo}");
            }
            Out($"RECV REQ_SEND_AUTO_SWK {head.SwkCount} {string.Join(" ", text)}");
            Post(CComDef.ID_NOTICE_SEND_AUTO_SWK, reply.ToArray());
        }

        void PostLinkInfo()
        {
            var keys = Opt("keys").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(k => new Guid(k)).ToArray();
            var blocks = new List<object>
            {
                new DT_NOTICE_LINK_INFO_HEAD { Uni_c_code = long.Parse(Opt("company", "0")), NendoGuid = new Guid(Opt("nendo", Guid.Empty.ToString())).ToByteArray(), ShohyoKeyCount = keys.Length }
            };
            blocks.AddRange(keys.Select(k => new DT_NOTICE_LINK_INFO_ITEM { ShohyoKey = k.ToByteArray() }));
            Post(CComDef.ID_NOTICE_LINK_INFO, blocks.ToArray());
        }

        // ---- sending (from its own thread, after the request that asked for it is answered) ----

        void Post(int id, params object[] blocks)
        {
            lock (_lock) { _outbox.Enqueue(() => Send(id, blocks)); Monitor.Pulse(_lock); }
        }

        void SendLoop()
        {
            while (true)
            {
                Action next;
                lock (_lock)
                {
                    while (_outbox.Count == 0) Monitor.Wait(_lock);
                    next = _outbox.Dequeue();
                }
                Thread.Sleep(50);
                next();
            }
        }

        void Send(int id, params object[] blocks)
        {
            int size = blocks.Sum(b => Marshal.SizeOf(b));
            IntPtr data = Marshal.AllocHGlobal(Math.Max(1, size));
            IntPtr cdsPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            try
            {
                int pos = 0;
                foreach (var b in blocks)
                {
                    Marshal.StructureToPtr(b, IntPtr.Add(data, pos), false);
                    pos += Marshal.SizeOf(b);
                }
                Marshal.StructureToPtr(new COPYDATASTRUCT { dwData = new IntPtr(id), cbData = (uint)size, lpData = data }, cdsPtr, false);
                int rc = WinMsg.Transport.SendMessage(_viewer, CComDef.WM_COPYDATA_, Handle, cdsPtr);
                Out($"SENT {CCom.GetMsgIDName(id)} {rc}");
            }
            finally
            {
                Marshal.FreeHGlobal(cdsPtr);
                Marshal.FreeHGlobal(data);
            }
        }

        void ReadCommands()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                var parts = line.Trim().Split(new[] { ' ' }, 2);
                var arg = parts.Length > 1 ? parts[1] : "";
                switch (parts[0])
                {
                    case "keys":
                        Post(CComDef.ID_SEND_KEYS, new DT_SEND_KEYS { keys = (int)(Keys)Enum.Parse(typeof(Keys), arg) });
                        break;
                    case "feedback":
                        int n = int.Parse(string.IsNullOrEmpty(arg) ? "1" : arg);
                        var blocks = new List<object> { new DT_NOTICE_FEEDBACK_HEAD { FuncCall = 0, FbSwkCount = n } };
                        for (int i = 1; i <= n; i++)
                            blocks.Add(new DT_NOTICE_FEEDBACK_ITEM { dent_no = i, gyo_no = 1, dent_date = 20260401, dr_kmk_code = 7421, dr_kingaku = 1000 * i, cr_kmk_code = 1111, cr_kingaku = 1000 * i, tekiyo = "feedback " + i, KishuDate = 20260401, KimatsuDate = 20270331 });
                        Post(CComDef.ID_NOTICE_FEEDBACK, blocks.ToArray());
                        break;
                    case "end":
                        Post(CComDef.ID_REQ_END);
                        break;
                    case "shutdown":
                        Post(CComDef.ID_SHUTDOWN);
                        break;
                    case "start":
                        BeginInvoke(new Action(() => StartViewer(arg)));
                        break;
                    case "quit":
                        BeginInvoke(new Action(Close));
                        return;
                }
            }
        }
    }
}
