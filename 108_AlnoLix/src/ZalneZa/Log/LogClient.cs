using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Services;
using ZalneZa.Log.DataContracts;
using ZalneZa.Log.Proxy;
using ZalneZa.Log.Service.Contracts;

namespace ZalneZa.Log {
    /// <summary>
    /// Log client to log calls. Calls made before initialization are queued and sent once the client is initialized.
    /// </summary>
    public class LogClient : LogClientBase {
        bool _initialized;
        List<Action> _logCallQueue;
        LogConfigurationProxy _logConfiguration;
        private AsyncLogger _assyncLogging;

        /// <summary>
        /// Log client to log calls. Calls made before initialization are queued and sent once the client is initialized.
        /// </summary>
        /// <param name="logMode"></param>
        public LogClient( LogMode logMode )
            : this( logMode, false ) {
        }

        /// <summary>
        /// Protected constructor for classes deriving from LogClient.
        /// </summary>
        /// <param name="logMode"></param>
        /// <param name="useWorkers"></param>
        protected LogClient( LogMode logMode, bool useWorkers )
            : base( logMode ) {
            // Passed to both proxies when EndInitialize runs.
            this.UseWorkers = useWorkers;
        }

        /// <summary>
        /// Tells the client to start queuing its method calls until it gets assigned a factory.
        /// this allows async creation for WCF service channels.
        /// </summary>
        public void BeginInitialize( ) {
            lock ( this ) {
                // A second BeginInitialize throws until EndInitialize has emptied and cleared the
                // queue.
                if ( this._logCallQueue != null )
                    throw new InvalidOperationException( "Log client is already being initialized." );
                this._logCallQueue = new List<Action>( );
            }
        }

        /// <summary>
        /// Allows this LogClient to become usable. Requires a factory to create channels for this client. 
        /// </summary>
        /// <param name="factory">Instance to create channels with.</param>
        public void EndInitialize( IServiceFactory factory, ILogContext context ) {
            lock ( this ) {
                if ( this._initialized )
                    throw new InvalidOperationException( "Log client has already been initialized." );
                this.LogContext = context;
                _assyncLogging = new AsyncLogger(new LogServiceProxy(factory, this.UseWorkers));
                this._logConfiguration = new LogConfigurationProxy(factory, this.UseWorkers);
                // Filters are fetched once here, using the configuration proxy and LogContext set
                // just above. They are read under the lock before initialization is marked
                // complete.
                this.LogChangeCallback = new LogChangeHandler(GetFiltersByService());
                // This must be set before the replay below. Each queued action calls Log again,
                // and it has to reach base.Log instead of adding to the list being enumerated,
                // which would throw.
                this._initialized = true;
                // BeginInitialize must have run first, because the queue is enumerated here.
                // Replayed calls keep their original order but get new timestamps.
                foreach ( Action action in _logCallQueue ) {
                    action( );
                }
                _logCallQueue = null;
            }
        }

        /// <summary>
        /// Gets whether this client should use the worker process.
        /// </summary>
        protected bool UseWorkers {
            get;
            private set;
        }

        /// <summary>
        /// Logs an event.
        /// </summary>
        /// <param name="type">name of type where this event is being called. Null is ok.</param>
        /// <param name="level">level of severity of this event.</param>
        /// <param name="entryType">type of the event.  e.g. information, warning, or error.</param>
        /// <param name="id">e.g. id of service method or test case.</param>
        /// <param name="componentId">Id of the component that this call is logging. This is up to each application to determine. e.g. 0 = common, 1 =ab, 2=bd.</param>
        /// <param name="formatMessage">produces the message of this event.</param>
        protected override void Log( Type type, LogLevel level, EntryType entryType, int id, int componentId,
            Func<string> formatMessage ) {
            if ( !this._initialized ) {
                lock ( this ) {
                    if ( !this._initialized ) {
                        // Calls made before BeginInitialize throw instead of being queued.
                        if ( this._logCallQueue == null )
                            throw new InvalidOperationException( "Log client is not initialized yet." );
                        // copy this message locally in case of threading issue
                        string logMessage = formatMessage();
                        // The replayed call re-enters Log after _initialized is true, so it goes through
                        // base.Log and the filters at that point.
                        this._logCallQueue.Add( ( ) => {
                            this.Log( type, level, entryType, id, componentId, ( ) => logMessage );
                            return;
                        } );
                        return;
                    }
                }
            }
            base.Log( type, level, entryType, id, componentId, formatMessage );
        }

