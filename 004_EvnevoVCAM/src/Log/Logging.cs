/*
 * Wraps a single static TraceSource shared by the whole program. Each Debug, Info, Warn and Error
 * overload checks its arguments and hands a message to TraceInternal at Verbose, Information,
 * Warning or Error level. TraceInternal prefixes a timestamp and the managed thread id. Exception
 * overloads add the exception text after the formatted message. TraceApi writes method timings at
 * Verbose level. Nothing is written until SetSourceLevel raises the switch and a listener is
 * added.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace Evnevo.VCAM.Log
{
    internal static class Logging
    {
        /// <summary>
        /// グローバルなロギングオブジェクトです。
        /// </summary>
        private static TraceSource _traceSource;

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static Logging()
        {
            // グローバルなロギングオブジェクトのインスタンスを作成
            _traceSource = new TraceSource(typeof(Logging).FullName, SourceLevels.Error);
            // デフォルトではログ出力させない
            SetSourceLevel(SourceLevels.Off);
        }

        /// <summary>
        /// グローバルなロギングオブジェクトにログの出力レベルを設定します。
        /// </summary>
        /// <param name="level">ログの出力レベル。</param>
        public static void SetSourceLevel(SourceLevels level)
        {
            // The switch filters by level. For example, Warning lets Warn and Error through but
            // drops Info, Debug and every TraceApi call.
            _traceSource.Switch.Level = level;
        }

        /// <summary>
        /// グローバルなロギングオブジェクトにトレースリスナーを追加します。
        /// </summary>
        /// <param name="listener">追加するトレースリスナー。</param>
        /// <exception cref="System.ArgumentNullException">listenerパラメータがnullです。</exception>
        public static void AddListener(TraceListener listener)
        {
            // The Contains check stops the same listener from being registered twice, which would
            // write every event twice.
            if (!_traceSource.Listeners.Contains(listener)) _traceSource.Listeners.Add(listener);
        }

        /// <summary>
        /// グローバルなロギングオブジェクトからトレースリスナーを取り除きます。
        /// </summary>
        /// <param name="listener">取り除くトレースリスナー。</param>
        public static void RemoveListener(TraceListener listener)
        {
            // Removing a listener that was never added does nothing.
            if (_traceSource.Listeners.Contains(listener)) _traceSource.Listeners.Remove(listener);
        }

        /// <summary>
        /// Debug(デバッグ出力)用のロギングメソッドです。
        /// </summary>
        public static void Debug(string message)
        {
            // Arguments are checked even while logging is Off, so a null message throws regardless
            // of the level.
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // Single-string messages skip string.Format, so braces are written literally; "{0}"
            // stays "{0}".
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Debug(デバッグ出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void Debug(string fmt, params object[] vars)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            // The text is built with string.Format, so a placeholder with no matching argument,
            // such as "{1}" with one var, throws FormatException.
            TraceInternal(TraceEventType.Verbose, fmt, vars);
        }

        /// <summary>
        /// Debug(デバッグ出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void Debug(Exception exception, string fmt, params object[] vars)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            // The exception text is assembled first and passed as a finished message, so braces in
            // the exception text are not treated as placeholders.
            TraceInternal(TraceEventType.Verbose, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Information(メッセージ出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="message">ロギングする文字列。</param>
        public static void Info(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // Information events pass the switch at level Information or Verbose.
            TraceInternal(TraceEventType.Information, message);
        }


        /// <summary>
        /// Information(メッセージ出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void Info(string fmt, params object[] vars)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            // Formatting happens inside TraceInternal before the level is checked, so it costs the
            // same when output is off.
            TraceInternal(TraceEventType.Information, fmt, vars);
        }

        /// <summary>
        /// Information(メッセージ出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void Info(Exception exception, string fmt, params object[] vars)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            // The logged text is the formatted line followed by the full exception text on the
            // next line.
            TraceInternal(TraceEventType.Information, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Waring(警告出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="message">ロギングする文字列。</param>
        public static void Warn(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // Warning events are written at switch levels Warning, Information and Verbose.
            TraceInternal(TraceEventType.Warning, message);
        }


        /// <summary>
        /// Waring(警告出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void Warn(string fmt, params object[] vars)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            // As with the other formatting overloads, a mismatch between fmt and vars throws
            // FormatException here rather than being logged.
            TraceInternal(TraceEventType.Warning, fmt, vars);
        }

        /// <summary>
        /// Waring(警告出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void Warn(Exception exception, string fmt, params object[] vars)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            TraceInternal(TraceEventType.Warning, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Error(エラー出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="message">ロギングする文字列。</param>
        public static void Error(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // Error events pass every switch level except Off and Critical.
            TraceInternal(TraceEventType.Error, message);
        }

        /// <summary>
        /// Error(エラー出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void Error(string fmt, params object[] vars)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            // ConvertExceptionToRestReturn uses this overload to log error and status codes when
            // no response is available.
            TraceInternal(TraceEventType.Error, fmt, vars);
        }

        /// <summary>
        /// Error(エラー出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void Error(Exception exception, string fmt, params object[] vars)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            // Error with an exception writes the formatted message, a line break, then the
            // exception's type, message and stack trace.
            TraceInternal(TraceEventType.Error, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// ApiLog(WebApi処理時間出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="method">処理メソッド名。</param>
        /// <param name="timespan">処理時間。</param>
        public static void TraceApi(string method, TimeSpan timespan)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            // Properties is left empty so every TraceApi line keeps the same three-field layout.
            // For example, 1.25 seconds gives "Method: Upload;Timespan:
            // 00:00:01.2500000;Properties: ".
            var message = "Method: " + method + ";"
                        + "Timespan: " + timespan.ToString() + ";"
                        + "Properties: " + string.Empty;
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// ApiLog(WebApi処理時間出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="method">処理メソッド名。</param>
        /// <param name="timespan">処理時間。</param>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        public static void TraceApi(string method, TimeSpan timespan, string fmt, params object[] vars)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            if (fmt == null)
            {
                throw new ArgumentNullException("fmt");
            }

            if (vars == null)
            {
                throw new ArgumentNullException("vars");
            }

            // vars is formatted here into the Properties field; a FormatException from a bad fmt
            // propagates to the caller.
            var properties = string.Format(fmt, vars);
            var message = "Method: " + method + ";"
                        + "Timespan: " + timespan.ToString() + ";"
                        + "Properties: " + properties;
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// ApiLog(WebApi処理時間出力)用のロギングメソッドです。
        /// </summary>
        /// <param name="method">処理メソッド名。</param>
        /// <param name="timespan">処理時間。</param>
        /// <param name="properties">プロパティ。</param>
        public static void TraceApi(string method, TimeSpan timespan, string properties)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            // Unlike the formatting overload, properties is used as given, so braces in it are not
            // interpreted.
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            var message = "Method: " + method + ";"
                        + "Timespan: " + timespan.ToString() + ";"
                        + "Properties: " + properties;
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// 例外オブジェクトと出力されたメッセージをフォーマット指定して指定した文字列を返します。
        /// </summary>
        /// <param name="exception">ロギングする例外オブジェクト。</param>
        /// <param name="fmt">出力テキスト書式。</param>
        /// <param name="vars">引数リスト。</param>
        private static string FormatExceptionMessage(Exception exception, string fmt, params object[] vars)
        {
            // Puts the formatted text on the first line, then the exception's ToString output,
            // which includes inner exceptions and the stack trace.
            var builder = new StringBuilder();

            builder.AppendLine(string.Format(fmt, vars));
            builder.Append(exception.ToString());

            return builder.ToString();
        }

        /// <summary>
        /// ロギングの共通処理
        /// </summary>
        private static void TraceInternal(TraceEventType eventType, string message)
        {
            // Each line reads "[local time to milliseconds] : ThreadId=n : message", with event id
            // always 0. The "/" and ":" in the time format are replaced by the current culture's
            // date and time separators.
            _traceSource.TraceEvent(eventType, 0, $"{System.DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]")} : ThreadId={Thread.CurrentThread.ManagedThreadId} : {message}");
        }

        /// <summary>
        /// ロギングの共通処理
        /// </summary>
        private static void TraceInternal(TraceEventType eventType, string fmt, params object[] vars)
        {
            // string.Format runs before TraceEvent checks the switch, so formatting work and any
            // FormatException happen even when the level is Off.
            var message = string.Format(fmt, vars);
            _traceSource.TraceEvent(eventType, 0, $"{System.DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]")} : ThreadId={Thread.CurrentThread.ManagedThreadId} : {message}");
        }
    }
}
