/*
 * Routes all trace output through one static TraceSource, prefixing each message with a local
 * timestamp and the managed thread id and passing it to TraceEvent with event id 0. Until
 * SetSourceLevel is called, the source passes only Error and Critical events; Init switches it to
 * Off or Verbose. Debug, Info, Warn and Error map to the Verbose, Information, Warning and Error
 * event types, and TraceApi writes timing records at Verbose. Every public method throws
 * ArgumentNullException for a null argument instead of writing anything. Output reaches whatever
 * listeners are attached to the source, such as those added through AddListener.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace Evnevo.MLCL.Log
{
    /// <summary>
    /// Trace log output wrapper
    /// </summary>
    /// <remarks>
    /// Singleton is not required
    /// </remarks>
    internal static class Logging
    {
        /// <summary>
        /// Static constructor
        /// </summary>
        static Logging()
        {
            // Starting at Error keeps Verbose, Information and Warning messages out until a level
            // is set.
            _traceSource = new TraceSource(typeof(Logging).FullName, SourceLevels.Error);
        }

        /// <summary>
        /// Set log output level
        /// </summary>
        /// <param name="level">Log level</param>
        public static void SetSourceLevel(SourceLevels level)
        {
            // The switch is shared, so the new level applies to every later call from all threads.
            _traceSource.Switch.Level = level;
        }

        /// <summary>
        /// Add listener
        /// </summary>
        /// <param name="listener">Listener</param>
        public static void AddListener(TraceListener listener)
        {
            // The Contains check stops the same listener from being added twice, which would write
            // each message twice.
            if (!_traceSource.Listeners.Contains(listener))
            {
                _traceSource.Listeners.Add(listener);
            }
        }

        /// <summary>
        /// Remove listener
        /// </summary>
        /// <param name="listener">Listener</param>
        public static void RemoveListener(TraceListener listener)
        {
            // Removing a listener that is not attached does nothing.
            if (_traceSource.Listeners.Contains(listener))
            {
                _traceSource.Listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Write a debug message to the log
        /// </summary>
        /// <param name="message">Message</param>
        public static void Debug(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            // The message is written as it is, so braces in it are not treated as format
            // placeholders.
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Write a debug message to the log
        /// </summary>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        public static void Debug(string fmt, params object[] vars)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            // string.Format fills the placeholders in fmt from vars; a placeholder with no
            // matching variable, such as "{1}" with only one variable, throws FormatException
            // instead of logging.
            TraceInternal(TraceEventType.Verbose, fmt, vars);
        }

        /// <summary>
        /// Write a debug message to the log
        /// </summary>
        /// <param name="exception">Exception information</param>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        public static void Debug(Exception exception, string fmt, params object[] vars)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            // The formatted text becomes the first line, and the full exception text follows on
            // the lines after it.
            TraceInternal(TraceEventType.Verbose, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Write an info message to the log
        /// </summary>
        /// <param name="message">Message</param>
        public static void Info(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            TraceInternal(TraceEventType.Information, message);
        }

        /// <summary>
        /// Write an info message to the log
        /// </summary>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        public static void Info(string fmt, params object[] vars)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            // MLCLAccess calls with two strings land here, so the second string becomes the one
            // variable for the first.
            TraceInternal(TraceEventType.Information, fmt, vars);
        }

        /// <summary>
        /// Write an info message to the log
        /// </summary>
        /// <param name="exception">Exception information</param>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        public static void Info(Exception exception, string fmt, params object[] vars)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            // This logs at Information, so the exception text appears only when the level includes
            // Information.
            TraceInternal(TraceEventType.Information, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Write a warning message to the log
        /// </summary>
        /// <param name="message">Message</param>
        public static void Warn(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            // Warning is below the initial Error level, so these messages are dropped until
            // SetSourceLevel raises the level.
            TraceInternal(TraceEventType.Warning, message);
        }

        /// <summary>
        /// Write a warning message to the log
        /// </summary>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        public static void Warn(string fmt, params object[] vars)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            TraceInternal(TraceEventType.Warning, fmt, vars);
        }

        /// <summary>
        /// Write a warning message to the log
        /// </summary>
        /// <param name="exception">Exception information</param>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        public static void Warn(Exception exception, string fmt, params object[] vars)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            TraceInternal(TraceEventType.Warning, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Write an error message to the log
        /// </summary>
        /// <param name="message">Message</param>
        public static void Error(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            // Error events pass the initial level, so they are written even before Init sets a
            // level.
            TraceInternal(TraceEventType.Error, message);
        }

        /// <summary>
        /// Write an error message to the log
        /// </summary>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        public static void Error(string fmt, params object[] vars)
        {
            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            TraceInternal(TraceEventType.Error, fmt, vars);
        }

        /// <summary>
        /// Write an error message to the log
        /// </summary>
        /// <param name="exception">Exception information</param>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        public static void Error(Exception exception, string fmt, params object[] vars)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            // MLCLAccess logs the exceptions it catches through this overload, with the message
            // resource as fmt and the process name as its variable.
            TraceInternal(TraceEventType.Error, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Write an API trace to the log
        /// </summary>
        /// <param name="method">Method name</param>
        /// <param name="timespan">Processing time</param>
        public static void TraceApi(string method, TimeSpan timespan)
        {
            if (method == null)
            {
                throw new ArgumentNullException(nameof(method));
            }

            // With no properties, the record ends in "Properties: " with nothing after it.
            var properties = string.Empty;
            // For a span of 1.5 seconds, TimeSpan.ToString yields "00:00:01.5000000", which gives
            // "Method: Load;Timespan: 00:00:01.5000000;Properties: ".
            var message = "Method: " + method + ";Timespan: " + timespan.ToString() + ";Properties: " + properties;
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Write an API trace to the log
        /// </summary>
        /// <param name="method">Method name</param>
        /// <param name="timespan">Processing time</param>
        /// <param name="fmt">Property content</param>
        /// <param name="vars">Property content variables</param>
        /// <example>
        /// Logging.TraceApi("MethodOK", _stopWatch.Elapsed, "Number={0}, Ratios0={1}, Ratios1={2}, Ratios2={3}", 35, 0.23, 0.46, 0.31);
        /// </example>
        public static void TraceApi(string method, TimeSpan timespan, string fmt, params object[] vars)
        {
            if (method == null)
            {
                throw new ArgumentNullException(nameof(method));
            }

            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (vars == null)
            {
                throw new ArgumentNullException(nameof(vars));
            }

            // For the documented example the properties read "Number=35, Ratios0=0.23,
            // Ratios1=0.46, Ratios2=0.31"; no culture is given, so the decimal separator follows
            // the current culture.
            var properties = string.Format(fmt, vars);
            var message = "Method: " + method + ";Timespan: " + timespan.ToString() + ";Properties: " + properties;
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Write an API trace to the log
        /// </summary>
        /// <param name="method">Method name</param>
        /// <param name="timespan">Processing time</param>
        /// <param name="properties">Property content</param>
        /// <example>
        /// Logging.TraceApi("MethodOK", _stopWatch.Elapsed, "Key0=Value0;Key1=Value1;Key2=Value2");
        /// </example>
        public static void TraceApi(string method, TimeSpan timespan, string properties)
        {
            if (method == null)
            {
                throw new ArgumentNullException(nameof(method));
            }

            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            // properties is inserted without formatting, so any braces in it are kept as literal
            // text.
            var message = "Method: " + method + ";Timespan: " + timespan.ToString() + ";Properties: " + properties;
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Format the exception information output
        /// </summary>
        /// <param name="exception">Exception information</param>
        /// <param name="fmt">Format string</param>
        /// <param name="vars">Variables</param>
        /// <returns>Formatted exception information</returns>
        static string FormatExceptionMessage(Exception exception, string fmt, params object[] vars)
        {
            var builder = new StringBuilder();
            // AppendLine ends the formatted line with Environment.NewLine, so the exception text
            // starts on its own line.
            builder.AppendLine(string.Format(fmt, vars));
            builder.Append(exception.ToString());

            return builder.ToString();
        }

        /// <summary>
        /// Write a log to the trace listener
        /// </summary>
        /// <param name="eventType">Type of output message</param>
        /// <param name="message">Content of the log to be output</param>
        static void TraceInternal(TraceEventType eventType, string message)
        {
            // The timestamp uses local time but invariant-culture formatting, so the prefix always
            // has the shape "[yyyy/MM/dd HH:mm:ss.fff] : ThreadId=7 : " whatever the user's
            // culture is.
            _traceSource.TraceEvent(eventType, 0, DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]", CultureInfo.InvariantCulture) + " : ThreadId=" + System.Threading.Thread.CurrentThread.ManagedThreadId + " : " + message);
        }

        /// <summary>
        /// Write a log to the trace listener
        /// </summary>
        /// <param name="eventType">Type of output message</param>
        /// <param name="fmt">Format of the log to be output</param>
        /// <param name="vars">Variables of the log to be output</param>
        /// <example>
        /// TraceInternal(TraceEventType.Information, "Value={0}", 100);
        /// </example>
        static void TraceInternal(TraceEventType eventType, string fmt, params object[] vars)
        {
            // The message is formatted before TraceEvent checks the level, so a format error
            // throws even when the event would have been filtered out.
            var message = string.Format(fmt, vars);
            _traceSource.TraceEvent(eventType, 0, DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]", CultureInfo.InvariantCulture) + " : ThreadId=" + System.Threading.Thread.CurrentThread.ManagedThreadId + " : " + message);
        }

        /// <summary> TraceSource object </summary>
        static TraceSource _traceSource;
    }
}
