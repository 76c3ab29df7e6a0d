/*
 * Adds PostgreSQL role and database administration to IDatabaseManager: existence checks, creation
 * from definition objects, dropping, listing and ownership.
 */
using System.Collections.Generic;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.PostgreSql;

namespace ZalneZa.Common.Database.Common
{
    public interface IPostgreSqlManager : IDatabaseManager
    {
        bool DoesRoleExists(string roleName);
        bool DoesDatabaseExist(string database);
        void CreateRole(PostgreSqlLoginRoleDefinition definition);
        void CreateDatabase(PostgreSqlDatabaseDefinition definition);
        void DropRole(string roleName);
        void DropDatabase(string database, string ownerRole = null);
        /// <summary>
        /// The optional filter takes a database name and a DatabaseConnector and returns a bool; it
        /// defaults to null.
        /// </summary>
        IEnumerable<string> GetDatabases(System.Func<string, DatabaseConnector, bool> filter = null);
        IEnumerable<string> GetDatabasesByTableNames(params string[] tableNames);
        void SetDatabaseOwner(string database, string owner);
        string GetDatabaseOwner(string database);
    }
}
