using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// The exception that is thrown when the length of the property is too long.
    /// </summary>
    [Serializable]
    public class PropertyLengthIsTooLongException : RepositoryException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="property">The name of the property which value is too long.</param>
        /// <param name="maximumLength">The maximum allowed length.</param>
        public PropertyLengthIsTooLongException(Type type, string property, int maximumLength)
            : base(type, (int)RepExceptionNumber.PropertyLengthIsTooLong,
            Strings_Exceptions.Exp_PropertyLengthIsTooLong,
            property, maximumLength)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyLengthIsTooLongException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected PropertyLengthIsTooLongException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
