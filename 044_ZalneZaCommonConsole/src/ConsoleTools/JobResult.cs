/*
 * Holds a job's outcome as an error level, a message and an optional cause exception, all fixed at
 * construction. Subclasses pick the level and pass one of six constructor shapes. Message joins
 * the stored text with a report of the cause and its chain of inner exceptions, and the implicit
 * int conversion exposes the level.
 */
namespace ZalneZa.Common.Console.ConsoleTools
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using ZalneZa.Common.Extenders;

    /// <summary>
    ///     Represents the result of job execution.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class JobResult
    {
        private readonly int _errorLevel;
        private readonly string _message;
        private readonly Exception _cause;

        protected JobResult(int errorLevel)
        {
            _errorLevel = errorLevel;
            // Forms without a message store an empty string, so Message starts from empty text
            // rather than null.
            _message = string.Empty;
        }

        protected JobResult(int errorLevel, string message)
        {
            _errorLevel = errorLevel;
            _message = message;
        }

        protected JobResult(int errorLevel, string fmt, params object[] args)
        {
            _errorLevel = errorLevel;
            // The message is formatted once here: for example, fmt "{0} of {1}" with 3 and 5
            // stores "3 of 5".
            _message = string.Format(fmt, args);
        }

        protected JobResult(int errorLevel, Exception cause)
        {
            _errorLevel = errorLevel;
            _cause = cause;
            _message = string.Empty;
        }

        protected JobResult(int errorLevel, Exception cause, string message)
        {
            _errorLevel = errorLevel;
            _cause = cause;
            _message = message;
        }

        protected JobResult(int errorLevel, Exception cause, string fmt, params object[] args)
        {
            _errorLevel = errorLevel;
            _cause = cause;
            _message = string.Format(fmt, args);
        }

        /// <summary>
        ///     Gets an error level.
        /// </summary>
        public int ErrorLevel
        {
            get { return _errorLevel; }
        }

        /// <summary>
        ///     Gets a message describing a reason of this <see cref="JobResult"/> element.
        /// </summary>
        public string Message
        {
            get
            {
                StringBuilder sb = new StringBuilder(_message);
                if (_cause != null)
                {
                    Exception ex = _cause;
                    AggregateException agg = ex as AggregateException;
                    if (agg != null)
                    {
                        // Flattening collapses nested aggregate exceptions into one level before
                        // the chain is reported.
                        ex = agg.Flatten();
                    }
                    // A line break separates the stored text from the exception report.
                    sb.AppendLine();
                    WriteSingleException(sb, "MAIN EXCEPTION : ", ex);
                    // InnerException is followed until it is null, so a cause wrapping two
                    // exceptions yields one MAIN entry and two INNER entries.
                    ex = ex.InnerException;
                    while (ex != null)
                    {
                        WriteSingleException(sb, "INNER EXCEPTION: ", ex);
                        ex = ex.InnerException;
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Writes one line with the prefix, type name and message, then the stack trace when the
        /// exception has one.
        /// </summary>
        private static void WriteSingleException(StringBuilder sb, string prefix, Exception ex)
        {
            sb.AppendFormatLine("{0}{1}: {2}", prefix, ex.GetType().Name, ex.Message);
            if (!string.IsNullOrEmpty(ex.StackTrace))
            {
                sb.AppendFormatLine(ex.StackTrace);
            }
        }

        /// <summary>
        ///     Gets an exception lastly thrown causing the job execution failure. This is optional property.
        /// </summary>
        public Exception Exception
        {
            get { return _cause; }
        }

        /// <summary>
        /// Shows only the stored text and the cause's own type and message, not the inner chain.
        /// </summary>
        private string DebuggerDisplay
        {
            get
            {
                return string.Format("ErrorLevel = {0}, Message = '{1}'{2}", 
                    _errorLevel, _message, _cause != null
                        ? string.Format(", Exception = '{0}: {1}'", _cause.GetType().Name, _cause.Message)
                        : string.Empty);
            }
        }

        public static implicit operator int (JobResult result)
        {
            if (result == null)
            {
                // A null result converts to -1 instead of throwing.
                return -1;
            }
            return result._errorLevel;
        }
    }
}
