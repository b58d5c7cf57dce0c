/*
 * Writes trace output to a single file and sends every write, flush and close through one lock
 * object, so concurrent trace calls do not interleave. The file is opened lazily on the first
 * write. Once it grows past 10 MB, the next write closes it, renames it to a ".old" file that
 * replaces any older one, and starts a fresh file. If the file exists but cannot be opened
 * exclusively, output goes to a new name with a random part instead. A relative name resolves
 * against the directory of the executing assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Evnevo.MLCL.Log
{
    /// <summary>
    /// Trace listener that outputs to a specific file
    /// </summary>
    /// <remarks>
    /// 既存のTextWriterTraceListenerクラスを参考に実装
    /// Microsoftの実装では、クラス変数に直接TextWriterを持っており、アクセスに対するロックが取れない
    /// そのための実装
    /// </remarks>
    public class MyTraceListener : System.Diagnostics.TraceListener
    {
        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="fileName">File name to be output</param>
        /// <remarks>
        /// If fileName is an absolute path, FilePath is set as it is, and if it is a relative path, 
        /// a file will be created relative to the directory containing the assembly where this class belongs. 
        /// </remarks>
        public MyTraceListener(string fileName)
        {
            // An absolute path is kept as it is; a name such as "trace.log" with the assembly in
            // C:\App\bin becomes C:\App\bin\trace.log.
            if (System.IO.Path.IsPathRooted(fileName))
            {
                _filePath = fileName;
            }
            else
            {
                var assy = Assembly.GetExecutingAssembly().Location;
                var executeDirectory = System.IO.Path.GetDirectoryName(assy);
                _filePath = System.IO.Path.Combine(executeDirectory, fileName);
            }
        }

        /// <summary>
        /// Full file path of the output destination
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
        }

        /// <summary>
        /// Class thread safe flag
        /// </summary>
        public override bool IsThreadSafe
        {
            get
            {
                // Returning true lets the tracing system call this listener without taking its own
                // global lock, since the class locks internally.
                return true;
            }
        }

        /// <summary>
        /// AutoFlush property
        /// </summary>
        /// <remarks>
        /// trueのとき、書き込みの都度バッファをフラッシュする
        /// </remarks>
        public bool AutoFlush
        {
            get { return _autoFlush; }
            set
            {
                // The value is stored even when no stream is open yet, so a file opened later
                // picks it up.
                lock (_lockObj)
                {
                    if (_stream != null)
                    {
                        _stream.AutoFlush = value;
                    }
                    _autoFlush = value;
                }
            }
        }

        /// <summary>
        /// Write a message to the trace listener
        /// </summary>
        /// <param name="message">Message to output</param>
        public override void Write(string message)
        {
            // ロックを掛けないと良い感じの書き込みにならない
            lock (_lockObj)
            {
                // EnsureTextWriter runs under this lock, as its remarks require, and may rotate or
                // open the file before the message is written.
                if (EnsureTextWriter())
                {
                    // NeedIndent is state held by the base class, and the indent is written before
                    // the message.
                    if (NeedIndent)
                    {
                        WriteIndent();
                    }

                    _stream.Write(message);
                }
            }
        }

        /// <summary>
        /// Write a message and a line terminator to the trace listener
        /// </summary>
        /// <param name="message">Message to output</param>
        public override void WriteLine(string message)
        {
            // The message and the line break go out in one locked Write, so another thread cannot
            // slip text between them.
            lock (_lockObj)
            {
                Write(message + Environment.NewLine);
                NeedIndent = true;
            }
        }

        /// <summary>
        /// Close the output destination file
        /// </summary>
        /// <remarks>
        /// ロックを掛けないと、良い感じのクローズにならない
        /// </remarks>
        public override void Close()
        {
            lock (_lockObj)
            {
                // Clearing both references makes the next write open the file again.
                _stream?.Close();
                _stream = null;
                _baseStream = null;
            }
        }

        /// <summary>
        /// Flush the output buffer
        /// </summary>
        public override void Flush()
        {
            // ロックを掛けないと、良い感じのフラッシュにならない
            lock (_lockObj)
            {
                _stream?.Flush();
            }
        }

        /// <summary>
        /// Release the resources
        /// </summary>
        /// <param name="disposing">true: Called from Dispoce method, false: Called from finalizer</param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _stream?.Dispose();
                    _stream = null;
                    _baseStream = null;
                }

                _disposed = true;
            }

            // The base dispose runs on every call, even after this instance is already disposed.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Confirm the trace output stream and open the file if it is not open
        /// </summary>
        /// <returns>Is the trace output stream confirmed?</returns>
        /// <remarks>
        /// 条件：EnsureTextWriterを呼び出す場合、必ずロックを掛けること
        /// </remarks>
        bool EnsureTextWriter()
        {
            // filenameを与えられていないときfalse
            if (string.IsNullOrEmpty(FilePath))
            {
                // With no path, writes are skipped without any error.
                return false;
            }

            // ストリームのサイズが上限を超えて居たら、Closeで閉じる
            if ((_stream != null) && (_baseStream.Length > _maxSize))
            {
                // Close takes the lock that Write already holds, which Monitor allows on the same
                // thread; Length is measured on the underlying stream, so text still buffered in
                // the StreamWriter is not counted.
                Close();

                // 古いファイルを削除し、古いファイルにリネーム
                File.Delete(_filePath + ".old");
                // File.Delete does not throw when the ".old" file is missing, so the first
                // rotation works; Move then renames the current log in its place.
                File.Move(_filePath, _filePath + ".old");
            }

            if (_stream == null)
            {
                // The target directory is created on the first open if it is missing.
                CreateDirectoryIfNotExists(Path.GetDirectoryName(_filePath));

                // 開けない場合ファイル名を変える
                if (File.Exists(_filePath) && !CanOpen(_filePath))
                {
                    // GetRandomFileName includes its own dot and extension, so trace.log becomes
                    // something like trace_x3k2qv9a.p0z.log; the new name stays in _filePath, so
                    // later rotations use it.
                    _filePath = Path.Combine(Path.GetDirectoryName(_filePath),
                        Path.GetFileNameWithoutExtension(_filePath)
                        + "_" + Path.GetRandomFileName()
                        + Path.GetExtension(_filePath));
                }

                // 新規のファイルを作成し、ストリームを設定する
                var stream = new StreamWriter(_filePath, false, System.Text.Encoding.UTF8, this._bufferSize);
                // The writer opens with append set to false, so any existing content in the file
                // is replaced; the current AutoFlush setting is copied onto it.
                stream.AutoFlush = AutoFlush;
                this._stream = stream;
                // The base stream is kept so the size check can read its Length.
                _baseStream = stream.BaseStream;
            }

            return true;
        }

        /// <summary>
        /// Create a directory if it does not exist
        /// </summary>
        /// <param name="dirpath">Directory path</param>
        /// <returns>Was a new directory created?</returns>
        bool CreateDirectoryIfNotExists(string dirpath)
        {
            if (!Directory.Exists(dirpath))
            {
                Directory.CreateDirectory(dirpath);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if the file can be opened
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>Is it possible to open?</returns>
        bool CanOpen(string path)
        {
            FileStream fileStream = null;
            try
            {
                // FileShare.None fails if any other handle has the file open, which detects a file
                // held elsewhere.
                fileStream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                // Any failure to open, including access denial, counts as not openable.
                return false;
            }
            finally
            {
                fileStream?.Close();
            }

            return true;
        }

        /// <summary> Lock object </summary>
        readonly object _lockObj = new object();

        /// <summary> Maximum output file size (10MB) </summary>
        readonly long _maxSize = 10 * 1024 * 1024;

        /// <summary> Buffer size (4096 bytes) </summary>
        readonly int _bufferSize = 4 * 1024;

        /// <summary> TraceStream object </summary>
        StreamWriter _stream;       

        /// <summary> TraceStream base stream object </summary>
        Stream _baseStream;

        /// <summary> Output file </summary>
        /// <remarks>
        /// この値が空の時、書き込みは行われません。
        /// </remarks>
        string _filePath;

        /// <summary> AutoFlush property </summary>
        bool _autoFlush;

        /// <summary> Flag that has been disposed </summary>
        bool _disposed;
    }
}
