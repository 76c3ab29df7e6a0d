using System.Data.Odbc;
using System.Data.Common;
using System.ServiceModel;

using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Extensions;
using ZalneZa.Repository.SsoApi.AuthenticationProfiles;

using QuateTo.Tools;
using QuateTo.Tools.Extenders;
using QuateTo.Tools.Xml;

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
    Combined
  }
}
