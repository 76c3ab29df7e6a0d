using System;

namespace SolviTix.Reporting.SchedulerAdministration
{
    internal enum IconId
    {
        Scheduler16,
        Scheduler32,
    }

    internal enum ImageId
    {
        /// <summary>
        /// Start the service.
        /// </summary> 
        Start,
        /// <summary>
        /// Stop the service.
        /// </summary> 
        Stop,
        /// <summary>
        /// Pause the service.
        /// </summary> 
        Pause,
    }

    enum JobViewCommand
    {
        Refresh,
        SelectAll,
        KillJobs,
    }

    /// <summary>
    /// Each value is a distinct bit, so fields combine with OR; for example TimeStarted | Result =
    /// 5. None (0) selects no field.
    /// </summary>
    [Flags]
    public enum ProtocolField
    {
        None = 0,
        TimeStarted = 1,
        Duration = 2,
        Result = 4,
        Format = 8,
        Recipients = 16,
        Directory = 32,
        Content = 64
    }
}
