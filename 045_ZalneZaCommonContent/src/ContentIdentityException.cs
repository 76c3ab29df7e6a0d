/*
 * Content exception whose public constructors always report under LogId.ContentIdentity, so
 * callers give only the originating type, the message and an optional inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Content
{
    [Serializable]
    public class ContentIdentityException : ContentException
    {
        public ContentIdentityException(Type type, string message, params object[] args)
            : base(type, LogId.ContentIdentity, message, args)
        {
        }

        public ContentIdentityException(Type type, Exception inner, string message, params object[] args)
            : base(type, LogId.ContentIdentity, inner, message, args)
        {
        }

        /// <summary>
        /// Protected overload lets derived exceptions keep this base type while reporting under
        /// their own event id.
        /// </summary>
        protected ContentIdentityException(Type type, int id, string message, params object[] args)
            : base(type, id, message, args)
        {
        }

        protected ContentIdentityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
