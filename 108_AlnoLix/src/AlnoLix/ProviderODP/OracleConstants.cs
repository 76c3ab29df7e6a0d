/*
 * Builds the DDL statement lists that create an Oracle tablespace, and a user with its grants.
 * Each public method first validates its names and then formats every template in a fixed array
 * with them. It returns a lazy sequence that the caller executes in order. Identifiers and the
 * password are spliced into the SQL text rather than bound as parameters, so only the checks keep
 * the statements well formed.
 */
using ZalneZa.Common;
using ZalneZa.Common.Utilities;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Trace;
using Oracle.DataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Oracle.DataAccess.Types;

namespace AlnoLix.ProviderODP
{
    /// <summary>
    /// Constant Oracle queries
    /// </summary>
    internal static class OracleConstants
    {
        /// <summary>
        /// {0} is the tablespace name, which also names its data file, so a valid identifier gives
        /// a file name such as SALES.dbf.
        /// </summary>
        private static readonly string[] TABLESPACE = new[]
                              {
                                  "CREATE TABLESPACE {0} DATAFILE '{0}.dbf' SIZE 50 M REUSE AUTOEXTEND ON NEXT 10 M MAXSIZE 2000 M",
                                  "commit"
                              };

        /// <summary>
        /// {0} is the user, {1} the password inside double quotes, and {2} the default tablespace.
        /// CREATE USER comes first because every GRANT refers to the new user.
        /// </summary>
        private static readonly string[] USER =
            new[]
                {
                    "CREATE USER {0} IDENTIFIED BY \"{1}\" DEFAULT TABLESPACE {2} TEMPORARY TABLESPACE TEMP QUOTA UNLIMITED ON {2}",
                    "commit",
                    "GRANT CONNECT TO {0}",
                    "commit",
                    "GRANT CREATE SESSION TO {0}",
                    "commit",
                    "GRANT CREATE PROCEDURE TO {0}",
                    "commit",
                    "GRANT CREATE TRIGGER TO {0}",
                    "commit",
                    "GRANT CREATE TYPE TO {0}",
                    "commit",
                    "GRANT CREATE TABLE TO {0}",
                    "commit",
                    "GRANT CREATE SEQUENCE TO {0}",
                    "commit",
                    "GRANT CREATE VIEW TO {0}",
                    "commit",
                    "GRANT ALTER  SESSION TO {0}",
                    "commit",
                    "GRANT CREATE SYNONYM TO {0}",
                    "commit",
                    "GRANT CREATE DATABASE LINK TO {0}",
                    "commit",
                    "GRANT CREATE MATERIALIZED VIEW TO {0}",
                    "commit",
                    "GRANT FORCE  TRANSACTION TO {0}",
                    "commit",
                };

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Item4", Justification = "Not needed")]
        public static IEnumerable<string> CreateTablespaceQueries(string tsName)
        {
            CheckSimpleName(tsName, "tsName");
            // Validation runs as soon as the method is called, because this method is not an
            // iterator; the strings themselves are formatted only when enumerated.
            return TABLESPACE.Select(str => string.Format(str, tsName));
        }

        public static IEnumerable<string> CreateUserQueries(string user, string password, string tsName)
        {
            CheckSimpleName(user, "user");
            CheckSimpleName(tsName, "tsName");
            // The password sits inside a double-quoted literal, so a quote or a NUL would end or
            // break it; null is rejected as well.
            if (password == null || password.IndexOf('"') >= 0 || password.IndexOf('\0') >= 0)
            {
                throw new ArgumentException("Password must not contain double quotation marks or null characters.", "password");
            }

            return USER.Select(str => string.Format(str, user, password, tsName));
        }

        /// <summary>
        /// A letter first, then letters, decimal digits, _, $ or #; SALES_01 passes, while 1SALES,
        /// MY-USER and an empty string fail.
        /// </summary>
        private static readonly Regex SimpleNameRegex = new Regex(@"^\p{L}[\p{L}\p{Nd}_$#]*$");

        private static void CheckSimpleName(string name, string paramName)
        {
            if (name == null || !SimpleNameRegex.IsMatch(name))
            {
                throw new ArgumentException("Invalid Oracle identifier.", paramName);
            }
        }
    }
}