        /// <summary>
        /// Logs to LogService.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="level"></param>
        /// <param name="entryType"></param>
        /// <param name="id"></param>
        /// <param name="componentId"></param>
        /// <param name="message"></param>
        protected override void LogToService( Type type, LogLevel level, EntryType entryType, int id, int componentId, string message ) {
            var entry = new LogEntry(-1, LogContext.ApplicationId, LogContext.SessionId,
                LogContext.Tenant, ProcessId, type != null ? type.FullName : null,
                level, LogContext.InstanceId, componentId,
                LogContext.User,
                entryType, id, DateTime.UtcNow, message);

            // Each call sends a one-entry list. The queue size is taken from the context on every
            // call.
            this._assyncLogging.LogEntries(
                new List<LogEntry> { entry },
                LogContext.QueueSize );
        }

        protected virtual List<LogFilter> GetFiltersByService() {
            return this._logConfiguration.GetFiltersByService(this.LogContext.ApplicationId);
        }

        /// <summary>
        /// Each stage keeps filters whose list for that stage is empty, acting as a wildcard, plus
        /// filters with a matching value. A filter matching several values can appear more than
        /// once, which doesn't change the Any result. With no filters, nothing is logged.
        /// </summary>
        protected override bool MeetsAnyLogFilter( LogLevel level, EntryType entryType, int id,  Type type ) {
            // LogChangeHandler signals that a filtering based on a LogFilter exists
            var logChange = LogChangeCallback as LogChangeHandler;
            if ( logChange != null ) {

                //get log filters
                List<LogFilter> logfilters = logChange.LogFilters;
                // filter for log level
                List<LogFilter> filtersLevel = logfilters.Where( o => (int)o.Level >= (int)level ).ToList( );
                //filter for instance id
                if ( LogContext.InstanceId != null ) {
                    logfilters = filtersLevel.Where( p => p.InstanceId.Count == 0 ).ToList( );
                    logfilters.AddRange( filtersLevel.SelectMany( p => p.InstanceId, ( p, t ) => new { p, t } )
                        .Where( a => a.t.ToString() == LogContext.InstanceId.ToString() ).Select( a => a.p ) );
                    filtersLevel = logfilters;
                }
                // filter for event id
                logfilters = filtersLevel.Where(p => p.EventType.Count == 0).ToList();
                // The whole range matches: a range From 10 To 20 accepts ids 10 through 20.
                logfilters.AddRange(filtersLevel
                    .SelectMany(h => h.EventType, (h, k) => new { h, k })
                        .Where(a => a.k.From <= id && id <= a.k.To).Select(a => a.h));
                filtersLevel = logfilters;
                // filter for component type
                if ( type != null ) {
                    logfilters = filtersLevel.Where( o => o.Component.ComponentsCount() == 0 ).ToList();
                    // Matched against type.ToString(), the namespace-qualified name. When type is
                    // null this stage is skipped.
                    logfilters.AddRange(filtersLevel.Where(o => o.Component.ContainComponent(type.ToString())));
                    filtersLevel = logfilters;
                }
                // filter for entry type
                filtersLevel = filtersLevel.Where(o => o.EntryType == entryType).ToList();
                // filter for tenant
                if ( LogContext.Tenant != null ) {
                    logfilters = filtersLevel.Where( p => p.TenantId.Count == 0 ).ToList();
                    // Tenant and user are compared case-insensitively through ToUpper. Instance
                    // ids are compared by their string form.
                    logfilters.AddRange( filtersLevel.SelectMany( p => p.TenantId, ( p, t ) => new { p, t } )
                        .Where( a => a.t.ToString().ToUpper() == LogContext.Tenant.ToString().ToUpper() ).Select( a => a.p ) );
                    filtersLevel = logfilters;
                }
                // filter for user id
                if ( LogContext.User != null ) {
                    logfilters = filtersLevel.Where( p => p.UserId.Count == 0 ).ToList( );
                    logfilters.AddRange( filtersLevel.SelectMany( p => p.UserId, ( p, t ) => new { p, t } )
                        .Where( a => a.t.ToUpper() == LogContext.User.ToUpper() ).Select( a => a.p ) );
                    filtersLevel = logfilters;
                }
                if ( filtersLevel.Any( ) )
                    return true;
                else
                    return false;
            }
            //if LogChangeCallback is not a LogChangeHandler it will return true to log all messages for all levels and users
            else
                return true;
        }

        /// <summary>
        /// If EndInitialize never ran, there is no logger to close.
        /// </summary>
        protected override void OnClosing() {
            if (this._assyncLogging != null) {
                this._assyncLogging.Close();
                this._assyncLogging = null;
            }
        }
    }
}
