using System;

namespace ZalneZa.Common.Console.Log.Internal
{
    /// <summary>
    /// One log message: either already formatted (internal formatter) or the raw format and arguments.
    /// </summary>
    internal class LogEntry
    {
        private static readonly object[] NoArgs = new object[0];

        internal LogEntry(LogLevel level, Type type, Exception exception, string format, params object[] args)
        {
            Level = level;
            Type = type;
            Exception = exception;
            Format = format;
            Args = args ?? NoArgs;
        }

        public LogLevel Level { get; private set; }

        public Type Type { get; private set; }

        public Exception Exception { get; private set; }

        public string Format { get; private set; }

        public object[] Args { get; private set; }

        public string Message
        {
            get { return Args.Length == 0 ? Format : string.Format(Format, Args); }
        }
    }

    /// <summary>
    /// Destination of log entries.
    /// </summary>
    internal interface ILogAppender
    {
        /// <summary>Wants entries already formatted with level, decorators and exception?</summary>
        bool UseInternalFormatter { get; }

        void Write(LogEntry entry);
    }

    /// <summary>
    /// Adds text before and after each message.
    /// </summary>
    internal interface IMessageDecorator
    {
        Decoration Prepend();

        Decoration Append();
    }

    /// <summary>
    /// Writes formatted entries to the console.
    /// </summary>
    internal class ConsoleAppender : ILogAppender
    {
        public bool UseInternalFormatter
        {
            get { return true; }
        }

        public void Write(LogEntry entry)
        {
            System.Console.Out.WriteLine(entry.Message);
        }
    }
}
