/*
 * Drops a PostgreSQL database and its schema role as selected by DropDatabaseAction flags, with a
 * dry-run pass that only validates. The real pass clears connection pools and then drops the
 * database first and the role second. Each object is re-validated right before acting, so a
 * missing one is either skipped under SkipNonExisting or reported. Server errors are wrapped in
 * DatabaseActionServerException naming the database or the user.
 */
using System;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Database.PostgreSql;
using ZalneZa.Common.Database.Schema.Exceptions;

namespace ZalneZa.Common.Database.Schema.PostgreSql
{
    // Drop process:
    // 1. Check if the database exists.
    // 2. Drop database if needed and exists.
    // 3. Drop the schema user if needed and existing.

    internal class PostgreSqlDatabaseCleaner : DatabaseCleaner<IPostgreSqlManager, PostgreSqlDropDatabaseDescriptor>
    {
        public PostgreSqlDatabaseCleaner(PostgreSqlDropDatabaseDescriptor descriptor)
            : base(descriptor)
        {
        }

        protected override void ExecuteValidation()
        {
            IPostgreSqlManager systemManager = GetSystemManager();
            bool skip;
     
            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropDatabase))
            {
                ValidateDropDatabase(systemManager, out skip);
            }

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropSchemaUser))
            {
                ValidateDropSchemaUser(systemManager, out skip);
            }
        }

        protected override void ExecuteActions()
        {
            // Clear all connection pools to drop database in next steps.
            GetSystemManager().ClearAllPools();

            IPostgreSqlManager systemManager = GetSystemManager();
            bool skip;

            // The database goes before the role because PostgreSQL will not drop a role that still
            // owns a database.
            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropDatabase))
            {           
                ValidateDropDatabase(systemManager, out skip);
                if (!skip)
                {
                    ExecuteDropDatabase(systemManager);
                }
            }

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropSchemaUser))
            {
                // The role check runs only now, after any database drop, so it reflects the server
                // state at this point.
                BasicAuthentication user = ValidateDropSchemaUser(systemManager, out skip);
                if (!skip)
                {
                    ExecuteDropSchemaUser(systemManager, user);
                }
            }
        }

        private void ExecuteDropDatabase(IPostgreSqlManager systemManager)
        {
            try
            {
                systemManager.DropDatabase(Descriptor.DatabaseName, null);
            }
            catch (DatabaseException e)
            {
                throw new DatabaseActionServerException(
                    GetType(),
                    e,
                    "Error dropping database '{0}'.",
                    Descriptor.DatabaseName);
            }
        }

        private void ExecuteDropSchemaUser(IPostgreSqlManager systemManager, BasicAuthentication user)
        {
            try
            {
                // 1. Change database' owner to its original.
                if (!String.IsNullOrEmpty(Descriptor.DatabaseName) && systemManager.DoesDatabaseExist(Descriptor.DatabaseName))
                {
                    // The database can survive this far, for example when DropDatabase was not
                    // requested or was skipped. In that case ownership moves to the system user
                    // first, because a role that owns a database cannot be dropped.
                    systemManager.SetDatabaseOwner(Descriptor.DatabaseName, Descriptor.SystemUser.UserIdentity);
                }

                // 2. Drop the schema user.
                systemManager.DropRole(user.UserIdentity);
            }
            catch (DatabaseException e)
            {
                throw new DatabaseActionServerException(
                    GetType(),
                    e,
                    "Error dropping schema user '{0}'.",
                    user.UserIdentity);
            }
        }

        private void ValidateDropDatabase(IPostgreSqlManager systemManager, out bool skip)
        {
            skip = false;
            // An undefined name is rejected before the server is asked whether the database
            // exists.
            DescriptorValidator.CheckDatabaseDefined(Descriptor.DatabaseName, "Cannot drop database.");
            if (!systemManager.DoesDatabaseExist(Descriptor.DatabaseName))
            {
                // Example: a defined database absent on the server with SkipNonExisting set gives
                // skip = true; without SkipNonExisting the missing database is reported.
                if (SkipNonExisting)
                {
                    skip = true;
                }
                else
                {
                    DescriptorValidator.ThrowDatabaseMissing(Descriptor.DatabaseName, "Cannot drop database.");
                }
            }
        }

        private BasicAuthentication ValidateDropSchemaUser(IPostgreSqlManager systemManager, out bool skip)
        {
            skip = false;

            // 1. Check if the schema user is defined.
            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot drop schema user.");

            // 2. Check if the schema user is supported by PostgreSQL drop action.
            BasicAuthentication user = DescriptorValidator.CheckIfBasicSchemaUser(Descriptor, "Cannot drop schema user.");

            // 3. Check if the schema user exists.
            if (!systemManager.DoesRoleExists(user.UserIdentity))
            {
                // Same skip rule as ValidateDropDatabase, with existence checked as a role through
                // DoesRoleExists.
                if (SkipNonExisting)
                {
                    skip = true;
                }
                else
                {
                    DescriptorValidator.ThrowUserMissing(user, "Cannot drop schema user.");
                }
            }

            // Returned even when skip is true; ExecuteActions tests skip before dropping.
            return user;
        }
    }
}
