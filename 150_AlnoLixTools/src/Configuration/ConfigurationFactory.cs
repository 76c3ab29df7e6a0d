using System;
using System.Data.Odbc;
using System.Data.Common;
using System.ServiceModel;

using ZalneZa.Repository.SsoApi;

using QuateTo.Tools;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;

using AlnoLix.Tools.Log;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Configuration.Service;


namespace AlnoLix.Tools.Configuration
{
  /// <summary>
  /// The ConfigurationScope enumeration specifies the ConfigurationFactory.Create method to
  /// get the enterprise or user config database path. 
  /// </summary>
  public enum ConfigurationScope
  {
    /// <summary>
    /// specifies that method Create should get the path of the user config file
    /// </summary>
    User, 
    /// <summary>
    /// specifies that method Create should get the path of the computer config file
    /// </summary>
    Machine, 
    /// <summary>
    /// specifies that method Create should get the path of the enterprise config file
    /// </summary>
    Enterprise,
    /// <summary>
    /// specifies that method Create should get the path of the administrator config file
    /// </summary>
    Service
  }

  /// <summary>
  /// Creates the repository databases and registrations that a configuration takes, and holds the
  /// oldest database server versions the repository runs on.
  /// </summary>
  public static class ConfigurationFactory
  {
    /// <summary>SQL Server 2000.</summary>
    public static readonly Version SqlServerVersion = new Version(8, 0);
    /// <summary>Oracle 9i.</summary>
    public static readonly Version OracleServerVersion = new Version(9, 0);

    public static IRepositoryDatabase CreateDatabase(string name, DatabaseProviderType type)
    {
      return new Database(name, type);
    }

    /// <summary>The connection string is stored encrypted.</summary>
    public static IRepositoryDatabase CreateDatabase(string name, DatabaseProviderType type, string connectionString)
    {
      return new Database(name, type, connectionString);
    }

    /// <summary>A registration of no configuration yet: IRepositoryRegistrations.Add(registration) takes it in.</summary>
    public static IRepositoryRegistration CreateRegistration(string name, IRepositoryDatabase database)
    {
      return new RepositoryRegistration(null, name, database);
    }
  }

  /// <summary>
  /// The DatabaseProviderType enumeration specifies the database vendor
  /// </summary>
  public enum DatabaseProviderType
  {
    /// <summary>
    /// specifies a Microsoft SQL Server 2000 database
    /// </summary>
     SqlServer2000,
    /// <summary>
    /// specifies an Oracle 8i database, but in fact an Oracle9i database is used - not supported by the Odbc4Oracle.dll
    /// </summary>
    Oracle8i,
    /// <summary>
    /// specifies an Oracle 9i database
    /// </summary>
    Oracle9i,
    /// <summary>
    /// specifies a combination of database providers - possiblity of mixed use
    /// </summary>
    Combined,
    /// <summary>
    /// no database (the server library's "no SSO link" value)
    /// </summary>
    None = -1,
    SQLServer = SqlServer2000,
    Oracle = Oracle8i,
    OracleODP = Oracle9i,
    MsSql = SqlServer2000,
  }
}
