namespace QuateTo.Tools.CliTools
{
    /// <summary>
    /// The numeric values are meant to be used as the process exit code: zero for success, non-zero
    /// otherwise.
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// The result is unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The tool was executed successfully.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The tool encountered one or more errors.
        /// </summary>
        Failure = 1,
    }
}
