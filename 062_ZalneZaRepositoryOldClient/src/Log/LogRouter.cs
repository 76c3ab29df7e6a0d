/*
 * Routes log objects from the process to the configured sinks through one of two lazily built
 * singletons: a client router, built from user or machine configuration depending on whether the
 * process is a server, and a service router, built from machine configuration. Write refreshes the
 * configuration if the watched file changed. Then, when any filter is enabled, it either queues
 * the entries for the client's background worker or distributes them at once on the caller's
 * thread. Distribute matches each entry against the filters and batches it per sink type. Reloads
 * are lazy: the file watcher only sets configChanged, and the next write, worker cycle or
 * FilterDefined read rebuilds sinks and filters under initLock.
 */
#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.LogAPI;
using System.Linq;
using System.Security;
using System.Threading;
using System.IO;
using ZalneZa.Repository.OldClient.Configuration;
using ZalneZa.Common.Application;
using ZalneZa.Common;

#endregion

namespace ZalneZa.Repository.OldClient.Log
{
    /// <summary>
    /// Implements the logging router
    /// </summary>
    public sealed class LogRouter
    {
        #region Constants

        /// <summary>
        /// Producers block in DoWrite once this many entries are queued, until the worker drains
        /// the queue and pulses.
        /// </summary>
        private const int MaxQueueSize = 200;
        /// <summary>
        /// Milliseconds the worker waits on an empty queue in each cycle; Close waits twice this,
        /// 1000 ms, for the worker to end.
        /// </summary>
        private const int MaxWait = 500;
        /// <summary>
        /// After this many consecutive cycles without entries (about 10 × 500 ms = 5 s when nothing
        /// pulses the queue) the worker flushes the text pool.
        /// </summary>
        private const int MaxLoopFlush = 10;

        #endregion Constants

        #region Members

        // Configuration
        private static ClientConfiguration _config;

        // static singleton
        private static LogRouter logRouter;
        /// <summary>
        /// Set on the first InitializeFromClient run, before the router is built, so every later or
        /// re-entrant call returns without doing anything.
        /// </summary>
        private static bool logRouterInitialized;
        /// <summary>
        /// Whether the current process is a server according to the process list in the
        /// configuration; when true, the client router uses machine configuration instead of user
        /// configuration.
        /// </summary>
        private static bool runningInServer;
        /// <summary>
        /// Shared lock for both singleton getters, for configuration reloads and for FilterDefined.
        /// </summary>
        private static string initLock = string.Empty;
        private enum LogRouterType
        {
            Unknown,
            User,
            Machine,
            Service
        };
        /// <summary>
        /// This tracks the kind of the client singleton. InitFileWatcher and
        /// ReInitializeConfiguration read it for a client router to pick user or machine
        /// configuration. A service router reads logRouterServiceType instead.
        /// </summary>
        private static LogRouterType logRouterType = LogRouterType.Unknown;

        /// <summary>
        /// True for the client router, which owns a worker thread; false for the service router,
        /// which distributes on the writer's thread.
        /// </summary>
        private bool runningAsClient = true;
        private static LogRouter logRouterService;
        /// <summary>
        /// Kind of the service singleton; it is set to Service before the router is built, so
        /// InitializeFromService runs its body only once.
        /// </summary>
        private static LogRouterType logRouterServiceType = LogRouterType.Unknown;

        // log router members
        private Queue queue = new Queue();
        /// <summary>
        /// Filters of the active configuration; Distribute matches each entry against them, and
        /// ReInitializeConfiguration replaces them.
        /// </summary>
        private Filters configFilters;
        /// <summary>
        /// Cached answer to whether any filter is enabled; when false, Write discards entries
        /// without queuing or distributing them.
        /// </summary>
        private bool filterDefined;

        /// <summary>
        /// For a client router, only sinks whose type has an enabled filter; for a service router,
        /// the fixed three service sinks. The whole list is replaced on reload.
        /// </summary>
        private List<ILogSink> logSinks;

        // filter configuration watcher
        private FileSystemWatcher fileWatcher;
        /// <summary>
        /// Kept so the worker can detach the handler when it ends.
        /// </summary>
        private FileSystemEventHandler eventFileChanged;
        /// <summary>
        /// Set from the watcher's thread when the configuration file is written; cleared only after
        /// a reload succeeds, so a failed reload is tried again on the next write or worker cycle.
        /// </summary>
        private bool configChanged = false;

