/*
 * Defines the serializable repository error that wraps a database failure while reordering an
 * object's children, always under code 2735.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
    using System;
    using System.Runtime.Serialization;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;

    [Serializable]
    public class ChildOrderReorganizationException : RepositoryException
    {
        /// <summary>
        /// The template receives the object descriptor as {0} and the object id as {1}.
        /// </summary>
        public ChildOrderReorganizationException(Type type, RepositoryDatabaseException inner, ObjectDescriptor objectType, ObjectId id)
            : base(type, 2735, inner, "Error during child order reorganization of object {0} (Id:'{1}')", objectType, id)
        {
        }

        private ChildOrderReorganizationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
