using System;

namespace ZalneZa.Common.Console.Common
{
    /// <summary>
    /// Utility class to escape connection string elements.
    /// 'Name=value' pairs in the connection strings are separated by  ';'  so in order to have
    /// those in the value, text must be quoted and quotes must be escaped.
    /// Return values are to be ssigned to the secure string buffer.
    /// Since OLEDB does not recognize the escaping, it should only be applied when processing downward
    /// (when buildingthe connection string) and the opposite should apply when scrubbing the string
    /// i.e. removing sensitive data before logging.
    /// </summary>
    public static class ConnectionStringEscaper
    {
        /// <summary>
        /// Wraps values that contain quote characters or ';' in double quotes, then doubles every
        /// '='; for example a=b;c becomes "a==b;c".
        /// </summary>
        public static string Escape(string connStr)
        {
            string escaped = connStr;
            string res = escaped.IndexOfAny(new[] { '\'', '"', ';' }) > -1 ? string.Format("\"{0}\"", escaped.Replace("\"", "\"\"")) : escaped;
            res = res.Replace("=", "==");
            return res;
        }
    }
}
