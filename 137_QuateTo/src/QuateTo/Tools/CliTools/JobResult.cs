/*
 * Carries a job's Result status together with an optional message and an optional exception, all
 * fixed at construction by the protected constructors of derived result types. Message builds its
 * text on each read, appending the exception's type, message and stack trace, plus one level of
 * inner exception. Value exposes the status as an int. The implicit conversion lets a result, even
 * a null one, stand wherever a Result is expected.
 */
using System;
using System.Text;

using QuateTo.Tools.CliTools.Logging;

namespace QuateTo.Tools.CliTools
{
    /// <summary>
    /// Результат выполнения <see cref="Job"/>.
    /// </summary>
    public abstract class JobResult
    {
        private readonly Result _status;
        private readonly string _message;
        private readonly Exception _cause;

        protected JobResult(Result status)
        {
            _status = status;
            // Constructors without a message use an empty string, so Message then holds only the
            // exception text, if any.
            _message = string.Empty;
        }

        protected JobResult(Result status, string message)
        {
            _status = status;
            _message = message;
        }

        protected JobResult(Result status, string fmt, params object[] args)
        {
            _status = status;
            // string.Format throws FormatException when fmt refers to more placeholders than args
            // supplies.
            _message = string.Format(fmt, args);
        }

        protected JobResult(Result status, Exception cause)
        {
            _status = status;
            _cause = cause;
            // With only a cause, Message begins with a newline followed by the exception details.
            _message = string.Empty;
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
            _message = string.Format(fmt, args);
        }

        /// <summary>
        /// Статус (код) выполнения задачи.
        /// </summary>
        public Result Status { get { return _status; } }

        /// <summary>
        /// Сообщение из результата вызова задачи.
        /// <para>
        /// Дополняется информацией из аттрибута <see cref="Exception"/>
        /// если таковой задекларирован при создании <see cref="Job"/>.
        /// </para>
        /// </summary>
        public string Message
        {
            get
            {
                var result = new StringBuilder(_message);
                if (_cause != null)
                {
                    // For example, message "failed" with an IOException gives
                    // "failed\nIOException: <its message>\n<stack trace>".
                    result.AppendFormat("\n{0}: {1}\n{2}"
                        , _cause.GetType().Name
                        , _cause.Message
                        , _cause.StackTrace);
                    // Only the first inner exception is reported, with its type and message but no
                    // stack trace.
                    if (_cause.InnerException != null)
                    {
                        result.AppendFormat("\nINNER EXCEPTION: {0}: {1}"
                            , _cause.InnerException.GetType().Name
                            , _cause.InnerException.Message);
                    }
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// Исключение, сгенерированное во время вызова задачи.
        /// </summary>
        public Exception Exception { get { return _cause; } }

        /// <summary>
        /// Числовое значение, соответствующее статусу выполнения задачи (<see cref="Result"/>).
        /// </summary>
        public int Value { get { return (int) _status; } }

        /// <summary>
        /// A null result converts to Result.Unknown instead of throwing.
        /// </summary>
        public static implicit operator Result(JobResult result) { return result == null? Result.Unknown : result._status; }
    }
}
