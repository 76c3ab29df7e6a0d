/*
 * Reports a failed type conversion. No event id is fixed here; each overload calls the
 * CommonException constructor of matching shape, with or without an inner exception and format
 * arguments.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    [Serializable]
    public class TypeConversionException : CommonException
    {
        public TypeConversionException(Type type, string message)
            : base(type, message)
        { } // Constructor

        public TypeConversionException(Type type, string message, params object[] args)
            : base(type, message, args)
        { } // Constructor

        /// <summary>
        /// Wraps the conversion error from ex as the inner exception.
        /// </summary>
        public TypeConversionException(Type type, Exception ex, string message)
            : base(type, ex, message)
        { } // Constructor

        public TypeConversionException(Type type, Exception ex, string message, params object[] args)
            : base(type, ex, message, args)
        { } // Constructor

        protected TypeConversionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { } // Constructor
    }
}
