namespace Evnevo.QPAAM.Log
{
    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Represents the write stream operation to log.
    /// </summary>
    public class MyTraceListener : TraceListener
    {
        /// <summary>
        /// Object for lock.
        /// </summary>
        private readonly object _lockObj = new object();

        /// <summary>
        /// Max size. Default is 10485760.
        /// </summary>
        private readonly long _maxSize = 10485760;

        /// <summary>
        /// File buffer size.
        /// </summary>
        private readonly int _bufferSize = 4096;

        /// <summary>
        /// System.IO.TextWriter used to write messages.
        /// </summary>
        private TextWriter _stream;

        /// <summary>
        /// System.IO.TextWriter base stream.
        /// </summary>
        private Stream _baseStream;

        /// <summary>
        /// File path.
        /// FileName contained in this path.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="MyTraceListener" /> class
        /// with the specified name and file path.
        /// </summary>
        /// <param name="fileName">File path.</param>
        public MyTraceListener(string fileName)
        {
            // A rooted path is used as given. A relative name is resolved against the folder
            // holding this assembly, not against the current directory.
            if (Path.IsPathRooted(fileName))
            {
                _filePath = fileName;
            }
            else
            {
                var dirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                _filePath = Path.Combine(dirPath, fileName);
            }
        }

        /// <summary>
        /// Gets file path.
        /// </summary>
        /// <value>File path.</value>
        public string FilePath
        {
            get { return _filePath; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="TraceListener" />
        /// is thread safe.
        /// </summary>
        /// <value>
        /// Always true.
        /// </value>
        public override bool IsThreadSafe
        {
            // This returns true because every write and close takes _lockObj, so TraceSource does
            // not need to add its own global lock.
            get { return true; }
        }

        /// <summary>
        /// Writes the message to log.
        /// </summary>
        /// <param name="message">A message to output.</param>
        public override void Write(string message)
        {
            // The size check, the rollover and the write all run under one lock, so two threads
            // can never roll the file or write to a closed writer at the same time.
            lock (_lockObj)
            {
                if (!this.EnsureTextWriter())
                {
                    return;
                }

                // The indent is written only at the start of a line, as the base class tracks
                // through NeedIndent.
                if (this.NeedIndent)
                {
                    WriteIndent();
                }

                _stream.Write(message);
            }
        }

        /// <summary>
        /// Writes the message followed
        /// by a line terminator to lage.
        /// </summary>
        /// <param name="message">A message to output.</param>
        public override void WriteLine(string message)
        {
            // WriteLine goes through Write so that the rollover check and the lock also apply to
            // line writes.
            this.Write(message + Environment.NewLine);
            this.NeedIndent = true;
        }

        /// <summary>
        /// Closes the stream.
        /// </summary>
        public override void Close()
        {
            lock (_lockObj)
            {
                if (_stream != null)
                {
                    _stream.Close();
                }

                // Both fields are cleared so the next write reopens the file through
                // EnsureTextWriter.
                _stream = null;
                _baseStream = null;
            }
        }

        /// <summary>
        /// Flushes the stream.
        /// </summary>
        public override void Flush()
        {
            lock (_lockObj)
            {
                if (_stream != null)
                {
                    _stream.Flush();
                }
            }
        }

        /// <summary>
        /// Dispose the stream.
        /// </summary>
        /// <param name="disposing">boolean value.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_stream != null)
                {
                    _stream.Dispose();
                }

                _stream = null;
                _baseStream = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Ensures the text writer.
        /// </summary>
        /// <returns>TRUE : Success.</returns>
        private bool EnsureTextWriter()
        {
            // A missing path makes every write a silent no-op instead of an exception.
            if (string.IsNullOrEmpty(this.FilePath))
            {
                return false;
            }

            // The size is checked before each write, so the file can exceed 10485760 bytes by the
            // size of one message before it is rolled.
            if (_stream != null && _baseStream.Length > _maxSize)
            {
                // The writer must be closed before the file can be moved. Only one backup is kept,
                // because the previous ".old" file is deleted first.
                this.Close();

                File.Delete(_filePath + ".old");
                File.Move(_filePath, _filePath + ".old");
            }

            if (_stream == null)
            {
                this.CreateDirectoryIfNotExists(Path.GetDirectoryName(_filePath));
                // If another process holds the file, a random suffix gives a new name, for example
                // "app_x1y2z3.tmp.log". Later writes go to that name, because _filePath is
                // replaced.
                if (File.Exists(_filePath) && !this.CanOpen(_filePath))
                {
                    _filePath = Path.Combine(
                        Path.GetDirectoryName(_filePath),
                        Path.GetFileNameWithoutExtension(_filePath)
                        + @"_" + Path.GetRandomFileName()
                        + Path.GetExtension(_filePath));
                }

                // Passing false for append means an existing log is overwritten each time the
                // writer is opened, and after a rollover a fresh file starts.
                _stream = new StreamWriter(_filePath, false, System.Text.Encoding.UTF8, _bufferSize);
                _baseStream = ((StreamWriter)_stream).BaseStream;
            }

            return true;
        }

        /// <summary>
        /// Creates the directory if not exists.
        /// </summary>
        /// <param name="dirpath">File path.</param>
        /// <returns>TRUE : creates the directory.</returns>
        private bool CreateDirectoryIfNotExists(string dirpath)
        {
            if (!Directory.Exists(dirpath))
            {
                Directory.CreateDirectory(dirpath);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified file path can open.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <returns>TRUE : can open.</returns>
        private bool CanOpen(string path)
        {
            FileStream stream = null;
            try
            {
                // FileShare.None succeeds only if no other handle to the file is open, which is
                // the test for exclusive access.
                stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return true;
        }
    }
}
