/*
 * Adds two writing helpers to LogRouter. Write sends one entry stamped with the machine name and
 * the current process's name and id. WriteTime returns a disposable that writes a debug entry with
 * the elapsed milliseconds when disposed, which suits a using block.
 */
using System;
using System.Diagnostics;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Log;

namespace EvroLix.WebServices
{
    /// <summary>The entries Log writes through the LogRouter: one entry of this process, and timed entries.</summary>
    internal static class LogRouterExtensions
    {
        public static void Write(this LogRouter router, string identity, int id, LogLevelType level, string message)
        {
            Process process = Process.GetCurrentProcess();
            router.Write(new ILogObject[] { new LogObject(Environment.MachineName, process.ProcessName, process.Id, identity, id, false, level, message) });
        }

        /// <summary>Writes the message when the returned object is disposed, with the time passed since.</summary>
        public static IDisposable WriteTime(this LogRouter router, int id, string message, params object[] values)
        {
            // The message is formatted only when values are given, so a message containing braces
            // and no values is used as is. With values, string.Format runs immediately: "Load {0}"
            // with 3 gives "Load 3".
            return new TimedEntry(router, id, values != null && values.Length > 0 ? string.Format(message, values) : message);
        }

        private sealed class TimedEntry : IDisposable
        {
            private readonly LogRouter m_Router;
            private readonly int m_Id;
            private readonly string m_Message;
            /// <summary>
            /// The stopwatch starts when the entry is constructed, which is when WriteTime is
            /// called.
            /// </summary>
            private readonly Stopwatch m_Watch = Stopwatch.StartNew();

            public TimedEntry(LogRouter router, int id, string message)
            {
                m_Router = router;
                m_Id = id;
                m_Message = message;
            }

            public void Dispose()
            {
                // Every call to Dispose writes one more entry, with the current user name as
                // identity and level Debug, e.g. "Load 3 (42 ms)".
                m_Router.Write(Environment.UserName, m_Id, LogLevelType.Debug, m_Message + " (" + m_Watch.ElapsedMilliseconds + " ms)");
            }
        }
    }
}
