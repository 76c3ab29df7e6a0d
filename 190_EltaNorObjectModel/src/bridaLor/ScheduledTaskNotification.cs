using System;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Flags, so modes combine; Success | EveryFailure is 0x05. Never is zero and so means no flag
    /// set.
    /// </summary>
    [Flags]
    public enum NotificationMode
    {
        Never = 0x00,
        Success = 0x01,
        FirstFailure = 0x02,
        EveryFailure = 0x04,
        // The names the client's task delivery (169) tests: on success, on a first failure after a success, on every failure.
        NotifyOnSucceeded = Success, NotifyOnFaultedPreviously = FirstFailure, NotifyOnFaulted = EveryFailure,
    }

    /// <summary>
    /// When, and to whom, a scheduled task sends mail about its outcome.
    /// </summary>
    public interface IScheduledTaskNotification : IEmailSettings
    {
        NotificationMode Mode { get; set; }
    }
}
