using System;

namespace ZalneZa.Common.Database.Connection
{
    /// <summary>
    /// Decides whether and how often a lost connection is retried. The methods named after events
    /// are called as a connection fails, recovers or is lost.
    /// </summary>
    public interface IDatabaseExecutionStrategy
    {       
        /// <summary>
        /// Returns true when the failure on dataSource should start recovery.
        /// </summary>
        bool ConnectionFailure(string dataSource);

        void StartRecovering(string dataSource);

        /// <summary>
        /// Gets the recovery attempts count.
        /// </summary>
        /// <value>
        /// The recovery attempts count.
        /// </value>
        int RecoveryAttemptsCount { get; }

        /// <summary>
        /// Gets a value indicating whether a lost connection can be opened again.
        /// </summary>
        /// <value>
        /// <c>true</c> if connection can be recovered; otherwise, <c>false</c>.
        /// </value>
        bool CanTryOpenLostConnection { get; }

        /// <summary>
        /// Gets the type of the interval computing.
        /// </summary>
        /// <value>
        /// The type of the interval computing.
        /// </value>
        RecoveryIntervalComputingType IntervalComputingType { get; }

        /// <summary>
        /// Gets the recovery interval.
        /// </summary>
        /// <value>
        /// The recovery interval.
        /// </value>
        TimeSpan RecoveryInterval { get; }

        /// <summary>
        /// Called before each retry. attemptNumber counts from the first attempt up to
        /// RecoveryAttemptsCount.
        /// </summary>
        void ConnectionRecovering(string dataSource, int attemptNumber);

        void ConnectionRecovered(string dataSource);

        /// <summary>
        /// Called when recovery has given up, after all attempts are used or when
        /// CanTryOpenLostConnection is false.
        /// </summary>
        void ConnectionLost(string dataSource);

        /// <summary>
        /// Gets the recovery interval.
        /// </summary>
        /// <param name="attemptNumber">The attempt number.</param>
        TimeSpan GetRecoveryInterval(int attemptNumber);
    }
}
