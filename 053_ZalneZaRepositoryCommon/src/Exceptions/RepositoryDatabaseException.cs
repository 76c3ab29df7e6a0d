using System;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Exception that occurs while executing database changing operation.
    /// </summary>
    [Serializable]
    public class RepositoryDatabaseException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Creates new instance of <see cref="RepositoryDatabaseException"/>.
        /// </summary>
        /// <param name="type">Type that throws an exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Message.</param>
        /// <param name="errorType">Type of occurred error.</param>
        /// <param name="operationType">Operation that caused an error.</param>
        /// <param name="actor">Database user that called <paramref name="operationType"/> operation.</param>
        public RepositoryDatabaseException(Type type, RepositoryDatabaseException inner, string message, RepositoryDatabaseExceptionType errorType, RepositoryDatabaseOperationType operationType, string actor)
            : base(type, (int)RepositoryComponentExceptionId.RepositoryDatabaseOperationException, inner, message)
        {
            ErrorType = errorType;
            // EventId is derived, not serialized: 3100 plus the error type's value, so a value of
            // 5 gives 3105.
            EventId = 3100 + (int)ErrorType;
            OperationType = operationType;
            Actor = actor;
        }


        /// <summary>
        /// Creates new instance of <see cref="RepositoryDatabaseException"/>.
        /// </summary>
        /// <param name="type">Type that throws an exception.</param>
        /// <param name="message">Message.</param>
        /// <param name="errorType">Type of occurred error.</param>
        /// <param name="operationType">Operation that caused an error.</param>
        /// <param name="actor">Database user that called <paramref name="operationType"/> operation.</param>
        public RepositoryDatabaseException(Type type, string message, RepositoryDatabaseExceptionType errorType, RepositoryDatabaseOperationType operationType, string actor)
            : base(type, (int)RepositoryComponentExceptionId.RepositoryDatabaseOperationException, message)
        {
            // This overload has no inner exception; the other accepts only a
            // RepositoryDatabaseException as its inner one.
            ErrorType = errorType;
            EventId = 3100 + (int)ErrorType;
            OperationType = operationType;
            Actor = actor;
        }


        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Information about serialized object.</param>
        /// <param name="context">Streaming context.</param>
        protected RepositoryDatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Actor = info.GetString("Actor");
            ErrorType = (RepositoryDatabaseExceptionType)info.GetInt16("ErrorType");
            // EventId is recomputed from the error type after deserialization instead of being
            // read from the stream.
            EventId = 3100 + (int)ErrorType;
            OperationType = (RepositoryDatabaseOperationType)info.GetInt16("OperationType");
        }
        #endregion


        #region Properties

        /// <summary>
        /// Gets type of occurred error.
        /// </summary>
        public RepositoryDatabaseExceptionType ErrorType { get; private set; }

        /// <summary>
        /// Gets type of operation that caused an error.
        /// </summary>
        public RepositoryDatabaseOperationType OperationType { get; private set; }

        /// <summary>
        /// Gets database user that called operation that caused an error.
        /// </summary>
        public string Actor { get; private set; }

        #endregion

        #region Overriden methods

        /// <summary>
        /// LinkDemand for SerializationFormatter limits direct callers of GetObjectData to code
        /// holding that permission, which is enforced under Code Access Security.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Actor", Actor);
            // The error and operation types are written as shorts to match GetInt16 in the
            // serialization constructor.
            info.AddValue("ErrorType", (short)ErrorType);
            info.AddValue("OperationType", (short)OperationType);
        }

        #endregion
    }
}
