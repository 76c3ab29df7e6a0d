/*
 * Defines a console-specific exception type whose constructors forward every argument unchanged to
 * the matching CommonException constructor, adding no state or behaviour of their own.
 */
using ZalneZa.Common.Exceptions;
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Console
{
    /// <summary>
    /// The Serializable attribute is not inherited, so it has to be repeated here for this derived
    /// exception to remain serializable.
    /// </summary>
    [Serializable]
    public class CommonConsoleException : CommonException
    {
        public CommonConsoleException(Type type, string message) : base(type, message) { }
        public CommonConsoleException(Type type, int id, string message) : base(type, id, message) { }
        public CommonConsoleException(Type type, string message, params object[] args) : base(type, message, args) { }
        public CommonConsoleException(Type type, int id, string message, params object[] args) : base(type, id, message, args) { }
        public CommonConsoleException(Type type, Exception innerException, string message) : base(type, innerException, message) { }
        public CommonConsoleException(Type type, int id, Exception innerException, string message) : base(type, id, innerException, message) { }
        public CommonConsoleException(Type type, Exception innerException, string message, params object[] args) : base(type, innerException, message, args) { }
        public CommonConsoleException(Type type, int id, Exception innerException, string message, params object[] args) : base(type, id, innerException, message, args) { }
        /// <summary>
        /// The runtime calls this constructor when it deserializes the exception, so the type
        /// cannot be restored from serialized data without it.
        /// </summary>
        protected CommonConsoleException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
