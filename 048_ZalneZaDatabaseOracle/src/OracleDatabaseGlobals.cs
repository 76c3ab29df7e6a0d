namespace ZalneZa.Database.Oracle
{
    using System;

    using ZalneZa.Common.Database.Common;

    internal sealed class OracleDatabaseGlobals : DatabaseGlobals
    {
        public override string TimestampCommand()
        {
            // The expression is returned as plain text, and the server must be able to resolve
            // it.
            return "SYS_EXTRACT_UTC(SYSTIMESTAMP)";
        }

        public override string AddParameterMark(string parameterName)
        {
            // ODP.NET binds named parameters with a colon prefix, so "id" becomes ":id".
            return ":" + parameterName;
        }

        public override string ConvertDateTime(DateTime value)
        {
            // Formats as a literal with no fractional seconds; 2020-03-05 14:07:09.500 becomes
            // to_date('2020-03-05 14:07:09', 'YYYY-MM-DD HH24:MI:SS').
            return string.Format("to_date('{0}', 'YYYY-MM-DD HH24:MI:SS')", value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
