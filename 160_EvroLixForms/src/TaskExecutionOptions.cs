using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms
{
    /// <summary>
    /// How a task run from the client is executed, beyond what the task itself stores.
    /// </summary>
    public class TaskExecutionOptions
    {
        public TaskExecutionOptions(IScheduledTask task)
        {
            Task = task;
        }

        /// <summary>
        /// The task the options belong to; null for options made on their own.
        /// </summary>
        public IScheduledTask Task { get; private set; }
    }

    /// <summary>
    /// The options of an export run from the client: HTML output, its graphics and the
    /// document's title.
    /// </summary>
    public class TaskExportOptions : TaskExecutionOptions
    {
        public TaskExportOptions(IScheduledTask task)
            : base(task)
        {
            ExportBackground = true;
            ExportGraphics = true;
            ExportCharts = true;
            AllowFormatSelection = true;
        }

        /// <summary>
        /// HTML with its graphics embedded in one file (.mht) instead of beside it.
        /// </summary>
        public bool EmbeddedHtml { get; set; }
        public string GraphicsRootFolder { get; set; }
        public string GraphicsRelativeFolder { get; set; }
        public string DocumentTitle { get; set; }
        public bool ExportBackground { get; set; }
        public bool ExportGraphics { get; set; }
        public bool ExportCharts { get; set; }
        public bool OpenAfterExport { get; set; }
        /// <summary>
        /// Whether the user may choose the format of a single report's export.
        /// </summary>
        public bool AllowFormatSelection { get; set; }
    }
}
