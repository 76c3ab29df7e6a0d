using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// The exception that is thrown when replication failed because both source and target
    /// connections are missing.
    /// </summary>
    [Serializable]
    public class ReplicationBothConnectionsMissingException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationBothConnectionsMissingException(Type type)
            : base(type, (int)RepExceptionNumber.BothConnectionsMissingException, Strings_Exceptions.Exp_BothConnectionsMissingException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationBothConnectionsMissingException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationBothConnectionsMissingException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the checkout
    /// table is missing.
    /// </summary>
    [Serializable]
    public class ReplicationCheckoutTableMissingException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationCheckoutTableMissingException(Type type)
            : base(type, (int)RepExceptionNumber.CheckoutTableMissingException, Strings_Exceptions.Exp_CheckoutTableMissingException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationCheckoutTableMissingException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationCheckoutTableMissingException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the target has not yet been
    /// upgraded for the current replication version.
    /// </summary>
    [Serializable]
    public class ReplicationContentReplicationVersionMismatchException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationContentReplicationVersionMismatchException(Type type)
            : base(type, (int)RepExceptionNumber.ContentReplicationVersionMismatchException2, Strings_Exceptions.Exp_ContentReplicationVersionMismatchException2)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationContentReplicationVersionMismatchException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationContentReplicationVersionMismatchException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the source connection
    /// is missing.
    /// </summary>
    [Serializable]
    public class ReplicationSourceConnectionMissingException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationSourceConnectionMissingException(Type type)
            : base(type, (int)RepExceptionNumber.SourceConnectionMissingException, Strings_Exceptions.Exp_SourceConnectionMissingException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationSourceConnectionMissingException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationSourceConnectionMissingException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the connection type
    /// does not match desired type.
    /// </summary>
    [Serializable]
    public class ReplicationInvalidConnectionTypeException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationInvalidConnectionTypeException(Type type)
            : base(type, (int)RepExceptionNumber.InvalidConnectionTypeException, Strings_Exceptions.Exp_InvalidConnectionTypeException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationInvalidConnectionTypeException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationInvalidConnectionTypeException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the type of the data adapter
    /// does not match the type of the connection.
    /// </summary>
    [Serializable]
    public class ReplicationInvalidDataAdapterTypeException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationInvalidDataAdapterTypeException(Type type)
            : base(type, (int)RepExceptionNumber.InvalidDataAdapterTypeException, Strings_Exceptions.Exp_InvalidDataAdapterTypeException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationInvalidDataAdapterTypeException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationInvalidDataAdapterTypeException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the import file
    /// is not valid.
    /// </summary>
    [Serializable]
    public class ReplicationInvalidImportFileException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationInvalidImportFileException(Type type)
            : base(type, (int)RepExceptionNumber.InvalidImportFileException, Strings_Exceptions.Exp_InvalidImportFileException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationInvalidImportFileException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="expectedContent">The expeceted content type.</param>
        /// <param name="getContent">The current type.</param>
        public ReplicationInvalidImportFileException(Type type, ReplicationArea expectedContent, ReplicationArea getContent)
            : base(type, (int)RepExceptionNumber.InvalidImportFileException, Strings_Exceptions.Exp_InvalidAreaImportFileException.RFormat(
            expectedContent.AsString(), getContent.AsString()))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationInvalidImportFileException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="expectedObjectType">The type of the object.</param>
        public ReplicationInvalidImportFileException(Type type, string expectedObjectType)
            : base(type, (int)RepExceptionNumber.InvalidImportFileException, Strings_Exceptions.Exp_InvalidObjectImportFileException.RFormat(
            expectedObjectType))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationInvalidImportFileException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="innerException">The inner exception.</param>
        public ReplicationInvalidImportFileException(Type type, Exception innerException)
            : base(type, (int)RepExceptionNumber.InvalidImportFileException, innerException, Strings_Exceptions.Exp_InvalidImportFileException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationInvalidImportFileException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationInvalidImportFileException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when a replication of an object failed because the object already
    /// exist in the targeted repository.
    /// </summary>
    [Serializable]
    public class ReplicationObjectAlreadyExistException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationObjectAlreadyExistException(Type type)
            : base(type, (int)RepExceptionNumber.ObjectAlreadyExistImportException, Strings_Exceptions.Exp_ObjectAlreadyExistImportException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationObjectAlreadyExistException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationObjectAlreadyExistException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the object could not be exported
    /// to an xml file.
    /// </summary>
    [Serializable]
    public class ReplicationObjectExportException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationObjectExportException(Type type)
            : base(type, (int)RepExceptionNumber.ObjectExportException, Strings_Exceptions.Exp_ObjectExportException)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="inner">The inner exception.</param>
        public ReplicationObjectExportException(Type type, Exception inner)
            : base(type, (int)RepExceptionNumber.ObjectExportException, inner, Strings_Exceptions.Exp_ObjectExportException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationObjectExportException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationObjectExportException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because object could not be import
    /// from the xml file.
    /// </summary>
    [Serializable]
    public class ReplicationObjectImportException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationObjectImportException(Type type)
            : base( type, (int)RepExceptionNumber.ObjectImportException, Strings_Exceptions.Exp_ObjectImportException)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="inner">The inner exception.</param>
        public ReplicationObjectImportException(Type type, Exception inner)
            : base( type, (int)RepExceptionNumber.ObjectImportException, inner, Strings_Exceptions.Exp_ObjectImportException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationObjectImportException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationObjectImportException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the repository connection
    /// has not been initialized.
    /// </summary>
    [Serializable]
    public class ReplicationConnectNotInitializedException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationConnectNotInitializedException(Type type)
            : base(type, (int)RepExceptionNumber.ReplicationConnectNotInitializedException, Strings_Exceptions.Exp_ReplicationConnectNotInitializedException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationConnectNotInitializedException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationConnectNotInitializedException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the source settings
    /// are not currently checked in.
    /// </summary>
    [Serializable]
    public class ReplicationSourceSettingsNotCheckedInException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationSourceSettingsNotCheckedInException(Type type)
            : base(type, (int)RepExceptionNumber.SourceSettingsNotCheckedInException, Strings_Exceptions.Exp_SourceSettingsNotCheckedInException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationSourceSettingsNotCheckedInException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationSourceSettingsNotCheckedInException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because a table does not exist
    /// at the source.
    /// </summary>
    [Serializable]
    public class ReplicationSourceUserTableMissingException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="table">The name of the table that has been deleted.</param>
        public ReplicationSourceUserTableMissingException(Type type, string table)
            : base(type, (int)RepExceptionNumber.SourceTableMissingException, Strings_Exceptions.Exp_SourceTableMissingException, table)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationSourceUserTableMissingException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationSourceUserTableMissingException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the target authorization
    /// object could not be updated.
    /// </summary>
    [Serializable]
    public class ReplicationTargetAuthObjNotUpdatedException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="authObject">The authorization object name.</param>
        public ReplicationTargetAuthObjNotUpdatedException(Type type, string authObject)
            : base(type, (int)RepExceptionNumber.TargetAuthObjNotUpdatedException, Strings_Exceptions.Exp_TargetAuthObjNotUpdatedException, authObject)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationTargetAuthObjNotUpdatedException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationTargetAuthObjNotUpdatedException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the target repository connection
    /// is missing.
    /// </summary>
    [Serializable]
    public class ReplicationTargetConnectionMissingException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationTargetConnectionMissingException(Type type)
            : base(type, (int)RepExceptionNumber.TargetConnectionMissingException, Strings_Exceptions.Exp_TargetConnectionMissingException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationTargetConnectionMissingException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationTargetConnectionMissingException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the target settings
    /// are not currently checked in.
    /// </summary>
    [Serializable]
    public class ReplicationTargetSettingsNotCheckedInException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        public ReplicationTargetSettingsNotCheckedInException(Type type)
            : base(type, (int)RepExceptionNumber.TargetSettingsNotCheckedInException, Strings_Exceptions.Exp_TargetSettingsNotCheckedInException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationTargetSettingsNotCheckedInException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationTargetSettingsNotCheckedInException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the target user
    /// could not be not updated.
    /// </summary>
    [Serializable]
    public class ReplicationTargetUserNotUpdatedException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="user">The name of the user that could not be updated.</param>
        public ReplicationTargetUserNotUpdatedException(Type type, string user)
            : base(type, (int)RepExceptionNumber.TargetUserNotUpdatedException, Strings_Exceptions.Exp_TargetUserNotUpdatedException, user)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationTargetUserNotUpdatedException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationTargetUserNotUpdatedException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because a table can not be
    /// found at the target.
    /// </summary>
    [Serializable]
    public class ReplicationTargetUserTableMissingException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="table">The name of the table that has been deleted.</param>
        public ReplicationTargetUserTableMissingException(Type type, string table)
            : base(type, (int)RepExceptionNumber.TargetTableMissingException, Strings_Exceptions.Exp_TargetTableMissingException, table)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationTargetUserTableMissingException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationTargetUserTableMissingException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the provider type is not supported
    /// by replication.
    /// </summary>
    [Serializable]
    public class ReplicationUnsupportedProviderTypeException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="provider">The provider that is not supported.</param>
        public ReplicationUnsupportedProviderTypeException(Type type, string provider)
            : base(type, (int)RepExceptionNumber.UnsupportedProviderTypeException, Strings_Exceptions.Exp_UnsupportedProviderTypeException, provider)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationUnsupportedProviderTypeException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationUnsupportedProviderTypeException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when replication failed because the database schema
    /// version does not match the current repository version.
    /// </summary>
    [Serializable]
    public class ReplicationVersionMismatchException : ReplicationException
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="repositoryVersion">The expected version.</param>
        /// <param name="targetSchema">The target database schema version.</param>
        /// <param name="sourceSchema">The source database schema version.</param>
        public ReplicationVersionMismatchException(Type type, string repositoryVersion, DatabaseVersion targetSchema,
            DatabaseVersion sourceSchema)
            : base(type, (int)RepExceptionNumber.VersionMismatch, Strings_Exceptions.Exp_VersionMismatchException.RTranslate(),
            repositoryVersion, targetSchema, sourceSchema)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationVersionMismatchException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ReplicationVersionMismatchException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
