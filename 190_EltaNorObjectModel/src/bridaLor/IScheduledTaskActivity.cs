/*
 * Read-only record of one run of a scheduled task, of the kind listed by
 * IScheduledTask.Activities: its ExecutionStatus, start time in two forms, duration, message and
 * extended information.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xml = System.Xml;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IScheduledTaskActivity
    {
        ExecutionStatus Status { get; }
        DateTime StartedAt { get; }
        DateTime StartedAtInLocalTime { get; }
        double Duration { get; }
        string Message { get; }
        ScheduleTaskActivityInformation ExtendedInformation { get; }
    }
}
