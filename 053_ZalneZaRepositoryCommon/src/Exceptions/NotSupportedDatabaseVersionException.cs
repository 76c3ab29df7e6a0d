using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Resources;


namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Exception that occurs when versions of application and database on which it operates are different.
    /// </summary>
    [Serializable]
    public class NotSupportedDatabaseVersionException : RepositoryException
    {
        #region Constructors

        /// <summary>
        /// Creates new instance of <see cref="NotSupportedDatabaseVersionException"/>.
        /// </summary>
        /// <param name="type">Type that throws exception.</param>
        /// <param name="server">Database server.</param>
        /// <param name="database">Database name.</param>
        /// <param name="serverKind">Database server kind.</param>
        /// <param name="version">Version of database.</param>
        /// <param name="requiredVersion">Required version.</param>
        /// <param name="isOld">Value indicating whether database is old.</param>
        /// <param name="isNew">Value indicating whether database is new.</param>
        public NotSupportedDatabaseVersionException(Type type, string server, string database, string serverKind, DatabaseVersion version, DatabaseVersion requiredVersion, bool isOld, bool isNew)
            : base(type, (int)RepositoryComponentExceptionId.NotSupportedDatabaseVersion, Strings_Exceptions.Exp_DBOutOfDate.RTranslate(), server, database, serverKind, version, requiredVersion)
        {
            // Both flags are taken as given and not checked against each other, so a caller may
            // set both, or neither.
            IsSchemaOlder = isOld;
            IsSchemaNewer = isNew;

            // The schema properties duplicate the message arguments so that handlers can read the
            // versions without parsing text.
            DatabaseSchema = version;
            RequiredSchema = requiredVersion;
        }

        /// <summary>
        /// Creates new instance of <see cref="NotSupportedDatabaseVersionException"/>.
        /// </summary>
        /// <param name="type">Type that throws exception.</param>
        /// <param name="version">Version of database.</param>
        /// <param name="requiredVersion">Required version.</param>
        /// <param name="requiredInterface">Required interface.</param>
        /// <param name="isOld">Value indicating whether database is old.</param>
        /// <param name="isNew">Value indicating whether database is new.</param>
        public NotSupportedDatabaseVersionException(Type type, DatabaseVersion version, DatabaseVersion requiredVersion, string requiredInterface, bool isOld, bool isNew)
            : base(type, (int)RepositoryComponentExceptionId.NotSupportedDatabaseVersion, Strings_Exceptions.Exp_DBOutOfDate_New.RTranslate(), version, requiredVersion, requiredInterface)
        {
            IsSchemaOlder = isOld;
            IsSchemaNewer = isNew;

            DatabaseSchema = version;
            RequiredSchema = requiredVersion;
        }

        /// <summary>
        /// Without a required version this overload stores the database version as RequiredSchema,
        /// so both properties are equal here.
        /// </summary>
        public NotSupportedDatabaseVersionException(Type type, DatabaseVersion version, string requiredInterface, bool isOld, bool isNew)
            : base(type, (int)RepositoryComponentExceptionId.NotSupportedDatabaseVersion, Strings_Exceptions.Exp_DBCurrentInterfaceNotFound.RTranslate(), version, requiredInterface)
        {
            IsSchemaOlder = isOld;
            IsSchemaNewer = isNew;

            DatabaseSchema = version;
            // The RequiredSchema property is never null for this overload, even though no separate
            // required version was given.
            RequiredSchema = version;
        }


        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Information about serialized object.</param>
        /// <param name="context">Streaming context.</param>
        protected NotSupportedDatabaseVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            IsSchemaOlder = info.GetBoolean("IsSchemaOlder");
            IsSchemaNewer = info.GetBoolean("IsSchemaNewer");
            // This is read with GetString, so the values added by GetObjectData must convert to a
            // string that DatabaseVersion can parse.
            DatabaseSchema = new DatabaseVersion(info.GetString("DatabaseSchema"));
            RequiredSchema = new DatabaseVersion(info.GetString("RequiredSchema"));
        }
        #endregion


        #region Properties

        /// <summary>
        /// Gets value indicating whether database schema is older than required.
        /// </summary>
        public bool IsSchemaOlder { get; private set; }

        /// <summary>
        /// Gets value indicating whether database schema if newer than required.
        /// </summary>
        public bool IsSchemaNewer { get; private set; }

        /// <summary>
        /// Gets actual schema version of database.
        /// </summary>
        public DatabaseVersion DatabaseSchema { get; private set; }

        /// <summary>
        /// Gets required schema version.
        /// </summary>
        public DatabaseVersion RequiredSchema { get; private set; }

        #endregion


        #region Overriden methods

        /// <summary>
        /// The values are added under the same names the serialization constructor reads; renaming
        /// either side breaks deserialization.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("IsSchemaNewer", IsSchemaNewer);
            info.AddValue("IsSchemaOlder", IsSchemaOlder);
            // The versions are stored as DatabaseVersion objects rather than strings.
            info.AddValue("DatabaseSchema", DatabaseSchema);
            info.AddValue("RequiredSchema", RequiredSchema);

            base.GetObjectData(info, context);
        }

        #endregion
    }
}
