using System;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms
{
    /// <summary>
    /// A task made on the fly to print or export a book or a report from the client: a local
    /// scheduled task of the catalog (not saved), with its execution options.
    /// </summary>
    public sealed class RunnableLocalTask : IDisposable
    {
        private IScheduledTask _task;

        public RunnableLocalTask(IBook book, ScheduleType type, ScheduleOutputFormat outputFormat)
        {
            OriginalBook = book;
            Init(book.Parent.Catalog.ScheduledTasks.CreateLocalTask(book, type), type, outputFormat);
        }

        public RunnableLocalTask(IReportBase report, ScheduleType type, ScheduleOutputFormat outputFormat)
        {
            IScheduledTasks tasks = report.Parent.Catalog.ScheduledTasks;
            IScheduledTask task;
            if (report is IReportLink)
                task = tasks.CreateLocalTask((IReportLink)report, type);
            else if (report is IReportSnapshot)
                task = tasks.CreateLocalTask((IReportSnapshot)report, type);
            else
                task = tasks.CreateLocalTask((IReport)report, type);
            Init(task, type, outputFormat);
        }

        private void Init(IScheduledTask task, ScheduleType type, ScheduleOutputFormat outputFormat)
        {
            _task = task;
            _task.OutputFormat = outputFormat;
            Options = type == ScheduleType.Export ? new TaskExportOptions(task) : new TaskExecutionOptions(task);
        }

        /// <summary>
        /// The book the task was made from; null for a report.
        /// </summary>
        public IBook OriginalBook { get; private set; }

        public IScheduledTask Task
        {
            get
            {
                if (_task == null)
                    throw new ObjectDisposedException(GetType().Name);
                return _task;
            }
        }

        public TaskExecutionOptions Options { get; set; }

        /// <summary>
        /// Lets go of the local task; its options stay readable.
        /// </summary>
        public void Dispose()
        {
            _task = null;
        }
    }
}
