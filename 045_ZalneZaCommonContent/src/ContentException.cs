/*
 * Serializable exception for the content layer that adds no state of its own: every constructor
 * hands the originating type, event id, optional inner exception and message with optional format
 * arguments unchanged to CommonException.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Content
{
    [Serializable]
    public class ContentException : CommonException
    {
        public ContentException(Type type, int eventId, string message)
            : base(type, eventId, message)
        {
        }

        public ContentException(Type type, int eventId, string message, params object[] args)
            : base(type, eventId, message, args)
        {
        }

        public ContentException(Type type, int eventId, Exception e, string message)
            : base(type, eventId, e, message)
        {
        }

        public ContentException(Type type, int eventId, Exception e, string message, params object[] args)
            : base(type, eventId, e, message, args)
        {
        }

        /// <summary>
        /// Needed for runtime deserialization of a [Serializable] exception; it only restores what
        /// CommonException stored.
        /// </summary>
        protected ContentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
