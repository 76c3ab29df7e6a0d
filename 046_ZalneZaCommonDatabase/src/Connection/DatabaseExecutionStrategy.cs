/*
 * Holds one process-wide execution strategy for database connection recovery. Initialize sets it
 * once and Destroy clears it. Current returns the stored strategy, or a new built-in default when
 * none is stored, so code inside the library always gets a non-null strategy. The default asks for
 * three recovery attempts at a constant thirty-second interval, and its notification methods do
 * nothing.
 */
using System;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Common.Database.Connection
{
    public class DatabaseExecutionStrategy
    {
        private static IDatabaseExecutionStrategy _currentStrategy;

        internal static IDatabaseExecutionStrategy Current
        {
            get { return _currentStrategy ?? Default; }
        }

        /// <summary>
        /// Each read builds a new default instance rather than returning a shared one.
        /// </summary>
        public static IDatabaseExecutionStrategy Default
        {
            get { return new DefaultDatabaseExecutionStrategy(); }
        }

        /// <summary>
        /// The first non-null strategy stored wins, and later calls are ignored until Destroy
        /// resets the field. Passing null leaves the field null, so Current keeps falling back to
        /// the default.
        /// </summary>
        public static void Initialize(IDatabaseExecutionStrategy strategy)
        {
            if (_currentStrategy != null)
                return;
        
            _currentStrategy = strategy;
        }

        public static void Destroy()
        {
            _currentStrategy = null;
        }

        #region DefaultDatabaseExecutionStrategy class

        private sealed class DefaultDatabaseExecutionStrategy : IDatabaseExecutionStrategy
        {
            public int RecoveryAttemptsCount
            {
                get { return 3; }
            }

            public bool CanTryOpenLostConnection
            {
                get { return false; }
            }

            public RecoveryIntervalComputingType IntervalComputingType
            {
                get { return RecoveryIntervalComputingType.Constant; }
            }

            public TimeSpan RecoveryInterval
            {
                get { return TimeSpan.FromSeconds(30); }
            }

            public bool ConnectionFailure(string dataSource)
            {
                return true;
            }

            public void StartRecovering(string dataSource)
            {
                
            }

            public void ConnectionRecovering(string dataSource, int attemptNumber)
            {
                
            }

            public void ConnectionRecovered(string dataSource)
            {
                
            }

            public void ConnectionLost(string dataSource)
            {
                
            }

            public TimeSpan GetRecoveryInterval(int attemptNumber)
            {
                return RecoveryInterval;
            }
        }

        #endregion
    }
}
