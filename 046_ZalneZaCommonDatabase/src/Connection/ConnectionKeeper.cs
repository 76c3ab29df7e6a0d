/*
 * Tracks the health of the database connection for one data source and decides how database calls
 * run while that connection is down. A mode value (Normal, Recovering, Lost, Recovered) selects
 * one of four executor objects, and Execute forwards each call to the executor of the current
 * mode. When a caller reports a server failure through TryRecoverConnection, the keeper switches
 * to Recovering and starts a background procedure of timed reopen attempts, while the recovering
 * executor holds callers back. The outcome sets Recovered, Normal or Lost, and threads queued
 * during recovery each reopen their own connection before the mode returns to Normal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Threading;

namespace ZalneZa.Common.Database.Connection
{

	internal class ConnectionKeeper
	{

		#region Private fields

		/// <summary>
		/// _accessLock guards the mode and the current executor as a pair; _recoveryLock serializes
		/// threads in TryRecoverConnection, and its waiting-writer count tells how many threads
		/// still have to reopen their connections.
		/// </summary>
		private readonly ReaderWriterLockSlim _accessLock;
		private readonly ReaderWriterLockSlim _recoveryLock;
		private readonly IDatabaseExecutionStrategy _executionStrategy;
		private readonly string _dataSource;

		#endregion

		private ConnectionKeeper.ConnectionMode _connectionMode;
		private ConnectionKeeper.IDatabaseProcessExecutor _currentExecutor;
		/// <summary>
		/// Indexed by the integer value of ConnectionMode, so its order must match the enum
		/// declaration.
		/// </summary>
		private ConnectionKeeper.IDatabaseProcessExecutor[] _processExecutors;
		public ConnectionKeeper(string dataSource)
		{
			this._dataSource = dataSource;
			this._accessLock = new ReaderWriterLockSlim();
			this._recoveryLock = new ReaderWriterLockSlim();
			this._executionStrategy = DatabaseExecutionStrategy.Current;
			this.InitExecutors();
			// Setting Mode also picks the executor from _processExecutors, so InitExecutors must
			// run before this line or the setter indexes a null array.
			this.Mode = ConnectionKeeper.ConnectionMode.Normal;
		}

		public string DataSource
		{
			get
			{
				return this._dataSource;
			}
		}

		public bool CanOpenConnection
		{
			get
			{
				// Opening is refused only when the connection is marked Lost and the strategy does
				// not allow trying a lost connection.
				return this.Mode != ConnectionKeeper.ConnectionMode.Lost || this._executionStrategy.CanTryOpenLostConnection;
			}
		}

		public void Execute(Action method)
		{
			// The executor is read once under the read lock; if the mode changes during the call,
			// this call still finishes with the executor it got.
			this.Executor.Execute(method);
		}

		public void TryRecoverConnection(IDbConnection connection, DbException exception)
		{

			#region Debug only

			Console.WriteLine("Recovery procedure started (Thread: #{0})", Thread.CurrentThread.ManagedThreadId);

			#endregion

			// Only one thread at a time decides what to do; other failing threads queue here and
			// are counted in WaitingWriteCount.
			using (this._recoveryLock.WriteLock())
			{
				// A recovery is already running. Wait for its result and reopen this connection
				// instead of starting a second procedure.
				if (this.IsRecovering)
				{
					SpinWait.SpinUntil(() => !this.IsRecovering);
					// The thread reopens only if recovery did not end in Lost. It moves Recovered
					// back to Normal only when no other thread is still queued.
					if (this.Mode != ConnectionKeeper.ConnectionMode.Lost && this.TryReopenConnection(connection)
						&& this.Mode == ConnectionKeeper.ConnectionMode.Recovered && this._recoveryLock.WaitingWriteCount == 0)
						this.Mode = ConnectionKeeper.ConnectionMode.Normal;
					return;
				}

				if (this.Mode == ConnectionKeeper.ConnectionMode.Lost)
					return;

				// Recovered means the server came back while this thread was queued, so it reopens
				// its own connection; if reopening fails, it falls through and may start a new
				// recovery.
				if (this.Mode == ConnectionMode.Recovered)
				{
					bool success = this.TryReopenConnection(connection);
					if (success)
					{

						#region Debug only

						Console.WriteLine("Connection recovered for waiting thread (#{0})", Thread.CurrentThread.ManagedThreadId);

						#endregion

						if (this._recoveryLock.WaitingWriteCount == 0)
							this.Mode = ConnectionKeeper.ConnectionMode.Normal;
						return;
					}
				}
				
				// The strategy decides whether this failure starts a recovery; if it declines, the
				// caller's DbException is rethrown.
				if (this._executionStrategy.ConnectionFailure(this.DataSource))
				{
					this.Mode = ConnectionKeeper.ConnectionMode.Recovering;
					// The procedure is not awaited; it runs in the background while this method
					// returns, and meanwhile calls go through the recovering executor.
					this.StartRecoveringProcedureAsync(connection);
					this._executionStrategy.StartRecovering(this.DataSource);
				}
				else
					throw exception;
			}
		}

		public void CheckMode()
		{
			if (this.Mode == ConnectionKeeper.ConnectionMode.Lost)
				this.Mode = ConnectionKeeper.ConnectionMode.Normal;
		}

		private ConnectionKeeper.ConnectionMode Mode
		{

			get
			{
				ConnectionKeeper.ConnectionMode result;

				using (_accessLock.ReadLock())
					result = this._connectionMode;

				return result;
			}

			set
			{
				using (_accessLock.WriteLock())
				{
					this._connectionMode = value;
					// Mode and executor change together under one write lock, so readers never see
					// one mode paired with another mode's executor.
					this._currentExecutor = this._processExecutors[(int)value];
				}
			}
		}

		private ConnectionKeeper.IDatabaseProcessExecutor Executor
		{

			get
			{
				ConnectionKeeper.IDatabaseProcessExecutor result;

				using (_accessLock.ReadLock())
					result = this._currentExecutor;

				return result;
			}

		}

		private bool IsRecovering
		{
			get
			{
				return this.Mode == ConnectionKeeper.ConnectionMode.Recovering;
			}
		}

		private void InitExecutors()
		{
			// Order follows ConnectionMode: Normal, Recovering, Lost, Recovered. Recovered runs
			// calls directly, like Normal.
			this._processExecutors = new ConnectionKeeper.IDatabaseProcessExecutor[]
			{
				new ConnectionKeeper.NormalExecutor(), new ConnectionKeeper.RecoveringExecutor(this),
				new ConnectionKeeper.LostExecutor(), new ConnectionKeeper.NormalExecutor()
			};
		}

		/// <summary>
		/// After a 1 second pause, every attempt is created up front with its own delays. Attempt n
		/// waits the sum of the earlier attempts' intervals, then its own interval, then reopens.
		/// With a constant 5 s interval and 3 attempts, the reopens happen at about 5, 10 and 15 s.
		/// On success the mode becomes Recovered if threads are queued, otherwise Normal. If no
		/// attempt succeeds, it becomes Lost.
		/// </summary>
		private async void StartRecoveringProcedureAsync(IDbConnection connection)
		{
			await Task.Delay(TimeSpan.FromSeconds(1.0));
			List<Task<bool>> latestAttempts = new List<Task<bool>>();
			CancellationTokenSource cancellationSource = new CancellationTokenSource();
			TimeSpan totalTime = TimeSpan.FromSeconds(0.0);
			for (int attemptNumber = 1; attemptNumber <= this._executionStrategy.RecoveryAttemptsCount; ++attemptNumber)
			{
				TimeSpan interval = this.ComputeRecoveryInterval(attemptNumber);
				latestAttempts.Add(this.RecoveringAttemptProc(new ConnectionKeeper.RecoveryStartupSettings(attemptNumber, totalTime, interval), connection, cancellationSource.Token));
				totalTime += interval;
			}
			bool success = await this.WaitForRecovery(latestAttempts, cancellationSource);

			if (success)
			{
				this.Mode = (this._recoveryLock.WaitingWriteCount > 0) ? ConnectionKeeper.ConnectionMode.Recovered : ConnectionKeeper.ConnectionMode.Normal;
				this._executionStrategy.ConnectionRecovered(this.DataSource);
			}
			else
			{
				this.Mode = ConnectionKeeper.ConnectionMode.Lost;
				this._executionStrategy.ConnectionLost(this.DataSource);
			}
		}

		/// <summary>
		/// Attempts are taken in completion order. The first one that reports true cancels the
		/// token, so pending attempts report false at their next check. The result is false only
		/// when every attempt reported false.
		/// </summary>
		private async Task<bool> WaitForRecovery(IEnumerable<Task<bool>> recoveryTasks, CancellationTokenSource cancellation)
		{
			bool recovered = false;
			List<Task<bool>> tasks = recoveryTasks.ToList<Task<bool>>();
			while (tasks.Count > 0)
			{
				Task<bool> task = await Task.WhenAny<bool>(tasks);
				tasks.Remove(task);
				if (await task)
				{
					recovered = true;
					cancellation.Cancel();
					break;
				}
			}
			return recovered;
		}

		private async Task<bool> RecoveringAttemptProc(
		  ConnectionKeeper.RecoveryStartupSettings settings,
		  IDbConnection connection,
		  CancellationToken cancellation)
		{
			bool success;
			try
			{
				await Task.Delay(settings.WaitingTime);
				// Cancellation is checked only after each delay, so an attempt already inside
				// TryReopenConnection runs to its end.
				cancellation.ThrowIfCancellationRequested();
				this._executionStrategy.ConnectionRecovering(this.DataSource, settings.Attempt);
				await Task.Delay(settings.AttemptTime);
				cancellation.ThrowIfCancellationRequested();
				success = this.TryReopenConnection(connection);
			}
			catch (OperationCanceledException)
			{
				success = false;
			}
			return success;
		}

		private TimeSpan ComputeRecoveryInterval(int attemptNumber)
		{
			switch (this._executionStrategy.IntervalComputingType)
			{
				case RecoveryIntervalComputingType.Constant:
					return this._executionStrategy.RecoveryInterval;
				case RecoveryIntervalComputingType.LinearIncreasing:
					// Each attempt adds half the base interval: with a 10 s base, attempt 1 gets
					// 10 s, attempt 2 gets 15 s and attempt 3 gets 20 s.
					return TimeSpan.FromSeconds(this._executionStrategy.RecoveryInterval.TotalSeconds + (attemptNumber - 1) * this._executionStrategy.RecoveryInterval.TotalSeconds / 2.0);
				case RecoveryIntervalComputingType.Custom:
					return this._executionStrategy.GetRecoveryInterval(attemptNumber);
				default:
					return this._executionStrategy.RecoveryInterval;
			}
		}

		/// <summary>
		/// An open connection is closed first, so the reopen starts from a closed state; any
		/// exception counts as failure and is swallowed.
		/// </summary>
		private bool TryReopenConnection(IDbConnection connection)
		{
			try
			{
				if ((connection.State & ConnectionState.Open) == ConnectionState.Open)
					connection.Close();
				if ((connection.State & ConnectionState.Open) != ConnectionState.Open)
					connection.Open();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		#region Internal classes

		/// <summary>
		/// WaitingTime is the delay before the attempt is announced to the strategy; AttemptTime is
		/// the further delay before the reopen.
		/// </summary>
		private class RecoveryStartupSettings
		{

			public RecoveryStartupSettings(int attempt, TimeSpan waitingTime, TimeSpan attemptTime)
			{
				this.Attempt = attempt;
				this.WaitingTime = waitingTime;
				this.AttemptTime = attemptTime;
			}

			public int Attempt { get; private set; }
			public TimeSpan WaitingTime { get; private set; }
			public TimeSpan AttemptTime { get; private set; }

		}

		private class NormalExecutor : ConnectionKeeper.IDatabaseProcessExecutor
		{
			public void Execute(Action method)
			{
				method.Invoke();
			}
		}

		/// <summary>
		/// Polls every 2 seconds until recovery ends, then hands the call back to the keeper. The
		/// executor of the resulting mode then runs it, for example the lost executor after a
		/// failed recovery.
		/// </summary>
		private class RecoveringExecutor : ConnectionKeeper.IDatabaseProcessExecutor
		{

			private const int RecoveryWaitingTime = 2000;

			private readonly ConnectionKeeper _connectionKeeper;

			public RecoveringExecutor(ConnectionKeeper connectionKeeper)
			{
				this._connectionKeeper = connectionKeeper;
			}

			public void Execute(Action method)
			{
				this.Check();
				this._connectionKeeper.Execute(method);
			}

			private void Check()
			{
				while (this._connectionKeeper.IsRecovering)
					Thread.Sleep(RecoveryWaitingTime);
			}
		}

		/// <summary>
		/// Wraps any failure in ConnectionLostException, which DatabaseConnector.CallVoid unwraps
		/// or passes on depending on its exception-handling flag.
		/// </summary>
		private class LostExecutor : ConnectionKeeper.IDatabaseProcessExecutor
		{
			public void Execute(Action method)
			{
				try
				{
					method.Invoke();
				}
				catch (Exception ex)
				{
					throw new ConnectionLostException(this.GetType(), ex);
				}
			}
		}

		#endregion

		private interface IDatabaseProcessExecutor
		{

			void Execute(Action method);

		}

		/// <summary>
		/// The numeric values index _processExecutors.
		/// </summary>
		private enum ConnectionMode
		{
			Normal,
			Recovering,
			Lost,
			Recovered
		}

	}
}
