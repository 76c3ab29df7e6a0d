using System;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines the database alias collection interface
   /// </summary>
   public interface IDatabaseAliases : INamedRepositoryObjects<IDatabaseAlias, DatabaseAliasEventArgs>, IExportImport<IDatabaseAlias>
   {
      /// <summary>
      /// Creates and adds new AS database alias to the collection.
      /// </summary>
      IASDatabaseAlias AddAS(string name, string serverName, string databaseName, ProviderDriver driver);

      /// <summary>
      /// Creates and adds new Alea database alias to the collection.
      /// </summary>
      IAleaDatabaseAlias AddAlea(string name, string serverName, string databaseName, ProviderDriver driver);

      /// <summary>
      /// Creates and adds new TM1 database alias to the collection.
      /// </summary>
      ITM1DatabaseAlias AddTM1(string name, string serverName, string databaseName);

      /// <summary>
      /// Creates and adds new SAP database alias to the collection.
      /// </summary>
      ISapDatabaseAlias AddSAP(string name, string serverName, string databaseName);

      /// <summary>
      /// Creates and adds new MPC database alias to the collection.
      /// </summary>
      IMPCDatabaseAlias AddMPC(string name, string serverName, string databaseName, ProviderDriver driver);

      /// <summary>
      /// Creates and adds new Relational database alias to the collection.
      /// </summary>
      IRelationalDatabaseAlias AddRelational(string name, string serverName, string databaseName, ProviderDriver driver);

      /// <summary>
      /// Creates and adds new OleDbDataLink database alias to the collection.
      /// </summary>
      IDataLinkDatabaseAlias AddDatalink(string name, string serverName, string databaseName);

      /// <summary>
      /// Creates and adds new BIS database alias to the collection.
      /// </summary>
      IBISDatabaseAlias AddBIS(string name, string serverName);

      /// <summary>
      /// Gets service of the requested type.
      /// </summary>
      T Service<T>()
         where T : class;

      /// <summary>
      /// Occurs before the refresh operation.
      /// </summary>
      event EventHandler<EventArgs> Refreshing;
   }
}
