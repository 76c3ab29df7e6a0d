/*
 * Supplies the SQL Server objects for the IDBProvider contract: connections, data adapters,
 * command builders, the SQL string helper and an operator. No state is kept between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolviTix.Common
{
	class SqlServerDBProvider : IDBProvider
	{
		public SupportedProviders GetProvider
		{
			get
			{
				return SupportedProviders.SqlServer;
			}
		}

		/// <summary>
		/// The hard cast throws InvalidCastException unless conn is a SqlConnection.
		/// </summary>
		public IDbDataAdapter CreateDataAdapter(string selectCommand, IDbConnection conn)
		{
			return new SqlDataAdapter(selectCommand,(SqlConnection)conn);
		}

		public IDbConnection CreateConnection(string connectString)
		{
			return new SqlConnection(connectString);
		}

		public ICommandBuilderProxy CreateCommandBuilder(IDbDataAdapter da)
		{
			// The da argument must be a SqlDataAdapter, such as one returned by CreateDataAdapter,
			// or the cast throws.
			return new SqlCommandBuilderProxy((SqlDataAdapter)da);
		}

		public int MaxVarcharLength
		{
			get
			{
				return 4000;
			}
		}

		public SqlStringHelper GetSqlStringHelper()
		{
			return new SqlServerSqlStringHelper();
		}

		public IDBOperations CreateOperator(IDbConnection conn)
		{
			SqlConnection sqlCn;
			// A null conn throws NullReferenceException here. IsAssignableFrom also accepts
			// subclasses of SqlConnection.
			if(typeof(System.Data.SqlClient.SqlConnection).IsAssignableFrom(conn.GetType()))
			{
				sqlCn = (SqlConnection)conn;
			}
			else
			{
				throw new ArgumentException(T.PMC("Given connection is not a sql server connection."), "conn");
			}
			return new SQLServerOperator(sqlCn);
		}

        /// <summary>
        /// The body is empty, so for SQL Server connections this call has no effect.
        /// </summary>
        public void SynchronizeConnections(IDbConnection conn)
        {

        }
    }
}
