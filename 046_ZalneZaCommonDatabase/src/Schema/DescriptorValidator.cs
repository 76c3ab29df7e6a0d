/*
 * Validates database action descriptors for one provider. Failures raise
 * InvalidDatabaseDescriptorException, with the caller's message placed in the {0} slot as a
 * prefix. The Check methods test users, database names and tablespace names for presence, and test
 * length through CommonDatabase's per-provider name rule. The Throw methods give callers uniform
 * exceptions for existence and connection problems they detect themselves. Most exceptions report
 * the type passed to the constructor as their source, while the connection, initializer and
 * authentication throws report the validator's own type.
 */
using System;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Exceptions;

namespace ZalneZa.Common.Database.Schema
{
    internal class DescriptorValidator
    {
        /// <summary>
        /// Source type reported by the Check methods and by the existence Throw methods.
        /// </summary>
        private readonly Type _type;
        private readonly ProviderType _providerType;

        public DescriptorValidator(Type type, ProviderType providerType)
        {
            _type = type;
            _providerType = providerType;
        }

        /// <summary>
        /// Runs three checks in order: the user is present, its identity is not blank, then the
        /// identity's length. The length limit applies only when AuthenticationMode is Basic, so an
        /// identity of any length passes in other modes. With message "Create failed." a null
        /// SchemaUser gives "Create failed. Database schema user is not defined."
        /// </summary>
        public void CheckSchemaUserDefined(DatabaseActionsDescriptor descriptor, string message)
        {
            var schemaUser = descriptor.SchemaUser;
            if (schemaUser == null)
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} Database schema user is not defined.", message);
            }

