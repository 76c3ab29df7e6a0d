/*
 * Wraps a fixed numeric exception code and a fixed resource message, plus the object type, id and
 * property name, into a RepositoryException for the given type.
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions {
    [Serializable]
    public sealed class EmptyMemberPropertyException : RepositoryException {
        public EmptyMemberPropertyException(Type type, ObjectDescriptor databaseObjectType, ObjectId id, String property) :
            base(type, (int)RepositoryExceptionType.EmptyMemberPropertyException, Strings_Exceptions.Exp_Tree_EmptyMemberPropertyException, databaseObjectType, id, property) {
        }

        /// <summary>
        /// This is the private deserialization constructor of a sealed exception. The serializer
        /// uses it to rebuild the instance from stored data.
        /// </summary>
        private EmptyMemberPropertyException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
    }
}
