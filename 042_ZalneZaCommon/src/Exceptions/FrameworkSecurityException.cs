/*
 * Security-failure exception whose every constructor fixes the event id to
 * FrameworkSecurityFailure. Callers supply only the source type, the message, optional format args
 * and an optional inner exception.
 */
namespace ZalneZa.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public sealed class FrameworkSecurityException : CommonException
    {
        public FrameworkSecurityException(Type type, String message)
            : base(type, (Int32)ErrorIdentifierList.FrameworkSecurityFailure, message)
        {
        }
        
        /// <summary>
        /// Args are format values for message and are handled by the base class.
        /// </summary>
        public FrameworkSecurityException(Type type, String message, params Object[] args)
            : base(type, (Int32)ErrorIdentifierList.FrameworkSecurityFailure, message, args)
        {
        }
        
        public FrameworkSecurityException(Type type, Exception inner, String message)
            : base(type, (Int32)ErrorIdentifierList.FrameworkSecurityFailure, inner, message)
        {
        }

        public FrameworkSecurityException(Type type, Exception inner, String message, params Object[] args)
            : base(type, (Int32)ErrorIdentifierList.FrameworkSecurityFailure, inner, message, args)
        {
        }

        /// <summary>
        /// Private because the class is sealed. Only the serialization infrastructure calls it, to
        /// rebuild an instance.
        /// </summary>
        private FrameworkSecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