            if (string.IsNullOrWhiteSpace(schemaUser.UserIdentity))
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} The identity of the schema user is not set.", message);
            }

            if (IsBasicUser(schemaUser) 
                && !CommonDatabase.IsDatabaseObjectNameLengthValid(schemaUser.UserIdentity, _providerType))
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} The identity value '{1}' of the schema user is too long. The maximal length for provider '{2}' is '{3}'.",
                    message, schemaUser.UserIdentity, _providerType, GetMaximalObjectNameLength());
            }
        }

        /// <summary>
        /// Runs the same three-step check as CheckSchemaUserDefined, applied to SystemUser.
        /// </summary>
        public void CheckSystemUserDefined(DatabaseActionsDescriptor descriptor, string message)
        {
            var systemUser = descriptor.SystemUser;
            if (systemUser == null)
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} Database system user is not defined.", message);
            }

            if (string.IsNullOrWhiteSpace(systemUser.UserIdentity))
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} The identity of the system user is not set.", message);
            }

            if (IsBasicUser(systemUser) 
                && !CommonDatabase.IsDatabaseObjectNameLengthValid(systemUser.UserIdentity, _providerType))
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} The identity value '{1}' of the system user is too long. The maximal length for provider '{2}' is '{3}'.",
                    message, systemUser.UserIdentity, _providerType, GetMaximalObjectNameLength());
            }
        }

        /// <summary>
        /// Unlike the user checks, the length limit here applies to every non-blank name, whatever
        /// the authentication mode.
        /// </summary>
        public void CheckDatabaseDefined(string databaseName, string message)
        {
            if (string.IsNullOrWhiteSpace(databaseName))
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} Name of the database is not defined.", message);
            }

            if (!CommonDatabase.IsDatabaseObjectNameLengthValid(databaseName, _providerType))
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} The database name '{1}' is too long. The maximal length for provider '{2}' is '{3}'.",
                    message, databaseName, _providerType, GetMaximalObjectNameLength());
            }
        }

        /// <summary>
        /// Applies the same blank and length checks as CheckDatabaseDefined to tablespace names.
        /// </summary>
        public void CheckTablespaceDefined(string tablespaceName, string message)
        {
            if (string.IsNullOrWhiteSpace(tablespaceName))
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} Name of the tablespace is not defined.", message);
            }

            if (!CommonDatabase.IsDatabaseObjectNameLengthValid(tablespaceName, _providerType))
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} The tablespace name '{1}' is too long. The maximal length for provider '{2}' is '{3}'.",
                    message, tablespaceName, _providerType, GetMaximalObjectNameLength());
            }
        }

        /// <summary>
        /// Returns the schema user downcast to BasicAuthentication. A null SchemaUser also fails
        /// the cast, so it gets the "only for basic user" error rather than "not defined".
        /// </summary>
        public BasicAuthentication CheckIfBasicSchemaUser(DatabaseActionsDescriptor descriptor, string message)
        {
            var basicSchemaUser = descriptor.SchemaUser as BasicAuthentication;
            if (basicSchemaUser == null)
            {
                throw new InvalidDatabaseDescriptorException(
                    _type, "{0} This action is supported only for basic user.", message);
            }

            return basicSchemaUser;
        }

        /// <summary>
        /// This method and the existence helpers after it always throw and never return. Callers
        /// decide beforehand whether the user, database or tablespace exists.
        /// </summary>
        public void ThrowUserAlreadyExists(DatabaseAuthentication user, string message)
        {
            throw new InvalidDatabaseDescriptorException(
                _type, "{0} User '{1}' already exists.", message, user.UserIdentity);
        }

        public void ThrowUserMissing(DatabaseAuthentication user, string message)
        {
            throw new InvalidDatabaseDescriptorException(
                _type, "{0} User '{1}' doesn't exist.", message, user.UserIdentity);
        }

        public void ThrowDatabaseAlreadyExists(string databaseName, string message)
        {
            throw new InvalidDatabaseDescriptorException(
                _type, "{0} Database '{1}' already exists.", message, databaseName);
        }

        public void ThrowDatabaseMissing(string databaseName, string message)
        {
            throw new InvalidDatabaseDescriptorException(
                _type, "{0} Database '{1}' doesn't exist.", message, databaseName);
        }

        public void ThrowTablespaceAlreadyExists(string tablespaceName, string message)
        {
            throw new InvalidDatabaseDescriptorException(
                _type, "{0} Tablespace '{1}' already exists.", message, tablespaceName);
        }

        public void ThrowTablespaceMissing(string tablespaceName, string message)
        {
            throw new InvalidDatabaseDescriptorException(
                _type, "{0} Tablespace '{1}' doesn't exist.", message, tablespaceName);
        }

        /// <summary>
        /// SystemUser is dereferenced directly, so it must be non-null. The database name comes
        /// from the system connection string and is empty when that builder is neither SQL Server
        /// nor PostgreSQL style. This message carries no caller prefix.
        /// </summary>
        public void ThrowCannotConnectDatabaseWithSystemUser(DatabaseActionsDescriptor descriptor)
        {
            var user = descriptor.SystemUser.UserIdentity;
            var database = GetDatabaseName(descriptor.GetSystemConnectionStringBuilder());
            throw new InvalidDatabaseDescriptorException(
                GetType(),
                "Unable to connect target database '{0}' with system user '{1}'. Database descriptor is not valid or database server is not accessible.",
                database, user);
        }

        /// <summary>
        /// Works like the system-user variant, using the schema user and the database connection
        /// string.
        /// </summary>
        public void ThrowCannotConnectDatabaseWithSchemaUser(DatabaseActionsDescriptor descriptor)
        {
            var user = descriptor.SchemaUser.UserIdentity;
            var database = GetDatabaseName(descriptor.GetDatabaseConnectionStringBuilder());
            throw new InvalidDatabaseDescriptorException(
                GetType(),
                "Unable to connect target database '{0}' with schema user '{1}'. Database descriptor is not valid or database server is not accessible.",
                database, user);
        }

        /// <summary>
        /// Raises DatabaseActionException rather than InvalidDatabaseDescriptorException.
        /// </summary>
        public void ThrowSchemaInitializerNotDefined()
        {
            throw new DatabaseActionException(GetType(), "Cannot initialize database schema. Schema initializer is not defined.");
        }

        /// <summary>
        /// Uses a fixed message and reports the validator's own type as the source.
        /// </summary>
        public void ThrowWindowsAuthenticationNotSupported(ProviderType provider)
        {
            throw new InvalidDatabaseDescriptorException(GetType(), "Windows user authentication is not supported by Oracle database provider.");
        }

        #region Private Methods

        /// <summary>
        /// Only Basic mode counts here, so any other AuthenticationMode value skips the length
        /// check in both user checks.
        /// </summary>
        private bool IsBasicUser(DatabaseAuthentication user)
        {
            return user.AuthenticationMode == AuthenticationMode.Basic;
        }

        /// <summary>
        /// Used only in message text, while the actual test goes through
        /// CommonDatabase.IsDatabaseObjectNameLengthValid, so the two must agree for the messages
        /// to be accurate.
        /// </summary>
        private int GetMaximalObjectNameLength()
        {
            return DatabaseConstants.GetMaxDatabaseObjectNameLength(_providerType);
        }

        /// <summary>
        /// Gets the database name by extracting provider specific argument.
        /// If the correct type of the connection string is not available, string.Empty is returned.
        /// </summary>
        private string GetDatabaseName(IConnectionStringBuilder connectionString)
        {
            // SQL Server style builders are tried first, so a builder implementing both interfaces
            // reports InitialCatalog.
            var sqlConnectionString = connectionString as ISqlConnectionStringBuilder;
            if (sqlConnectionString != null)
            {
                return sqlConnectionString.InitialCatalog;
            }

            var postgreConnectionString = connectionString as IPostgreConnectionStringBuilder;
            if (postgreConnectionString != null)
            {
                return postgreConnectionString.Database;
            }

            // Also reached for a null builder, because as applied to null yields null.
            return string.Empty;
        }

        #endregion
    }
}
