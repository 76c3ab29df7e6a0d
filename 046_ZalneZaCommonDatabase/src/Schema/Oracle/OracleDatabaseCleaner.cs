/*
 * Drops an Oracle schema user and its tablespace as selected by the descriptor's
 * DropDatabaseAction flags. The same validators serve a dry run (ExecuteValidation) and the real
 * run (ExecuteActions). Both paths resolve the tablespace name first and then handle the user
 * before the tablespace. Each Validate method reports through its skip flag whether a missing
 * object may be passed over under SkipNonExisting. The Execute helpers wrap server failures in
 * DatabaseActionServerException and name the affected object.
 */
using System;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Database.Oracle;
using ZalneZa.Common.Database.Schema.Exceptions;

namespace ZalneZa.Common.Database.Schema.Oracle
{
    // Drop process:
    // 1. Determine the tablespace to drop, falling back to the schema user's default tablespace (TryGetDefaultTablespace).
    // 2. Drop the schema user if needed and existing (ValidateDropSchemaUser).
    // 3. Drop the tablespace if needed and existing (ValidateDropTablespace).
    // Validation mode will simulate actions above, but nothing will be dropped.

    internal class OracleDatabaseCleaner : DatabaseCleaner<IOracleManager, OracleDropDatabaseDescriptor>
    {
        public OracleDatabaseCleaner(OracleDropDatabaseDescriptor descriptor)
            : base(descriptor)
        {
        }

        /// <summary>
        /// Runs the same checks as ExecuteActions but drops nothing, so the skip results are not
        /// needed here.
        /// </summary>
        protected override void ExecuteValidation()
        {
            IOracleManager systemManager = GetSystemManager();
            bool skip;
            string tablespace = TryGetDefaultTablespace(systemManager);

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropSchemaUser))
            {
                ValidateDropSchemaUser(systemManager, out skip);
            }

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropTablespace))
            {
                ValidateDropTablespace(systemManager, tablespace, out skip);
            }
        }

        protected override void ExecuteActions()
        {
            IOracleManager systemManager = GetSystemManager();
            bool skip;
            // The tablespace is resolved before the schema user is dropped. Without an explicit
            // name it comes from that user's default tablespace, which can only be looked up while
            // the user still exists.
            string tablespace = TryGetDefaultTablespace(systemManager);

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropSchemaUser))
            {
                // Validation is repeated just before the action, so existence is checked against
                // the server's current state. skip is true only when the user is absent and
                // SkipNonExisting is set.
                BasicAuthentication user = ValidateDropSchemaUser(systemManager, out skip);
                if (!skip)
                {
                    ExecuteDropSchemaUser(systemManager, user);
                }
            }

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropTablespace))
            {
                ValidateDropTablespace(systemManager, tablespace, out skip);
                if (!skip)
                {
                    ExecuteDropTablespace(systemManager, tablespace);
                }
            }
        }

        private void ExecuteDropTablespace(IOracleManager systemManager, string tablespace)
        {
            try
            {
                // 1. Change schema user's default tablespace to its original (if schema user exists).
                if (Descriptor.SchemaUser != null && systemManager.DoesUserExist(Descriptor.SchemaUser.UserIdentity))
                {
                    // The user can still exist here, for example when DropSchemaUser was not
                    // requested or was skipped. In that case the user's default is moved to USERS
                    // before the drop, so the tablespace being removed is no longer that user's
                    // default.
                    systemManager.SetDefaultTablespace(Descriptor.SchemaUser.UserIdentity, "USERS");
                }

                // 2. Drop the tablespace.
                systemManager.DropTablespace(tablespace);
            }
            catch (DatabaseException e)
            {
                // A DatabaseException from either step is rethrown with the tablespace name, and
                // the original exception is passed along.
                throw new DatabaseActionServerException(
                    GetType(),
                    e,
                    "Error dropping tablespace '{0}'.",
                    tablespace);
            }
        }

        private void ExecuteDropSchemaUser(IOracleManager systemManager, BasicAuthentication user)
        {
            try
            {
                systemManager.DropUser(user.UserIdentity, null);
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

        private void ValidateDropTablespace(IOracleManager systemManager, string tablespace, out bool skip)
        {
            skip = false;
            // A null name, which TryGetDefaultTablespace returns when neither a tablespace nor a
            // schema user is given, is rejected here before any server query.
            DescriptorValidator.CheckTablespaceDefined(tablespace, "Cannot drop tablespace.");
            if (!systemManager.DoesTablespaceExist(tablespace))
            {
                // Example: with the tablespace absent and SkipNonExisting set, skip becomes true
                // and no error is raised; without SkipNonExisting the missing tablespace is
                // reported.
                if (SkipNonExisting)
                {
                    skip = true;
                }
                else
                {
                    DescriptorValidator.ThrowTablespaceMissing(tablespace, "Cannot drop tablespace.");
                }
            }
        }

        private BasicAuthentication ValidateDropSchemaUser(IOracleManager systemManager, out bool skip)
        {
            skip = false;

            // 1. Check if the schema user is defined.
            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot drop schema user.");

            // 2. Check if the schema user is supported by Oracle Database drop action.
            BasicAuthentication user = DescriptorValidator.CheckIfBasicSchemaUser(Descriptor, "Cannot drop schema user.");

            // 3. Check if the schema user exists.
            if (!systemManager.DoesUserExist(user.UserIdentity))
            {
                if (SkipNonExisting)
                {
                    skip = true;
                }
                else
                {
                    DescriptorValidator.ThrowUserMissing(user, "Cannot drop schema user.");
                }
            }

            // The user is returned even when skip is true, so callers must test skip before
            // dropping it.
            return user;
        }

        /// <summary>
        /// Order of preference: an explicit Descriptor.Tablespace that is not blank, then the
        /// schema user's default tablespace read from the server, then null. Example: a
        /// whitespace-only name with a schema user set falls through to the server lookup.
        /// </summary>
        private string TryGetDefaultTablespace(IOracleManager systemManager)
        {
            if (!String.IsNullOrWhiteSpace(Descriptor.Tablespace))
            {
                return Descriptor.Tablespace;
            }

            if (Descriptor.SchemaUser != null)
            {
                return systemManager.GetDefaultTablespace(Descriptor.SchemaUser.UserIdentity);
            }

            return null;
        }
    }
}
