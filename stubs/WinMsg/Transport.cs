// Stand-in for user32's cross-process SendMessage(WM_COPYDATA) under Mono on Linux, where Windows
// messages do not cross processes. A window takes part once it is registered: explicitly
// (Register), or when it sends (the sender's own window is SendMessage's wParam). Each process
// listens on a loopback port; the file <temp>/winmsg/<hwnd> names the port of a registered window.
// SendMessage copies the COPYDATASTRUCT's bytes to the receiving process, which rebuilds the
// structure in its own memory and calls the window's window procedure on the window's thread, then
// returns the message's result to the sender, as a synchronous SendMessage does. As on Windows, a
// thread waiting in SendMessage runs the messages sent meanwhile to its own windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WinMsg
{
    public static class Transport
    {
        public const int WM_COPYDATA = 0x004A;

        static readonly object _lock = new object();
        static TcpListener _listener;
        static readonly HashSet<IntPtr> _registered = new HashSet<IntPtr>();
        static readonly Dictionary<IntPtr, int> _owner = new Dictionary<IntPtr, int>();
        // threads waiting in SendMessage, with the messages sent meanwhile to their windows
        static readonly Dictionary<int, Queue<Action>> _waiting = new Dictionary<int, Queue<Action>>();

        static string Dir
        {
            get
            {
                var dir = Path.Combine(Environment.GetEnvironmentVariable("WINMSG_DIR") ?? Path.GetTempPath(), "winmsg");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>Makes the window reachable from other processes.</summary>
        public static void Register(Control window)
        {
            var hwnd = window.Handle;
            lock (_lock)
            {
                if (_registered.Contains(hwnd)) return;
                if (_listener == null)
                {
                    _listener = new TcpListener(IPAddress.Loopback, 0);
                    _listener.Start();
                    new Thread(Listen) { IsBackground = true, Name = "WinMsg" }.Start();
                }
                File.WriteAllText(Path.Combine(Dir, hwnd.ToInt64().ToString()), ((IPEndPoint)_listener.LocalEndpoint).Port.ToString());
                _registered.Add(hwnd);
                if (!window.InvokeRequired) _owner[hwnd] = Thread.CurrentThread.ManagedThreadId;
                window.HandleDestroyed += (s, e) => Unregister(hwnd);
            }
        }

        static void Unregister(IntPtr hwnd)
        {
            lock (_lock)
            {
                _registered.Remove(hwnd);
                try { File.Delete(Path.Combine(Dir, hwnd.ToInt64().ToString())); } catch (IOException) { }
            }
        }

        static int PortOf(IntPtr hwnd)
        {
            var file = Path.Combine(Dir, hwnd.ToInt64().ToString());
            int port;
            return File.Exists(file) && int.TryParse(File.ReadAllText(file), out port) ? port : 0;
        }

        /// <summary>
        /// Unlike user32, which reports whether a window accepts input, this returns true exactly
        /// when a port file exists for the handle, that is, while some process has it registered.
        /// </summary>
        public static bool IsWindowEnabled(IntPtr hwnd)
        {
            return PortOf(hwnd) != 0;
        }

        public static int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            // User32 passes wParam through untouched; here, if it is a window of this process, it
            // is also registered so the receiver can send back to it.
            var sender = Control.FromHandle(wParam);
            if (sender != null) Register(sender);
            int port = PortOf(hwnd);
            // Unlike user32, this returns 0 and delivers nothing for any message other than
            // WM_COPYDATA, for an unregistered target, or for a null lParam.
            if (port == 0 || msg != WM_COPYDATA || lParam == IntPtr.Zero) return 0;

            // COPYDATASTRUCT { ULONG_PTR dwData; DWORD cbData; PVOID lpData; }
            long id = Marshal.ReadIntPtr(lParam).ToInt64();
            int size = Marshal.ReadInt32(lParam, IntPtr.Size);
            IntPtr data = Marshal.ReadIntPtr(lParam, IntPtr.Size * 2);
            var bytes = new byte[size];
            if (size > 0 && data != IntPtr.Zero) Marshal.Copy(data, bytes, 0, size);
            var exchange = System.Threading.Tasks.Task.Run(() => Exchange(port, hwnd, wParam, id, bytes));
            int tid = Thread.CurrentThread.ManagedThreadId;
            Queue<Action> queue;
            lock (_lock)
            {
                if (!_waiting.TryGetValue(tid, out queue)) _waiting[tid] = queue = new Queue<Action>();
            }
            try
            {
                while (!exchange.Wait(10))
                {
                    RunSent(queue);
                }
            }
            finally
            {
                lock (_lock) { _waiting.Remove(tid); }
                RunSent(queue);
            }
            return exchange.Result;
        }

        static void RunSent(Queue<Action> queue)
        {
            while (true)
            {
                Action work;
                lock (_lock)
                {
                    if (queue.Count == 0) return;
                    work = queue.Dequeue();
                }
                work();
            }
        }

        static int Exchange(int port, IntPtr hwnd, IntPtr wParam, long id, byte[] bytes)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    var stream = client.GetStream();
                    var w = new BinaryWriter(stream);
                    w.Write(hwnd.ToInt64());
                    w.Write(wParam.ToInt64());
                    w.Write(id);
                    w.Write(bytes.Length);
                    w.Write(bytes);
                    w.Flush();
                    return new BinaryReader(stream).ReadInt32();
                }
            }
            catch (IOException) { return 0; }
            catch (SocketException) { return 0; }
        }

        static void Listen()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static readonly MethodInfo _wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);

        static void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var r = new BinaryReader(stream);
                var hwnd = new IntPtr(r.ReadInt64());
                var wParam = new IntPtr(r.ReadInt64());
                long id = r.ReadInt64();
                int size = r.ReadInt32();
                var bytes = r.ReadBytes(size);
                int result = 0;
                var window = Control.FromHandle(hwnd);
                if (window != null && !window.IsDisposed)
                {
                    // the window's thread waits in SendMessage: it runs the message there
                    Queue<Action> queue = null;
                    var done = new ManualResetEventSlim();
                    lock (_lock)
                    {
                        int owner;
                        if (_owner.TryGetValue(hwnd, out owner) && _waiting.TryGetValue(owner, out queue))
                            queue.Enqueue(() => { try { result = Deliver(window, hwnd, wParam, id, bytes); } finally { done.Set(); } });
                    }
                    if (queue != null) done.Wait();
                    else
                    {
                        try { result = (int)window.Invoke(new Func<int>(() => Deliver(window, hwnd, wParam, id, bytes))); }
                        catch (InvalidOperationException) { }
                    }
                }
                new BinaryWriter(stream).Write(result);
            }
        }

        static int Deliver(Control window, IntPtr hwnd, IntPtr wParam, long id, byte[] bytes)
        {
            IntPtr data = Marshal.AllocHGlobal(Math.Max(1, bytes.Length));
            IntPtr cds = Marshal.AllocHGlobal(IntPtr.Size * 3);
            try
            {
                Marshal.Copy(bytes, 0, data, bytes.Length);
                Marshal.WriteIntPtr(cds, new IntPtr(id));
                Marshal.WriteInt32(cds, IntPtr.Size, bytes.Length);
                Marshal.WriteIntPtr(cds, IntPtr.Size * 2, data);
                var args = new object[] { Message.Create(hwnd, WM_COPYDATA, wParam, cds) };
                _wndProc.Invoke(window, args);
                return ((Message)args[0]).Result.ToInt32();
            }
            finally
            {
                Marshal.FreeHGlobal(cds);
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
