/*
 * Collects log messages in memory for a setup session. Each Log method checks the current level,
 * then formats the text in MSI or BA style with process id, thread id and time. The result is
 * appended under a lock to a queue and, when one was supplied, to a caller-owned StringBuilder.
 * GetLastLogEntry drains the queue, so each call returns only what was logged since the previous
 * one. As a MarshalByRefObject the logger can be passed by reference across application domains;
 * its remoting lease is registered with RemotingLifetimeSponsor and unregistered by Dispose.
 */
using CodeWrights.SetupTooling.GUIDomainAssemblyLoader;
using CodeWrights.SetupTooling.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Remoting.Lifetime;
using System.Threading;

namespace DTMSetup.BoHelper.BOinterface
{
    public class BoLogger : MarshalByRefObject, ISetupLogging, IDisposable
    {
        /// <summary>
        /// Messages not yet returned by GetLastLogEntry; every access goes through logBlock.
        /// </summary>
        Queue<string> logQueue = new Queue<string>();
        /// <summary>
        /// Optional and supplied by the caller; when non-null it receives every message as well and
        /// is never cleared here.
        /// </summary>
        private System.Text.StringBuilder logFileContent;
        private LogLevel logLevel { get; set; }
        private LogFormat logFormat { get; set; }

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public BoLogger() : this(null, LogFormat.MsiFormat, LogLevel.Debug)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFileContent"></param>
        public BoLogger(System.Text.StringBuilder logFileContent)
            : this(logFileContent, LogFormat.MsiFormat, LogLevel.Debug)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFormat"></param>
        public BoLogger(LogFormat logFormat)
            : this(null, logFormat, LogLevel.Debug)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logLevel"></param>
        public BoLogger(LogLevel logLevel)
            : this(null, LogFormat.MsiFormat, logLevel)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFormat"></param>
        /// <param name="logLevel"></param>
        public BoLogger(LogFormat logFormat, LogLevel logLevel)
            : this(null, logFormat, logLevel)
        { }

        /// <summary>
        /// Guards logQueue and logFileContent against concurrent writers, including thread-pool
        /// callbacks.
        /// </summary>
        private object logBlock = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFileContent"></param>
        /// <param name="logFormat"></param>
        /// <param name="logLevel"></param>
        public BoLogger(System.Text.StringBuilder logFileContent, LogFormat logFormat, LogLevel logLevel)
        {
            logQueue = new Queue<string>();
            this.logFileContent = logFileContent;

            // The format is set before the level because SetLogLevel logs an announcement, which
            // should already use the chosen format.
            this.SetLogFormat(logFormat);
            this.SetLogLevel(logLevel);
        }
        #endregion

        #region utils
        /// <summary>
        /// Each check needs the level to compare greater than a named neighbour: Debug needs a
        /// level above Info, Info above Warn, Warn above Error, Error above Fatal. Fatal messages
        /// are always written.
        /// </summary>
        public bool IsDebugEnabled() { return logLevel > LogLevel.Info; }
        public bool IsInfoEnabled() { return logLevel > LogLevel.Warn; }
        public bool IsWarnEnabled() { return logLevel > LogLevel.Error; }
        public bool IsErrorEnabled() { return logLevel > LogLevel.Fatal; }
        public bool IsFatalEnabled() { return true; }

        public void LogDebug(string logSource, string message)
        {
            if (IsDebugEnabled())
            {
                PrepareMessages("Debug", logSource, message);
            }
        }

        public void LogInfo(string logSource, string message)
        {
            if (IsInfoEnabled())
            {
                PrepareMessages("Info", logSource, message);
            }
        }

        public void LogWarn(string logSource, string message)
        {
            if (IsWarnEnabled())
            {
                PrepareMessages("Warning", logSource, message);
            }
        }

        public void LogError(string logSource, string message)
        {
            if (IsErrorEnabled())
            {
                PrepareMessages("Error", logSource, message);
            }
        }

        public void LogFatal(string logSource, string message)
        {
            PrepareMessages("Fatal", logSource, message);
        }

