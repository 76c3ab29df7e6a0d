/*
 * Produces the ordered Oracle statements that create a tablespace and then a user with its grants,
 * by filling fixed templates with the given names and password. The user's default tablespace has
 * to exist before the user statements run.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Oracle
{
    internal static class OracleConstants
    {
        /// <summary>
        /// {0} names both the tablespace and its datafile; "commit" has no placeholder and passes
        /// through formatting unchanged.
        /// </summary>
        private static readonly string[] Tablespace =
        {
            "CREATE TABLESPACE {0} DATAFILE '{0}.dbf' SIZE 50 M REUSE AUTOEXTEND ON NEXT 100 M MAXSIZE UNLIMITED",
            "commit"
        };

        /// <summary>
        /// {0} is the user, {1} the password inside double quotes, {2} the default and quota
        /// tablespace.
        /// </summary>
        private static readonly string[] User =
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
       

        public static IEnumerable<string> CreateTablespaceQueries(string tsName)
        {
            // Formatting is lazy and repeats on every enumeration; "DATA" gives CREATE TABLESPACE
            // DATA DATAFILE 'DATA.dbf' ..., then commit.
            return Tablespace.Select(str => string.Format(str, tsName));
        }

        public static IEnumerable<string> CreateUserQueries(string user, string password, string tsName)
        {
            // Each template receives all three arguments, and the GRANT lines use only {0}.
            return User.Select(str => string.Format(str, user, password, tsName));
        }
    }
}
