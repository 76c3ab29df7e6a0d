using System;
using System.Runtime.Serialization;

using ZalneZa.Common;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Provides information about repository registration not found exceptions.
    /// </summary>
    [Serializable]
    public class RepositoryRegistrationNotFound : ObjectNotFoundException
    {
        /// <summary>
        /// Initializes a new instance of <see cref="RepositoryRegistrationNotFound"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="tenant">The tenant</param>
        public RepositoryRegistrationNotFound(Type type, Tenant tenant)
            : base(type, (int)RepExceptionNumber.RepositoryRegistrationNotFound,
                   "Repository registration for tenant {0} not found.",
                   tenant)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RepositoryRegistrationNotFound"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="id">The repository registration id.</param>
        /// <param name="tenant">The tenant</param>
        public RepositoryRegistrationNotFound(Type type, ObjectId id, Tenant tenant)
            : base(type, (int)RepExceptionNumber.RepositoryRegistrationNotFound,
                   "Repository registration with id {0} not found for tenant {1}.",
                   id, tenant)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RepositoryRegistrationNotFound"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="name">The repository registration name.</param>
        /// <param name="tenant">The tenant</param>
        public RepositoryRegistrationNotFound(Type type, string name, Tenant tenant)
            : base(type, (int)RepExceptionNumber.RepositoryRegistrationNotFound,
                   "Repository registration with name {0} not found for tenant {1}.",
                   name, tenant)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RepositoryRegistrationNotFound"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="id">The repository registration id.</param>
        public RepositoryRegistrationNotFound(Type type, ObjectId id)
            : base(type, (int)RepExceptionNumber.RepositoryRegistrationNotFound,
                   "Repository registration with id {0} not found.",
                   id)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RepositoryRegistrationNotFound"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="name">The repository registration name.</param>
        public RepositoryRegistrationNotFound(Type type, string name)
            : base(type, (int)RepExceptionNumber.RepositoryRegistrationNotFound,
                   "Repository registration with name {0} not found.",
                   name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationNotFound"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected RepositoryRegistrationNotFound( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
        }
    }
}
