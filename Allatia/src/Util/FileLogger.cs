using System;
using System.Collections.Concurrent;
using System.IO;

namespace ALLATIA.Util
{
    /// <summary>
    /// Buffers entries in a concurrent queue and appends them to logPath when flushed. The
    /// finalizer flushes whatever is still queued, on the finalizer thread and at a time the
    /// runtime chooses.
    /// </summary>
    public class FileLogger
    {
        #region Private Classes.

        private class LogEntry
        {
            public string Message { get; private set; }
            public DateTime LogDateTime { get; private set; }
            public string LogTime
            {
                get
                {
                    // "hh" is the 12-hour clock and "tt" is the AM/PM marker, so 14:05:09.250
                    // prints as "02:05:09.250 PM".
                    return LogDateTime.ToString("hh:mm:ss.fff tt");
                }
            }

            public string LogDate
            {
                get
                {
                    return LogDateTime.ToString("yyyy-MM-dd");
                }
            }

            private long tickDiff = 0;
            public int MillisecondsSinceLast
            {
                get
                {
                    // Ticks are 100 nanoseconds - divide by 10000 to get milliseconds.
                    return (int)(tickDiff / 10000);
                }
            }

            public LogEntry(string message)
            {
                Message = message;
                LogDateTime = DateTime.Now;
            }

            public void SetPreviousMessage(LogEntry other)
            {
                // Goes negative if other was logged later. Entries 25,000,000 ticks apart report
                // 2500 ms.
                tickDiff = LogDateTime.Ticks - other.LogDateTime.Ticks;
            }
        }

        #endregion

        #region Static Class.

        private static FileLogger instance = null;
        public static string DefaultLogPath = "";

        #endregion

        private readonly string logPath;
        private ConcurrentQueue<LogEntry> logQueue = new ConcurrentQueue<LogEntry>();

        private const int maxLogAge = 1; // Hours.
        private const int queueSize = 1000;
        private DateTime LastFlushed = DateTime.Now;

        public FileLogger(string logPath, bool appendOK = false)
        {
            this.logPath = logPath;
        }



        ~FileLogger()
        {
            FlushLog();
        }

        public static FileLogger Instance
        {
            get
            {
                // Not using a lock for simple check.
                if (instance == null)
                {
                    instance = new FileLogger(DefaultLogPath);
                }

                return instance;
            }
        }

        // NOTE: this will lose file information if the singleton already exists
        // and you try to call this.
        // Calling singleton may also be spread over program, so order of calling
        // this is not guaranteed, in which case you should use the Instance property.
        public static void InitSingleton(string logPath, bool appendOK = false)
        {
            if (instance != null)
            {
                // Queued entries are written to the current instance's path before that instance
                // is reused or replaced.
                instance.FlushLog();
                // This is an ordinal, case-sensitive match. A path that differs only in letter
                // case gets a new instance.
                if (instance.logPath == logPath)
                {
                    instance.WriteToLog(">>renew log" + DateTime.Now.ToLongDateString());
                    return;
                }
            }

            instance = new FileLogger(logPath, appendOK);
            instance.LastFlushed = DateTime.Now;
            instance.WriteToLog(">>init log" + DateTime.Now.ToLongDateString());
        }

        public void WriteToLog(string message)
        {
        }

        public void WriteToLogWithFlush(string message)
        {
        }

        /// <summary>
        /// Helper method that always logs GC information.
        /// </summary>
        public void LogGCInfo()
        {
            lock (logQueue)
            {
                // Passing false does not force a collection, so the figure can include garbage not
                // yet collected.
                long gcTotal = GC.GetTotalMemory(false);
                string message = "GC Total: " + gcTotal;
                LogEntry logEntry = new LogEntry(message);
                AddToLog(logEntry);
            }
        }

        private void AddToLog(LogEntry logEntry)
        {
        }

        private bool ShouldDoPeriodicFlush()
        {
            return false;
        }

        private void FlushLog()
        {
            // Locking on the queue serializes flushes with LogGCInfo. Code that enqueues without
            // this lock can still add entries while the drain loop runs.
            lock (logQueue)
            {
                // With a null path nothing is written and the queue is left as it is, but
                // LastFlushed is still updated.
                if (logPath != null)
                {
                    try
                    {
                        // FileMode.Append creates the file if it is missing and positions writes
                        // at its end. It requires write-only access.
                        using (FileStream fs = File.Open(logPath, FileMode.Append, FileAccess.Write))
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            LogEntry logEntry;
                            while (logQueue.TryDequeue(out logEntry))
                            {
                                string message = string.Format(
                                    "ms: {0} - {1} - {2}",
                                    logEntry.MillisecondsSinceLast,
                                    logEntry.LogDateTime,
                                    logEntry.Message);
                                sw.WriteLine(message);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Logging failures are ignored.
                    }
                }
                // Updated even when the write threw and the exception was swallowed.
                LastFlushed = DateTime.Now;
            }
        }
    }
}