        /// <summary>
        /// Set when Distribute routes an entry to the buffered text pool sink, telling
        /// FlushTextPool there may be data to write out.
        /// </summary>
        private bool textSinkUsed = false;

        // Worker thread
        private Thread worker;
        /// <summary>
        /// Set by Close; the worker keeps looping until this is set and the queue is empty.
        /// </summary>
        private bool workerStopped;
        /// <summary>
        /// Counts worker cycles in a row that found no entries; reset when entries arrive or after
        /// an idle flush.
        /// </summary>
        private int emptyLoopCount;

        #endregion Members
        #region Constructors and destructors

        /// <summary>
        /// filterDefined is true when at least one filter is enabled. A client router starts a
        /// background worker, which sets up the file watcher on its own thread; a service router
        /// sets up the watcher here, before the constructor returns.
        /// </summary>
        private LogRouter(List<ILogSink> sinks, Filters filters, bool client)
        {
            runningAsClient = client;
            logSinks = sinks;
            configFilters = filters;
            filterDefined = filters.Any(f => f.Enabled);

            if (runningAsClient)
            {
                worker = new Thread(new ThreadStart(WorkerThread));
                worker.Name = "LogRouter-Worker";
                // A background thread does not keep the process alive; the ProcessExit handler
                // registered by the worker is what stops it.
                worker.IsBackground = true;
                worker.Start();
            }
            else
            {
                InitFileWatcher();
            }
        }

        #endregion
        #region Events handling

        /// <summary>
        /// Picks user or machine configuration from the router kind, which the Initialize methods
        /// set before constructing the router, and watches that file's last-write time. When the
        /// kind is Unknown or the file is missing, no watcher is created and later changes are
        /// never picked up. The trailing ReInitializeConfiguration does work only if a change was
        /// already flagged.
        /// </summary>
        private void InitFileWatcher()
        {
            IRepositoryConfiguration config = null;
            switch (runningAsClient ? logRouterType : logRouterServiceType)
            {
                case LogRouterType.User:
                    config = LogConfiguration.UserConfiguration;
                    break;
                case LogRouterType.Service:
                case LogRouterType.Machine:
                    config = LogConfiguration.MachineConfiguration;
                    break;
            }

            if (config != null && System.IO.File.Exists(config.Source))
            {
                fileWatcher = new FileSystemWatcher();
                try
                {
                    fileWatcher.Path = System.IO.Path.GetDirectoryName(config.Source);
                    fileWatcher.Filter = System.IO.Path.GetFileName(config.Source);
                    fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
                    // The handler only flags the change; the reload itself happens later, on a
                    // writing thread or the worker.
                    this.eventFileChanged = new FileSystemEventHandler(delegate(object param0, FileSystemEventArgs param1)
                    {
                        this.configChanged = true;
                    });

                    fileWatcher.Changed += eventFileChanged;
                    fileWatcher.EnableRaisingEvents = true;
                }
                catch (Exception) { }
            }
            ReInitializeConfiguration();
        }

        #endregion

        #region Configuration

        // Gets the singleton process Log router
        public static LogRouter Singleton
        {
            // Builds the client router on first use under initLock. Initialization exceptions are
            // swallowed, so callers can get null.
            get
            {
                lock (initLock)
                {
                    // initialize Log
                    if (logRouter == null)
                    {
                        try
                        {
                            // try to initialize the log router
                            InitializeFromClient();
                        }
                        catch
                        {
                            // ignore init exceptions
                        }
                    }
                }
                return logRouter;
            }
        }

        // Gets the singleton process Log router
        public static LogRouter SingletonService
        {
            // Builds the service router on first use under initLock; as with Singleton, a failed
            // initialization yields null.
            get
            {
                lock (initLock)
                {
                    // initialize Log
                    if (logRouterService == null)
                    {
                        try
                        {
                            // try to initialize the log router
                            InitializeFromService();
                        }
                        catch
                        {
                            // ignore init exceptions
                        }
                    }
                }
                return logRouterService;
            }
        }

        /// <summary>
        /// Creates the shared ClientConfiguration on first access and returns the same instance
        /// after that.
        /// </summary>
        private static ClientConfiguration LogConfiguration
        {
            get
            {
                ClientConfiguration config = _config ?? new ClientConfiguration();
                _config = config;
                return config;
            }
        }

