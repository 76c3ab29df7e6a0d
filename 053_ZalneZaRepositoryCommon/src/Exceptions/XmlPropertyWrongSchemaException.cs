using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Provides information about an exception when a value of a xml property does not
    /// follow the schema.
    /// </summary>
    [Serializable]
    public class XmlPropertyWrongSchemaException : RepositoryException
    {
        /// <summary>
        /// Initializes a new instance of <see cref="XmlPropertyWrongSchemaException"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="property">The property which value was mismatching.</param>
        /// <param name="schema">The schema which was violated.</param>
        public XmlPropertyWrongSchemaException(Type type, string property, string schema)
            : base(type, (int)RepExceptionNumber.XmlPropertyWrongSchemaException,
                   "XML value of property '{0}' does not follow XSD schema '{1}'.", property, schema)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPropertyWrongSchemaException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected XmlPropertyWrongSchemaException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
