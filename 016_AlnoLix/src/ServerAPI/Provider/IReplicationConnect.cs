using System;
using System.Data;
using AlnoLix.Tools.Configuration;
namespace AlnoLix.ServerAPI.Provider
{
	/// <summary>
	/// IReplicationConnect,
	/// A thin wrapper around the underlying database functionality.
	/// This interface shall be used to implement a new provider.
	/// </summary>
	public interface IReplicationConnect : IDatabaseProtocol, IDatabaseCreateExtended, IDisposable
	{
		/// <summary>
		/// Init,
		/// Initialices the underlying database functionality.
		/// </summary>
		void Init(string connectString);

		/// <summary>
		/// Init,
		/// Initialices the underlying database functionality.
		/// </summary>
		void Init(IDbConnection conn);

		/// <summary>
		/// Shows whether Init produced a working connection.
		/// </summary>
		bool IsValid{ get;}

		/// <summary>
		/// BeginTransaction,
		/// Initialices a new transaction, throws exception if nested.
		/// </summary>
		void BeginTransaction();

		/// <summary>
		/// CommitTransaction,
		/// Commits a transaction.
		/// </summary>
		void CommitTransaction();

		/// <summary>
		/// RollbackTransaction,
		/// Rollbacks a transaction.
		/// </summary>
		void RollbackTransaction();

		/// <summary>
		/// Signals if a transaction was initialized.
		/// </summary>
		bool InTransaction{get;}

		/// <summary>
		/// The connection object used internaly, is closed if not used in the future.
		/// </summary>
		IDbConnection Connection{get;}

		/// <summary>
		/// CreateCommand,
		/// Creates a IDbCommand.
		/// </summary>
		/// <returns>IDbCommand</returns>
		IDbCommand CreateCommand();

		DatabaseProviderType Type{get;}      

        /// <summary>
        /// The caller must dispose the adapter.
        /// </summary>
        IDataAdapterProxy GetDataAdapter(string selectCommand);
		ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter);
		/// <summary>
		/// Must be paired with DisallowIdentityInsert on the same table once the explicit-key
		/// inserts are done.
		/// </summary>
		void AllowIdentityInsert(string tableName);
		void DisallowIdentityInsert(string tableName);
		/// <summary>
		/// Updates indentity sequences if necessary.
		/// Actually only for dataobject sequences
		/// To call after import of legacy data
		/// </summary>
		void UpdateSequences();
		/// <summary>
		/// Passes a row ID in and out by ref. The bool result reports success.
		/// </summary>
		bool GetPostRowID(string tableName, ref long id);
		bool GetPastRowID(ref long id);
		int GetCommandTimeout();
	}
}
