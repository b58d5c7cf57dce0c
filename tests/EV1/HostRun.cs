// Runs the host stand-in (stubs/Ma1Host), which starts EV1, from a copy of the programs whose
// Evnevo.VCAM.dll.config points at the given evidence server, with HOME (the viewer's documents
// folder) and the message transport's folder of its own; collects the host's output lines.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Evnevo.Tests.EV1
{
    /// <summary>
    /// Each instance owns one host process; Dispose first asks it to quit, kills it if it is still
    /// running after 5 s, and then kills every process that the host reported on a "STARTED
    /// &lt;pid&gt;" line.
    /// </summary>
    public sealed class HostRun : IDisposable
    {
        /// <summary>
        /// Names that do not exist beside the test assembly are skipped, so the copy in the
        /// constructor never fails for a missing optional file.
        /// </summary>
        static readonly string[] Files = { "EV1.exe", "EV1.exe.config", "Ma1Host.exe", "Evnevo.VCAM.dll", "Evnevo.VCAM.dll.config", "Evnevo.MLCL.dll", "Newtonsoft.Json.dll", "WinMsg.dll",
            "System.Buffers.dll", "System.Memory.dll", "System.Numerics.Vectors.dll", "System.Resources.Extensions.dll", "System.Runtime.CompilerServices.Unsafe.dll", "libwinapi.so" };

        readonly Process _host;
        /// <summary>
        /// Written by the output-reader thread and read by test threads, so every access locks the
        /// list itself; each added line pulses waiters so WaitFor can recheck.
        /// </summary>
        readonly List<string> _lines = new List<string>();

        public string Home { get; }
        public string Bin { get; }

        /// <summary>
        /// The home folder should be fresh for each run, since the copied programs, the viewer's
        /// files and the transport's folder all live under it; args is appended to the command line
        /// unquoted, so the caller quotes anything that needs it.
        /// </summary>
        public HostRun(int serverPort, string home, string args, int firstGetFileCount = 1)
        {
            Home = home;
            Bin = Path.Combine(home, "bin");
            Directory.CreateDirectory(Bin);
            // The source folder is the one holding the assembly that defines CData, where the
            // build placed EV1 and its companions.
            var from = Path.GetDirectoryName(typeof(Evnevo.VM1EX.CData).Assembly.Location);
            foreach (var f in Files.Where(f => File.Exists(Path.Combine(from, f))))
                File.Copy(Path.Combine(from, f), Path.Combine(Bin, f), true);
            var config = Path.Combine(Bin, "Evnevo.VCAM.dll.config");
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), @"http://127\.0\.0\.1:\d+/", $"http://127.0.0.1:{serverPort}/"));
            // one megabyte per answer at start (by default), so the later images come by the image timer
            var exeConfig = Path.Combine(Bin, "EV1.exe.config");
            // Group 1 keeps everything up to and including "<value>", and only the digits after it
            // are replaced, so with firstGetFileCount 50 the text "<value>1" becomes "<value>50".
            File.WriteAllText(exeConfig, Regex.Replace(File.ReadAllText(exeConfig), @"(""FirstGetFileCount"" serializeAs=""String"">\s*<value>)\d+", "${1}" + firstGetFileCount));

            // The host is run under mono and gets the copied EV1.exe path after --ev1, followed by
            // the caller's arguments.
            var psi = new ProcessStartInfo("mono", $"\"{Path.Combine(Bin, "Ma1Host.exe")}\" --ev1 \"{Path.Combine(Bin, "EV1.exe")}\" {args}")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
            };
            // HOME and WINMSG_DIR both point at the same home, which keeps the viewer's folders
            // and the message transport of parallel runs apart.
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["WINMSG_DIR"] = home;
            _host = Process.Start(psi);
            // The handler is attached before BeginOutputReadLine, so no line is lost; the final
            // null Data, which marks the end of the stream, is dropped.
            _host.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_lines) { _lines.Add(e.Data); Monitor.PulseAll(_lines); } };
            _host.BeginOutputReadLine();
        }

        /// <summary>The viewer's folder of company and year under the documents folder.</summary>
        public string CacheDir(long company, Guid nendo) => Path.Combine(Home, @"Evnevo\EV1\1.0", company.ToString(), nendo.ToString("N"));

        /// <summary>
        /// Read at call time, so this throws if the viewer has not yet written its log.
        /// </summary>
        public string Log => File.ReadAllText(Path.Combine(Home, @"Evnevo\EV1", "EV1Log.txt"));

        /// <summary>
        /// Returns a copy, so callers can enumerate it while new lines keep arriving.
        /// </summary>
        public string[] Lines { get { lock (_lines) return _lines.ToArray(); } }

        /// <summary>
        /// Returns the earliest line that starts with the prefix, including lines that came before
        /// the call, so waiting twice for the same prefix returns the same line; when the time runs
        /// out, the assertion fails and shows the whole output so far.
        /// </summary>
        public string WaitFor(string start, int seconds = 40)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            lock (_lines)
            {
                while (true)
                {
                    var line = _lines.FirstOrDefault(l => l.StartsWith(start));
                    if (line != null) return line;
                    var left = until - DateTime.Now;
                    Assert.True(left > TimeSpan.Zero, $"no \"{start}\" from the host in {seconds} s:\n{string.Join("\n", _lines)}");
                    // Wait releases the lock while it sleeps and wakes on each new line or when
                    // the remaining time runs out, after which the loop checks the deadline again.
                    Monitor.Wait(_lines, left);
                }
            }
        }

        public void Send(string command)
        {
            // Flushing sends the command to the host at once instead of leaving it in the buffer.
            _host.StandardInput.WriteLine(command);
            _host.StandardInput.Flush();
        }

        public void Dispose()
        {
            // HasExited and the standard-input calls throw InvalidOperationException if the
            // process is already gone, and the catch below ignores that.
            try
            {
                if (!_host.HasExited)
                {
                    Send("quit");
                    if (!_host.WaitForExit(5000)) _host.Kill();
                }
            }
            catch (InvalidOperationException) { }
            // A process that has already ended raises ArgumentException or
            // InvalidOperationException, and both are ignored so cleanup carries on with the next
            // pid.
            foreach (var line in Lines.Where(l => l.StartsWith("STARTED ")))
            {
                try { Process.GetProcessById(int.Parse(line.Split(' ')[1])).Kill(); } catch (ArgumentException) { } catch (InvalidOperationException) { }
            }
        }
    }
}
