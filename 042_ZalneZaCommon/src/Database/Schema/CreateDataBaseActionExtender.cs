namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Provides custom extension for <see cref="CreateDatabaseAction"/>.
    /// </summary>
    public static class CreateDataBaseActionExtender
    {
        /// <summary>
        /// Returns the drop database actions for the existing create database actions.
        /// </summary>
        public static DropDatabaseAction ToDropActions(this CreateDatabaseAction actions)
        {
            // Only the database and schema user flags carry over; any other create flags have no
            // drop counterpart and are dropped. Example: CreateDatabase | CreateSchemaUser gives
            // DropDatabase | DropSchemaUser.
            DropDatabaseAction result = DropDatabaseAction.None;

            if (actions.HasFlag(CreateDatabaseAction.CreateDatabase))
            {
                result |= DropDatabaseAction.DropDatabase;
            }

            if (actions.HasFlag(CreateDatabaseAction.CreateSchemaUser))
            {
                result |= DropDatabaseAction.DropSchemaUser;
            }

            return result;
        }
    }
}
