using System;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Schema
{
    public static class DatabaseSchemaManagerExtensions
    {
        /// <summary>
        /// Determines whether the database which is represented by manager is exists or not.
        /// </summary>
        /// <returns>
        /// True if database is exists, false othervise.
        /// </returns>
        public static bool Exists(this IDatabaseSchemaManager manager, Tenant tenant)
        {
            // A null connection builder from the manager means the database is not known.
            return manager.GetConnection(tenant) != null;
        }

        /// <summary>
        ///  Determines whether the database is exists, and the schema is created inside.
        /// </summary>
        /// <returns>
        /// True if schema is created in database. False othervise.
        /// </returns>
        public static bool IsSchemaCreated(this IDatabaseSchemaManager manager, Tenant tenant)
        {
            return manager.GetSchemaVersion(tenant) != null;
        }
        
        /// <summary>
        /// Determines whether the database is exists, schema is created, but schema version
        /// is lower than this manager expects. In this case the database should be migrated to new version. 
        /// </summary>
        /// <returns>
        /// True if schema is obsolete and should be migrated to new version. False othervise.
        /// </returns>
        public static bool IsSchemaObsolete(this IDatabaseSchemaManager manager, Tenant tenant)
        {
            Version version = manager.GetSchemaVersion(tenant);

            // A missing version (no schema) counts as obsolete, so this is true for an uncreated
            // schema too.
            if (version == null)
            {
                return true;
            }

            Version expectedVersion = manager.GetExpectedSchemaVersion();
            // Example: 1.2 is less than 1.3, so it is obsolete; 1.3 or 2.0 is not.
            return version < expectedVersion;
        }

        /// <summary>
        /// Determines whether the schema can be connected using its backend server.
        /// </summary>
        /// <returns>
        /// True if database can be connected. False othervise.
        /// </returns>
        public static bool CanConnectToSchema(this IDatabaseSchemaManager manager, Tenant tenant)
        {
            IConnectionStringBuilder builder = manager.GetConnection(tenant);

            if (builder == null)
            {
                return false;
            }

            // Returns false rather than throwing on failure, given the false argument.
            return builder.TryConnection(false);
        }
    }
}
