/*
 * Stand-in for the maker's outside library ClsCryption (not available): only CloudLog.Add, which the
 * dialogs call to record what the user did. It appends one tab-separated line per call to a log file:
 * the file named by the CLOUDLOG_FILE environment variable, else CloudLog.log beside this assembly.
 */
using System;
using System.IO;
using System.Text;

namespace ClsCryption
{
    public static class CloudLog
    {
        private static readonly object _lock = new object();

        public static string LogFile
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("CLOUDLOG_FILE");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetDirectoryName(typeof(CloudLog).Assembly.Location), "CloudLog.log");
                }
                return path;
            }
        }

        public static void Add(string serialKey, string product, string text)
        {
            var line = string.Join("\t", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), serialKey, product, text);
            lock (_lock)
            {
                File.AppendAllText(LogFile, line + Environment.NewLine, Encoding.UTF8);
            }
        }
    }
}
