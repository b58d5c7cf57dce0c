namespace Evnevo.QPAAM.Log
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Exposes the methods and properties to log the messages.
    /// </summary>
    internal static class Logging
    {
        /// <summary>
        /// The trace source to output the logMessages.
        /// </summary>
        private static TraceSource _traceSource;

        /// <summary>
        /// Initializes static members of the <see cref="Logging" /> class.
        /// </summary>
        static Logging()
        {
            // The source starts at Error level, so Debug, Info and Warn calls write nothing until
            // SetSourceLevel lowers it.
            _traceSource = new TraceSource(typeof(Logging).FullName, SourceLevels.Error);
        }

        /// <summary>
        /// Sets the source level.
        /// </summary>
        /// <param name="level">Level of the source.</param>
        public static void SetSourceLevel(SourceLevels level)
        {
            // Changing the switch level affects every caller, because the trace source is a single
            // static instance shared by the whole process.
            _traceSource.Switch.Level = level;
        }

        /// <summary>
        /// Adds a listener to the end of the trace source
        /// listener collection.
        /// </summary>
        /// <param name="listener">A new trace listener to add
        /// to the collection.</param>
        public static void AddListener(TraceListener listener)
        {
            // The contains check makes adding the same listener twice harmless, so each message is
            // never written to one listener more than once.
            if (!_traceSource.Listeners.Contains(listener))
            {
                _traceSource.Listeners.Add(listener);
            }
        }

        /// <summary>
        /// Removes a listener from the trace source
        /// listener collection. 
        /// </summary>
        /// <param name="listener">The trace listener to remove.</param>
        public static void RemoveListener(TraceListener listener)
        {
            // Removing a listener that was never added is a no-op rather than an error.
            if (_traceSource.Listeners.Contains(listener))
            {
                _traceSource.Listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Logs the informations.
        /// </summary>
        /// <param name="message">Message.</param>
        public static void Debug(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // A message without format arguments goes to the non-format overload, so braces in the
            // text are written literally and never parsed as placeholders.
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Logs the informations.
        /// </summary>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            // The format string is expanded with string.Format, so an unbalanced brace or an index
            // beyond vars throws a FormatException to the caller.
            TraceInternal(TraceEventType.Verbose, fmt, vars);
        }

        /// <summary>
        /// Logs the informations.
        /// </summary>
        /// <param name="exception">Exception.</param>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            // The formatted text comes first and the exception's full ToString, including the
            // stack trace, goes on the following lines.
            TraceInternal(TraceEventType.Verbose, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Logs the informations.
        /// </summary>
        /// <param name="message">Message.</param>
        public static void Info(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            TraceInternal(TraceEventType.Information, message);
        }

        /// <summary>
        /// Logs the informations.
        /// </summary>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            TraceInternal(TraceEventType.Information, fmt, vars);
        }

        /// <summary>
        /// Logs the informations.
        /// </summary>
        /// <param name="exception">Exception.</param>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            // Exception overloads always format fmt, even when vars is empty, so literal braces in
            // fmt must be doubled.
            TraceInternal(TraceEventType.Information, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Logs the warninigs.
        /// </summary>
        /// <param name="message">Message.</param>
        public static void Warn(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            TraceInternal(TraceEventType.Warning, message);
        }

        /// <summary>
        /// Logs the warninigs.
        /// </summary>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            TraceInternal(TraceEventType.Warning, fmt, vars);
        }

        /// <summary>
        /// Logs the warninigs.
        /// </summary>
        /// <param name="exception">Exception.</param>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            // Warnings with an exception are logged at Warning level, so they pass the default
            // Error-level switch only after the level is lowered.
            TraceInternal(TraceEventType.Warning, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Logs the errors.
        /// </summary>
        /// <param name="message">Message.</param>
        public static void Error(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // Only Error-level entries pass the switch as it is set by the static constructor.
            TraceInternal(TraceEventType.Error, message);
        }

        /// <summary>
        /// Logs the errors.
        /// </summary>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            TraceInternal(TraceEventType.Error, fmt, vars);
        }

        /// <summary>
        /// Logs the errors.
        /// </summary>
        /// <param name="exception">Exception.</param>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            TraceInternal(TraceEventType.Error, FormatExceptionMessage(exception, fmt, vars));
        }

        /// <summary>
        /// Logs the APIs.
        /// </summary>
        /// <param name="method">Method name</param>
        /// <param name="timespan">Time span</param>
        public static void TraceApi(string method, TimeSpan timespan)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            // The output has the same three-field layout as the other TraceApi overloads, with an
            // empty Properties field, so log readers can parse every API entry the same way.
            string message = "Method: " + method
                + ";Timespan: " + timespan.ToString()
                + ";Properties: " + string.Empty;
            // API timings are Verbose entries, so they appear only when the level is set to
            // Verbose or All.
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Logs the APIs.
        /// </summary>
        /// <param name="method">Method name</param>
        /// <param name="timespan">Time span</param>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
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

            // The properties are formatted before the message is built, so a bad format string
            // throws before anything is logged.
            string properties = string.Format(fmt, vars);
            string message = "Method: " + method
                + ";Timespan: " + timespan.ToString()
                + ";Properties: " + properties;
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Logs the APIs.
        /// </summary>
        /// <param name="method">Method name</param>
        /// <param name="timespan">Time span</param>
        /// <param name="properties">Properties</param>
        public static void TraceApi(string method, TimeSpan timespan, string properties)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            // The properties string is inserted as given, with no formatting, so braces in it are
            // safe.
            string message = "Method: " + method
                + ";Timespan: " + timespan.ToString()
                + ";Properties: " + properties;
            TraceInternal(TraceEventType.Verbose, message);
        }

        /// <summary>
        /// Formats the exception message.
        /// </summary>
        /// <param name="exception">Exception.</param>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
        /// <returns>Exception message.</returns>
        private static string FormatExceptionMessage(Exception exception, string fmt, params object[] vars)
        {
            System.Text.StringBuilder exceptionMessage = new System.Text.StringBuilder();
            // AppendLine puts the exception text on its own line below the caller's message.
            exceptionMessage.AppendLine(string.Format(fmt, vars));
            exceptionMessage.Append(exception.ToString());
            return exceptionMessage.ToString();
        }

        /// <summary>
        /// Traces the internal.
        /// </summary>
        /// <param name="eventType">Type of event.</param>
        /// <param name="message">Message.</param>
        private static void TraceInternal(TraceEventType eventType, string message)
        {
            // The local time stamp is added here rather than by the listener, so every listener
            // receives the same prefix, for example "[2020/01/31 09:05:07.123] : text".
            _traceSource.TraceEvent(
                eventType,
                0,
                DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]") + " : " + message);
        }

        /// <summary>
        /// Traces the internal.
        /// </summary>
        /// <param name="eventType">Type of event.</param>
        /// <param name="fmt">Format</param>
        /// <param name="vars">Array of replacement element</param>
        private static void TraceInternal(TraceEventType eventType, string fmt, params object[] vars)
        {
            // The format is expanded before the time stamp is added, so braces in the stamp can
            // never be treated as placeholders.
            string message = string.Format(fmt, vars);
            _traceSource.TraceEvent(
                eventType,
                0,
                DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]") + " : " + message);
        }
    }
}
