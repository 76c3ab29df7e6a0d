using System;
using System.Collections.Generic;
using System.Text;
using ZalneZa.Common.Console.Log.Internal;

namespace ZalneZa.Common.Console.Log
{
    public class Logger : ILogger
    {
        private const int PadLen = 5;
        /// <summary>
        /// Gives "[-----]", the same width as a padded level tag, so exception lines sit at the
        /// same column as the message text.
        /// </summary>
        private static readonly string LevelPadding = string.Format("[{0}]", new string('-', PadLen));
        private static readonly object[] EmptyObjectArray = new object[] { };

        private readonly Type _type;
        private static readonly Dictionary<Type, ILogger> Loggers = new Dictionary<Type, ILogger>();


        private static readonly Settings SettingsInt = new Settings();
        public static ISettings Settings { get { return SettingsInt; } }

        private Logger(Type type)
        {
            _type = type;
        }

        public static ILogger GetLogger(Type loggerType)
        {
            ILogger logger;
            // A newly created logger is never stored in Loggers, so each call for the same type
            // returns a new instance and the dictionary stays empty.
            if (!Loggers.TryGetValue(loggerType, out logger)) logger = new Logger(loggerType);
            return logger;
        }


        public void Debug(string format, params object[] args)
        {
            WriteLog(LogLevel.Debug, null, format, args);
        }

        public void Info(string format, params object[] args)
        {
            WriteLog(LogLevel.Info, null, format, args);
        }

        public void Warn(string format, params object[] args)
        {
            WriteLog(LogLevel.Warn, null, format, args);
        }

        public void Error(string format, params object[] args)
        {
            WriteLog(LogLevel.Error, null, format, args);
        }

        public void Error(Exception inner, string format, params object[] args)
        {
            WriteLog(LogLevel.Error, inner, format, args);
        }

        public void Critical(string format, params object[] args)
        {
            WriteLog(LogLevel.Critical, null, format, args);
        }

        public void Critical(Exception inner, string format, params object[] args)
        {
            WriteLog(LogLevel.Critical, inner, format, args);
        }

        public void WriteLog(LogLevel level, string format, params object[] args)
        {
            WriteLog(level, null, format, args);
        }

        /// <summary>
        /// Method writes log message using all registered appenders. Each Appender has its own decision wheter to pass message further. NOTE: You can always attach custom Appenders and handle messages in a different way.
        /// </summary>
        /// <param name="level">Log level of a message</param>
        /// <param name="inner">Exception which will be logged directly after message constructed from 'format' and 'args' parameters</param>
        /// <param name="format">Format of a message</param>
        /// <param name="args">Optional arguments</param>
        public void WriteLog(LogLevel level, Exception inner, string format, params object[] args)
        {
            // Messages are sent only when the configured level is at or above the message level,
            // so the enum order decides which severities pass.
            if (SettingsInt.Level >= level)
            {
                // A null args array is replaced by an empty one so that formatting never sees null
                // arguments.
                args = args ?? EmptyObjectArray;

                // Both entries are built lazily and at most once per call, then shared by every
                // appender of the same kind; appenders must not rely on receiving a distinct
                // instance.
                LogEntry internalEntry = null;
                LogEntry publicEntry = null;
                foreach (ILogAppender appender in SettingsInt.Appenders)
                {
                    if (appender.UseInternalFormatter)
                    {
                        //build entry using internal format decorators
                        if(internalEntry == null) internalEntry = BuildInternalEntry(level, inner, format, args);

                        //append already created entry
                        appender.Write(internalEntry);
                    }
                    else
                    {
                        // Appenders that do their own formatting get the raw format and args, so
                        // no decorators or exception dump are applied to them.
                        if(publicEntry == null) publicEntry = new LogEntry(level, _type, inner, format, args);

                        appender.Write(publicEntry);
                    }
                }
            }
        }

        private LogEntry BuildInternalEntry(LogLevel level, Exception inner, string format, params object[] args)
        {
            StringBuilder sb = new StringBuilder();
            // The returned prefix length is used to indent exception lines so that they line up
            // under the level tag instead of under the decorator text.
            int prefixLen = AppendDecoratorsPrepend(sb);
            AppendLevelAndMessage(sb, level, format, args);
            // The exception dump goes before the append decorators, so suffixes end up after the
            // last stack trace line rather than after the message.
            AppendException(sb, inner, prefixLen);
            AppendDecoratorsAppend(sb);

            LogEntry entry = new LogEntry(level, _type, inner, sb.ToString());
            return entry;
        }