        /// <summary>
        /// On the first call logRouterType is Unknown, so both type checks pass. A server process
        /// then gets machine configuration and kind Machine; any other process gets user
        /// configuration and kind User. For example, a non-server process builds its router from
        /// UserConfiguration, with sinks for the types enabled in its Log filters. The router
        /// starts its worker, and then an Info entry with id 2006 is logged.
        /// </summary>
        private static void InitializeFromClient()
        {
            if (!logRouterInitialized)
            {
                if (logRouter == null)
                {
                    runningInServer = LogConfiguration.Processes.IsCurrentProcessServer();
                    // break recursion
                    logRouterInitialized = true;
                }
                // Together these checks skip the rebuild when the router already has the kind this
                // process calls for.
                if (logRouterType != LogRouterType.User || runningInServer)
                {
                    if (logRouterType != LogRouterType.Machine || !runningInServer)
                    {
                        // and get the proper configuration
                        IRepositoryConfiguration config = runningInServer ?
                            LogConfiguration.MachineConfiguration :
                            LogConfiguration.UserConfiguration;

                        // close the old router, if already initialized
                        if (logRouter != null)
                        {
                            // finish the worker thread and close it
                            logRouter.Close();
                        }

                        if (runningInServer)
                        {
                            logRouterType = LogRouterType.Machine;
                        }
                        else
                        {
                            logRouterType = LogRouterType.User;
                        }

                        // Sinks are created only for the log types that have an enabled filter in
                        // this configuration.
                        logRouter = new LogRouter(GetClientSinks(config), config.Log.Filters, true);

                        // initial message
                        ApplicationDescriptor ad = ApplicationContext.Descriptor;
                        // Uses "unknown" and an empty description when no application descriptor
                        // is set.
                        ApplicationContext.Log.Info(
                            typeof(LogRouter), 
                            2006, 
                            "Log initialized for application '{0}' ({1})",
                            ad != null ? ad.Name : "unknown",
                            (ad != null ? ad.Description : string.Empty));
                    }
                }
            }
        }

        /// <summary>
        /// Runs its body only while logRouterServiceType is not yet Service. It closes any earlier
        /// service router and builds a new one from machine configuration, using the LogService
        /// filters and the fixed service sinks. No worker is started, so writes to this router are
        /// distributed on the caller's thread.
        /// </summary>
        private static void InitializeFromService()
        {
            if (logRouterServiceType != LogRouterType.Service)
            {
                // and get the proper configuration
                IRepositoryConfiguration config = LogConfiguration.MachineConfiguration;

                // close the old router, if already initialized
                if (logRouterService != null)
                {
                    // finish the worker thread and close it
                    logRouterService.Close();
                }

                logRouterServiceType = LogRouterType.Service;

                logRouterService = new LogRouter(GetServiceSinks(config), config.LogService.Filters, false);

                // initial message
                ApplicationDescriptor ad = ApplicationContext.Descriptor;
                ApplicationContext.Log.Info(
                    typeof(LogRouter), 
                    2006, 
                    "Log initialized for application '{0}' ({1})",
                    ad != null ? ad.Name : "unknown", 
                    (ad != null ? ad.Description : string.Empty));
            }
        }



        #endregion

        #region Public methods



        /// <summary>
        /// Sets/Get if the engine writes or not to the debug output
        /// </summary>
        internal bool WriteToDebugOutput { get; set; }


        #region *** public

