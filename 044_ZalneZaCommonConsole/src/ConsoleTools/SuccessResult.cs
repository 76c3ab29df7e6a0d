namespace ZalneZa.Common.Console.ConsoleTools
{
    public class SuccessResult : JobResult
    {
        /// <summary>
        ///     Represents a constant value of <see cref="SuccessResult"/>, e.g. <b>0</b>
        /// </summary>
        public const int Value = 0;

        public SuccessResult()
            : base(Value)
        {
        }

        public SuccessResult(string message)
            : base(Value, message)
        {
        }

        public SuccessResult(string fmt, params object[] args)
            : base(Value, fmt, args)
        {
        }
    }

    /// <summary>
    /// Result of a job until it sets another one.
    /// </summary>
    public class UnknownResult : JobResult
    {
        /// <summary>
        ///     Represents a constant value of <see cref="UnknownResult"/>, e.g. <b>-1</b>
        /// </summary>
        public const int Value = -1;

        public UnknownResult()
            : base(Value)
        {
        }

        public UnknownResult(string message)
            : base(Value, message)
        {
        }
    }
}
