using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Represents exception that has occurred in one of the repository projects (ie. relating to repository database).
    /// </summary>
    [Serializable]
    public class RepositoryException : CommonException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        public RepositoryException(Type type, string message) : base(type, 2000, message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryException(Type type, string message, params object[] args) : base(type, 2000, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        public RepositoryException(Type type, Exception inner, string message) : base(type, 2000, inner, message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class with the inner exception's message.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        public RepositoryException(Type type, Exception inner) : base(type, 2000, inner, inner.Message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryException(Type type, Exception inner, string message, params object[] args) : base(type, 2000, inner, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="message">Exception message.</param>
        public RepositoryException(Type type, int id, string message) : base(type, id, message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryException(Type type, int id, string message, params object[] args) : base(type, id, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        public RepositoryException(Type type, int id, Exception inner, string message) : base(type, id, inner, message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryException(Type type, int id, Exception inner, string message, params object[] args) : base(type, id, inner, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected RepositoryException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Repository database doesn't contain the required database interface.
    /// </summary>
    [Serializable]
    public class NotActivatedRequiredDatabaseInterfaceException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NotActivatedRequiredDatabaseInterfaceException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public NotActivatedRequiredDatabaseInterfaceException(Type type)
            : base(type, 2217, Strings_Exceptions.Exp_NotActivatedRequiredDatabaseInterface) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="NotActivatedRequiredDatabaseInterfaceException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected NotActivatedRequiredDatabaseInterfaceException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Repository replication exception.
    /// </summary>
    [Serializable]
    public class ReplicationException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public ReplicationException(Type type, string message, params object[] args)
            : base(type, 2600, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public ReplicationException(Type type, Exception inner, string message, params object[] args)
            : base(type, 2600, inner, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        protected ReplicationException(Type type, int id, string message, params object[] args)
            : base(type, id, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        protected ReplicationException(Type type, int id, Exception inner, string message, params object[] args)
            : base(type, id, inner, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ReplicationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// PostgreSQL source repository must have database schema at version {2.13} or higher
    /// </summary>
    [Serializable]
    public class ReplicationPostgresImportNotAllowedException : ReplicationException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationPostgresImportNotAllowedException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="repositoryVersion">Repository version</param>
        /// <param name="sourceSchema">Source schema version.</param>
        /// <param name="minimumSchemaVersion">Minimum schema version.</param>
        public ReplicationPostgresImportNotAllowedException(Type type, string repositoryVersion, DatabaseVersion sourceSchema, DatabaseVersion minimumSchemaVersion) : 
            base(type, 2629, Strings_Exceptions.Exp_ImportToPostgresNotAllowedException.RTranslate(), repositoryVersion, sourceSchema, minimumSchemaVersion) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationPostgresImportNotAllowedException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ReplicationPostgresImportNotAllowedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Represents repository storage exception.
    /// </summary>
    [Serializable]
    public class StorageException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public StorageException(Type type, string message, params object[] args) : base(type, 3500, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public StorageException(Type type, Exception inner, string message, params object[] args) : 
            base(type, 3500, inner, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="args">Arguments for the exception format.</param>
        /// <param name="message">Exception message.</param>
        protected StorageException(Type type, int id, string message, params object[] args) : base(type, id, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        protected StorageException(Type type, int id, Exception inner, string message, params object[] args) :
            base(type, id, inner, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected StorageException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// The exception thrown during storage delete operation.
    /// </summary>
    [Serializable]
    public class StorageDeleteException : StorageException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageDeleteException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="parameters">Arguments for the exception format.</param>
        public StorageDeleteException(Type type, string message, params object[] parameters) : base(type, 3503, message, parameters) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageDeleteException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="parameters">Arguments for the exception format.</param>
        public StorageDeleteException(Type type, Exception inner, string message, params object[] parameters) : base(type, 3503, inner, message, parameters) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageDeleteException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected StorageDeleteException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// The exception thrown during storage load operation.
    /// </summary>
    [Serializable]
    public class StorageLoadException : StorageException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageLoadException"/> class for the specified type and exception message.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="parameters">Arguments for the exception format.</param>
        public StorageLoadException(Type type, string message, params object[] parameters) : base(type, 3502, message, parameters) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageLoadException"/> class for the specified type, inner exception and exception message.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="parameters">Arguments for the exception format.</param>
        public StorageLoadException(Type type, Exception inner, string message, params object[] parameters) : base(type, 3502, inner, message, parameters) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageLoadException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected StorageLoadException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Data not found in source storage during copying of data to designer.
    /// </summary>
    [Serializable]
    public class CopyDataToDesignerSourceDataNotFoundException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyDataToDesignerSourceDataNotFoundException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="sourceDataType">Type of source data.</param>
        public CopyDataToDesignerSourceDataNotFoundException(Type type, ObjectDescriptor sourceDataType)
            : base(type, 2623, Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_SourceDataNotFound, sourceDataType) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyDataToDesignerSourceDataNotFoundException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected CopyDataToDesignerSourceDataNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Not set source data on CopyDataToDesigner object.
    /// </summary>
    [Serializable]
    public class CopyDataToDesignerSourceDataNotSetException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyDataToDesignerSourceDataNotSetException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public CopyDataToDesignerSourceDataNotSetException(Type type)
            : base(type, 2625, Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_NoSourceDataSet) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyDataToDesignerSourceDataNotSetException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected CopyDataToDesignerSourceDataNotSetException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Target data does not exist in the storage..
    /// </summary>
    [Serializable]
    public class CopyDataToDesignerTargetDataNotFoundException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyDataToDesignerTargetDataNotFoundException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="targetData">Target data object type.</param>
        public CopyDataToDesignerTargetDataNotFoundException(Type type, ObjectDescriptor targetData)
            : base(type, 2624, Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_TargetDataNotFound, targetData) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyDataToDesignerTargetDataNotFoundException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected CopyDataToDesignerTargetDataNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Source data are not version of repository exported version.
    /// </summary>
    [Serializable]
    public class CopyDataToDesignerWrongSourceDataVersionException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyDataToDesignerWrongSourceDataVersionException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public CopyDataToDesignerWrongSourceDataVersionException(Type type)
            : base(type, 2626, Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_WrongSourceDataFileVersion) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyDataToDesignerWrongSourceDataVersionException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected CopyDataToDesignerWrongSourceDataVersionException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Internal exception in repository database layer.
    /// </summary>
    [Serializable]
    public class DatabaseProcedureInconsistentException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseProcedureInconsistentException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="databaseException">Exception that has been cought.</param>
        /// <param name="objectType">Type of the object stored in the database.</param>
        public DatabaseProcedureInconsistentException(Type type, RepositoryDatabaseException databaseException, ObjectDescriptor objectType)
            : base(type, 3100 + (int)databaseException.ErrorType, databaseException, "Inconsistent call of stored procedure on the object of type {0}", objectType) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseProcedureInconsistentException"/> class.
        /// Exception constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        private DatabaseProcedureInconsistentException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Internal exception in repository database layer.
    /// </summary>
    [Serializable]
    public class DatabaseSchemaInconsistentException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaInconsistentException"/> class for the specified database exception.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="databaseException">Exception that has been cought.</param>
        public DatabaseSchemaInconsistentException(Type type, RepositoryDatabaseException databaseException)
            : base(type, 3100 + (int)databaseException.ErrorType, databaseException, "Repository database schema is inconsistent.") { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaInconsistentException"/> class.
        /// Exception constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        private DatabaseSchemaInconsistentException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Represents internal repository exception.
    /// </summary>
    [Serializable]
    public sealed class InternalException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        public InternalException(Type type, string message) : base(type, message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalException"/> class for the specified type, exception message and parameters.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public InternalException(Type type, string message, params object[] args) : 
            base(type, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private InternalException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        public InternalException(Type type, Exception inner, string message) : base(type, inner, message) { }

        #endregion
    }

    /// <summary>
    /// Repository manage languages exception.
    /// </summary>
    [Serializable]
    public class ManageLanguagesException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public ManageLanguagesException(Type type, string message, params object[] args)
            : base(type, 2900, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public ManageLanguagesException(Type type, Exception inner, string message, params object[] args) : 
            base(type, 2900, inner, message, args) { }

        #endregion
        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ManageLanguagesException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">The id.</param>
        /// <param name="inner">The inner.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public ManageLanguagesException(Type type, int id, Exception inner, string message, params object[] args) : 
            base(type, id, inner, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">The id.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public ManageLanguagesException(Type type, int id, string message, params object[] args) : 
            base(type, id, message, args) { }

        #endregion
    }

    /// <summary>
    /// Imported file version is not at same version as language exporter.
    /// </summary>
    [Serializable]
    public class ManageLanguagesImportWrongFileVersionException : ManageLanguagesException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesImportWrongFileVersionException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public ManageLanguagesImportWrongFileVersionException(Type type)
            : base(type, 2905, Strings_Exceptions.Exp_SharedStringWrongImportFileVersion) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesImportWrongFileVersionException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ManageLanguagesImportWrongFileVersionException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Internal exception in repository database layer.
    /// </summary>
    [Serializable]
    public class MandatoryProcedureArgumentEmptyException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MandatoryProcedureArgumentEmptyException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="databaseException">Exception that has been cought.</param>
        public MandatoryProcedureArgumentEmptyException(Type type, RepositoryDatabaseException databaseException)
            : base(type, 3100 + (int)databaseException.ErrorType, databaseException, null) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="MandatoryProcedureArgumentEmptyException"/> class.
        /// Exception constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        private MandatoryProcedureArgumentEmptyException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Missing repository exception.
    /// </summary>
    [Serializable]
    public sealed class MissingRepositoryException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MissingRepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public MissingRepositoryException(Type type, string message, params object[] args) : base(type, 2202, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MissingRepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        public MissingRepositoryException(Type type, Exception inner) : base(type, 2202, inner, Strings_Exceptions.Exp_MissingRepository) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="MissingRepositoryException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private MissingRepositoryException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Has problem to create repository schema exception.
    /// </summary>
    [Serializable]
    public class CreateRepositorySchemaException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRepositorySchemaException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public CreateRepositorySchemaException(Type type, string message, params object[] args) : base(type, 2213, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRepositorySchemaException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public CreateRepositorySchemaException(Type type, Exception inner, string message, params object[] args) : base(type, 2213, inner, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRepositorySchemaException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected CreateRepositorySchemaException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Refused deletion of admin permissions.
    /// </summary>
    [Serializable]
    public class DeleteAdminPermissionException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAdminPermissionException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public DeleteAdminPermissionException(Type type) : base(type, Strings_Exceptions.Exp_DWCoreDeleteAdminPermissionException) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAdminPermissionException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected DeleteAdminPermissionException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

    }

    /// <summary>
    /// Has problem to delete repository schema exception.
    /// </summary>
    [Serializable]
    public class DeleteRepositorySchemaException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteRepositorySchemaException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public DeleteRepositorySchemaException(Type type, string message, params object[] args) : base(type, 2209, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteRepositorySchemaException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public DeleteRepositorySchemaException(Type type, Exception inner, string message, params object[] args) : base(type, 2209, inner, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteRepositorySchemaException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected DeleteRepositorySchemaException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Import unknown language exception.
    /// </summary>
    [Serializable]
    public class ManageLanguagesImportUnknownLanguageException : ManageLanguagesException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesImportUnknownLanguageException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public ManageLanguagesImportUnknownLanguageException(Type type)
            : base(type, 2903, Strings_Exceptions.Exp_ManageLanguages_UnknowImportLanguage) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesImportUnknownLanguageException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ManageLanguagesImportUnknownLanguageException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Import file format has different format from Excel XML file.
    /// </summary>
    [Serializable]
    public class ManageLanguagesImportWrongFileFormatException : ManageLanguagesException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesImportWrongFileFormatException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public ManageLanguagesImportWrongFileFormatException(Type type)
            : base(type, 2902, Strings_Exceptions.Exp_ManageLanguages_WrongExcelXmlFormat) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesImportWrongFileFormatException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="ex">The ex.</param>
        public ManageLanguagesImportWrongFileFormatException(Type type, Exception ex)
            : base(type, 2902, ex, Strings_Exceptions.Exp_ManageLanguages_WrongExcelXmlFormat)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesImportWrongFileFormatException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public ManageLanguagesImportWrongFileFormatException(Type type, string message, params object[] args) : base(type, 2902, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesImportWrongFileFormatException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ManageLanguagesImportWrongFileFormatException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Imported file cannot pass validation.
    /// </summary>
    [Serializable]
    public class ManageLanguagesInvalidImportFileException : ManageLanguagesException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesInvalidImportFileException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public ManageLanguagesInvalidImportFileException(Type type)
            : base(type, 2901, Strings_Exceptions.Exp_ManageLanguages_InvalidImportfile) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageLanguagesInvalidImportFileException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ManageLanguagesInvalidImportFileException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// The value of a string attribute, which is Detail or Summary of object, contains invalid character.
    /// The Detail is allowed to contain the HTML &amp; and =. The Summary is allowed to contain 
    /// canonical characters like letters and digits, predefined operator characters, 
    /// global service name (GSN) special characters, and special symbols, that link several substrings together.
    /// </summary>
    [Serializable]
    public class PropertyInvalidCharacterException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyInvalidCharacterException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="objectType">Type description of the containing object.</param>
        /// <param name="property">Property name.</param>
        /// <param name="character">Invalid character.</param>
        public PropertyInvalidCharacterException(Type type, String objectType, String property, Char character) 
            : base(type, 2810, Strings_Exceptions.Exp_PropertyInvalidCharacter, character, property, objectType) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyInvalidCharacterException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected PropertyInvalidCharacterException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Represents exception that has occurred in repository registration (including object store registration).
    /// </summary>
    [Serializable]
    public class RepositoryRegistrationException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryRegistrationException(Type type, string message, params object[] args) : base(type, 2100, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryRegistrationException(Type type, int id, string message, params object[] args) : base(type, id, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryRegistrationException(Type type, Exception inner, string message, params object[] args) : base(type, 2100, inner, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryRegistrationException(Type type, int id, Exception inner, string message, params object[] args) :
            base(type, id, inner, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected RepositoryRegistrationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Represents exception that has occurred in repository registration (including object store registration).
    /// </summary>
    [Serializable]
    public class RepositoryRegistrationConfigurationException : RepositoryRegistrationException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationConfigurationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryRegistrationConfigurationException(Type type, string message, params object[] args) : base(type, 2111, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationConfigurationException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryRegistrationConfigurationException(Type type, Exception inner, string message, params object[] args) : base(type, 2111, inner, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationConfigurationException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected RepositoryRegistrationConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// The exception indicates that there was some problem with repository registration of invalid type.
    /// </summary>
    [Serializable]
    public class RepositoryRegistrationInvalidException : RepositoryRegistrationException
    {
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationInvalidException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public RepositoryRegistrationInvalidException(Type type) : base(type, 2116, Strings_Exceptions.Exp_DWCoreToolsCommonObjectStoreInvalid) { }
        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationInvalidException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected RepositoryRegistrationInvalidException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// The exception indicates that there was some problem with repository registration (connect) of type, that is not SOA compliant.
    /// </summary>
    [Serializable]
    public class RepositoryRegistrationNotSoaCompliantException : RepositoryRegistrationException
    {
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationNotSoaCompliantException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="connectMode">Indication of connecting to the repository.</param>
        /// <param name="errorTypeDescription">Description of the error type.</param>
        public RepositoryRegistrationNotSoaCompliantException(Type type, Boolean connectMode, String errorTypeDescription)
            : base(type, 2115, connectMode ? Strings_Exceptions.Exp_DWCoreToolsCommonObjectStoreNotSoaCompliantConnecting : Strings_Exceptions.Exp_DWCoreToolsCommonObjectStoreNotSoaCompliant, errorTypeDescription) { }
        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationNotSoaCompliantException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected RepositoryRegistrationNotSoaCompliantException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// The exception indicates that there was some problem with repository registration of type, that is one of type, 
    /// in terms of repository registration mode, could not simultaneously (at the same time).
    /// </summary>
    [Serializable]
    public class RepositoryRegistrationInUseException : RepositoryRegistrationException
    {
        #region Fields
        
        /// <summary>
        /// Operation register action constant field.
        /// </summary>
        private const String RegisterAction = "register";
        /// <summary>
        /// Operation connect to action constant field.
        /// </summary>
        private const String ConnectToAction = "connect to";

        #endregion
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationInUseException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="registration">Indicates whether registration of the type (if true) or connection to the repository (if false).</param>
        public RepositoryRegistrationInUseException(Type type, Boolean registration)
            : base(type, 2114, Strings_Exceptions.Exp_DWCoreToolsCommonObjectStoreInUseException, registration ? RegisterAction : ConnectToAction) { }
        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryRegistrationInUseException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected RepositoryRegistrationInUseException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Replication found no data to process.
    /// </summary>
    [Serializable]
    public class ReplicationNoDataException : ReplicationException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationNoDataException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public ReplicationNoDataException(Type type)
            : base(type, 2621, Strings_Exceptions.Exp_ReplicationNoDataException) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationNoDataException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected ReplicationNoDataException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Repositroy is deactivated exception.
    /// </summary>
    [Serializable]
    public class RepositoryDeactivatedException : CommonException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryDeactivatedException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="repositoryId">The repository id.</param>
        public RepositoryDeactivatedException(Type type, ObjectId repositoryId) : base(type, 2216, "The repository '{0}' is deactivated and no connections are allowed.", repositoryId) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryDeactivatedException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected RepositoryDeactivatedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Repository is not connected exception.
    /// </summary>
    [Serializable]
    public class RepositoryNotConnectedException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryNotConnectedException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public RepositoryNotConnectedException(Type type, string message, params object[] args) : base(type, 2214, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryNotConnectedException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="repositoryid">The repositoryid.</param>
        public RepositoryNotConnectedException(Type type, ObjectId repositoryid) : base(type, 2214, "Repository '{0}' is not connected on server. No database operation can be executed.", repositoryid) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryNotConnectedException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private RepositoryNotConnectedException(SerializationInfo info, StreamingContext context) : base(info, context) { }  

        #endregion
    }

    /// <summary>
    /// The exception thrown when a repository operation is attempted after the <see cref="RepositoryMetadata"/> Close() method has been called.
    /// Methods affected by this exception are e.g. LoadAudit, LoadDocument, LoadXmlDocument, LoadUnboundMetadata.
    /// These methods use session information object Id and the Close() method removes all session information
    /// for the repository.
    /// </summary>
    [Serializable]
    public sealed class RepositoryMetadataClosedException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryMetadataClosedException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public RepositoryMetadataClosedException(Type type) : base(type, 2201, "Repository connection is already closed. No database operation can be executed.") { }

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryMetadataClosedException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private RepositoryMetadataClosedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        #endregion
    }

    /// <summary>
    /// Represents exception that indicates that some attempt to retrieve or configure any object on repository failed
    /// with the exception that repository has been tampered, that is some change on repository database has been
    /// unauthorised performed - another, than IDataServiceBuilder representation interface exposed functionality.
    /// </summary>
    [Serializable]
    public class RepositoryTamperedException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryTamperedException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="repositoryId">Identification of the repository that has been tampered.</param>
        /// <param name="repositoryName">Name of the repository that has been tampered.</param>
        /// <param name="cause">Indication of tampering cause.</param>
        public RepositoryTamperedException(Type type, ObjectId repositoryId, String repositoryName, String cause)
            : base(type, "Unathorized access to repository database '{0}' ({1}) detected. Repository has been tampered. The cause is: {2}", repositoryName, repositoryId, cause) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryTamperedException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected RepositoryTamperedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Condition for selection of objects is too long.
    /// </summary>
    [Serializable]
    public class SelectionClauseTooLongException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of (limiting) the <see cref="SelectionClauseTooLongException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public SelectionClauseTooLongException(Type type) : base(type, "Condition for selection of objects is too long!") { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionClauseTooLongException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected SelectionClauseTooLongException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Error during Single Sign On administration.
    /// </summary>
    [Serializable]
    public class SsoLinkException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoLinkException"/> class for the specified type and exception message.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="format">The format to use for constructing the exception message.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public SsoLinkException(Type type, String format, params Object[] args) : base(type, 2207, format, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoLinkException"/> class for the specified type and exception message.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="format">The format to use for constructing the exception message.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        public SsoLinkException(Type type, Exception inner, String format, params Object[] args) : base(type, 2207, inner, format, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoLinkException"/> class for the specified type, object identification number, 
        /// and exception message.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="message">Exception message.</param>
        public SsoLinkException(Type type, Int32 id, String message) : base(type, id, message) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoLinkException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected SsoLinkException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Service Link creation problem to the SOA repository.
    /// </summary>
    [Serializable]
    public class SsoLinkToSoaRepositoryException : SsoLinkException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoLinkToSoaRepositoryException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        public SsoLinkToSoaRepositoryException(Type type) : base(type, 2215, Strings_Exceptions.Exp_SsoLinkToSoaRepositoryException) { }
        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoLinkToSoaRepositoryException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected SsoLinkToSoaRepositoryException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Represents repository SSO security provider exception.
    /// </summary>
    [Serializable]
    public class SsoProviderException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public SsoProviderException(Type type, string message, params object[] args) : base(type, 2400, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        public SsoProviderException(Type type, Exception inner, string message, params object[] args) : base(type, 2400, inner, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="args">Arguments for the exception format.</param>
        /// <param name="message">Exception message.</param>
        protected SsoProviderException(Type type, int id, string message, params object[] args) : base(type, id, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="id">Exception message identification number.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="args">Arguments for the exception format.</param>
        protected SsoProviderException(Type type, int id, Exception inner, string message, params object[] args) :
            base(type, id, inner, message, args) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected SsoProviderException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }

    /// <summary>
    /// Invalid singleton instance provided when authentication method changes.
    /// </summary>
    [Serializable]
    public class SsoProviderInvalidTypeException : SsoProviderException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderInvalidTypeException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="provider">The repository provider.</param>
        /// <param name="member">The member that holds the invalid type instance.</param>
        public SsoProviderInvalidTypeException(Type type, AuthenticationSystem provider, AuthenticationSystem member) : 
            base(type, 2410, Strings_Exceptions.Exp_SsoProvider_InvalidProviderType, member.Name, provider.DisplayName) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderInvalidTypeException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="provider">The repository provider.</param>
        /// <param name="member">The member that holds the invalid type instance.</param>
        /// <param name="inner">Inner exception.</param>
        public SsoProviderInvalidTypeException(Type type, AuthenticationSystem provider, AuthenticationSystem member, Exception inner) :
            base(type, 2410, inner, Strings_Exceptions.Exp_SsoProvider_InvalidProviderType, member.Name, provider.DisplayName) { }
        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderInvalidTypeException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected SsoProviderInvalidTypeException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }
}
