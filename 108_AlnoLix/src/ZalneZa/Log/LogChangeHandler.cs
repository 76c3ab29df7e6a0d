using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Log.DataContracts;
using ZalneZa.Log.Enums;

/// <summary>
/// Instance of the contract that will be used for notifying log changes.
/// </summary>

namespace ZalneZa.Log {
    /// <summary>
    /// Keeps a local copy of the host's log filters, applying each add, update or delete
    /// notification as it arrives.
    /// </summary>
    internal class LogChangeHandler : ILogChange, Common.Services.IInfrastructureContract {
        #region Constructors

        public LogChangeHandler() {
            _logFilters = new List<LogFilter>();
        }

        /// <summary>
        /// The given list is kept, not copied, so changes made here show up in the caller's list;
        /// null is allowed and replaced on first read of LogFilters.
        /// </summary>
        public LogChangeHandler(List<LogFilter> filters) {
            _logFilters = filters;
        }

        #endregion Constructors

        #region Members

        private List<LogFilter> _logFilters;

        #endregion Members

        #region Properties

        public List<LogFilter> LogFilters {
            get {
                if (_logFilters != null)
                    return _logFilters;

                // Creates the list lazily so callers never get null, even after the setter was
                // given null.
                _logFilters = new List<LogFilter>();
                return _logFilters;
            }
            set { _logFilters = value; }
        }
        #endregion Properties

        #region ILogChange Members


        public string GetInfrastructureVersion() {
            return 1.ToString();
        }

        public string GetContractVersion() {
            return "1.0";
        }

        public string GetImplementationVersion() {
            // Reports the version of the assembly holding this class.
            return GetType().Assembly.GetName().Version.ToString();
        }


        /// <summary>
        /// An event that indicates that the underlying log filter list has been modified by the host.
        /// </summary>
        /// <param name="filter">The log filter that was added, updated or deleted</param>
        /// <param name="type">The kind of change</param>
        public void LogChangedFilter(LogFilter filter, NotifyChangeType type) {
            switch (type) {
                case NotifyChangeType.Added:
                    // Adds without a duplicate check, so a repeated Added notice leaves two
                    // filters with the same FilterId.
                    _logFilters.Add(filter);
                    break;
                case NotifyChangeType.Updated:
                    // Matches by FilterId only; an update for an unknown id is ignored rather than
                    // added.
                    var existingItem = _logFilters.Where(o => o.FilterId == filter.FilterId).FirstOrDefault();

                    if (existingItem != null)
                        _logFilters[_logFilters.IndexOf(existingItem)] = filter;
                    break;
                case NotifyChangeType.Deleted:
                    var deletedItem = _logFilters.Where(o => o.FilterId == filter.FilterId).FirstOrDefault();

                    if (deletedItem != null)
                        _logFilters.Remove(deletedItem);
                    break;
            }
        }

        #endregion ILogChange Members
    }
}
