/*
 * Handles one log call. It drops a message whose level is outside the configured one, wraps the
 * text in each decorator's prefix and then, in reverse order, its suffix, and passes the same
 * finished string to every configured writer.
 */
using System;
using System.Linq;
using System.Text;

namespace QuateTo.Tools.CliTools.Logging
{
    /// <summary>
    /// Formats a message with the decorators of its settings and hands it to every writer, when its
    /// level is within the level set.
    /// </summary>
    internal class LogWorker : ILogWorker
    {
        private readonly Settings _settings = new Settings();

        public Settings Settings
        {
            get { return _settings; }
        }

        public void DoLog(Level level, Exception cause, string format, params object[] args)
        {
            // A message passes only if its level is not None and not greater than the configured
            // level; None on either side silences it.
            if (level == Level.None || _settings.Level == Level.None || level > _settings.Level)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            foreach (IMessageDecorator decorator in _settings.Decorators)
            {
                sb.Append(decorator.Prepend());
            }
            if (level == Level.Error || level == Level.Warn)
            {
                // Only errors and warnings get a level prefix, such as "ERROR: ".
                sb.AppendFormat("{0}: ", level.ToString().ToUpper());
            }
            // Null args become an empty array, because AppendFormat throws on a null array.
            sb.AppendFormat(format, args ?? new object[0]);
            if (cause != null)
            {
                // Only the exception's type name and message are added, not its stack trace.
                sb.AppendFormat(" ({0}: {1})", cause.GetType().Name, cause.Message);
            }
            // Suffixes are appended in reverse so nested decorators close in the opposite order to
            // how they opened: prefixes A then B give suffixes B then A.
            foreach (IMessageDecorator decorator in _settings.Decorators.Reverse())
            {
                sb.Append(decorator.Append());
            }

            string text = sb.ToString();
            foreach (ILogWriter writer in _settings.Writers)
            {
                writer.Write(text);
            }
        }
    }
}
