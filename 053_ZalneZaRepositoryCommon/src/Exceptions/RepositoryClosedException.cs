using System;
using System.Runtime.Serialization;
using ZalneZa.Common;


namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Exception that is thrown when trying to request a repository that has been closed 
    /// </summary>
    [Serializable]
    sealed public class RepositoryClosedException : RepositoryException
    {
        /// <summary>
        /// Initializes a new instance of this exception.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public RepositoryClosedException(Type type)
            : base(type, (int)RepExceptionNumber.RepositoryClosed, "Repository is already closed. No database operation can be executed.")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryClosedException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        private RepositoryClosedException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
