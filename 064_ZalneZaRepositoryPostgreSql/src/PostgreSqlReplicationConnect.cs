/*
 * Provides the PostgreSQL side of a replication connection on top of the shared connection base,
 * which supplies the connector, command creation and the command timeout. It creates data adapter
 * and command builder proxies bound to the connector's Npgsql connection, draws new row ids from
 * PostgreSQL sequences, and picks default values for non-null columns. It also runs the stored
 * procedures for sequence reinitialisation and semantic updates. Several interface members return
 * fixed values or have empty bodies for this provider.
 */
using System;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Common.Database.Connection;
using Npgsql;
using ZalneZa.Common.Database.Commands;
using System.Transactions;


namespace ZalneZa.Repository.PostgreSql
{
    sealed class PostgreSqlReplicationConnect : ReplicationConnectionBase, IReplicationConnect
    {
        public PostgreSqlReplicationConnect(DatabaseConnector databaseConnector, IDisposable connectionLock)
            : base(databaseConnector, connectionLock)
        { }

        public ProviderType Type
        {
            get { return ProviderType.PostgreSql; }
        }

        public void AllowIdentityInsert(string tableName) { }

        public void DisallowIdentityInsert(string tableName) { }

        public ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter)
        {
            // The exact type comparison accepts only an adapter whose underlying object is an
            // NpgsqlDataAdapter, as the proxies from GetDataAdapter hold, and rejects subclasses
            // as well as other providers.
            if (handledAdapter.UnderlyingObject.GetType() != typeof(NpgsqlDataAdapter))
            {
                throw new ReplicationInvalidDataAdapterTypeException(this.GetType());
            }
            return new PostgreSqlCommandBuilderProxy((NpgsqlDataAdapter)handledAdapter.UnderlyingObject);
        }

        public IDataAdapterProxy GetDataAdapter(string selectCommand)
        {
            // The adapter runs on the connector's shared connection with the timeout from the base
            // class.
            return new PostgreSqlDataAdapterProxy(selectCommand, Connector.Connection as NpgsqlConnection, GetCommandTimeout());
        }

        public void UpdateSequences()
        {
            using (var command = CreateCommand("sf_reinit_sequences", CommandType.StoredProcedure))
            {
                command.ExecuteNonQuery();
            }
        }

        public long StartAuditExStartImport()
        {
            return -1;
        }

        public void EndAuditExImport(long lastId)
        {

        }

        public long GetNextAuditExRowId(long lastId)
        {
            // Each call consumes one value of the audit sequence; PostgreSQL does not roll back
            // nextval, so ids stay unique even if the caller's transaction is abandoned.
            using (var command = CreateCommand("select nextval('sauditex_idauditex_seq')", CommandType.Text))
            {
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Works in two steps. It finds the catalogue row whose name or nameh matches the table
        /// name ignoring case, then draws from the sequence named "q" plus that name in lower case.
        /// For example, "Orders" is sent as "orders"; a matching name "ORDERS" leads to
        /// nextval('qorders').
        /// </summary>
        public long GetPostRowId(string tableName)
        {
            string qname;
            using (var command = CreateCommand("select name from stable where (lower(name)=:p_name) or (lower(nameh)=:p_name)", CommandType.Text))
            {
                // One parameter binds both :p_name placeholders in the query.
                command.Parameters.Add(new NpgsqlParameter("p_name", NpgsqlTypes.NpgsqlDbType.Varchar) { Direction = ParameterDirection.Input, Value = tableName.ToLower() });
                var tmp = command.ExecuteScalar();
                qname = (string)tmp;
            }
            using (var command = CreateCommand(string.Format("select nextval('q{0}')", qname.ToLower()), CommandType.Text))
            {
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        public bool GetPastRowId(ref long id)
        {
            return false;
        }

        public object GetDefaultValue(Type dataType, bool isNullable)
        {
            // A nullable column always gets DBNull, whatever its type.
            if (isNullable)
            {
                return DBNull.Value;
            }

            if (dataType == typeof(Guid))
            {
                // Each call returns a new Guid, so two rows defaulted this way never share a key.
                return Guid.NewGuid();
            }
            if (dataType == typeof(bool))
            {
                return false;
            }
            if (dataType == typeof(string))
            {
                return String.Empty;
            }
            if (dataType == typeof(short) || dataType == typeof(int) || dataType == typeof(long))
            {
                return 0;
            }
            if (dataType == typeof(decimal))
            {
                return 0;
            }
            if (dataType == typeof(float) || dataType == typeof(double))
            {
                return 0.0;
            }
            if (dataType == typeof(DateTime))
            {
                // The default is the local current time at the moment of the call.
                return DateTime.Now;
            }

            // Any type not listed above ends here, with the type named in the message.
            throw new RepositoryException(this.GetType(), "Cannot get default value for '{0}' data type.", dataType);
        }

        public void ProtocolAdministrationAction(ObjectId userId, string actionGroup, string module, string actionDescription)
        {
        }

        public void PerformSemanticChanges(string originalVersion, ObjectId projectId = null)
        {
            using (var command = CreateCommand("semupd_perform", CommandType.StoredProcedure))
            {
                command.Parameters.Add(new NpgsqlParameter("p_original_version", NpgsqlTypes.NpgsqlDbType.Varchar, 50) { Direction = ParameterDirection.Input, Value = originalVersion });
                // A null or empty project id is sent as DBNull; otherwise its string form is sent.
                command.Parameters.Add(new NpgsqlParameter("p_params", NpgsqlTypes.NpgsqlDbType.Varchar, 200) { Direction = ParameterDirection.Input, Value = ObjectId.IsNullOrEmpty(projectId) ? DBNull.Value : projectId.ToString() });
                command.ExecuteNonQuery();
            }
        }
    }
}
