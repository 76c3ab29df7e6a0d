/*
 * Reports registry failures, always with event id 33; the overloads differ only in whether an
 * inner exception and format arguments are given. The class is sealed, and its serialization
 * constructor just defers to CommonException.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    [Serializable]
    public sealed class RegistryException : CommonException
    {
        public RegistryException(Type type, string message)
            : base(type, 33, message)
        { } // Constructor

        public RegistryException(Type type, string message, params object[] args)
            : base(type, 33, message, args)
        { } // Constructor

        /// <summary>
        /// The ex argument becomes the inner exception handed to the base.
        /// </summary>
        public RegistryException(Type type, Exception ex, string message)
            : base(type, 33, ex, message)
        { } // Constructor

        public RegistryException(Type type, Exception ex, string message, params object[] args)
            : base(type, 33, ex, message, args)
        { } // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistryException"/> class.
        /// </summary>
        protected RegistryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
