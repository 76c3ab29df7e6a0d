using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZalneZa.Log.DataContracts;
using ZalneZa.Log.Proxy;

namespace ZalneZa.Log
{
	/// <summary>
	/// Buffers entries until a threshold is reached, then sends them on a pool thread. All access
	/// to _entries is under lock(this).
	/// </summary>
	class AsyncLogger
	{
		#region members

		/// <summary>
		/// Holds entries that have not been sent yet. It is only ever read or changed while the
		/// lock is held.
		/// </summary>
		readonly List<LogEntry> _entries = new List<LogEntry>();
		/// <summary>
		/// The proxy is set to null by Close. After that, LogQueue silently drops any batch that is
		/// still queued.
		/// </summary>
		LogServiceProxy _logService;
	
		#endregion

		#region construction

		public AsyncLogger(LogServiceProxy logService)
		{
			_logService = logService;
		}
		#endregion

		#region methods
		/// <summary>
		/// queueSize is the send threshold. With queueSize 50, adding 30 entries and then 25 sends
		/// all 55 in one batch. A value of 0 or less sends on every call, even when the list passed
		/// in is empty.
		/// </summary>
		public void LogEntries(List<LogEntry> entries, int queueSize)
		{
			lock (this)
			{
				_entries.AddRange(entries);
				if (_entries.Count >= queueSize)
				{
					// A copy is taken before Clear, so the work item owns its own list and is
					// unaffected by later additions to _entries.
					var currentEntries = _entries.ToList();
					_entries.Clear();

					// Queue the entries on a separate thread to greatly decrease perceived delays on the client-side, while
					// also making sure to keep the order of entries intact.
					WaitCallback logCallback = unused => LogQueue(currentEntries);
					// Each batch is its own work item. The pool does not promise to run items in
					// the order they were queued, so two batches can reach the service in either
					// order.
					ThreadPool.QueueUserWorkItem(logCallback);
				}
			}
		}

		/// <summary>
		/// Sends whatever remains, even when it is below the threshold, and waits for the send to
		/// finish. An empty buffer sends nothing.
		/// </summary>
		void Flush()
		{
			lock (this)
			{
				if (_entries.Count > 0)
				{
					var currentEntries = _entries.ToList();
					_entries.Clear();

					// Queue the entries on a separate thread to avoid hitting the 30 second timeout interval on a closed
					// instance (see the method Close).
					var thread = new Thread(unused => LogQueue(currentEntries));
					// Join blocks while the lock is held, so LogEntries calls on other threads
					// wait until this send completes.
					thread.Start();
					thread.Join();
				}
			}
		}

		/// <summary>
		/// The order matters. Flush runs first, while the proxy still exists, and only then is the
		/// proxy closed.
		/// </summary>
		public void Close()
		{
			Flush();
			// The null check makes a second Close harmless.
			if (_logService != null)
			{
				_logService.Close();
				_logService = null;
			}
		}

		/// <summary>
		/// A pool item that runs after Close sees a null proxy and drops its batch.
		/// </summary>
		void LogQueue(List<LogEntry> entries)
		{
			if (_logService != null)
				_logService.LogEntries(entries);
		}
		#endregion
	}
}
