using System;
using System.Runtime.Serialization;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Provides information about an exception when saving content of a content source.
    /// </summary>
    [Serializable]
    public class StorageSaveException : StorageException
    {
        /// <summary>
        /// Initializes a new instance of <see cref="StorageSaveException"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="message">The error message.</param>
        /// <param name="parameters">The parameters for the error message.</param>
        public StorageSaveException(Type type, string message, params object[] parameters)
            : base(type, (int)RepExceptionNumber.StorageSaveException, message, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="StorageSaveException"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="inner">The inner exception.</param>
        /// <param name="message">The error message.</param>
        /// <param name="parameters">The parameters for the error message.</param>
        public StorageSaveException(Type type, Exception inner, string message, params object[] parameters)
            : base(type, (int)RepExceptionNumber.StorageSaveException, inner, message, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageSaveException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected StorageSaveException( SerializationInfo info, StreamingContext context ) :
            base( info, context )
        {
        }
    }
}
