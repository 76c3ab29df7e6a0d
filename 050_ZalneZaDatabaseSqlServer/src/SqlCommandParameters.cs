/*
 * Adapts a SqlParameterCollection to ICommandParameters. Shared code can then count, index, add
 * and enumerate parameters as DbParameter without knowing the SQL Server types.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Database.SqlServer
{
    sealed class SqlCommandParameters : ICommandParameters
    {
        private readonly SqlParameterCollection _parameterCollection;

        public SqlCommandParameters(DbParameterCollection parameterCollection)
        {
            // The cast throws InvalidCastException when another provider's collection is passed
            // in, so this wrapper works only on SQL Server parameter collections.
            _parameterCollection = (SqlParameterCollection)parameterCollection;
        }

        public int Count { get { return _parameterCollection.Count; } }

        public DbParameter this[int index] { get { return _parameterCollection[index]; } }

        public DbParameter Add(DbParameter parameter)
        {
            var sqlParameter = parameter as SqlParameter;
            // A parameter from another provider is not added. It returns null instead of throwing,
            // so callers must check the result.
            return sqlParameter != null ? _parameterCollection.Add(sqlParameter) : null;
        }

        public DbParameter AddWithValue(string name, object value)
        {
            return _parameterCollection.AddWithValue(name, value);
        }

        public IEnumerator<DbParameter> GetEnumerator()
        {
            // Cast wraps the collection's non-generic enumerator and yields each element as
            // DbParameter.
            return _parameterCollection.Cast<DbParameter>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
