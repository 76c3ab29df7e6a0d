using System;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Database.SqlServer
{
    sealed class SqlDatabaseGlobals : DatabaseGlobals
    {
        public override string TimestampCommand()
        {
            return "GETUTCDATE()";
        }

        public override string AddParameterMark(string parameterName)
        {
            // SqlClient binds named parameters with an at-sign prefix, so "id" becomes "@id".
            return "@" + parameterName;
        }

        public override string ConvertDateTime(DateTime value)
        {
            // Style 120 reads the literal as yyyy-mm-dd hh:mi:ss, whatever the session's language.
            return string.Format("CONVERT(datetime, '{0}', 120)", value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
