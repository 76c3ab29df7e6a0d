using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Script
{
    /// <summary>
    /// Class providing set of methods helpful when dealing with SQLServer scripts
    /// </summary>
    public static class SqlServerScriptHelper
    {
        /// <summary>
        /// Returns query used to check if login exists
        /// </summary>
        public static string GetDoesLoginExistsQuery(string loginName)
        {
            return string.Format("SELECT COUNT(*) From sys.syslogins WHERE name = N'{0}'", EscapeLiteral(loginName));
        }

        /// <summary>
        /// Returns a query used to create a login
        /// </summary>
        public static string GetCreateLoginQuery(string name, string password)
        {
            return string.Format("CREATE LOGIN [{0}] WITH PASSWORD=N'{1}', CHECK_POLICY=OFF;", EscapeIdentifier(name), EscapeLiteral(password));
        }

        /// <summary>
        /// Returns a query used to drop a login
        /// </summary>
        public static string GetDropLoginQuery(string loginName)
        {
            // The name goes in twice: escaped as a string for the lookup and bracket-escaped for
            // DROP LOGIN.
            return string.Format("IF EXISTS (SELECT * FROM sys.syslogins WHERE name = N'{0}') DROP LOGIN [{1}]", EscapeLiteral(loginName), EscapeIdentifier(loginName));
        }

        /// <summary>
        /// Returns a query used to create a database
        /// </summary>
        public static string GetCreateDatabaseQuery(string database, string collation)
        {
            var query = new StringBuilder();
            query.AppendFormat("CREATE DATABASE [{0}]", EscapeIdentifier(database));

            if (!string.IsNullOrEmpty(collation))
            {
                // The collation is inserted without escaping.
                query.AppendFormat(" COLLATE {0}", collation);
            }

            query.Append(";");

            return query.ToString();
        }

        /// <summary>
        /// Returns a query used to change the owner of the database
        /// </summary>
        public static string GetChangeDatabaseOwnerQuery(string database, string owner)
        {
            return string.Format("ALTER AUTHORIZATION ON DATABASE::[{0}] TO [{1}];", EscapeIdentifier(database), EscapeIdentifier(owner));
        }

        /// <summary>
        /// Returns a query returning database owner
        /// </summary>
        public static string GetDatabaseOwnerQuery(string database)
        {
            return string.Format("SELECT suser_sname(owner_sid) FROM sys.databases WHERE name = '{0}'", EscapeLiteral(database));
        }

        /// <summary>
        /// Returns a query used to drop a database
        /// </summary>
        public static string GetDropDatabaseQuery(string database)
        {
            // SINGLE_USER WITH ROLLBACK IMMEDIATE ends other sessions so the drop is not blocked
            // by open connections.
            return string.Format("ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;drop database [{0}];", EscapeIdentifier(database));
        }

        /// <summary>
        /// Prepares sql script to be executed as a set of independend sql instructions
        /// </summary>
        public static IEnumerable<string> PrepareScript(string sql)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace(nameof(sql), sql);

            char[] splitTag = { '~' };
            var textTag = string.Format("\r\n{0}\r\n", splitTag[0]);

            // Each line-ending form of a GO batch separator, upper or lower case, with or without
            // a trailing space, is replaced by a '~' line.
            sql = sql.Replace("\nGO\r\n", textTag);
            sql = sql.Replace("\r\nGO\r\n", textTag);
            sql = sql.Replace("\r\nGO \r\n", textTag);
            sql = sql.Replace("\r\ngo\r\n", textTag);
            sql = sql.Replace("\r\ngo \r\n", textTag);
            sql = sql.Replace("\rGO\r\n", textTag);
            sql = sql.Replace("\rGO \r\n", textTag);
            sql = sql.Replace("\rgo\r\n", textTag);
            sql = sql.Replace("\rgo \r\n", textTag);
            sql = sql.Replace("\nGO\n", textTag);
            sql = sql.Replace("\nGO \n", textTag);
            sql = sql.Replace("\ngo\n", textTag);
            sql = sql.Replace("\ngo \n", textTag);

            // A final GO without a trailing newline is not matched above; the last two characters
            // are cut off, leaving a bare newline.
            if (sql.EndsWith("\nGO", System.StringComparison.InvariantCultureIgnoreCase))
            {
                sql = sql.Substring(0, sql.Length - 2);
            }

            var statements = sql.Split(new[] { textTag }, System.StringSplitOptions.None);

            return statements.Where(s => !s.IsNullOrEmptyAfterTrim());
        }

        /// <summary>
        /// Escapes a value placed inside a single-quoted string literal
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Escapes a value placed inside a bracketed identifier
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            // Doubling ']' keeps the name inside brackets; for example a]b becomes [a]]b].
            return value == null ? null : value.Replace("]", "]]");
        }
    }
}