        public void SetLogLevel(LogLevel level)
        {
            logLevel = level;
            // This line passes through the Info check itself, so it only appears when the new
            // level enables Info.
            LogInfo(string.Empty, "Log level set to '" + logLevel.ToString("G").ToUpper() + "'");
        }

        public void SetLogFormat(LogFormat lf)
        {
            logFormat = lf;
        }

        public string GetLastLogEntry()
        {
            string lastLogEntry = string.Empty;
            // Draining and concatenating happen under one lock, so messages added meanwhile are
            // neither lost nor split between two calls.
            lock (logBlock)
            {
                foreach (var str in this.GetLogQueueContent())
                {
                    lastLogEntry += str;
                }
            }
            return lastLogEntry;
        }

        /// <summary>
        /// Performs the same enqueue and append as AddToLogContent, but takes the message as an
        /// object so it can run as a thread-pool work item; non-string states are ignored.
        /// </summary>
        public void ThreadPoolCallback(Object threadContext)
        {
            var message = threadContext as string;
            if (message != null)
            {
                lock (logBlock)
                {
                    logQueue.Enqueue(message);
                    if (logFileContent != null)
                        logFileContent.Append(message);
                }
            }
        }

        private string[] GetLogQueueContent()
        {
            var count = logQueue.Count;
            var result = logQueue.ToArray();
            logQueue.Clear();

            // Every message starts with CRLF, and in MSI format the first one loses it: ["\r\nA",
            // "\r\nB"] becomes "A\r\nB" once GetLastLogEntry joins them.
            if (count > 0 && logFormat == LogFormat.MsiFormat && result[0].StartsWith("\r\n"))
            {
                result[0] = result[0].Substring(2);
            }

            return result;
        }


        private void PrepareMessages(string msgType, string logSource, string message)
        {
            var logMessage = string.Empty;
            // Null, empty and whitespace-only messages are skipped entirely.
            if (!string.IsNullOrEmpty(message) && !string.IsNullOrWhiteSpace(message))
            {
                var timestamp = DateTime.Now;
                int processIdentity = Process.GetCurrentProcess().Id;
                int threadIdentity = AppDomain.GetCurrentThreadId();
                CultureInfo ci = CultureInfo.CurrentUICulture;
                switch (logFormat)
                {
                    case LogFormat.BaFormat:
                        // Process and thread ids are written in hex with at least four digits, and
                        // the time in the sortable "s" form.
                        logMessage = String.Format("\r\n[{0:x4}:{1:x4}][{2:s}]i000: BO Logger ({3}): {4}",
                            processIdentity, threadIdentity, timestamp, msgType, message);
                        break;
                    case LogFormat.MsiFormat:
                        // In MSI format, square brackets inside the message text are turned into
                        // parentheses.
                        message = message.Replace("[", "(");
                        message = message.Replace("]", ")");
                        logMessage = String.Format("\r\nBO Logger ({0:x4}:{1:x4})({2}): ({3}): {4}",
                            processIdentity, threadIdentity, timestamp.ToString("HH:mm:ss:fff", ci), msgType, message);
                        break;
                    // Any other format leaves logMessage empty, which AddToLogContent then
                    // discards.
                    default:
                        break;
                }

                AddToLogContent(logMessage);
            }
        }

        private void AddToLogContent(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                lock (logBlock)
                {
                    logQueue.Enqueue(message);
                    if (logFileContent != null)
                        logFileContent.Append(message);
                }
            }
        }

        private void AssynchAddToLogContent(string message)
        {
            // The work item runs later on a pool thread, so its message can be queued after
            // messages logged synchronously afterwards.
            ThreadPool.QueueUserWorkItem(ThreadPoolCallback, message);
        }

        #endregion


        //managed lifetime
        /// <summary>
        /// life time management
        /// </summary>
        public override object InitializeLifetimeService()
        {
            var lease = base.InitializeLifetimeService();
            RemotingLifetimeSponsor.RegisterSponsor(lease as ILease);

            return lease;
        }

        internal void UnregisterLifetimeService()
        {
            RemotingLifetimeSponsor.UnregisterSponsor(this);
        }

        public void Dispose()
        {
            this.UnregisterLifetimeService();
        }
    }
}
