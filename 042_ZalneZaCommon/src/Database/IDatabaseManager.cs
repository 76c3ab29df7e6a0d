/*
 * Administrative contract for one database. It reports version and support, runs scripts
 * (optionally in a transaction), queries and scalar or non-query SQL, and lists or checks tables.
 * It also verifies a required version for an application, clears connection pools and tests the
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ZalneZa.Common.Database
{
  public interface IDatabaseManager
  {
    Version Version { get; }
    bool IsSupported { get; }
    void VerifyIsSupported();
    ProviderType ProviderType { get; }

    void ExecuteScript(string script);
    void ExecuteScript(string script, bool inTransaction);

    DataTable ExecuteQuery(string query);
    object ExecuteScalar(string query);
    void ExecuteNonQuery(string sql);

    IEnumerable<string> GetTables();
    bool HasTables(IEnumerable<string> tables);

    void VerifyDatabaseInfo(Version requiredVersion, ApplicationDescriptor application);

    void ClearAllPools();

    bool TryConnection(bool throwException);
  }
}
