using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using logAPI = AlnoLix.LogAPI;
using conf = AlnoLix.Tools.Configuration;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tools.Log
{
	/// <summary>This class routes the logs into the desired sinks.</summary>
	/// <example>Here is an example on how to use this class to log:
	/// <code>
	/// using AlnoLix;
	/// 
	/// using logAPI = AlnoLix.LogAPI;
	/// 
	///	namespace LoggedQueries
	///	{
	///		class Program
	///		{
	///			static void Main(string[] args)
	///			{
	///				logAPI.ILogObject logObject = new logAPI.SystemQueryLog(ZalneZa.Common.LogLevel.Information, "Query ran for 10 seconds", "SELECT * from MyTable");
	///				logAPI.Router.Queries.Write(logObject); // or LogRouter.Singleton.Write(logObject);
	///			}
	///		}
	///	}
	///	</code>
	///	</example>
	public sealed class LogRouter
	{
		#region Private Enumerations

		/// <summary>Enumeration of the diffrent Type of log files available</summary>
		private enum LogRouterType
		{
			Unknown,
			User,
			Machine,
			Service
		}

		#endregion

		#region Private / Static Attributes

		private const int MaxQueueSize = 200;
		private const int MaxWait = 500;
		private const int MaxLoopFlush = 10;

		/// <summary>static _config LogRouter</summary>
		private static Tools.Configuration.DWCoreConfiguration _config = null;
		/// <summary>The static instance of the log router</summary>
		private static LogRouter logRouter = null;
		/// <summary>Is LogRouter Initialized</summary>
		private static bool logRouterInitialized = false;
		/// <summary>Flag to know where the log is calling the LogRouter, from the user side or server side</summary>
		private static bool runningInServer = false;
		/// <summary>The static instance of the log router service</summary>
		private static LogRouter logRouterService = null;
		/// <summary>Is LogRouter type</summary>
		private static LogRouterType logRouterType = LogRouterType.Unknown;
		/// <summary>Is Service type</summary>
		private static LogRouterType logRouterServiceType = LogRouterType.Unknown;

		#endregion

		#region Private attributes

		/// <summary>lock object</summary>
		private static string initLock = string.Empty;

		/// <summary>The log pool</summary>
		private Queue queue = new Queue();
		/// <summary>Are we running in client mode?</summary>
		private bool runningAsClient = true;
		
		/// <summary>The configuration for the log filters</summary>
		private conf.Filters configFilters = null;
		/// <summary>Gets whether any filter in filter configuration is enabled.</summary>
		private bool filterDefined = false;
		/// <summary>Mappings of log types to sinks</summary>
		private List<logAPI.ILogSink> logSinks = null;
		/// <summary>File watcher for config file</summary>
		private FileSystemWatcher fileWatcher = null;
		/// <summary>File watcher for config file</summary>
		private FileSystemEventHandler eventFileChanged = null;
		/// <summary>Monitors config changed</summary>
		private bool configChanged = false;
		/// <summary>Monitors textSink used</summary>
		private bool textSinkUsed = false;

		/// <summary>The log writer thread</summary>
		private Thread worker = null;
		/// <summary>The log writer has been stopped</summary>
		private bool workerStopped = false;
		/// <summary>Counts the number of consecutive empty queue loop iterations</summary>
		private int emptyLoopCount = 0;


		/// <summary>
		/// Initializes the LogRouter, but does not start the log sinks. 
		/// The initialization uses the XML configuration file to configure the sinks.
		/// </summary>
		/// <param name="sinks">list of sinks</param>
		/// <param name="filters">type of filter</param>
		/// <param name="client">if client side</param>
		private LogRouter(List<logAPI.ILogSink> sinks, conf.Filters filters, bool client)
		{
			// Client routers get a background worker that batches queued logs. Service routers
			// have no worker, so every write is distributed on the calling thread.
			runningAsClient = client;
			logSinks = sinks;
			configFilters = filters;

			// The write paths drop every log while this is false, so a configuration with no
			// enabled filter costs only a lock per write.
			filterDefined = filters.Any(f => f.Enabled);
			if (runningAsClient)
			{
				worker = new Thread(WorkerThread);
				worker.Name = "LogRouter-Worker";
				worker.IsBackground = true;
				worker.Start();
			}
			else
			{
				// The client path sets up its watcher on the worker thread. Doing it here for the
				// service path means a config change is noticed from the first write.
				InitFileWatcher();
			}
		}

		#endregion

		#region Static Singleton

		/// <summary>Gets a reference to the logger</summary>
		public static LogRouter Singleton
		{
			get
			{
				// Creation happens inside the lock, so concurrent first callers see a single
				// instance. A failed initialization leaves the field null, and a later call tries
				// again.
				lock (initLock)
				{
					if (logRouter == null)
					{
						try
						{
							InitializeFromClient();
						}
						catch
						{
							// if something fails when initialize from client, will do nothing 
						}
					}
				}
				// This can be null when the client configuration could not be read. Callers must
				// tolerate a missing router.
				return logRouter;
			}
		}

		/// <summary>Gets a reference to the logger service</summary>
		public static LogRouter SingletonService
		{
			get
			{
				lock (initLock)
				{
					if (logRouterService == null)
					{
						try
						{
							InitializeFromService();
						}
						catch
						{
							// if something fails when initialize from service will do nothing 
						}
					}
				}
				// This can be null when the machine configuration could not be read.
				return logRouterService;
			}
		}
		#endregion

		#region Public Attributes

		/// <summary>
		/// Gets or sets the debug output mode flag.
		/// </summary>
		internal bool WriteToDebugOutput
		{
			get;
			set;
		}

		/// <summary>Gets whether any filter in filter configuration is enabled.</summary>
		internal bool FilterDefined
		{
			get
			{
				lock (this)
				{
					// The order is this first, then initLock, as on the write paths. ReInitializeConfiguration takes
					// initLock again, which is reentrant on the same thread.
					lock (initLock)
					{
						if (configChanged)
						{
							ReInitializeConfiguration();
						}
						return filterDefined;
					}
				}
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Flushes the sinks used by the log router.
		/// </summary>
		public void Flush()
		{
			// With a worker, flushing belongs to the worker loop and its exit. Only the
			// direct-write service router flushes here.
			if (worker == null)
			{
				FlushTextPool();
			}
		}

		/// <summary>
		/// Flushes the text pool sink if it was used.
		/// </summary>
		private void FlushTextPool()
		{
			if (textSinkUsed)
			{
				// The flag is cleared before flushing. A failed flush sets it again so a later
				// call retries.
				textSinkUsed = false;

				TextPoolSink tpSink = GetSink(logAPI.LogType.TextFilePool) as TextPoolSink;
				if (tpSink != null)
				{
					textSinkUsed = !tpSink.Flush();
				}
			}
		}

		/// <summary>
		/// Stops the log writer and flushes the sinks used by the log router.
		/// </summary>
		public void Close()
		{
			// Setting this stops new enqueues and lets the worker loop exit once the queue is
			// empty; the worker flushes the text pool as it exits.
			workerStopped = true;
			if (worker != null && worker != Thread.CurrentThread)
			{
				worker.Join(2 * MaxWait);
			}
			Flush();
		}
		#endregion

		#region Private Methods


		/// <summary>
		/// Write method for log requests
		/// </summary>
		/// <param name="logObject">The log object to log</param>
		internal void Write(logAPI.ILogObject logObject)
		{
			WriteInternal(logObject);
		}

		/// <summary>
		/// Write method for log requests
		/// </summary>
		/// <param name="logObjects">The log objects to log</param>
		public void Write(logAPI.ILogObject[] logObjects)
		{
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

		/// <summary>DWCore configuration instance</summary>
		private static conf.DWCoreConfiguration LogConfiguration
		{
			get
			{
				// Create the configuration instance on first use and keep it
				conf.DWCoreConfiguration config = _config ?? conf.DWCoreConfiguration.GetInstanceForLog();

				// The first instance fetched is cached in the static field. Later reads reuse it
				// instead of fetching it again.
				_config = config;
				return config;
			}
		}

		/// <summary>Initialize LogRouter based on client config</summary>
		private static void InitializeFromClient()
		{
			// singleton is null, or we completed previous initialization sucessfully (and not reached catch).
			if (!logRouterInitialized)
			{
				if (logRouter == null)
				{
					// The flag is set after the configuration read. If that read throws, a later
					// Singleton call tries again.
					runningInServer = LogConfiguration.Processes.IsCurrentProcessServer();
					logRouterInitialized = true;
				}

				// User config has higher precedence than machine config.
				// Only consider Machine if this is a server side process, or if logRouterType=Machine
				// Only consider User if this is a client side process, or if logRouterType=User
				if (logRouterType != LogRouterType.User || runningInServer)
				{
					// These two checks together skip rebuilding a router that already matches this
					// process side. Machine is used for server processes and User for client
					// processes.
					if (logRouterType != LogRouterType.Machine || !runningInServer)
					{
						conf.IRepositoryConfiguration conigClient = runningInServer
							? LogConfiguration.MachineConfiguration : LogConfiguration.UserConfiguration;

						// Close the existing controller properly
						if (logRouter != null)
						{
							// Close lets the old worker drain its queue. Its file watcher is only
							// detached once that worker exits.
							logRouter.Close();
						}

						logRouter = new LogRouter(GetClientSinks(conigClient), conigClient.Log.Filters, true);
						if (runningInServer)
						{
							logRouterType = LogRouterType.Machine;
						}
						else
						{
							logRouterType = LogRouterType.User;
						}

						ApplicationDescriptor descriptor = ApplicationContext.Descriptor;
						ApplicationContext.Log.Info(typeof(LogRouter), 150, "Log initialized for application '{0}' ({1})"
							, (descriptor != null) ? descriptor.Name : "unknown"
							, (descriptor != null) ? descriptor.Description : string.Empty);
					}
				}
			}
		}

		/// <summary>Initialize LogRouter based on service config</summary>
		private static void InitializeFromService()
		{
			// The service router is built at most once. Once the type is Service, later calls do
			// nothing.
			if (logRouterServiceType != LogRouterType.Service)
			{
				conf.IRepositoryConfiguration conigClient = LogConfiguration.MachineConfiguration;

				// Close the existing controller properly
				if (logRouterService != null)
				{
					logRouterService.Close();
				}

				// The type is set before construction.
				logRouterServiceType = LogRouterType.Service;
				logRouterService = new LogRouter(GetServiceSinks(conigClient), conigClient.LogService.Filters, false);

				ApplicationDescriptor descriptor = ApplicationContext.Descriptor;
				ApplicationContext.Log.Info(typeof(LogRouter), 150, "Log initialized for application '{0}' ({1})"
					, (descriptor != null) ? descriptor.Name : "unknown"
					, (descriptor != null) ? descriptor.Description : string.Empty);
			}
		}

		/// <summary>Initialize file watcher and monitors config changed</summary>
		private void InitFileWatcher()
		{
			conf.IRepositoryConfiguration conigClient = null;

			// The switch reads the type of this router, derived from its own client or service side.
			switch (GetRouterType())
			{
				case LogRouterType.User:
					conigClient = LogConfiguration.UserConfiguration;
					break;
				case LogRouterType.Machine:
				case LogRouterType.Service:
					conigClient = LogConfiguration.MachineConfiguration;
					break;
			}

			// With no existing config file there is no watcher, and filters are never reloaded.
			if (conigClient != null && File.Exists(conigClient.Source))
			{
				// initialize the filewatcher that knows when there's a change in the config file.
				fileWatcher = new FileSystemWatcher();
				try
				{
					fileWatcher.Path = Path.GetDirectoryName(conigClient.Source);
					fileWatcher.Filter = Path.GetFileName(conigClient.Source);
					fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
					eventFileChanged = (param0, param1) =>
						   {
							   // The handler only raises a flag. The reload happens lazily on the
							   // next write or worker loop, under locks.
							   configChanged = true;
						   };

					fileWatcher.Changed += eventFileChanged;
					fileWatcher.EnableRaisingEvents = true;

				}
				catch (Exception)
				{
					// ignore this since it is not critical.
				}
			}

			// configChanged is normally false here, so this call does nothing unless a change
			// arrived while the watcher was being set up.
			ReInitializeConfiguration();
		}
		/// <summary>Gets the type of this router from its own side.</summary>
		private LogRouterType GetRouterType()
		{
			if (!runningAsClient)
			{
				return LogRouterType.Service;
			}
			return runningInServer ? LogRouterType.Machine : LogRouterType.User;
		}

		/// <summary>
		/// Reinitialize the configuration from XML file.
		/// </summary>
		private void ReInitializeConfiguration()
		{
			lock (initLock)
			{
				if (configChanged)
				{
					try
					{
						// reload the configuration from its source
						conf.IRepositoryConfiguration conigClient = null;
						switch (GetRouterType())
						{
							case LogRouterType.User:
								conigClient = LogConfiguration.UserConfiguration;
								break;
							case LogRouterType.Machine:
							case LogRouterType.Service:
								conigClient = LogConfiguration.MachineConfiguration;
								break;
						}

						// With logRouterType Unknown, conigClient stays null. The exception is
						// swallowed and configChanged stays true, so a reload is attempted on
						// every write.
						conigClient.Refresh();

						// The text pool of the sinks about to be replaced is written out first.
						FlushTextPool();

						switch (GetRouterType())
						{
							case LogRouterType.User:
							case LogRouterType.Machine:
								logSinks = GetClientSinks(conigClient);
								this.configFilters = conigClient.Log.Filters;
								break;
							case LogRouterType.Service:
								logSinks = GetServiceSinks(conigClient);
								this.configFilters = conigClient.LogService.Filters;
								break;
						}

						filterDefined = configFilters.Any(f => f.Enabled);

						// The flag is cleared only after a full reload. A failed reload leaves it
						// set so the reload is retried.
						configChanged = false;
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Tests whether a sink is used based on a log filter and the type of the sink.
		/// </summary>
		/// <param name="filters">The log filters.</param>
		/// <param name="logtype">The type of log sink to test.</param>
		/// <returns>True if the sink is enabled and used, otherwise false.</returns>
		private static bool IsClientSinkUsed(conf.Filters filters, logAPI.LogType logtype)
		{
			return filters.Any(f => f.Enabled && f.LogType == logtype);
		}

		/// <summary>
		/// Gets the sink registered for the log type.
		/// </summary>
		/// <param name="logType">The log type.</param>
		/// <returns>The sink registered for the log type, or null if none is found.</returns>
		private logAPI.ILogSink GetSink(logAPI.LogType logType)
		{
			// This returns null when no sink of that type was created. Distribute then caches a
			// null sink for that type.
			return logSinks.FirstOrDefault(sink => sink.LogType == logType);
		}

		/// <summary>This function creates all the diferrent Sinks</summary>
		/// <param name="config">configuration</param>
		/// <returns>a collection of all the sinks created</returns>
		private static List<logAPI.ILogSink> GetClientSinks(conf.IRepositoryConfiguration config)
		{
			List<logAPI.ILogSink> sinks = new List<logAPI.ILogSink>();
			if (config != null)
			{
				// Only sinks referenced by at least one enabled filter are created. This avoids
				// opening files or event sources nobody logs to.
				if (IsClientSinkUsed(config.Log.Filters, logAPI.LogType.TextFilePool))
				{
					sinks.Add(new TextPoolSink(config.Log.Sinks.TextFileSink));
				}
				if (IsClientSinkUsed(config.Log.Filters, logAPI.LogType.SystemEventLog))
				{
					sinks.Add(new SystemSink(config.Log.Sinks.SystemLogSink));
				}

				if (IsClientSinkUsed(config.Log.Filters, logAPI.LogType.LogService))
				{
					sinks.Add(new LogServiceSink(config.Log.Sinks.LogServiceSink));
				}

				if (IsClientSinkUsed(config.Log.Filters, logAPI.LogType.Custom))
				{
					sinks.Add(new CustomSink(config.Log.Sinks.CustomSink));
				}

				if (IsClientSinkUsed(config.Log.Filters, logAPI.LogType.DebugOutput))
				{
					sinks.Add(new DebugOutputSink());
				}
			}
			return sinks;
		}

		/// <summary>This function creates all the diferrent Sinks for log service</summary>
		/// <param name="config">configuration</param>
		/// <returns>a collection of all the sinks created</returns>
		private static List<logAPI.ILogSink> GetServiceSinks(conf.IRepositoryConfiguration config)
		{
			List<logAPI.ILogSink> sinks = new List<logAPI.ILogSink>();
			if (config != null)
			{
				// Service sinks are all created unconditionally, whatever the filters say.
				sinks.Add(new TextPoolSink(config.LogService.LogServiceSinks.TextFileSink));
				sinks.Add(new SystemSink(config.LogService.LogServiceSinks.SystemLogSink));
				sinks.Add(new CustomSink(config.LogService.LogServiceSinks.CustomSink));
			}
			return sinks;
		}

		/// <summary>Write method for log requests</summary>
		/// <param name="o">The ILogObject</param>
		private void WriteInternal(logAPI.ILogObject o)
		{
			lock (this)
			{
				if (configChanged)
				{
					ReInitializeConfiguration();
				}
				if (filterDefined)
				{
					DoWrite(o);
				}
			}
		}

		/// <summary>Write Method</summary>
		/// <param name="logObjects">log objects</param>
		private void DoWrite(logAPI.ILogObject[] logObjects)
		{
			try
			{
				if (logObjects != null)
				{
					// With a worker, each object is queued individually. Without one, the whole
					// array goes through one Distribute call.
					if (worker != null)
					{
						foreach (logAPI.ILogObject obj in logObjects)
						{
							DoWrite(obj);
						}
					}
					else
					{
						Distribute(logObjects);
						if (configChanged)
						{
							ReInitializeConfiguration();
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>Write Method</summary>
		/// <param name="logObject">log object</param>
		private void DoWrite(logAPI.ILogObject logObject)
		{
			try
			{
				if (logObject != null)
				{
					// If the worker has stopped or died, logs are written synchronously rather
					// than queued, so they are not lost.
					if (worker != null && queue != null && !workerStopped && worker.IsAlive) // Queue logs
					{
						Monitor.Enter(queue);
						try
						{
							if (queue.Count >= MaxQueueSize)
							{
								// The caller blocks when 200 items are queued, until the worker
								// dequeues and pulses. This bounds memory.
								Monitor.Wait(queue);
							}
							queue.Enqueue(logObject);
							// Pulsing only on the 0→1 transition wakes a worker waiting on an
							// empty queue. Later enqueues find it already awake.
							if (queue.Count == 1)
							{
								Monitor.Pulse(queue);
							}
						}
						finally
						{
							try
							{
								Monitor.Exit(queue);
							}
							catch (Exception)
							{
							}
						}
					}
					else // or log directly
					{
						Distribute(new logAPI.ILogObject[] { logObject });
						if (configChanged)
						{
							ReInitializeConfiguration();
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Worker thread from log sinks that recieves inncomming logs and processes them.
		/// The function exits when 'workerStopped' is set to true and all logs are processed.
		/// </summary>
		private void WorkerThread()
		{
			EventHandler stopEvent = (param0, param1) =>
				 {
					 // On process exit Close stops the loop. Queued logs still drain because the
					 // loop condition also checks Count.
					 Close();
				 };
			try
			{
				// Set the event to automatically close the worker thread issuing log flush and close before shutting down.
				AppDomain.CurrentDomain.ProcessExit += stopEvent;
			}
			catch (Exception)
			{
			}

			// Init file watcher in the background to avoid delaying my startup time!
			InitFileWatcher();

			// main while loop
			while (!workerStopped || queue.Count > 0)
			{
				logAPI.ILogObject[] logs = null;
				Monitor.Enter(queue);
				try
				{
					if (queue.Count == 0)
					{
						// The wait times out after 500 ms, so the loop can notice a stop or a
						// config change without any log arriving.
						Monitor.Wait(queue, MaxWait);
					}

					if (queue.Count > 0)
					{
						logs = new logAPI.ILogObject[queue.Count];
						for (int i = 0; i < logs.Length; i++)
						{
							logs[i] = (logAPI.ILogObject)queue.Dequeue();
						}
						// This releases a producer blocked on a full queue now that the queue is
						// empty.
						Monitor.Pulse(queue);
					}
					else
					{
						emptyLoopCount++;
					}
				}
				finally
				{
					try
					{
						Monitor.Exit(queue);
					}
					catch (Exception)
					{
					}
				}

				if (logs != null)
				{
					Distribute(logs);
					emptyLoopCount = 0;
				}
				else if (emptyLoopCount >= MaxLoopFlush)
				{
					emptyLoopCount = 0;

					FlushTextPool();
				}
				if (configChanged)
				{
					ReInitializeConfiguration();
				}
			}

			// flush the text pool before the worker exits
			FlushTextPool();

			// Final clean up of any pending writes
			try
			{
				try
				{
					// This wakes any producer still blocked in Monitor.Wait on a full queue, so it
					// does not stay stuck after the worker exits.
					Monitor.Pulse(queue);
				}
				catch (Exception)
				{
				}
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

			// Releve the process event from an closeing process
			try
			{
				if (stopEvent != null)
				{
					AppDomain.CurrentDomain.ProcessExit -= stopEvent;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Distributes logs to sinks based on logtype.
		/// </summary>
		/// <param name="arrLogs">The logs to distribute.</param>
		private void Distribute(logAPI.ILogObject[] arrLogs)
		{
			if (arrLogs != null)
			{
				try
				{
					// Logs are grouped per LogType into one cache per sink. Each sink then gets
					// one batched Write per call instead of one per log.
					SortedList batches = new SortedList();
					for (int i = 0; i < arrLogs.Length; i++)
					{
						if (arrLogs[i] != null)
						{
							// Find all (enabled) filters that we have a match for
							IEnumerable<conf.Filter> matches = configFilters.GetMatches(arrLogs[i]);

							logAPI.ILogSink sink = null;
							// A log matching filters of several types goes to each of those sinks.
							// Several filters of the same type add it to that batch once per
							// filter.
							foreach (conf.Filter f in matches)
							{
								if (f.LogType == logAPI.LogType.TextFilePool)
									textSinkUsed = true;

								// find the log type that matches our log queue
								sink = GetSink(f.LogType);
								if (!batches.ContainsKey(f.LogType))
								{
									batches.Add(f.LogType, new LogWorkerThreadCache(sink));
								}
								//add the log to the queue
								((LogWorkerThreadCache)batches[f.LogType]).Add(arrLogs[i]);
							}
						}
					}

					// write cached logs
					for (int i = 0; i < batches.Count; i++)
					{
						LogWorkerThreadCache cache = (LogWorkerThreadCache)batches.GetByIndex(i);
						cache.Write();
					}
					batches = null;
				}
				catch (System.Exception)
				{
				}
			}
		}
		#endregion
	}
}
