/*
 * Adds Oracle-specific administration to IDatabaseManager: listing, creating, checking and
 * dropping users and tablespaces, validating and fixing their names, and setting a user's
 * permissions and default tablespace. It extends the manager contract, so the base scripting,
 * querying and connection members stay available with these operations.
 */
using System.Collections.Generic;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Oracle;

namespace ZalneZa.Common.Database.Common
{
    public interface IOracleManager : IDatabaseManager
    {
        IEnumerable<string> GetUsers();
        void CreateTablespace(OracleTablespaceDefinition definition);
        void DropTablespace(string tablespaceName);
        /// <summary>
        /// Unlike the other create and drop members, this one returns an
        /// IOracleConnectionStringBuilder.
        /// </summary>
        IOracleConnectionStringBuilder CreateUser(OracleUserDefinition definition);
        void DropUser(string user, string tablespaceName = null);
        /// <summary>
        /// The optional filter takes a tablespace name and a DatabaseConnector and returns a bool;
        /// it defaults to null.
        /// </summary>
        IEnumerable<string> GetTablespaces(System.Func<string, DatabaseConnector, bool> filter = null);
        IEnumerable<string> GetTablespacesByTableNames(params string[] tableNames);
        bool IsTablespaceNameValid(string tablespaceName);
        bool IsTablespaceNameValid(string tablespaceName, out string errorMessage);
        string FixTableSpaceName(string tablespaceName);
        bool IsUserNameValid(string userName);
        bool IsUserNameValid(string userName, out string errorMessage);
        string FixUserName(string userName);
        bool DoesTablespaceExist(string tablespaceName);
        bool DoesUserExist(string userName);
        string GetDefaultTablespace(string userName);
        void SetUserDefaultPermissions(string username);
        void SetDefaultTablespace(string username, string tablespace);
        bool CheckDatabaseIsEmpty(string tablespace);
        bool DoesUserOwnsObjects();
    }
}
