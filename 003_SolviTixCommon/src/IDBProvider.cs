using System;
using System.Data;

namespace SolviTix.Common
{
	/// <summary>
	/// The database products a DbHandler has a provider for.
	/// </summary>
	public enum SupportedProviders
	{
		SqlServer,
		Oracle
	}

	/// <summary>
	/// What a database product gives a DbHandler: its connections, adapters, command builders, SQL
	/// syntax and schema operator.
	/// </summary>
	public interface IDBProvider
	{
		SupportedProviders GetProvider { get; }

		IDbDataAdapter CreateDataAdapter(string selectCommand, IDbConnection conn);

		IDbConnection CreateConnection(string connectString);

		ICommandBuilderProxy CreateCommandBuilder(IDbDataAdapter da);

		int MaxVarcharLength { get; }

		SqlStringHelper GetSqlStringHelper();

		IDBOperations CreateOperator(IDbConnection conn);

		void SynchronizeConnections(IDbConnection conn);
	}

	/// <summary>
	/// Schema changes on one connection: fields, keys, indices and relations.
	/// </summary>
	public interface IDBOperations
	{
		void Resize(string tableName, string fieldName, string newName, string dataType, bool keepValues, bool allowNulls, bool silentChange);

		void Delete(string table, string fieldName);

		void DropAllFieldKeys(string table, string fieldName);

		void DropAllFieldIndices(string table, string fieldName);

		void DropAllFieldRelations(string table, string fieldName);

		void DropRelations(string table);

		void DropForeignRelations(string table);

		void CreateRelation(string table, string relatedTable, string[] fields, string[] relatedFields, bool hasTrigger, bool cascadeUpdate, bool cascadeDelete);

		void DropIndices(string table);
	}

	/// <summary>
	/// A provider's command builder: the insert, update and delete commands of an adapter's select.
	/// </summary>
	public interface ICommandBuilderProxy : IDisposable
	{
		IDbDataAdapter DataAdapter { get; set; }

		void RefreshSchema();

		IDbCommand GetDeleteCommand();

		IDbCommand GetInsertCommand();

		IDbCommand GetUpdateCommand();

		String QuotePrefix { get; set; }

		String QuoteSuffix { get; set; }
	}

	/// <summary>
	/// A session on a DbHandler (its engine) that hands out data adapters.
	/// </summary>
	public interface IDataSession
	{
		DbHandler Engine { get; }

		IDbDataAdapter DataAdapter(string selectCommandText);
	}

	/// <summary>
	/// A column of a table, as the statement builders name it.
	/// </summary>
	public interface IDataColumn
	{
		string TableName { get; }

		string Name { get; }
	}
}
