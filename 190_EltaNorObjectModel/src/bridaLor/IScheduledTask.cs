using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    // The built ExecutionStatus stands in ExecutionStatus.cs.
#if REPEATED_ENUMS_190
    /// <summary>
    /// State of a task, not the result of one run; Running and Terminating are passing states.
    /// </summary>
    public enum ExecutionStatus
    {
        Unknown = 0,
        Enabled = 1,
        Disabled = 2,
        Running = 3,
        Terminating = 4,
    }
#endif

    /// <summary>
    /// SingleReport binds one report; GlobalBook and LocalBook bind a book shared in the repository
    /// or owned by the task.
    /// </summary>
    public enum ScheduledTaskBookType
    {
        Unknown = 0,
        GlobalBook = 1,
        LocalBook = 2,
        SingleReport = 3,
        // The names the client's panes (169) use.
        Book = GlobalBook, Agent = 4, Deleted = 5
    }

    public enum ScheduleType
    {
        Unknown = 0,
        Print = 1,
        Export = 2,
        // The kinds the client's panes (169) name: a task run at once from the client, a task the scheduler runs.
        OnDemand = 3,
        Scheduler = 4
    }

    /// <summary>
    /// ExcelValue is a separate format beside Excel; the numbers are stored, so keep them fixed.
    /// </summary>
    public enum ScheduleOutputFormat
    {
        Unknown = 0,
        Html = 1,
        Pdf = 2,
        Xml = 3,
        Excel = 4,
        ExcelValue = 5,
        // The names the client's panes (169) use: a preview, the native Excel file, one sheet or a workbook, an HTML document.
        PDF = Pdf,
        Preview = 6,
        NativeExcel = 7,
        ExcelSingleSheet = 8,
        ExcelWorkbook = 9,
        HtmlDocument = 10,
        // The client forms (160) also offer these.
        Csv = 11, Text = 12,
        // The Excel exports the application studio's report viewer (167) asks for: formulas in R1C1 form or values, without merged cells.
        ExcelR1C1WithoutMerge = 13, ExcelValueWithoutMerge = 14
    }

    /// <summary>
    /// Default defers to a setting elsewhere rather than fixing on or off.
    /// </summary>
    public enum ScheduleLoggingMode
    {
        Disabled = 0,
        Enabled = 1,
        Default = 2
    }

    /// <summary>
    /// Flags picking the fields written to the run log; TimeStarted | Result | Recipients is 0x15.
    /// </summary>
    [Flags]
    public enum ScheduledTaskProtocolLevel
    {
        None = 0x00,
        TimeStarted = 0x01,
        Duration = 0x02,
        Result = 0x04,
        Format = 0x08,
        Recipients = 0x10,
        Directory = 0x20,
        Content = 0x40
    }

    /// <summary>
    /// A scheduled print or export job with its schedule, run-as identity, bound book and history.
    /// </summary>
    public interface IScheduledTask : IRepositoryObject, IRepositoryObjectServiceProvider, ILocalizableObject, IExport
    {
        string Description { get; set; }
        string Owner { get; }
        bool IsMine { get; }
        bool IsNew { get; }
        bool IsEnabled { get; set; }
        ScheduleLoggingMode LoggingMode { get; set; }
        ScheduleType Type { get; set; }
        ScheduleOutputFormat OutputFormat { get; set; }
        ISsoProvider RunAsUserAuthentication { get; set; }
        string RunAsUserName { get; set; }
        string RunAsUserPassword { get; set; }
        /// <summary>
        /// StartTime and EndTime have local-time read-only pairs that use TimeZone.
        /// </summary>
        DateTime StartTime { get; set; }
        DateTime StartTimeInLocalTime { get; }
        DateTime EndTime { get; set; }
        DateTime EndTimeInLocalTime { get; }
        TimeZoneInfo TimeZone { get; set; }
        CronDefinition Schedule { get; set; }
        IReportCatalog Catalog { get; }
        IScheduledTaskBook Book { get; }
        IScheduledTaskDefinition Definition { get; }
        IScheduledTaskNotification Notification { get; }
        IEnumerable<IScheduledTaskActivity> Activities { get; }
        IScheduledTaskActivity GetLastActivity();
        /// <summary>
        /// Null when no further run is due.
        /// </summary>
        DateTime? GetNextRun();
        DateTime? GetNextRunInLocalTime();
        /// <summary>
        /// The Record methods add an entry to Activities with start time and message.
        /// </summary>
        void RecordSuccess(DateTime start);
        void RecordSuccess(DateTime start, string message);
        void RecordSuccess(DateTime start, string message, ScheduleTaskActivityInformation information);
        void RecordFailure(DateTime start, string message);
        void RecordTermination(DateTime start);
        void RecordTermination(DateTime start, string message);
    }

}
