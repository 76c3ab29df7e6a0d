/*
 * Common base of the print and export task definitions, exposing only their ScheduleType.
 */
using EltaNor.Common;
using System.Diagnostics.CodeAnalysis;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IScheduledTaskDefinition
    {
        ScheduleType Type { get; }
    }
}
