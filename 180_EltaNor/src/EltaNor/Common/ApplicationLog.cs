/*
 * Formats log entries with an invariant-culture timestamp and writes them to Trace when their
 * level passes the current threshold. Durations are measured with a stack of named stopwatches.
 * Time returns a disposable that starts a measure when it is built and ends it when it is
 * disposed. Nested using blocks therefore close in reverse order, and each one reports its own
 * elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace EltaNor.Common
{
    /// <summary>
    /// The application's log: entries up to Level go to the trace listeners (System.Diagnostics.Trace,
    /// set in the program's .config) as "time level id: message"; timings are written at Debug level.
    /// </summary>
    internal sealed class ApplicationLog : IApplicationLog
    {
        /// <summary>
        /// The most recent measure sits on top, and EndTimeMeasure always closes the newest one, so
        /// start and end calls must pair up in nesting order.
        /// </summary>
        private readonly Stack<KeyValuePair<string, Stopwatch>> measures = new Stack<KeyValuePair<string, Stopwatch>>();

        public ApplicationLog(LogLevel level)
        {
            Level = level;
        }

        public LogLevel Level { get; set; }

        public void Critical(LogId id, string message) { Write(LogLevel.Critical, id, message); }
        public void Critical(LogId id, string format, params object[] values) { Write(LogLevel.Critical, id, format, values); }
        public void Error(LogId id, string message) { Write(LogLevel.Error, id, message); }
        public void Error(LogId id, string format, params object[] values) { Write(LogLevel.Error, id, format, values); }
        public void Warning(LogId id, string message) { Write(LogLevel.Warning, id, message); }
        public void Warning(LogId id, string format, params object[] values) { Write(LogLevel.Warning, id, format, values); }
        public void Info(LogId id, string message) { Write(LogLevel.Information, id, message); }
        public void Info(LogId id, string format, params object[] values) { Write(LogLevel.Information, id, format, values); }
        public void Debug(LogId id, string message) { Write(LogLevel.Debug, id, message); }
        public void Debug(LogId id, string format, params object[] values) { Write(LogLevel.Debug, id, format, values); }

        public void Write(LogLevel level, LogId id, string message)
        {
            // Entries whose level lies above Level in LogLevel's ordering are dropped, and None is
            // never written, even when Level would allow it.
            if (level == LogLevel.None || level > Level)
                return;
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, level, id, message));
        }

        public void Write(LogLevel level, LogId id, string format, params object[] values)
        {
            // The level is checked before formatting so that no string is built for an entry that
            // would be dropped.
            if (level != LogLevel.None && level <= Level)
                Write(level, id, string.Format(format, values));
        }

        public void Write(LogId id, Exception e)
        {
            Write(LogLevel.Error, id, e);
        }

        public void Write(LogLevel level, LogId id, Exception e)
        {
            // An exception's ToString includes its type, message, inner exceptions and stack
            // trace.
            Write(level, id, e.ToString());
        }

        public IDisposable Time(TimeId id, string message)
        {
            return new Measure(this, id, message);
        }

        public IDisposable Time(TimeId id, string format, params object[] values)
        {
            return Time(id, string.Format(format, values));
        }

        public void StartTimeMeasure(TimeId id, string message)
        {
            // The key joins id and message, for example "Load: reading", for the report written
            // later.
            measures.Push(new KeyValuePair<string, Stopwatch>(id + ": " + message, Stopwatch.StartNew()));
        }

        public void StartTimeMeasure(TimeId id, string format, params object[] values)
        {
            StartTimeMeasure(id, string.Format(format, values));
        }

        public void EndTimeMeasure()
        {
            // An end without a matching start is ignored.
            if (measures.Count == 0)
                return;
            KeyValuePair<string, Stopwatch> measure = measures.Pop();
            // Reported at Debug level, so timings appear only when Level admits Debug; for example
            // "Load: reading took 12 ms".
            Write(LogLevel.Debug, LogId.ApplicationMessage, "{0} took {1} ms", measure.Key, measure.Value.ElapsedMilliseconds);
        }

        public void Flush()
        {
            Trace.Flush();
        }

        private sealed class Measure : IDisposable
        {
            private readonly ApplicationLog log;

            public Measure(ApplicationLog _log, TimeId id, string message)
            {
                log = _log;
                log.StartTimeMeasure(id, message);
            }

            public void Dispose()
            {
                log.EndTimeMeasure();
            }
        }
    }
}
