namespace SolviTix.Repository.AdminTools.Common
{
    /// <summary>
    /// Prepares a single value before it goes into a connection string.
    /// </summary>
    internal static class ConnectionStringEscaper
    {
        public static string Escape( string connStr )
        {
            var escaped = connStr;
            // A value that holds a quote or semicolon is wrapped in double quotes; a value with
            // none of them is left as it is.
            escaped = ( escaped.IndexOfAny( new[] {'\'', '"', ';'} ) > -1 ) ?
                        string.Format( "\"{0}\"", escaped.Replace( "\"", "\"\"" ) ) :
                        escaped;

            // This is special escaping for SQl because any "=" in the
            // connection string value is used as name-value delimiter.
            escaped = escaped.Replace( "=", "==" );

            return escaped;
        }
    }
}
