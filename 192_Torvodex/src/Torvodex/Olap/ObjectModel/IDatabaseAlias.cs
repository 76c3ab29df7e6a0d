using System;
using System.Collections.Generic;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Determines database alias types.
   /// </summary>
   public enum DatabaseAliasType
   {
      /// <summary>
      /// Unknown is -1, so AS, as value 0, is the default value of this enum.
      /// </summary>
      Unknown = -1,
      AS = 0,
      Alea = 1,
      Sap = 2,
      TM1 = 3,
      MPC = 4,
      Relational = 5,
      DataLink = 6,
      BIS = 7,

      // The names the client's application context (182) checks, from another version of this enum.
      Undefined = Unknown,
      OnVision = 8,
      AndPivot = 9,
      OleDb = 10,
      SqlServer = 11,
      SqlServerOnVision = 12,
      SqlServer2000OnVision = 13,
      Oracle = 14,
      // The names the object properties (191) check, from another version of this enum.
      Cognos = 15,
      Torvodex = 16,
      DB2Alias = 17,
      Excel2007 = 18,
      Excel2010 = 19,
      Hyperion = 20,
      Mondrian = 21,
      // The names the client forms (186) use.
      OLAP = AS,
      SAP = Sap,
      Datalink = DataLink,
      Bis = BIS,
      DB2 = DB2Alias,
      Essbase = 22,
      ExportService = 23,
      // The names the client's panes (193) use, then their own alias kinds.
      RelationalDB = Relational, RelationalResident = Relational, LinkDB = DataLink, As = AS,
      MSAnalizaDB20 = AS, BISAlias = BIS, Mpc = MPC, OnSQL = SqlServerOnVision,
      OracleEssB = Essbase, OracleHypO = Hyperion, SpreadSheet = Excel2007,
      Local = 24, AletraAdvantage = 25, AlephD = 26, Native = 27, PredefinedOnCore = 28,
      PredefinedOnQubit = 29, Unmanaged = 30, MSAnalizaDB10 = 31,
      // The names the list designers (154) use.
      Dimensional = 32, Jet = 33, MDX = 34, OlapRelational = 35,
   }

   /// <summary>
   /// Defines the database alias interface.
   /// </summary>
   public interface IDatabaseAlias : INamedRepositoryObject, ICheckable, IExport, IContentPackageObject
   {
      /// <summary>
      /// Gets type.
      /// </summary>
      DatabaseAliasType Type
      {
         get;
      }

      /// <summary>
      /// Gets associated database provider.
      /// </summary>
      IDatabaseProvider Provider
      {
         get;
      }

      /// <summary>
      /// Gets/Sets driver.
      /// </summary>
      ProviderDriver Driver
      {
         get;
         set;
      }

      /// <summary>
      /// Gets descriptor.
      /// </summary>
      DatabaseDescriptor Descriptor
      {
         get;
      }

      /// <summary>
      /// Gets connected flag.
      /// </summary>
      bool Connected
      {
         get;
      }

      /// <summary>
      /// Gets/Sets reconnecting flag.
      /// </summary>
      bool Reconnecting
      {
         get;
         set;
      }

      /// <summary>
      /// Gets report language dependency flag.
      /// </summary>
      bool ReportLanguageDependant
      {
         get;
      }

      /// <summary>
      /// Gets connection string.
      /// </summary>
      string ConnectionString
      {
         get;
      }

      /// <summary>
      /// Gets secure connection string.
      /// </summary>
      string SecureConnectionString
      {
         get;
      }

      /// <summary>
      /// Gets db provider name
      /// </summary>
      string DBProviderName
      {
         get;
      }

      /// <summary>
      /// Gets/Sets servername
      /// </summary>
      string ServerName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets database name
      /// </summary>
      string DatabaseName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets list of servers provided by a GetServers driver method.
      /// </summary>
      List<string> Servers { get; }

      /// <summary>
      /// Gets list of catalogs provided by a GetCatalog driver method.
      /// </summary>
      List<CatalogDescriptor> CatalogNames
      {
         get;
      }

      /// <summary>
      /// Gets olap subsystem.
      /// </summary>
      IOlapSubSystem Parent
      {
         // Declared with the same name as ICube.Parent but typed as the OLAP subsystem.
         get;
      }

      /// <summary>
      /// Gets capabilities.
      /// </summary>
      IDatabaseAliasCapabilities Capabilities
      {
         get;
      }

      /// <summary>
      /// Gets settings.
      /// </summary>
      IDatabaseAliasSettings Settings
      {
         get;
      }

      /// <summary>
      /// Gets default user settings.
      /// </summary>
      IDatabaseAliasUserSettings DefaultUserSettings
      {
         get;
      }

      /// <summary>
      /// Gets current user settings.
      /// </summary>
      IDatabaseAliasUserSettings CurrentUserSettings
      {
         get;
      }

      /// <summary>
      /// Connects alias.
      /// </summary>
      bool Login();
      /// <summary>
      /// Overload taking explicit credentials together with flags that control whether the login
      /// name and the password are kept.
      /// </summary>
      bool Login(int iAuthentication, string sLogin, bool bSaveLogin, string sPassword, bool bSavePassword);

      /// <summary>
      /// Disconnects alias.
      /// </summary>
      bool Logout();

      /// <summary>
      /// Tests connection to the database.
      /// </summary>
      bool TestConnection();

      /// <summary>
      /// Modifies current user settings.
      /// </summary>
      bool ModifyCurrentUserSettings(ref object[] arguments, bool bEditing, int displayPH);

      /// <summary>
      /// Logging in event.
      /// </summary>
      event EventHandler<DatabaseAliasLoggingInEventArgs> LoggingIn;

      /// <summary>
      /// Log in event.
      /// </summary>
      event EventHandler<DatabaseAliasLoggedInEventArgs> LoggedIn;

      /// <summary>
      /// Log in event.
      /// </summary>
      event EventHandler<DatabaseAliasLoggedInFailedEventArgs> LoggedInFailed;

      /// <summary>
      /// Logging out.
      /// </summary>
      event EventHandler<DatabaseAliasLoggingOutEventArgs> LoggingOut;

      /// <summary>
      /// Logged out.
      /// </summary>
      event EventHandler<EventArgs> LoggedOut;
   }
}
