using System.Collections.Generic;

namespace ZalneZa.Common.Console.Log.Internal
{
    /// <summary>
    /// Logging settings seen by the tools.
    /// </summary>
    public interface ISettings
    {
        LogLevel Level { get; set; }
    }

    /// <summary>
    /// Level, appenders and decorators used by <see cref="Logger"/>: Info and above go to the console, undecorated.
    /// </summary>
    internal class Settings : ISettings
    {
        private readonly List<ILogAppender> _appenders = new List<ILogAppender> { new ConsoleAppender() };
        private readonly List<IMessageDecorator> _decorators = new List<IMessageDecorator>();

        public Settings()
        {
            Level = LogLevel.Info;
        }

        public LogLevel Level { get; set; }

        public IEnumerable<ILogAppender> Appenders
        {
            get { return _appenders; }
        }

        public IEnumerable<IMessageDecorator> Decorators
        {
            get { return _decorators; }
        }
    }
}
