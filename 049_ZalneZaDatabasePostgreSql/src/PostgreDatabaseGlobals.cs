using System;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Database.PostgreSql
{
    internal sealed class PostgreDatabaseGlobals : DatabaseGlobals
    {
        public override string TimestampCommand()
        {
            return "get_utc_date()";
        }

        public override string AddParameterMark(string parameterName)
        {
            // Parameters are marked with a colon prefix, e.g. "id" becomes ":id".
            return ":" + parameterName;
        }

        public override string ConvertDateTime(DateTime value)
        {
            // Formats with 24-hour time in the invariant culture; the value's Kind is ignored, so no
            // time-zone conversion happens.
            return string.Format("to_timestamp('{0}', 'YYYY-MM-DD HH24:MI:SS')", value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
