/*
 * Wraps a command's Oracle parameter collection behind ICommandParameters, so shared command code
 * can count, index, add and enumerate parameters while every stored item stays an OracleParameter.
 */
namespace ZalneZa.Database.Oracle
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;

    using global::Oracle.DataAccess.Client;

    using ZalneZa.Common.Database.Common;

    internal sealed class OracleCommandParameters : ICommandParameters
    {
        private readonly OracleParameterCollection _parameterCollection;

        public OracleCommandParameters(DbParameterCollection parametersCollection)
        {
            // The cast throws InvalidCastException unless the collection belongs to an Oracle
            // command, so only Oracle commands can be wrapped.
            _parameterCollection = (OracleParameterCollection)parametersCollection;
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
            var oracleParameter = parameter as OracleParameter;
            // A parameter that is not an OracleParameter is not added; the caller gets null back
            // and Count does not change.
            return oracleParameter != null ? _parameterCollection.Add(oracleParameter) : null;
        }

        public DbParameter AddWithValue(string name, object value)
        {
            // Booleans are sent as a single character, so true becomes '1' and false becomes '0'.
            if (value is bool)
            {
                return _parameterCollection.Add(name, (bool)value ? '1' : '0');
            }

            return _parameterCollection.Add(name, value);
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
