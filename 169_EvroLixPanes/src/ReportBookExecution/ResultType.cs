namespace EvroLix.Panes.ReportBookExecution
{
    /// <summary>
    /// Represents a report book execution result type.
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// Execution result produce a printed document.
        /// </summary>
        Printout,

        /// <summary>
        /// Execution result produce an export document.
        /// </summary>
        Export
    }
}
