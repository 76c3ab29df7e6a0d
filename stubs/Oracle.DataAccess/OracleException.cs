// Stand-in for ODP.NET's OracleException, OracleError and OracleErrorCollection: an error of the Oracle client or server by number.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public sealed class OracleException : DbException
    {
        internal OracleException(int number, string message, string dataSource)
            : base(message)
        {
            Errors = new OracleErrorCollection(new List<OracleError> { new OracleError(number, message, dataSource, string.Empty) });
        }

        public OracleErrorCollection Errors { get; private set; }

        /// <summary>The number of the first error.</summary>
        public int Number
        {
            get { return Errors[0].Number; }
        }

        /// <summary>The stored procedure of the first error, empty when it came from none.</summary>
        public string Procedure
        {
            get { return Errors[0].Procedure; }
        }
    }

    public sealed class OracleErrorCollection : ReadOnlyCollection<OracleError>
    {
        internal OracleErrorCollection(IList<OracleError> errors)
            : base(errors)
        {
        }
    }

    public sealed class OracleError
    {
        internal OracleError(int number, string message, string source, string procedure)
        {
            Number = number;
            Message = message;
            Source = source;
            Procedure = procedure;
        }

        public int Number { get; private set; }

        public string Message { get; private set; }

        public string Source { get; private set; }

        public string Procedure { get; private set; }
    }
}
