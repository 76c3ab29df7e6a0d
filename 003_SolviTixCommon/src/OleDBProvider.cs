/*
 * Implements the IDBProvider contract, with its members grouped in one region, but every member,
 * including the GetProvider and MaxVarcharLength getters, throws a plain System.Exception when it
 * is called. No state is held. A caller that chooses this provider therefore fails on its first
 * use of any member, whether it asks for the provider kind, a connection, an adapter or an
 * operator.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using SolviTix.Common;


namespace SolviTix.Common
{
	class OleDBProvider : IDBProvider
	{
		#region IDBProvider Members
		public SupportedProviders GetProvider
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public IDbDataAdapter CreateDataAdapter(string selectCommand, IDbConnection conn)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public IDbConnection CreateConnection(string connectString)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public ICommandBuilderProxy CreateCommandBuilder(IDbDataAdapter da)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int MaxVarcharLength
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public SqlStringHelper GetSqlStringHelper()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public IDBOperations CreateOperator(IDbConnection conn)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        public void SynchronizeConnections(IDbConnection conn)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
