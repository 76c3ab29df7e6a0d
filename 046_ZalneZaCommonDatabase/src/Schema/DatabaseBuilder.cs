/*
 * Turns a create or drop descriptor into the matching provider-specific creator or cleaner. Each
 * public FromDescriptor switches on the descriptor's Provider and downcasts it with as to the
 * matching subtype. It then calls the private overload for that subtype, which checks for null and
 * constructs the object. Overload resolution picks the private method by the static type of the
 * cast. A descriptor whose Provider does not match its runtime class therefore reaches that
 * overload as null and stops at its null check, instead of building an object for the wrong
 * provider.
 */
using System;
using ZalneZa.Common.Database.Schema.Exceptions;
using ZalneZa.Common.Database.Schema.Oracle;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Database.Schema.SqlServer;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Schema
{
    public static class DatabaseBuilder
    {
        public static IDatabaseCreator FromDescriptor(CreateDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            // Any Provider value outside these three cases falls through to
            // ArgumentOutOfRangeException. Example: an OracleCreateDatabaseDescriptor whose
            // Provider is SqlServer casts to null and reaches the null check in the SqlServer
            // overload.
            switch (descriptor.Provider)
            {
                case ProviderType.SqlServer:
                    return FromDescriptor(descriptor as SqlServerCreateDatabaseDescriptor);
                case ProviderType.Oracle:
                    return FromDescriptor(descriptor as OracleCreateDatabaseDescriptor);
                case ProviderType.PostgreSql:
                    return FromDescriptor(descriptor as PostgreSqlCreateDatabaseDescriptor);
            }

            throw new ArgumentOutOfRangeException();
        }

        public static IDatabaseCleaner FromDescriptor(DropDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            switch (descriptor.Provider)
            {
                case ProviderType.SqlServer:
                    return FromDescriptor(descriptor as SqlServerDropDatabaseDescriptor);
                case ProviderType.Oracle:
                    return FromDescriptor(descriptor as OracleDropDatabaseDescriptor);
                case ProviderType.PostgreSql:
                    return FromDescriptor(descriptor as PostgreSqlDropDatabaseDescriptor);
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// The private overloads return concrete classes, and the public methods widen them to the
        /// IDatabaseCreator or IDatabaseCleaner interfaces.
        /// </summary>
        private static SqlServerDatabaseCreator FromDescriptor(SqlServerCreateDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);
            return new SqlServerDatabaseCreator(descriptor);
        }

        private static OracleDatabaseCreator FromDescriptor(OracleCreateDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);
            return new OracleDatabaseCreator(descriptor);
        }

        private static PostgreSqlDatabaseCreator FromDescriptor(PostgreSqlCreateDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);
            return new PostgreSqlDatabaseCreator(descriptor);
        }

        private static SqlServerDatabaseCleaner FromDescriptor(SqlServerDropDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);
            return new SqlServerDatabaseCleaner(descriptor);
        }

        private static OracleDatabaseCleaner FromDescriptor(OracleDropDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);
            return new OracleDatabaseCleaner(descriptor);
        }

        private static PostgreSqlDatabaseCleaner FromDescriptor(PostgreSqlDropDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);
            return new PostgreSqlDatabaseCleaner(descriptor);
        }
    }
}
