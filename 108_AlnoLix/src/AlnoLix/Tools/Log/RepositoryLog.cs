using System;
using System.Diagnostics;
using System.Security.Principal;
using AlnoLix.Tools;
using ZalneZa.Common.Service;
using ZalneZa.Log;

namespace AlnoLix.Tools.Log {
    /// <summary>
    /// Log client based on the BI log engine and based on the DWCore log engine
    /// </summary>
    public sealed class RepositoryLog : LogClientBase {
        private LogRouter _router;
        private string _machine;
        private string _systemUser;

        /// <summary>
        /// Defult constructor.
        /// </summary>
        public RepositoryLog() : this(LogMode.Service) {

        }

        /// <summary>
        /// Constructor to set the mode outof the diffinition in ZalneZa.Common.Services.LogMode
        /// </summary>
        /// <param name="mode">Current mode.</param>
        public RepositoryLog(LogMode mode)
            : base(mode) {
            // Machine and user are taken once per instance and sent with every entry.
            _machine = Environment.MachineName.ToUpper();
            try {
                string env = Environment.UserDomainName + "\\" + Environment.UserName;
                _systemUser = WindowsIdentity.GetCurrent().Name;
                // When the Windows identity differs from the environment user, e.g.
                // "DOM\svc[DOM\alice]", both are kept.
                if (_systemUser != env) {
                    _systemUser = _systemUser + "[" + env + "]";
                }
            } catch {}
        }
        
        protected override bool MeetsAnyLogFilter(LogLevel level, EntryType entryType, int id, Type type, ComponentId componentId) {
            // Level, type, id and component are ignored; whether anything is logged depends only on the
            // router having a filter.
            return Router.FilterDefined;

        }

        protected override void LogToService(Type type, LogLevel level, EntryType entryType, int id, ComponentId componentId, string message) {
            // Only the TimeEnd entry type sets the flag; others send false.
            Router.Write(new LogObject(_machine, ZalneZa.Common.Applications.CurrentProcessName, Process.GetCurrentProcess().Id, _systemUser, id, (entryType == EntryType.TimeEnd), Transform(level), message));
        }

        protected override void OnClosing() {
            Router.Close();
        }

        private LogRouter Router {
            get {
                // The router singleton is fetched lazily on first use and then cached.
                return (_router == null) ? _router = LogRouter.Singleton : _router;
            }
        }

        private AlnoLix.LogAPI.LogLevelType Transform(ZalneZa.Log.LogLevel level) {

            switch (level) {

                case ZalneZa.Log.LogLevel.Critical:
                    return AlnoLix.LogAPI.LogLevelType.CriticalError;

                case ZalneZa.Log.LogLevel.Error:
                    return AlnoLix.LogAPI.LogLevelType.Error;

                case ZalneZa.Log.LogLevel.Warn:
                    return AlnoLix.LogAPI.LogLevelType.Warning;

                case ZalneZa.Log.LogLevel.Info:
                    return AlnoLix.LogAPI.LogLevelType.Info;

                case ZalneZa.Log.LogLevel.Debug:
                    return AlnoLix.LogAPI.LogLevelType.Debug;

                default:
                    // Unknown levels map to Off.
                    return AlnoLix.LogAPI.LogLevelType.Off;
            }
        }
    }
}
