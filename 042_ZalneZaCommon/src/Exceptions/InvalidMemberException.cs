using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Utils;

namespace ZalneZa.Common.Exceptions
{
    /// <summary>
    ///     Exception that is thrown when an invalid member of a type is specified.
    /// </summary>
    [Serializable]
    public class InvalidMemberException : CommonException
    {
        /// <summary>
        /// Always reported against the open generic Reflector&lt;&gt; type, not the type that owns
        /// the member. The name fills '{0}'.
        /// </summary>
        public InvalidMemberException(string name)
            : base(typeof (Reflector<>), "Member '{0}' does not exist.", name)
        { } // Constructor

        protected InvalidMemberException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { } // Constructor
    } // Class

} // Namespace