        /// <summary>
        /// Method iterates through all <see cref="IMessageDecorator"/> instances and appends the value each <see cref="IMessageDecorator"/> returns to a message. This method uses 'Prepend' method on each <see cref="IMessageDecorator"/>
        /// </summary>
        /// <param name="message"><see cref="StringBuilder"/> instance to modify</param>
        /// <returns>Returns a summary length value of all appends that have been made</returns>
        private static int AppendDecoratorsPrepend(StringBuilder message)
        {
            int totalLength = 0;
            foreach (IMessageDecorator decorator in SettingsInt.Decorators)
            {
                Decoration decoration = decorator.Prepend();
                // The length has to be measured on the formatted string, so formatting is done
                // here rather than with AppendFormat.
                string value = String.Format(decoration.Format, decoration.Args);
                message.Append(value);
                totalLength += value.Length;
            }
            return totalLength;
        }

        /// <summary>
        /// Method appends message with 'specific log level' type indication
        /// </summary>
        /// <param name="message"></param>
        /// <param name="level"><see cref="LogLevel"/> to resolve before <see cref="StringBuilder"/></param>
        /// <param name="format"><see cref="String.Format(String,Object[])"/> to resolver before <see cref="StringBuilder"/></param>
        /// <param name="args"><see cref="String.Format(String,Object[])"/> arguments</param>
        private static void AppendLevelAndMessage(StringBuilder message, LogLevel level, string format, params object[] args)
        {
            // Level names are padded to PadLen, so "Info" becomes "[Info ] " and the tags line up;
            // a name longer than five characters, such as "Critical", is not cut short and shifts
            // the message.
            message.AppendFormat("[{0}] ", level.ToString().PadRight(PadLen));
            message.AppendFormat(format, args);
        }

        /// <summary>
        /// Method appends message with <see cref="Exception"/> exception. It calls <see cref="StringBuilder.AppendFormat(string,object)"/> method multiple times so after calling this method the message might be hard to interpret
        /// </summary>
        /// <param name="message"><see cref="StringBuilder"/> instance which exception message will be appended to</param>
        /// <param name="cause"><see cref="Exception"/> to append</param>
        /// <param name="leftPaddingLength">The length used for padding each new line to properly indicate that has been appended by logging routine</param>
        private static void AppendException(StringBuilder message, Exception cause, int leftPaddingLength)
        {
            if (cause != null)
            {
                // Spaces equal to the total prepend width; with a 20-character timestamp prefix,
                // each exception line starts with 20 spaces and then "[-----]".
                string localLeftPadding = new string(' ', leftPaddingLength);

                //main stack
                message.AppendFormat("{0}{1}{2}\t{3}: {4}", Environment.NewLine, localLeftPadding, LevelPadding, cause.GetType().Name, cause.Message);
                // A null stack trace, as on an exception that was never thrown, yields one empty
                // indented line instead of failing.
                foreach (string line in (cause.StackTrace ?? string.Empty).Split(new[] { Environment.NewLine }, StringSplitOptions.None))
                    message.AppendFormat("{0}{1}{2}\t{3}", Environment.NewLine, localLeftPadding, LevelPadding, line);

                //inner exceptions stack
                for (Exception inner = cause.InnerException; inner != null; inner = inner.InnerException)
                {
                    message.AppendFormat("{0}{1}{2}\tINNER EXCEPTION: {3}: {4}", Environment.NewLine, localLeftPadding, LevelPadding, inner.GetType().Name, inner.Message);
                    foreach(string line in (inner.StackTrace ?? string.Empty).Split(new[] { Environment.NewLine }, StringSplitOptions.None))
                        message.AppendFormat("{0}{1}{2}\t{3}", Environment.NewLine, localLeftPadding, LevelPadding, line);
                }
            }
        }

        /// <summary>
        /// Method iterates through all <see cref="IMessageDecorator"/> instances and appends the value each <see cref="IMessageDecorator"/> returns to a message. This method uses 'Append' method on each <see cref="IMessageDecorator"/>
        /// </summary>
        /// <param name="message"><see cref="StringBuilder"/> instance to modify</param>
        private static void AppendDecoratorsAppend(StringBuilder message)
        {
            // Decorators are run again here, so any decorator with changing output is evaluated
            // separately for the prefix and the suffix.
            foreach (IMessageDecorator decorator in SettingsInt.Decorators)
            {
                Decoration decoration = decorator.Append();
                message.AppendFormat(decoration.Format, decoration.Args);
            }
        }
    }
}
