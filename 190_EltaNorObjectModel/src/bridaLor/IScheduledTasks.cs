/*
 * Repository collection of scheduled tasks that also supports export and import, with a permission
 * flag set beside it. Add creates named tasks. The CreateLocalTask overloads mirror
 * IScheduledTaskBook's assign methods, taking a book or one of the three report kinds along with
 * the ScheduleType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values combine as flags, so BrowseContent | CreateScheduledTasks is 0x05.
    /// </summary>
    [Flags]
    public enum SpecialPermission
    {
        None = 0x00,
        BrowseContent = 0x01,
        AdministerScheduledTasks = 0x02,
        CreateScheduledTasks = 0x04
    }

    public interface IScheduledTasks : IRepositoryObjects<IScheduledTask>, IExportImport<IScheduledTask>
    {
        IScheduledTask Add(string name);
        IScheduledTask Add(string name, ScheduleType type, ScheduleOutputFormat format);
        IScheduledTask CreateLocalTask(ScheduleType type);
        IScheduledTask CreateLocalTask(IBook book, ScheduleType type);
        IScheduledTask CreateLocalTask(IReport report, ScheduleType type);
        IScheduledTask CreateLocalTask(IReportLink report, ScheduleType type);
        IScheduledTask CreateLocalTask(IReportSnapshot report, ScheduleType type);
        event EventHandler<ScheduledTaskEventArgs> Added;
    }

}
