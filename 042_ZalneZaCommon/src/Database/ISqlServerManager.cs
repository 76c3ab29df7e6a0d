/*
 * SQL Server administration over IDatabaseManager. It lists, validates, checks, detaches, attaches
 * and drops databases, and exposes the host name and system database names.
 */
using System;
using System.Collections.Generic;

namespace ZalneZa.Common.Database
{
  public interface ISqlServerManager : IDatabaseManager
  {
    string HostName { get; }
    bool IsLocalServer { get; }

    IEnumerable<string> GetDatabases(Func<string, DatabaseConnector, bool> filter = null);

    IEnumerable<string> GetDatabasesByTableNames(params string[] tableNames);

    IEnumerable<string> SystemDatabases { get; }

    bool IsDatabaseNameValid(string databaseName);
    bool IsDatabaseNameValid(string databaseName, out string errorMessage);
    /// <summary>
    /// Name validity comes three ways: a plain bool, a bool with an out message, or a bool with a
    /// switch to throw.
    /// </summary>
    bool IsDatabaseNameValid(string databaseName, bool throwException);

    bool DoesDatabaseExist(string databaseName);

    string DetachDatabaseFile(string databaseName);

    void AttachDatabaseFile(string databaseName, string dataFileName);

    void DropDatabase(string databaseName);
  }
}
