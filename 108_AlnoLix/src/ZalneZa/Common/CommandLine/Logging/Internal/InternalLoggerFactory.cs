/*
 * Hands out one logger per type: the first request for a type builds an InternalLogger bound to
 * the factory's single Settings object and caches it, and later requests for that type get the
 * cached instance.
 */
namespace ZalneZa.Common.CommandLine.Logging.Internal
{
    using System;
    using System.Collections.Generic;

    internal class InternalLoggerFactory : ILoggerFactory
    {
        private readonly Settings _settings;
        private readonly Dictionary<Type, ILogger> _loggers;

        internal InternalLoggerFactory()
        {
            _settings = new Settings();
            _loggers = new Dictionary<Type, ILogger>();
        }

        internal Settings Settings
        {
            get
            {
                return _settings;
            }
        }

        ILogger ILoggerFactory.GetLogger(Type loggerType)
        {
            ILogger isOldLogger;
            if (!_loggers.TryGetValue(loggerType, out isOldLogger))
            {
                isOldLogger = new InternalLogger(loggerType, _settings);
                _loggers.Add(loggerType, isOldLogger);
            }

            return isOldLogger;
        }

        /// <summary>
        /// Close only empties the cache, so a later GetLogger call for the same type builds a fresh
        /// logger.
        /// </summary>
        void ILoggerFactory.Close()
        {
            _loggers.Clear();
        }
    }
}
