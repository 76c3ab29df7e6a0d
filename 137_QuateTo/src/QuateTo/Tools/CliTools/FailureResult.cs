using System;

namespace QuateTo.Tools.CliTools
{
    /// <summary>
    /// Represents a failed result.
    /// </summary>
    public class FailureResult : JobResult
    {
        public FailureResult(string message) : base(Result.Failure, message) { }

        public FailureResult(string fmt, params object[] args) : base(Result.Failure, fmt, args) { }

        public FailureResult(Exception cause) : base(Result.Failure, cause) { }
    }

    /// <summary>
    /// The result of a job that has not set one.
    /// </summary>
    public class UnknownResult : JobResult
    {
        public UnknownResult(string message) : base(Result.Unknown, message) { }
    }
}