        /// <summary>
        /// Returns true if there is any filter defined
        /// </summary>
        internal bool FilterDefined
        {
            // Both locks are taken in the order this, then initLock. Always use the same order so
            // that this cannot deadlock with other paths.
            get
            {
                bool returnValue;
                lock (this)
                {
                    lock (initLock)
                    {
                        // A pending configuration change is applied before answering, so the
                        // result reflects the current filters.
                        if (configChanged)
                        {
                            ReInitializeConfiguration();
                        }
                        returnValue = filterDefined;
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Flushes all logs messages by blocking
        /// </summary>
        public void Flush()
        {
            // flush the text cache so far
            // if the worker thread is not running (@runningAsClient)
            if (worker == null)
            {
                // Only a router without a worker flushes here; a client router relies on the
                // worker's idle and exit flushes.
                FlushTextPool();
            }
        }

        /// <summary>
        /// Flushes the out buffer only if the system and the listener detect and have the
        /// TextPoolSink being used.
        /// </summary>
        private void FlushTextPool()
        {
            // The flag is cleared first and set again when the sink's Flush returns false, so a
            // failed flush is retried on a later call. If no text pool sink is configured, the
            // flag stays cleared.
            if (textSinkUsed)
            {
                textSinkUsed = false;
                TextPoolSink sink = GetSink(LogType.TextFilePool) as TextPoolSink;
                if (sink != null)
                {
                    textSinkUsed = !sink.Flush();
                }
            }
        }

        /// <summary>
        /// Closes the Log router and all its resources and kill the distribution thread
        /// </summary>
        public void Close()
        {
            // Signals the worker and waits up to 1000 ms for it, unless Close runs on the worker
            // thread itself, then calls Flush, which writes only for a router without a worker.
            workerStopped = true;
            if (worker != null && worker != Thread.CurrentThread)
            {
                worker.Join(2 * MaxWait);
            }
            Flush();
        }
        #endregion
        #endregion
        #region Internal methods

        /// <summary>
        /// Writes a log entry to the repository
        /// </summary>
        /// <param name="logObject"></param>
        internal void Write(ILogObject logObject)
        {
            // Single-entry path used by RepositoryLog; it applies the same configuration refresh
            // and filter gate as the batch Write.
            WriteInternal(logObject);
        }

        #endregion

        #region Public methods



        /// <summary>
        /// Writes a batch of logObject entries to the logging engine
        /// </summary>
        /// <param name="logObjects">The logObject entries</param>
        public void Write(ILogObject[] logObjects)
        {
            // The router lock serialises writers against each other and against reloads started
            // from this path.
            lock (this)
            {
                if (configChanged)
                {
                    ReInitializeConfiguration();
                }
                if (filterDefined)
                {
                    DoWrite(logObjects);
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Re-checks configChanged under initLock because several threads can reach here for one
        /// change. It refreshes the configuration for this router's kind, writes out the pending
        /// text pool of the old sinks, then replaces sinks and filters. User and Machine routers
        /// use the Log section; a Service router uses the LogService section.
        /// </summary>
        private void ReInitializeConfiguration()
        {
            lock (initLock)
            {
                if (configChanged)
                {
                    try
                    {
                        IRepositoryConfiguration config = null;
                        LogRouterType routerType = runningAsClient ? logRouterType : logRouterServiceType;
                        switch (routerType)
                        {
                            case LogRouterType.User:
                                config = LogConfiguration.UserConfiguration;
                                break;
                            case LogRouterType.Service:
                            case LogRouterType.Machine:
                                config = LogConfiguration.MachineConfiguration;
                                break;
                        }
                        // This throws when the router type is Unknown, because config is then null.
                        // The catch below swallows it.
                        config.Refresh();

                        // The text pool of the sinks about to be replaced is written out first.
                        FlushTextPool();

                        switch (routerType)
                        {
                            case LogRouterType.User:
                            case LogRouterType.Machine:
                                this.logSinks = GetClientSinks(config);
                                this.configFilters = config.Log.Filters;
                                break;
                            case LogRouterType.Service:
                                this.logSinks = GetServiceSinks(config);
                                this.configFilters = config.LogService.Filters;
                                break;
                        }

                        // Recomputed from the new filters, so an edit that disables every filter
                        // makes later writes discard entries.
                        this.filterDefined = this.configFilters.Any(f => f.Enabled);

                        // configuration refreshed
                        configChanged = false;
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// True when at least one enabled filter targets the given sink type.
        /// </summary>
        private static bool IsClientSinkUsed(Filters filters, LogType logtype)
        {
            return filters.Any(f => f.Enabled && f.LogType == logtype);
        }

        /// <summary>
        /// First configured sink of the given type, or null when there is none.
        /// </summary>
        private ILogSink GetSink(LogType logType)
        {
            return logSinks.FirstOrDefault(sink => sink.LogType == logType);
        }

        /// <summary>
        /// Creates one sink for each log type that has an enabled filter, in a fixed order; a null
        /// configuration yields an empty list. For example, enabled filters for TextFilePool and
        /// DebugOutput give a text pool sink followed by a debug output sink.
        /// </summary>
        private static List<ILogSink> GetClientSinks(IRepositoryConfiguration config)
        {
            List<ILogSink> sinks = new List<ILogSink>();
            if(config != null)
            {
                if (IsClientSinkUsed(config.Log.Filters, LogType.TextFilePool))
                {
                    sinks.Add(new TextPoolSink(config.Log.Sinks.TextFileSink));
                }
                if (IsClientSinkUsed(config.Log.Filters, LogType.SystemEventLog))
                {
                    sinks.Add(new SystemSink(config.Log.Sinks.SystemLogSink));
                }
                if (IsClientSinkUsed(config.Log.Filters, LogType.LogService))
                {
                    sinks.Add(new LogServiceSink(config.Log.Sinks.LogServiceSink));
                }
                if (IsClientSinkUsed(config.Log.Filters, LogType.Custom))
                {
                    sinks.Add(new CustomSink(config.Log.Sinks.CustomSink));
                }
                if (IsClientSinkUsed(config.Log.Filters, LogType.DebugOutput))
                {
                    sinks.Add(new DebugOutputSink());
                }

            }
            return sinks;
        }

        /// <summary>
        /// Creates the text pool, event log and custom sinks whatever the filters say; a null
        /// configuration yields an empty list.
        /// </summary>
        private static List<ILogSink> GetServiceSinks(IRepositoryConfiguration config)
        {
            List<ILogSink> sinks = new List<ILogSink>();
            if (config != null)
            {
                sinks.Add(new TextPoolSink(config.LogService.LogServiceSinks.TextFileSink));
                sinks.Add(new SystemSink(config.LogService.LogServiceSinks.SystemLogSink));
                sinks.Add(new CustomSink(config.LogService.LogServiceSinks.CustomSink));
            }
            return sinks;
        }

        #endregion

        #region Writing

        /// <summary>
        /// Entries are dropped when no filter is enabled.
        /// </summary>
        private void WriteInternal(ILogObject logObject)
        {
            lock (this)
            {
                if (configChanged)
                {
                    ReInitializeConfiguration();
                }
                if (filterDefined)
                {
                    DoWrite(logObject);
                }
            }
        }

        // Do the writing to the Log
        private void DoWrite(ILogObject[] logObjects)
        {
            // With a worker, each entry is queued one at a time; without one, the whole batch is
            // distributed now on the caller's thread. Exceptions are swallowed, so an exception
            // partway through ends the rest of the batch without notice.
            try
            {
                if (logObjects != null)
                {
                    if (worker != null)
                    {
                        // is running the worker thread, treat several events in one cycle
                        foreach (ILogObject logObject in logObjects)
                        {
                            DoWrite(logObject);
                        }
                    }
                    else
                    {
                        // worker thread is not running, process events one already one right now
                        this.Distribute(logObjects);
                        // refresh configuration if needed
                        if (configChanged)
                        {
                            ReInitializeConfiguration();
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Queues the entry only when the worker exists, has not been stopped and is alive.
        /// Otherwise it is distributed at once, which is how a service router or a closed client
        /// router writes.
        /// </summary>
        private void DoWrite(ILogObject logObject)
        {
            try
            {
                if (logObject != null)
                {
                    // worker thread is active
                    if (worker != null && queue != null && !workerStopped && worker.IsAlive)
                    {
                        // enqueue the log for the worker thread
                        lock (queue)
                        {
                            // if queue is full, block
                            if (queue.Count >= MaxQueueSize)
                            {
                                // Waiting releases only the queue lock; the caller still holds the
                                // router lock taken in Write, so other writers also wait until the
                                // worker pulses after draining.
                                Monitor.Wait(queue);
                            }
                            queue.Enqueue(logObject);
                            // if queue was empty, awake
                            if (queue.Count == 1)
                            {
                                // Pulsing on the first entry wakes a worker waiting on an empty
                                // queue; later entries are taken in the same drain.
                                Monitor.Pulse(queue);
                            }
                        }
                    }
                    else
                    {
                        // no worker thread here, distribute right now
                        this.Distribute(new ILogObject[] { logObject });
                        // refresh configuration if needed
                        if (configChanged)
                        {
                            ReInitializeConfiguration();
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region Worker Thread

        /// <summary>
        /// Registers a ProcessExit handler that calls Close and sets up the file watcher. Then it
        /// loops: wait up to 500 ms for entries, take all of them as one batch, distribute it
        /// outside the queue lock, flush the text pool after 10 idle cycles and apply any pending
        /// configuration change. It leaves the loop only once it is stopped and the queue is empty,
        /// then flushes and detaches its handlers.
        /// </summary>
        private void WorkerThread()
        {
            EventHandler eh = new EventHandler(delegate(object param0, EventArgs param1)
            {
                Close();
            });

            try
            {
                AppDomain.CurrentDomain.ProcessExit += eh;
            }
            catch (Exception)
            {
            }

            InitFileWatcher();

            // work & wait
            while (!workerStopped || queue.Count > 0)
            {
                // wait for logs enqueing from LogRouter process
                ILogObject[] logsToDistribute = null;
                Monitor.Enter(queue);
                try
                {
                    // Waits only on an empty queue; a Pulse from DoWrite or the timeout ends the
                    // wait.
                    if (queue.Count == 0)
                    {
                        // block this thread until maxwait or until it's awaken by DoWrite
                        Monitor.Wait(queue, MaxWait);
                    }
                    if (queue.Count > 0)
                    {
                        // found some produced events
                        logsToDistribute = new ILogObject[queue.Count];
                        // The whole queue is drained in FIFO order into one array, so each sink
                        // receives a single batch per cycle.
                        for (int i = 0; i < logsToDistribute.Length; i++)
                        {
                            logsToDistribute[i] = (ILogObject)queue.Dequeue();
                        }
                        // awake blocked threads on DoWrite method
                        Monitor.Pulse(queue);
                    }
                    else
                    {
                        // increment empty counter
                        emptyLoopCount++;
                    }
                }
                finally
                {
                    try
                    {
                        Monitor.Exit(queue); // release the lock
                    }
                    catch (Exception) { }
                }

                // distribute
                if (logsToDistribute != null)
                {
                    // Distributing after the lock is released lets writers keep queuing while the
                    // sinks work.
                    this.Distribute(logsToDistribute);
                    // some events to distribute, not empty
                    emptyLoopCount = 0;
                }
                else if (emptyLoopCount >= MaxLoopFlush)
                {
                    // Reset so that the next idle flush comes after another 10 empty cycles.
                    emptyLoopCount = 0;

                    // worker thread got iddle, flush if some item remains in the buffer
                    FlushTextPool();

                }

                // refresh configuration if needed
                if (configChanged)
                {
                    // Picks up a flagged change even when no writer calls in.
                    ReInitializeConfiguration();
                }
            }

            // flush the text pool before the worker exits
            FlushTextPool();

            try
            {
                try
                {
                    Monitor.Pulse(queue);
                }
                catch (Exception)
                {
                }

                // Stops change notifications and detaches the handler kept in eventFileChanged.
                if (fileWatcher != null)
                {
                    fileWatcher.EnableRaisingEvents = false;
                    if (eventFileChanged != null)
                    {
                        fileWatcher.Changed -= eventFileChanged;
                        eventFileChanged = null;
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (eh != null)
                {
                    // Removes the ProcessExit handler added when the worker started.
                    AppDomain.CurrentDomain.ProcessExit -= eh;
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Groups entries by the sink type of each matching filter in a SortedList keyed by
        /// LogType, then calls each sink once with its batch, in key order. LogWorkerThreadCache
        /// skips an entry it already holds, so an entry matched by two filters of one type is
        /// written once. For example, if A matches TextFilePool and DebugOutput filters and B
        /// matches two TextFilePool filters, the text pool sink gets [A, B] and the debug sink gets
        /// [A]. Exceptions end the distribution without notice.
        /// </summary>
        private void Distribute(ILogObject[] arrLogs)
        {
            if (arrLogs != null)
            {
                try
                {
                    SortedList htWorkerThreadCache = new SortedList();
                    for (int i = 0; i < arrLogs.Length; i++)
                    {
                        if (arrLogs[i] != null)
                        {

                            IEnumerable<Filter> matchedFilters = configFilters.GetMatches(arrLogs[i]);
                            ILogSink sink = null;
                            foreach (Filter matchedFilter in matchedFilters)
                            {
                                // flag the text sink as this one is the only one buffered and needs being flushed manually later if the worker-thread can't do it
                                if (matchedFilter.LogType == LogType.TextFilePool)
                                {
                                    textSinkUsed = true;
                                }

                                // The batch for a type is bound to the sink found when that type
                                // first appears in this call.
                                sink = GetSink(matchedFilter.LogType);
                                if (!htWorkerThreadCache.ContainsKey(matchedFilter.LogType))
                                {
                                    htWorkerThreadCache.Add(matchedFilter.LogType, new LogWorkerThreadCache(sink));
                                }
                                ((LogWorkerThreadCache)htWorkerThreadCache[matchedFilter.LogType]).Add(arrLogs[i]);
                            }
                        }
                    }

                    for (int i = 0; i < htWorkerThreadCache.Count; i++)
                    {
                        LogWorkerThreadCache cache = (LogWorkerThreadCache)htWorkerThreadCache.GetByIndex(i);
                        cache.Write();
                    }
                    // make the garbage collector remove references faster
                    htWorkerThreadCache = null;
                }
                catch (Exception) { }
            }
        }
        #endregion
    } // LogRouter
}
