// Stand-in for ODP.NET's OracleCommand, OracleParameter and OracleParameterCollection. A command runs only on an
// open connection, and the stand-in's connections never open, so executing one fails as on a closed connection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public sealed class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection _parameters = new OracleParameterCollection();

        public bool BindByName { get; set; }

        public OracleCommand() : this(null, null)
        {
        }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public new OracleConnection Connection { get; set; }

        public new OracleTransaction Transaction { get; set; }

        public new OracleParameterCollection Parameters
        {
            get { return _parameters; }
        }

        /// <summary>How much of a LONG value a fetch reads; -1 reads it whole.</summary>
        public int InitialLONGFetchSize { get; set; }

        /// <summary>How much of a LOB value a fetch reads; -1 reads it whole.</summary>
        public int InitialLOBFetchSize { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OracleConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (OracleTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
            throw OracleConnection.NotOpen();
        }

        public override int ExecuteNonQuery()
        {
            throw OracleConnection.NotOpen();
        }

        public override object ExecuteScalar()
        {
            throw OracleConnection.NotOpen();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            throw OracleConnection.NotOpen();
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OracleParameter();
        }
    }

    public sealed class OracleParameter : DbParameter, IDisposable
    {
        public OracleParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public OracleParameter(string parameterName, object value)
            : this()
        {
            ParameterName = parameterName;
            // ODP.NET infers OracleDbType and DbType from the value's type. This stub sets
            // neither, so both keep their defaults.
            Value = value;
        }

        public OracleParameter(string parameterName, OracleDbType oracleDbType)
            : this()
        {
            ParameterName = parameterName;
            OracleDbType = oracleDbType;
        }

        public OracleParameter(string parameterName, OracleDbType oracleDbType, int size)
            : this(parameterName, oracleDbType)
        {
            Size = size;
        }

        public OracleParameter(string parameterName, OracleDbType oracleDbType, ParameterDirection direction)
            : this(parameterName, oracleDbType)
        {
            Direction = direction;
        }

        public OracleParameter(string parameterName, OracleDbType oracleDbType, object value, ParameterDirection direction)
            : this(parameterName, oracleDbType, direction)
        {
            Value = value;
        }

        public OracleDbType OracleDbType { get; set; }

        public override DbType DbType { get; set; }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = default(DbType);
        }

        /// <summary>The stand-in holds no buffers of the client to release.</summary>
        public void Dispose()
        {
        }
    }

    public sealed class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> _items = new List<OracleParameter>();

        public override int Count
        {
            get { return _items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)_items).SyncRoot; }
        }

        public new OracleParameter this[int index]
        {
            get { return _items[index]; }
        }

        public new OracleParameter this[string parameterName]
        {
            get { return _items[IndexOf(parameterName)]; }
        }

        public OracleParameter Add(OracleParameter parameter)
        {
            _items.Add(parameter);
            return parameter;
        }

        public OracleParameter Add(string parameterName, object value)
        {
            return Add(new OracleParameter(parameterName, value));
        }

        public OracleParameter Add(string parameterName, OracleDbType oracleDbType)
        {
            return Add(new OracleParameter(parameterName, oracleDbType));
        }

        public OracleParameter Add(string parameterName, OracleDbType oracleDbType, int size)
        {
            return Add(new OracleParameter(parameterName, oracleDbType, size));
        }

        public override int Add(object value)
        {
            _items.Add((OracleParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return _items.IndexOf(value as OracleParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, (OracleParameter)value);
        }

        public override void Remove(object value)
        {
            _items.Remove((OracleParameter)value);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return _items[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = (OracleParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            SetParameter(IndexOf(parameterName), value);
        }
    }
}
