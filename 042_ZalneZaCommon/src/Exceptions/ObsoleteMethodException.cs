using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    /// <summary>
    ///     Exception that is thrown when a method is called that is no longer supported.
    /// </summary>
    [Serializable]
    public sealed class ObsoleteMethodException : CommonException
    {
        /// <summary>
        /// Always reported against ApplicationRealm with event number 1, wherever the unsupported
        /// method lives. The name fills '{0}'.
        /// </summary>
        public ObsoleteMethodException(string oldMethod)
            : base(typeof(ApplicationRealm), 1, "Method '{0}' is not supported anymore.", oldMethod)
        { } // Constructor

        /// <summary>
        /// newMethod fills '{1}' so the message names the replacement to call.
        /// </summary>
        public ObsoleteMethodException(string oldMethod, string newMethod)
            : base(typeof(ApplicationRealm), 1, "Method '{0}' is not supported anymore. Call '{1}' method instead.", oldMethod, newMethod)
        { } // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ObsoleteMethodException"/> class.
        /// </summary>
        private ObsoleteMethodException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
