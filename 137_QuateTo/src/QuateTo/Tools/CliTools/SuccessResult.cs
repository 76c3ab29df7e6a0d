namespace QuateTo.Tools.CliTools
{
    /// <summary>
    /// Represents a successful result.
    /// </summary>
    public class SuccessResult : JobResult
    {
        /// <summary>
        /// Success result value.
        /// </summary>
        public static readonly int Value = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public SuccessResult() : base(Result.Success) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Informational message.</param>
        public SuccessResult(string message) : base(Result.Success, message) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fmt">Message format.</param>
        /// <param name="args">Message arguments.</param>
        public SuccessResult(string fmt, params object[] args) : base(Result.Success, fmt, args) { }
    }
}
