/*
 * Oracle administration on top of IDatabaseManager: lists, checks and drops users and tablespaces,
 * and creates a user from a definition, returning a connection string builder.
 */
using System;
using System.Collections.Generic;

namespace ZalneZa.Common.Database
{
  public interface IOracleManager: IDatabaseManager
  {
    IEnumerable<string> GetUsers();

    void DropTablespace(string tablespaceName);

    void DropUser(string user, string tablespaceName = null);

    IEnumerable<string> GetTablespaces(Func<string, DatabaseConnector, bool> filter = null);

    IEnumerable<string> GetTablespacesByTableNames(params string[] tableNames);

    bool IsTablespaceNameValid(string tablespaceName);
    /// <summary>
    /// Each name check has an overload that returns an error message through out, and is paired
    /// with a Fix method for the same kind of name.
    /// </summary>
    bool IsTablespaceNameValid(string tablespaceName, out string errorMessage);

    string FixTableSpaceName(string tablespaceName);

    bool IsUserNameValid(string userName);
    bool IsUserNameValid(string userName, out string errorMessage);

    string FixUserName(string userName);

    bool DoesTablespaceExist(string tablespaceName);

    bool DoesUserExist(string userName);

    string GetDefaultTablespace(string userName);

    IOracleConnectionStringBuilder CreateUser(OracleUserDefinition definition);
  }
}
