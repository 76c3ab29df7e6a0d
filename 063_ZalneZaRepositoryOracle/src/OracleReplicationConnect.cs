/*
 * Implements the Oracle side of replication. It builds Oracle data adapters and command builders
 * over the connector's connection, draws row ids from Oracle sequences and supplies default values
 * for non-null columns. It also runs the sequence-initialising and semantic-update stored
 * procedures. Commands come from the base class's CreateCommand and are disposed after each call.
 * Operations with no Oracle counterpart (identity insert, audit import markers, past row ids,
 * administration protocol) do nothing or return the fixed values -1 and false.
 */
using System;
using System.Data;

using Oracle.DataAccess.Client;

using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Connector;


namespace ZalneZa.Repository.Oracle
{
	internal sealed class OracleReplicationConnect : ReplicationConnectionBase, IReplicationConnect
	{
		public OracleReplicationConnect(DatabaseConnector databaseConnector, IDisposable connectionLock)
			: base(databaseConnector, connectionLock)
		{ }


		#region IReplicationConnect Members

		public void AllowIdentityInsert(string tableName)
		{
			// Not supported for Oracle.
		}

		public void DisallowIdentityInsert(string tableName)
		{
			// Not supported for Oracle.
		}

		public ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter)
		{
			// The check compares exact runtime types, so an adapter of any other type, including
			// an OracleDataAdapter subclass, is rejected before the cast below.
			if (handledAdapter.UnderlyingObject.GetType() != typeof (OracleDataAdapter))
			{
				throw new ReplicationInvalidDataAdapterTypeException(GetType());
			}
			return new OracleCommandBuilderProxy((OracleDataAdapter) handledAdapter.UnderlyingObject);
		}

		#endregion




		#region IRepositoryObject Members

		public ProviderType Type
		{
			get { return ProviderType.Oracle; }
		}

		#endregion




		#region IReplication Members

		public IDataAdapterProxy GetDataAdapter(string selectCommand)
		{
			// The as-cast passes null when the connector's connection is not an OracleConnection,
			// and the base class's command timeout is handed to the adapter.
			return new OracleDataAdapterProxy(selectCommand, Connector.Connection as OracleConnection, GetCommandTimeout());
		}

		public void UpdateSequences()
		{
			using (DatabaseCommand command = CreateCommand("SFINITSEQUENCES", CommandType.StoredProcedure))
			{
				command.ExecuteNonQuery();
			}
		}

		public long StartAuditExStartImport()
		{
			// Not supported for Oracle.
			return -1;
		}

		public void EndAuditExImport(long lastId)
		{
			// Not supported for Oracle.
		}

		public long GetNextAuditExRowId(long lastId)
		{
			// The returned id comes only from the QSAUDITEX sequence; lastId plays no part in it.
			using (DatabaseCommand command = CreateCommand("select QSAUDITEX.NEXTVAL from DUAL", CommandType.Text))
			{
				return Convert.ToInt64(command.ExecuteScalar());
			}
		}

		public long GetPostRowId(string tableName)
		{
			string sequenceName;
			// Resolves the sequence by matching the upper-cased argument against either the Name
			// or NameH column. The stored Name, not the argument, forms the sequence name:
			// argument "orders" matching a row with NameH "ORDERS" and Name "Ord" uses QORD.
			using (DatabaseCommand command = CreateCommand("select Name from sTable where (Upper(Name)=:pName) or (Upper(NameH)=:pNameH)", CommandType.Text))
			{
				command.Parameters.Add(new OracleParameter("pName", OracleDbType.Varchar2) { Value = tableName.ToUpper() });
				command.Parameters.Add(new OracleParameter("pNameH", OracleDbType.Varchar2) { Value = tableName.ToUpper() });
				sequenceName = (string) command.ExecuteScalar();
			}

			using (DatabaseCommand command = CreateCommand(String.Format("select Q{0}.NEXTVAL from DUAL", sequenceName.ToUpper()), CommandType.Text))
			{
				return Convert.ToInt64(command.ExecuteScalar());
			}
		}

		public bool GetPastRowId(ref long id)
		{
			// Not supported for Oracle.
			return false;
		}

		public object GetDefaultValue(Type dataType, bool isNullable)
		{
			// Nullable columns get DBNull whatever their type. The checks below apply only to
			// non-nullable ones, and any type not listed raises a RepositoryException.
			if (isNullable)
			{
				return DBNull.Value;
			}
			if (dataType == typeof(Guid))
			{
				return Guid.NewGuid();
			}
			if (dataType == typeof(bool))
			{
				return '0';
			}
			if (dataType == typeof(string))
			{
				return String.Empty;
			}
			// All integer widths and decimal get a boxed Int32 zero, so typeof(long) yields an
			// int, not a long.
			if (dataType == typeof(Int16) || dataType == typeof(Int32) || dataType == typeof(Int64))
			{
				return (Int32)0;
			}
			if(dataType == typeof(decimal))
			{
				return (Int32)0;
			}
			if (dataType == typeof (float) || dataType == typeof(double))
			{
				return (Double)0;
			}
			if (dataType == typeof(DateTime))
			{
				return DateTime.Now;
			}
			throw new RepositoryException(GetType(), "Cannot get default value for '{0}' data type.", dataType);
		}

		public void ProtocolAdministrationAction(ObjectId userId, string actionGroup, string module, string actionDescription)
		{
			// Not supported for Oracle.
		}

		public void PerformSemanticChanges(string originalVersion, ObjectId projectId = null)
		{
			using (var command = CreateCommand("dwSemanticUpdate.SemanticUpdate", CommandType.StoredProcedure))
			{
				command.Parameters.Add(new OracleParameter("pOriginalVersion", OracleDbType.Varchar2, 50)
				{
					Direction = ParameterDirection.Input,
					Value = originalVersion
				});

				// pParams carries the project id as text, or DBNull when projectId is null or
				// empty.
				command.Parameters.Add(new OracleParameter("pParams", OracleDbType.Varchar2, 200)
				{
					Direction = ParameterDirection.Input,
                    Value = ObjectId.IsNullOrEmpty(projectId) ? (object)DBNull.Value : projectId.ToString()
				});

                command.ExecuteNonQuery();
			}
		}

		#endregion
	}
}
