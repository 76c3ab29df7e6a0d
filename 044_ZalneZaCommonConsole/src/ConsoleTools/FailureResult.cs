/*
 * Fixes a job result's error level at 1 and passes every constructor form on to JobResult, so a
 * message, a format string with arguments, an exception, or an exception with either message form
 * can be attached. JobExecutor compares ErrorLevel with Value to decide whether to log the message
 * as an error.
 */
using System;

namespace ZalneZa.Common.Console.ConsoleTools
{
    public class FailureResult : JobResult
    {
        /// <summary>
        ///     Represents a constant value of <see cref="FailureResult"/>, e.g. <b>1</b>
        /// </summary>
        public const int Value = 1;

        public FailureResult()
            : base(Value)
        {
        }

        public FailureResult(string message)
            : base(Value, message)
        {
        }

        public FailureResult(string fmt, params object[] args)
            : base(Value, fmt, args)
        {
        }

        public FailureResult(Exception e)
            : base(Value, e)
        {
        }

        public FailureResult(Exception e, string message)
            : base(Value, e, message)
        {
        }

        public FailureResult(Exception e, string fmt, params object[] args)
            : base(Value, e, fmt, args)
        {
        }
    }
}
