namespace ZalneZa.Repository.Metadata
{
    using System;
    using System.Threading;

    internal sealed partial class Repository
    {
        private readonly object _inactivityLock = new object();
        private Timer _inactivityTimer;
        private TimeSpan _inactivityTimeout = Timeout.InfiniteTimeSpan;

        /// <summary>
        /// Sets how long the repository stays loaded without being asked for: when the time passes, its manager
        /// unloads it. Each GetRepository of the manager restarts the time.
        /// </summary>
        internal void ChangeInactivityTimer(TimeSpan timeout)
        {
            lock (_inactivityLock)
                _inactivityTimeout = timeout;
            RestartInactivityTimer();
        }

        internal void RestartInactivityTimer()
        {
            lock (_inactivityLock)
            {
                if (_inactivityTimeout <= TimeSpan.Zero)
                    return;
                if (_inactivityTimer == null)
                    _inactivityTimer = new Timer(state => { if (Manager != null) Manager.UnloadRepository(Registration); });
                _inactivityTimer.Change(_inactivityTimeout, Timeout.InfiniteTimeSpan);
            }
        }
    }
}
