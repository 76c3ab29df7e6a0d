/*
 * Defines the serializable repository error for an attempt to change an application process's
 * version or name that the database rejected; it always carries code 2739.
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
    public class ApplicationProcessVersionOrNameChangedException : RepositoryException
    {
        /// <summary>
        /// The message template takes the object descriptor as {0} and the object id as {1}, and
        /// the database exception stays attached as the inner exception.
        /// </summary>
        public ApplicationProcessVersionOrNameChangedException(Type type, RepositoryDatabaseException inner, ObjectDescriptor objectType, ObjectId id)
            : base(type, 2739, inner, "Version or name of application process ({0}, Id:'{1}') cannot be changed.", objectType, id)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data; being private, it can be reached only
        /// through reflection, as serialization does.
        /// </summary>
        private ApplicationProcessVersionOrNameChangedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
