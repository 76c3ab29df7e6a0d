using System;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// How the database objects (user, database or tablespace, schema) are created; the values combine.
    /// </summary>
    [Flags]
    public enum DbCreateMode
    {
        None = 0,
        CreateNewUser = 1,
        CreateNewDatabase = 2,
        CreateNewSchema = 4,
        DropAndCreateUser = 8,
        DropAndCreateDatabase = 16,
        UseExistingUser = 32,
        UseExistingDatabase = 64,
        UseOrCreateUser = 128,
        UseOrCreateDatabase = 256,
        UseOrCreateSchema = 512,
        CreateNew = CreateNewUser | CreateNewDatabase | CreateNewSchema,
        DropAndCreate = DropAndCreateUser | DropAndCreateDatabase,
        UseExisting = UseExistingUser | UseExistingDatabase,
        UseOrCreate = UseOrCreateUser | UseOrCreateDatabase | UseOrCreateSchema
    }

    /// <summary>
    /// Which database objects are dropped; the values combine.
    /// </summary>
    [Flags]
    public enum DbDropMode
    {
        DropDatabase = 1,
        DropUser = 2,
        DropAll = DropDatabase | DropUser
    }

    /// <summary>
    /// How a database user logs on: by name and password, or integrated (SSPI).
    /// </summary>
    public enum DbSecurity
    {
        None,
        Sspi
    }

    /// <summary>
    /// Collation of a new SQL Server database.
    /// </summary>
    public enum SqlServerCollation
    {
        ServerDefault,
        CaseInsensitive,
        CaseSensitive
    }

    /// <summary>
    /// Workload type declared when connecting to an SQL Server Availability Group.
    /// </summary>
    public enum ApplicationIntent
    {
        ReadWrite,
        ReadOnly
    }

    /// <summary>
    /// SSL mode of a PostgreSQL connection.
    /// </summary>
    public enum PostgreSqlSslMode
    {
        Disable,
        Allow,
        Prefer,
        Require
    }
}
