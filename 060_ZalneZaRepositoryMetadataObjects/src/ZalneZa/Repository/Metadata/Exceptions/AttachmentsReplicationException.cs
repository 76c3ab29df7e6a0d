/*
 * Defines the serializable replication error for attachments; both public constructors pass the
 * same fixed code 2628 to the base class.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
    using System;
    using System.Runtime.Serialization;
    using ZalneZa.Common;
    using ZalneZa.Log;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;

    [Serializable]
    public class AttachmentsReplicationException : ReplicationException
    {
        /// <summary>
        /// Use this overload when there is no underlying exception; the next one also records the
        /// cause.
        /// </summary>
        public AttachmentsReplicationException(Type type, string message, params object[] args)
            : base(type, 2628, message, args)
        {
        }

        public AttachmentsReplicationException(Type type, Exception inner, string message, params object[] args)
            : base(type, 2628, inner, message, args)
        {
        }

        /// <summary>
        /// Protected rather than private, so a derived class can chain its own deserialization
        /// constructor to this one.
        /// </summary>
        protected AttachmentsReplicationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
