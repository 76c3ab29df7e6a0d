/*
 * Adapts LogClientBase to the client LogRouter. Each entry that passes MeetsAnyLogFilter becomes a
 * LogObject carrying the machine, process, user, id, a critical flag and a mapped level, and it is
 * written to the shared client router singleton.
 */
using System;
using AlnoLix.LogAPI;
using System.Security.Principal;


namespace ZalneZa.Repository.OldClient.Log
{
    using ZalneZa.Common;
    using ZalneZa.Common.Service;
    using ZalneZa.Log;

    /// <summary>
    /// Repository LogClientBase for ILog
    /// </summary>
    public sealed class RepositoryLog : LogClientBase
    {
        LogRouter _router;
        string _machine;
        string _systemUser;
        LogLevel? _level;

        /// <summary>
        /// Creates a instance of RepositoryLog
        /// </summary>
        public RepositoryLog(): this(LogMode.Service)
        {
        }

        /// <summary>
        /// Creates a instance of RepositoryLog with a LogMode
        /// </summary>
        public RepositoryLog(LogMode mode) : base(mode)
        {
            _machine = System.Environment.MachineName.ToUpper();
            // The user is the Windows identity name, with the environment's domain and user
            // appended in brackets when they differ; for example identity X\a and environment Y\b
            // give "X\a[Y\b]". If this throws, _systemUser stays null.
            try
            {
                string user = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
                _systemUser = WindowsIdentity.GetCurrent().Name;
                if (_systemUser != user)
                {
                    _systemUser = _systemUser + "[" + user + "]";
                }
            }
            catch
            {
            }
        }

        protected override bool MeetsAnyLogFilter(LogLevel level, EntryType entryType, int id, Type type, ComponentId componentId)
        {
            // Passes when a level was set with SetLogLevel and _level <= level, or when the router
            // has any enabled filter; with no level set, only the router decides. The router still
            // drops entries when no filter is enabled.
            return (_level.HasValue && _level <= level) || Router.FilterDefined;
        }

        protected override void LogToService(Type type, LogLevel level, EntryType entryType, int id, ComponentId componentId, string message)
        {
            // The critical flag is true only for LogLevel.Critical.
            Router.Write(new LogObject(_machine, FrameworkEnvironment.ProcessName, FrameworkEnvironment.ProcessId, _systemUser, id,
                level == LogLevel.Critical, Transform(level), message)); 
        }

        protected override void OnClosing()
        {
            // Closes the shared client router, so its worker stops for every user of the
            // singleton.
            Router.Close();
        }

        /// <summary>
        /// Sets the level of logging
        /// </summary>
        public void SetLogLevel(LogLevel value)
        {
            _level = value;
        }

        LogRouter Router
        {
            get
            {
                // Caches the client singleton; while Singleton returns null, the lookup repeats on
                // each access.
                return _router ?? (_router = LogRouter.Singleton);
            }
        }

        LogLevelType Transform(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Critical: return LogLevelType.CriticalError;
                case LogLevel.Error: return LogLevelType.Error;
                case LogLevel.Warn: return LogLevelType.Warning;
                case LogLevel.Info: return LogLevelType.Info;
                case LogLevel.Debug: return LogLevelType.Debug;
                // Any level without a mapping becomes Off.
                default: return LogLevelType.Off;
            }
        }
    }
}
