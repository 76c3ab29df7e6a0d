/*
 * A concrete JobResult that adds no state or behaviour of its own: each of its six constructors
 * passes the error level, and any exception, message or format with arguments, unchanged to the
 * base constructor with the same parameters.
 */
using System;

namespace ZalneZa.Common.Console.ConsoleTools
{
    public class CustomResult : JobResult
    {
        public CustomResult(int errorLevel)
            : base(errorLevel)
        {
        }

        public CustomResult(int errorLevel, string message)
            : base(errorLevel, message)
        {
        }

        public CustomResult(int errorLevel, string fmt, params object[] args)
            : base(errorLevel, fmt, args)
        {
        }

        public CustomResult(int errorLevel, Exception e)
            : base(errorLevel, e)
        {
        }

        public CustomResult(int errorLevel, Exception e, string message)
            : base(errorLevel, e, message)
        {
        }

        public CustomResult(int errorLevel, Exception e, string fmt, params object[] args)
            : base(errorLevel, e, fmt, args)
        {
        }
    }
}
