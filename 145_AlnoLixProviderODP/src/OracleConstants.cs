/*
 * Builds the DDL statements that create a tablespace, and a user with its grants, for the
 * administration code to run one by one. The templates in TABLESPACE and USER are filled by
 * string.Format, with the tablespace name or with the user, password and tablespace name. The
 * results are lazy LINQ sequences, so formatting happens only as the caller enumerates them. Every
 * statement is followed by a commit.
 */
using System.Collections.Generic;
using System.Linq;

namespace AlnoLix.ProviderODP
{
    /// <summary>
    /// Static class, which helps creating tablespaces and users
    /// </summary>
    public static class OracleConstants
    {
        /// <summary>
        /// Creates a tablespace queries
        /// </summary>
        /// <param name="tsName">Name of the TS.</param>
        /// <returns></returns>
        public static IEnumerable<string> CreateTablespaceQueries(string tsName)
        {
            // Every {0} becomes the tablespace name, so "X" creates tablespace X with the data
            // file X.dbf.
            var result = TABLESPACE.Select(str => string.Format(str, tsName));

            return result;
        }

        /// <summary>
        /// Creates an user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="tsName">Name of the TS.</param>
        /// <returns></returns>
        public static IEnumerable<string> CreateUserQueries(string user, string password, string tsName)
        {
            // {0} is the user, {1} the password, placed inside double quotes so Oracle keeps its
            // case, and {2} the default tablespace, on which the user also gets unlimited quota.
            var result = USER.Select(str => string.Format(str, user, password, tsName));

            return result;
        }

        #region Constants

        /// <summary>
        /// const string with the array of strings for the database queries
        /// </summary>
        static readonly string[] TABLESPACE =
            {
                "CREATE TABLESPACE {0} DATAFILE '{0}.dbf' SIZE 50 M REUSE AUTOEXTEND ON NEXT 10 M MAXSIZE 2000 M",
                "commit"
            };

        /// <summary>
        /// const string with the array of strings for the database queries
        /// </summary>
        static readonly string[] USER =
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
                "commit"
            };

        #endregion Constants

    }
}
