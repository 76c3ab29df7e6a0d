/*
 * Adapts an Npgsql parameter collection to the library's ICommandParameters interface. The
 * constructor's cast means any collection other than an NpgsqlParameterCollection fails at
 * construction with InvalidCastException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using ZalneZa.Common.Database.Common;
using Npgsql;

namespace ZalneZa.Database.PostgreSql
{
    internal sealed class PostgreCommandParameters : ICommandParameters
    {
        // ReSharper disable once InconsistentNaming
        private readonly NpgsqlParameterCollection _parameterCollection;

        public PostgreCommandParameters(DbParameterCollection parameterCollection)
        {
            _parameterCollection = (NpgsqlParameterCollection)parameterCollection;
        }

        public int Count
        {
            get { return _parameterCollection.Count; }
        }

        public DbParameter this[int index]
        {
            get { return _parameterCollection[index]; }
        }

        public DbParameter Add(DbParameter parameter)
        {
            // Parameters that are not NpgsqlParameter are not added; the method returns null
            // instead.
            var definition = parameter as NpgsqlParameter;
            if (definition != null)
            {
                return _parameterCollection.Add(definition);
            }

            return null;
        }

        public DbParameter AddWithValue(string name, object value)
        {
            // Booleans are stored as the characters '1' and '0', so true is sent as '1', not as a
            // PostgreSQL boolean.
            if (value is bool)
            {
                return _parameterCollection.AddWithValue(name, ((bool)value) ? '1' : '0');
            }

            return _parameterCollection.AddWithValue(name, value);
        }

        public IEnumerator<DbParameter> GetEnumerator()
        {
            return _parameterCollection.Cast<DbParameter>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
