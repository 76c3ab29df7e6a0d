/*
 * The outcome of a job: a Result status, a message and an optional exception, all fixed at
 * construction. The constructors differ only in which of these they set, and the format variants
 * run String.Format right away. Message joins the stored text with details of the exception. The
 * implicit conversion lets a JobResult stand wherever a Result is expected.
 */
using System;
using System.Text;

namespace ZalneZa.Common.ConsoleTools
{
    public abstract class JobResult
    {
        private readonly Result _status;
        private readonly string _message;
        private readonly Exception _cause;

        protected JobResult(Result status)
        {
            _status = status;
            _message = String.Empty;
        }

        protected JobResult(Result status, string message)
        {
            _status = status;
            _message = message;
        }

        protected JobResult(Result status, string fmt, params object[] args)
        {
            _status = status;
            _message = String.Format(fmt, args);
        }

        protected JobResult(Result status, Exception cause)
        {
            _status = status;
            _cause = cause;
            _message = String.Empty;
        }

        protected JobResult(Result status, Exception cause, string message)
        {
            _status = status;
            _cause = cause;
            _message = message;
        }

        protected JobResult(Result status, Exception cause, string fmt, params object[] args)
        {
            _status = status;
            _cause = cause;
            _message = String.Format(fmt, args);
        }

        public Result Status
        {
            get { return _status; }
        }

        public string Message
        {
            get
            {
                StringBuilder message = new StringBuilder(_message);
                if (_cause != null)
                {
                    // Example: message "Copy failed" with an IOException "Disk full" yields "Copy
                    // failed", a newline, "IOException: Disk full", a newline and the stack trace.
                    // Only one level of inner exception is added.
                    message.AppendFormat("\n{0}: {1}\n{2}", _cause.GetType().Name, _cause.Message, _cause.StackTrace);
                    if (_cause.InnerException != null)
                    {
                        message.AppendFormat("\nINNER EXCEPTION: {0}: {1}", _cause.InnerException.GetType().Name, _cause.InnerException.Message);
                    }
                }
                return message.ToString();
            }
        }

        public Exception Exception
        {
            get { return _cause; }
        }

        public int Value
        {
            // The status as its underlying integer.
            get { return (int)_status; }
        }

        public static implicit operator Result(JobResult result)
        {
            // A null result converts to Result.Unknown instead of throwing.
            if (result == null) return Result.Unknown;
            return result._status;
        }
    }
}
