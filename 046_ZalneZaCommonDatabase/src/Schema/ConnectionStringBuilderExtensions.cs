/*
 * Turns a provider-specific connection string builder into a database create or drop descriptor,
 * choosing SQL Server, Oracle or PostgreSQL by the builder's interface. Each private factory sets
 * system and schema user to one shared authentication: Windows when integrated security is on,
 * otherwise user id and password when a user id is given. The SQL Server and PostgreSQL factories
 * also copy the target database name. The drop descriptor is derived from the create descriptor.
 */
using System;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Oracle;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Database.Schema.SqlServer;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Schema
{
    public static class ConnectionStringBuilderExtensions
    {
        /// <summary>
        /// Returns create database descriptor for the current connection string.
        /// </summary>
        /// <param name="builder">Builder containing configuration for particular database server (Microsoft SQL Server, Oracle database server, ...).</param>
        /// <returns>Desciptor for database creation.</returns>
        public static CreateDatabaseDescriptor GetCreateDatabaseDescriptor(this IConnectionStringBuilder builder)
        {
            ArgumentValidator.IsNotNull("builder", builder);

            // Checks run in the order SQL Server, Oracle, PostgreSQL, so a builder implementing
            // more than one of these interfaces gets the first match.
            if (builder is ISqlConnectionStringBuilder)
            {
                return CreateSqlCreationDescriptor(builder as ISqlConnectionStringBuilder);
            }

            if (builder is IOracleConnectionStringBuilder)
            {
                return CreateOracleCreationDescriptor(builder as IOracleConnectionStringBuilder);
            }
            
            if (builder is IPostgreConnectionStringBuilder)
            {
                return CreatePostgreCreationDescriptor(builder as IPostgreConnectionStringBuilder);
            }
            
            // Any other builder type is rejected here.
            throw new InvalidOperationException("Unsupported connection string builder type.");
        }

        /// <summary>
        /// Returns drop database descriptor for the current connection string.
        /// </summary>
        /// <param name="builder">Builder containing configuration for particular database server (Microsoft SQL Server, Oracle database server, ...).</param>
        /// <returns>Desciptor for database deletion.</returns>
        public static DropDatabaseDescriptor GetDropDatabaseDescriptor(this IConnectionStringBuilder builder)
        {
            // Reuses the create logic, so it throws for the same builder types and starts from the
            // same credentials and name.
            return GetCreateDatabaseDescriptor(builder).ToDropDatabaseDescriptor();
        }

        private static SqlServerCreateDatabaseDescriptor CreateSqlCreationDescriptor(ISqlConnectionStringBuilder builder)
        {
            var descriptor = new SqlServerCreateDatabaseDescriptor(builder);
            // Integrated security wins over a user id that is also set. With neither, SystemUser
            // and SchemaUser keep whatever the descriptor constructor gave them.
            if (builder.IntegratedSecurity)
            {
                descriptor.SystemUser = DatabaseAuthentication.Windows();
                // Schema user and system user share the same authentication object.
                descriptor.SchemaUser = descriptor.SystemUser;
            }
            else if (!string.IsNullOrWhiteSpace(builder.UserId))
            {
                descriptor.SystemUser = DatabaseAuthentication.Basic(builder.UserId, builder.Password);
                descriptor.SchemaUser = descriptor.SystemUser;
            }
           
            descriptor.DatabaseName = builder.InitialCatalog;
            return descriptor;
        }

        private static OracleCreateDatabaseDescriptor CreateOracleCreationDescriptor(IOracleConnectionStringBuilder builder)
        {
            var descriptor = new OracleCreateDatabaseDescriptor(builder);
            // Oracle has no integrated-security branch, and no database name is copied from the
            // builder here.
            if (!string.IsNullOrWhiteSpace(builder.UserId))
            {
                descriptor.SystemUser = DatabaseAuthentication.Basic(builder.UserId, builder.Password);
                descriptor.SchemaUser = descriptor.SystemUser;
            }

            return descriptor;
        }
        private static PostgreSqlCreateDatabaseDescriptor CreatePostgreCreationDescriptor(IPostgreConnectionStringBuilder builder)
        {
            var descriptor = new PostgreSqlCreateDatabaseDescriptor(builder);
            if (builder.IntegratedSecurity)
            {
                descriptor.SystemUser = DatabaseAuthentication.Windows();
                descriptor.SchemaUser = descriptor.SystemUser;
            }
            else if (!string.IsNullOrWhiteSpace(builder.UserId))
            {
                descriptor.SystemUser = DatabaseAuthentication.Basic(builder.UserId, builder.Password);
                descriptor.SchemaUser = descriptor.SystemUser;
            }

            // PostgreSQL takes the name from Database, where SQL Server uses InitialCatalog.
            descriptor.DatabaseName = builder.Database;

            return descriptor;
        }

    }
}
