/*
 * Static entry point handing out loggers from one shared factory, which is created lazily with an
 * internal default unless one is assigned first.
 */
using System;
using ZalneZa.Common.CommandLine.Logging.Internal;

namespace ZalneZa.Common.CommandLine.Logging
{
    public static class Logger
    {
        private static ILoggerFactory _factory;

        public static ILoggerFactory Factory
        {
            get
            {
                if (_factory == null)
                {
                    _factory = new InternalLoggerFactory();
                }
                return _factory;
            }
            set
            {
                // Replacing the factory closes the old one, but assigning the same instance again
                // leaves it open.
                if (_factory != null && !ReferenceEquals(_factory, value))
                {
                    _factory.Close();
                }
                _factory = value;
            }
        }

        public static ILogger GetLogger(Type loggerType)
        {
            var log = Factory.GetLogger(loggerType);
            return log;
        }
    }
}
