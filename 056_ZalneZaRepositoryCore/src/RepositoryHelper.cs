using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Connection;
using System;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Static helpers that probe, verify and upgrade the repository database; every check opens and
    /// disposes its own connector.
    /// </summary>
    internal class RepositoryHelper
    {
        /// <summary>
        /// Obtains the status of the repository.
        /// </summary>
        /// <param name="adminInfo">The administrative connection information.</param>
        /// <returns>The descriptor containing the status, the database version, the supported range and an optional database message.</returns>
        public static RepositorySchemaStatusDescriptor GetRepositoryStatus(RepositoryRegistrationAdminInfo adminInfo)
        {
            return GetRepositoryStatus(adminInfo.Connection);
        }
        /// <summary>
        /// Obtains the status of the repository.
        /// </summary>
        /// <param name="connection">The connection string information.</param>
        /// <returns>The descriptor containing the status, the database version, the supported range and an optional database message.</returns>
        public static RepositorySchemaStatusDescriptor GetRepositoryStatus(ConnectionStringPacket connection)
        {
            ArgumentValidator.IsNotNull("connection", connection);
            // Order matters: reachability is tested first so that a missing database maps to
            // NotExists and any other connection error to ConnectionFailure before the schema is
            // read.
            try
            {
                using (var connector = Loader.GetConnector(connection))
                {
                    if (!connector.IsConnected)
                    {
                        return new RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus.ConnectionFailure);
                    }
                }
            }
            catch (DatabaseNotExistException)
            {
                return new RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus.NotExists);
            }
            catch (Exception)
            {
                return new RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus.ConnectionFailure);
            }
            // A reachable database may still lack the repository structure; a failed verification
            // is reported as NotExists rather than as a connection error.
            if (!IsCreated(connection))
            {
                return new RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus.NotExists);
            }

            Repository.Core.Connection.SchemaVerificationResult result;
            // Any failure while reading the schema, including the ArgumentOutOfRangeException
            // thrown for an unknown status, is reported as ConnectionFailure.
            try
            {
                result = GetSchema(connection);

                switch (result.SchemaStatus)
                {
                    case Connection.SchemaVerificationResult.SchemaVersionStatus.Same:
                        return new RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus.Valid, result.SchemaVersion.SchemaVersion);
                    // Older schemas can be upgraded with Update, so they are reported as obsolete
                    // rather than incompatible.
                    case Connection.SchemaVerificationResult.SchemaVersionStatus.Older:
                        return new RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus.ObsoleteVersion, result.SchemaVersion.SchemaVersion);
                    case Connection.SchemaVerificationResult.SchemaVersionStatus.Newer:
                        return new RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus.IncompatibleVersion, result.SchemaVersion.SchemaVersion);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception)
            {
                return new RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus.ConnectionFailure);
            }
        }
        /// <summary>
        /// Returns false for any exception raised by VerifyRepository; the error itself is
        /// discarded.
        /// </summary>
        public static bool IsCreated(ConnectionStringPacket connection)
        {
            using (var connector = Loader.GetConnector(connection))
            {
                try
                {
                    connector.VerifyRepository();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Obtain the schema administration for the specified database provider type.
        /// </summary>
        /// <param name="provider">The database provider type.</param>
        /// <returns>The schema administration for the specified database provider type.</returns>
        public static IRepositorySchemaAdministration CreateRepositorySchemaAdmin(ProviderType provider)
        {
            return Loader.GetRepositorySchemaAdmin(provider);
        }

        /// <summary>
        /// Updates the repository schema and version to the newest one if possible.
        /// </summary>
        /// <param name="info">The administration connection information.</param>
        /// <param name="schema">The schema definition.</param>
        public static void Update(RepositoryRegistrationAdminInfo info, Connection.SchemaVerificationResult schema)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // Runs after the null check, since validation would otherwise receive a null object.
            ZalneZa.Common.Validation.Validation.Validate(info, false);

            using (var admin = CreateRepositorySchemaAdmin(info.Connection.Provider))
            {
                // Upgrades from the version found in the database to
                // RepositoryDefinition.DatabaseVersion; schema must come from GetSchema on the
                // same connection.
                admin.UpdateRepository(info.Connection.Unpack(), schema.SchemaVersion, RepositoryDefinition.DatabaseVersion);
            }
        }

        public static ZalneZa.Repository.Core.Connection.SchemaVerificationResult GetSchema(ConnectionStringPacket connection)
        {
            using (var connector = Loader.GetConnector(connection))
            {
                return GetSchema(connector);
            }
        }
        /// <summary>
        /// The caller keeps ownership of connector; it is not disposed here.
        /// </summary>
        public static ZalneZa.Repository.Core.Connection.SchemaVerificationResult GetSchema(IDatabaseConnector connector)
        {
            var verifier = new Connection.SchemaVerificator(connector);
            return verifier.CheckRepositoryVersion(true);
        }
    }
}
