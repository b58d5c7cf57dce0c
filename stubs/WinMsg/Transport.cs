// Stand-in for user32's cross-process SendMessage(WM_COPYDATA) under Mono on Linux, where Windows
// messages do not cross processes. A window takes part once it is registered: explicitly
// (Register), or when it sends (the sender's own window is SendMessage's wParam). Each process
// listens on a loopback port; the file <temp>/winmsg/<hwnd> names the port of a registered window.
// SendMessage copies the COPYDATASTRUCT's bytes to the receiving process, which rebuilds the
// structure in its own memory and calls the window's window procedure on the window's thread, then
// returns the message's result to the sender, as a synchronous SendMessage does.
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

        public static bool IsWindowEnabled(IntPtr hwnd)
        {
            return PortOf(hwnd) != 0;
        }

        public static int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            var sender = Control.FromHandle(wParam);
            if (sender != null) Register(sender);
            int port = PortOf(hwnd);
            if (port == 0 || msg != WM_COPYDATA || lParam == IntPtr.Zero) return 0;

            // COPYDATASTRUCT { ULONG_PTR dwData; DWORD cbData; PVOID lpData; }
            long id = Marshal.ReadIntPtr(lParam).ToInt64();
            int size = Marshal.ReadInt32(lParam, IntPtr.Size);
            IntPtr data = Marshal.ReadIntPtr(lParam, IntPtr.Size * 2);
            var bytes = new byte[size];
            if (size > 0 && data != IntPtr.Zero) Marshal.Copy(data, bytes, 0, size);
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
                    w.Write(size);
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
                    try { result = (int)window.Invoke(new Func<int>(() => Deliver(window, hwnd, wParam, id, bytes))); }
                    catch (InvalidOperationException) { }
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
