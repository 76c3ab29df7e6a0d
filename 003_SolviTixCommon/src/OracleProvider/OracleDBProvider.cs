/*
 * Supplies the Oracle versions of the objects the shared data layer works through: ODP.NET
 * connections and data adapters, a command builder wrapped behind ICommandBuilderProxy, the Oracle
 * SQL syntax helper, and an operator bound to one connection. Each factory method returns a new
 * object, so the provider itself holds no state between calls.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;

namespace SolviTix.Common
{
	/// <summary>
	/// The Oracle provider that DbHandler creates by name (DbHandler.ORACLE_OBJECTWRAPPER) for Oracle
	/// connect strings: ODP.NET connections, adapters and command builders, Oracle syntax and the
	/// OracleOperator.
	/// </summary>
	class OracleDBProvider : IDBProvider
	{
		public SupportedProviders GetProvider
		{
			get
			{
				return SupportedProviders.Oracle;
			}
		}

		public IDbDataAdapter CreateDataAdapter(string selectCommand, IDbConnection conn)
		{
			// Casts the connection directly, so a non-Oracle connection fails here with an
			// InvalidCastException. CreateOperator instead checks with as and throws an
			// ArgumentException.
			return new OracleDataAdapter(selectCommand, (OracleConnection)conn);
		}

		public IDbConnection CreateConnection(string connectString)
		{
			return new OracleConnection(connectString);
		}

		public ICommandBuilderProxy CreateCommandBuilder(IDbDataAdapter da)
		{
			return new OracleCommandBuilderProxy((OracleDataAdapter)da);
		}

		/// <summary>The longest NVARCHAR2 in characters.</summary>
		public int MaxVarcharLength
		{
			get
			{
				return 2000;
			}
		}

		public SqlStringHelper GetSqlStringHelper()
		{
			return new OracleSqlStringHelper();
		}

		public IDBOperations CreateOperator(IDbConnection conn)
		{
			OracleConnection oraCn = conn as OracleConnection;
			if (oraCn == null)
			{
				throw new ArgumentException(T.PMC("Given connection is not an oracle connection."), "conn");
			}
			return new OracleOperator(oraCn);
		}

		public void SynchronizeConnections(IDbConnection conn)
		{
		}
	}

	/// <summary>
	/// Wraps an OracleCommandBuilder behind ICommandBuilderProxy.
	/// </summary>
	internal class OracleCommandBuilderProxy : ICommandBuilderProxy
	{
		private OracleCommandBuilder m_cmdBuild;

		public OracleCommandBuilderProxy(OracleDataAdapter da)
		{
			// The builder derives its insert, update and delete commands from the adapter's select
			// command; call RefreshSchema after that select changes so the commands are generated
			// again.
			m_cmdBuild = new OracleCommandBuilder(da);
		}

		public IDbDataAdapter DataAdapter
		{
			set { m_cmdBuild.DataAdapter = (OracleDataAdapter)value; }
			get { return (IDbDataAdapter)m_cmdBuild.DataAdapter; }
		}

		public void RefreshSchema()
		{
			m_cmdBuild.RefreshSchema();
		}

		public IDbCommand GetDeleteCommand()
		{
			return m_cmdBuild.GetDeleteCommand();
		}

		public IDbCommand GetInsertCommand()
		{
			return m_cmdBuild.GetInsertCommand();
		}

		public IDbCommand GetUpdateCommand()
		{
			return m_cmdBuild.GetUpdateCommand();
		}

		public String QuotePrefix
		{
			get { return m_cmdBuild.QuotePrefix; }
			set { m_cmdBuild.QuotePrefix = value; }
		}

		public String QuoteSuffix
		{
			get { return m_cmdBuild.QuoteSuffix; }
			set { m_cmdBuild.QuoteSuffix = value; }
		}

		public void Dispose()
		{
			// Disposes only the wrapped OracleCommandBuilder; the adapter passed to the
			// constructor is not disposed here.
			m_cmdBuild.Dispose();
		}
	}
}
