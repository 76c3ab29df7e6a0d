using System;
using System.Runtime.Serialization;


namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Exception that occurs when attempt to update database schema failed.
    /// </summary>
    [Serializable]
    public class DatabaseSchemaUpdateException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Creates new instance of <see cref="DatabaseSchemaUpdateException"/>.
        /// </summary>
        /// <param name="type">Type that throws exception.</param>
        /// <param name="errorType">Type of error.</param>
        /// <param name="currentSchema">Version of current schema.</param>
        /// <param name="requiredSchema">Version of required schema.</param>
        public DatabaseSchemaUpdateException(Type type, SchemaUpdateErrorType errorType, DatabaseVersion currentSchema, DatabaseVersion requiredSchema)
            : base(type, (int)RepositoryComponentExceptionId.DatabaseSchemaUpdateFailed, CreateMessage(errorType), currentSchema, requiredSchema)
        {
            // The message is chosen by CreateMessage from the error type alone, while both schema
            // versions go in as format arguments {0} and {1}, so a template may use either, both
            // or neither.
            ErrorType = errorType;
            CurrentSchema = currentSchema;
            RequiredSchema = requiredSchema;
        }


        /// <summary>
        /// Creates new instance of <see cref="DatabaseSchemaUpdateException"/>.
        /// </summary>
        /// <param name="type">Type that throws exception.</param>
        /// <param name="e">Inner exception.</param>
        /// <param name="errorType">Type of error.</param>
        /// <param name="currentSchema">Version of current schema.</param>
        /// <param name="requiredSchema">Version of required schema.</param>
        public DatabaseSchemaUpdateException(Type type, Exception e, SchemaUpdateErrorType errorType, DatabaseVersion currentSchema, DatabaseVersion requiredSchema)
            : base(type, (int)RepositoryComponentExceptionId.DatabaseSchemaUpdateFailed, e, CreateMessage(errorType), currentSchema, requiredSchema)
        {
            ErrorType = errorType;
            CurrentSchema = currentSchema;
            RequiredSchema = requiredSchema;
        }


        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Information about serialized object.</param>
        /// <param name="context">Streaming context.</param>
        protected DatabaseSchemaUpdateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The versions are read back as strings and passed to the DatabaseVersion string
            // constructor, so GetObjectData must store them in a form that constructor accepts.
            CurrentSchema = new DatabaseVersion(info.GetString("CurrentSchema"));
            RequiredSchema = new DatabaseVersion(info.GetString("RequiredSchema"));
            // ScriptFileSchema is never set by the public constructors here, so across the wire it
            // keeps whatever value it had, often null.
            ScriptFileSchema = info.GetString("ScriptFileSchema");
            // The error type is stored as its int value; renumbering SchemaUpdateErrorType would
            // change its meaning for peers on another build.
            ErrorType = (SchemaUpdateErrorType)info.GetInt32("ErrorType");
        }


        #endregion


        #region Properties

        /// <summary>
        /// Gets version of current schema.
        /// </summary>
        public DatabaseVersion CurrentSchema { get; private set; }

        /// <summary>
        /// Gets version of required schema.
        /// </summary>
        public DatabaseVersion RequiredSchema { get; private set; }

        /// <summary>
        /// Gets schema that was included into script file.
        /// </summary>
        public string ScriptFileSchema { get; private set; }

        /// <summary>
        /// Gets type of error occurred on schema update.
        /// </summary>
        public SchemaUpdateErrorType ErrorType { get; private set; }

        #endregion


        #region Overriden methods

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // The versions are added as objects, while the constructor reads them with GetString,
            // which relies on the stored value converting to a string.
            info.AddValue("CurrentSchema", CurrentSchema);
            info.AddValue("RequiredSchema", RequiredSchema);
            info.AddValue("ScriptFileSchema", ScriptFileSchema);
            // The enum is cast to int so the stream holds no enum type; the reading side casts
            // back from GetInt32.
            info.AddValue("ErrorType", (int)ErrorType);
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Each template indexes the arguments passed with it: {0} is the current schema and {1}
        /// the required one, so keep that order in the base call.
        /// </summary>
        private static string CreateMessage(SchemaUpdateErrorType errorType)
        {
            switch (errorType)
            {
                case SchemaUpdateErrorType.InvalidScriptFileVersion:
                    // Only {1} is used here; the required version stands for the script file
                    // version.
                    return "Invalid version of script file. Version of script file should be: {1}.";

                case SchemaUpdateErrorType.FailedToObtainCurrentSchema:
                    return "Failed to update current database schema. Required schema version: {1}. See inner exception for more details.";

                case SchemaUpdateErrorType.UpdateFailed:
                    return "Failed to update database schema. Current schema version: {0} Required schema version: {1}. See inner exception for more details.";

                case SchemaUpdateErrorType.SameSchema:
                    return "Database already using latest schema.";

                case SchemaUpdateErrorType.CurrentSchemaIsNewer:
                    return "Failed to update database schema. Current schema is newer than required one. Current schema version: {0} Required schema version: {1}.";

                // Unknown or future error types fall back to a generic message showing both
                // versions.
                default:
                    return "Failed to update database schema. Current schema version: {0} Required schema version: {1}.";
            }
        }
        #endregion
    }
}
