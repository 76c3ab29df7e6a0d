using System;

namespace EvroLix.Panes.ReportBookExecution
{
    /// <summary>
    /// Represents a general report book execution result.
    /// </summary>
    public interface IExecutionResult : IDisposable
    {
        /// <summary>
        /// Gets the result type.
        /// </summary>
        ResultType Type { get; }

        /// <summary>
        /// Gets the name of the printed document if the current result is a Prinout, other wise an empty string.
        /// </summary>
        string DocumentName { get; }
    }

    /// <summary>
    /// Represents an export result.
    /// </summary>
    public interface IExportExecutionResult : IExecutionResult
    {
        /// <summary>
        /// Gets a stream of the export result.
        /// </summary>
        /// <returns>Stream of the result.</returns>
        System.IO.Stream GetResult();

        /// <summary>
        /// Gets the name of the section / page printed.
        /// </summary>
        /// <returns>Section / page identifier.</returns>
        string GetSelectionName();

        /// <summary>
        /// Gets the result file extension.
        /// </summary>
        string FileExtension { get; }
    }
}
