using System;
using System.Runtime.Serialization;
using ZalneZa.Common;


namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Exception that is thrown when trying to close a repository that still has users connected
    /// </summary>
    [Serializable]
    sealed public class UsersConnectedToRepositoryException : RepositoryException
    {
        /// <summary>
        /// Initializes a new instance of this exception.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="cntUsers">The number of connected users.</param>
        public UsersConnectedToRepositoryException(Type type, int cntUsers)
            :
            base(type, "Unable to close repository because there are still {0} connected users.", cntUsers)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UsersConnectedToRepositoryException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        private UsersConnectedToRepositoryException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
