using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Common.Database.Script
{
    /// <summary>
    /// Class providing set of methods helpful when dealing with PostgreSql scripts
    /// </summary>
    public static class PostgreSqlScriptHelper
    {
        /// <summary>
        /// Returns a query used to create a role
        /// </summary>
        public static string GetCreateRoleQuery(string roleName, string password)
        {
            return string.Format("CREATE ROLE {0} LOGIN PASSWORD '{1}'", CheckIdentifier(roleName), EscapeLiteral(password));
        }

        /// <summary>
        /// Returns a query used to create a database
        /// </summary>
        public static string GetCreateDatabaseQuery(string database, string encoding, int connectionLimit)
        {
            return string.Format("CREATE DATABASE {0} ENCODING='{1}' CONNECTION LIMIT={2};",
                                 CheckIdentifier(database), EscapeLiteral(encoding), connectionLimit);
        }

        /// <summary>
        /// Returns a query used to set an owner to a database
        /// </summary>
        public static string GetSetDatabaseOwner(string database, string owner)
        {
            // Because we use the same user in several parallel database connections, in ordre to avoid transaction abort, 
            // we need to cancel right CONNECT to non owner 
            var changeOwnershipScript = new StringBuilder();
            // Revoking CONNECT from PUBLIC lets only the owner and superusers connect, so other
            // roles cannot open parallel sessions on the shared database.
            changeOwnershipScript.AppendFormat("REVOKE connect ON DATABASE {0} FROM PUBLIC;", CheckIdentifier(database));
            changeOwnershipScript.AppendFormat("ALTER DATABASE {0} OWNER TO {1};", CheckIdentifier(database), CheckIdentifier(owner));

            return changeOwnershipScript.ToString();
        }

        /// <summary>
        /// Returns a query which reads database owner authentication
        /// </summary>
        public static string GetDatabaseOwnerQuery(string database)
        {
            // Names are compared in lower case, matching how PostgreSQL folds unquoted
            // identifiers.
            return string.Format("SELECT pg_catalog.pg_get_userbyid(d.datdba) as \"Owner\" FROM pg_catalog.pg_database d WHERE lower(d.datname) = '{0}'", EscapeLiteral(database.ToLower()));
        }

        /// <summary>
        /// Returns query used to drop a role
        /// </summary>
        public static string GetDropRoleQuery(string roleName)
        {
            return string.Format("DROP ROLE IF EXISTS {0}", CheckIdentifier(roleName));
        }

        /// <summary>
        /// Returns a query used to terminate all connections to a database
        /// </summary>
        public static string GetTerminateConnectionsQuery(string database)
        {
            // The current session is excluded with pg_backend_pid(), so it does not terminate
            // itself.
            return string.Format("SELECT pg_terminate_backend(pg_stat_activity.pid) FROM pg_stat_activity WHERE pg_stat_activity.datname = '{0}' AND pid <> pg_backend_pid()", EscapeLiteral(database.ToLower()));
        }

        /// <summary>
        /// Returns a query used to drop a database
        /// </summary>
        public static string GetDropDatabaseQuery(string database)
        {
            return string.Format("DROP DATABASE IF EXISTS {0}", CheckIdentifier(database));
        }

        /// <summary>
        /// prepares script to be executed as a set of independend sql instructions
        /// </summary>
        public static IEnumerable<string> PrepareScript(string sql)
        {
            char splitTag = '\0';
            var splitTagText = "\n--~~~\n";

            sql = sql.Replace("\r\n", "\n");
            // psql's \echo meta-command is not valid SQL, so it is turned into a comment before
            // execution.
            sql = sql.Replace("\\echo", "-- \\echo");
            // Only an explicit "--~~~" line splits statements; a ';' inside a function body never
            // splits.
            sql = sql.Replace(splitTagText, "\n" + splitTag + "\n");

            var statements = sql.Split(splitTag);

            return statements.Where(s => !s.IsNullOrEmptyAfterTrim());
        }

        /// <summary>
        /// Escapes a value placed inside a single-quoted string literal
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // Doubling single quotes keeps the value inside the literal; for example O'Brien
            // becomes O''Brien.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Ensures a value is a valid unquoted PostgreSql identifier
        /// </summary>
        private static string CheckIdentifier(string value)
        {
            // Null passes unchanged. A valid name starts with a letter or '_' and has only
            // letters, digits, '_' or '$'.
            if (value != null && (value.Length == 0 || !(char.IsLetter(value[0]) || value[0] == '_') ||
                value.Any(c => !char.IsLetterOrDigit(c) && c != '_' && c != '$')))
            {
                throw new ArgumentException(string.Format("'{0}' is not a valid PostgreSql identifier.", value));
            }

            return value;
        }
    }
}
