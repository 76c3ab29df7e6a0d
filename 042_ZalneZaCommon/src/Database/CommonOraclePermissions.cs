/*
 * Holds Oracle privilege names as string constants so callers can refer to each one without
 * repeating its text. OracleUserDefinition starts its permission list with all thirteen.
 */
namespace ZalneZa.Common.Database
{
    public class CommonOraclePermissions
    {
        /// <summary>
        /// CONNECT is an Oracle role rather than a system privilege, but it is kept in the same
        /// list as the others.
        /// </summary>
        public const string Connect = "CONNECT";
        public const string CreateSession = "CREATE SESSION";
        public const string CreateProcedure = "CREATE PROCEDURE";
        public const string CreateTrigger = "CREATE TRIGGER";
        public const string CreateType = "CREATE TYPE";
        public const string CreateTable = "CREATE TABLE";
        public const string CreateSequence = "CREATE SEQUENCE";
        public const string CreateView = "CREATE VIEW";
        public const string AlterSession = "ALTER SESSION";
        public const string CreateSynonym = "CREATE SYNONYM";
        public const string CreateDatabaseLink = "CREATE DATABASE LINK";
        public const string CreateMaterializedView = "CREATE MATERIALIZED VIEW";
        public const string ForceTransaction = "FORCE TRANSACTION";
    }
}
