/*
 * Reports an exception of the named type that could not be serialized, with event id 31. The
 * format string is filled in by CommonException with the type name and the original message, for
 * example "Exception 'X' is not serializable." followed by the message on a new line.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    [Serializable]
    public class CannotSerializeException : CommonException
    {
        public CannotSerializeException(Type type, string exceptionType, string message)
            : base(type, 31, "Exception '{0}' is not serializable.\nException message: {1}", exceptionType, message)
        {
            ExceptionType = exceptionType;
            ExceptionMessage = message;
        }

        public string ExceptionType { get; private set; }

        public string ExceptionMessage { get; private set; }

        protected CannotSerializeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { } // Constructor
    }
}
