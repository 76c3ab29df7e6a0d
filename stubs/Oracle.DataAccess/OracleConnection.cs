// Stand-in for ODP.NET's OracleConnection and the objects only an open connection hands out. No Oracle client or
// server is on these machines: Open fails as a refused connection does (ORA-12541), so a connection stays closed,
// and transactions, readers, cursors, LOBs and session data are never made.
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public sealed class OracleConnection : DbConnection
    {
        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
                object dataSource;
                return builder.TryGetValue("Data Source", out dataSource) ? (string)dataSource : string.Empty;
            }
        }

        public override string ServerVersion
        {
            get { throw NotOpen(); }
        }

        public override ConnectionState State
        {
            get { return ConnectionState.Closed; }
        }

        /// <summary>Nothing is pooled, since no connection ever opens.</summary>
        public static void ClearAllPools()
        {
        }

        public override void Open()
        {
            // DataSource parses ConnectionString first, so a malformed string throws
            // ArgumentException from DbConnectionStringBuilder rather than this OracleException.
            throw new OracleException(12541, "ORA-12541: TNS:no listener", DataSource);
        }

        public override void Close()
        {
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw NotOpen();
        }

        public new OracleTransaction BeginTransaction()
        {
            throw NotOpen();
        }

        public OracleGlobalization GetSessionInfo()
        {
            throw NotOpen();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw NotOpen();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleCommand(null, this);
        }

        internal static InvalidOperationException NotOpen()
        {
            return new InvalidOperationException("Connection must be open for this operation");
        }
    }

    public abstract class OracleTransaction : DbTransaction
    {
    }

    public abstract class OracleDataReader : DbDataReader
    {
    }

    public abstract class OracleGlobalization : IDisposable
    {
        public abstract string Language { get; }

        public abstract void Dispose();
    }
}

namespace Oracle.DataAccess.Types
{
    using System.IO;
    using Oracle.DataAccess.Client;

    public abstract class OracleRefCursor
    {
        public abstract bool IsNull { get; }

        public abstract OracleDataReader GetDataReader();
    }

    public abstract class OracleBlob : Stream
    {
    }

    public abstract class OracleClob
    {
        public abstract bool IsNull { get; }

        public abstract string Value { get; }
    }
}
