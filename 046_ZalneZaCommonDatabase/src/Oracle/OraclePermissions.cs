/*
 * Supplies a fixed list of thirteen names: Oracle system privileges plus the CONNECT role, written
 * as they appear in Oracle SQL. The list is built once in the static constructor and returned by
 * Get.
 */
using System.Collections.Generic;

namespace ZalneZa.Common.Database.Oracle
{
    public static class OraclePermissions
    {
        private const string Connect = "CONNECT";
        private const string CreateSession = "CREATE SESSION";
        private const string CreateProcedure = "CREATE PROCEDURE";
        private const string CreateTrigger = "CREATE TRIGGER";
        private const string CreateType = "CREATE TYPE";
        private const string CreateTable = "CREATE TABLE";
        private const string CreateSequence = "CREATE SEQUENCE";
        private const string CreateView = "CREATE VIEW";
        private const string AlterSession = "ALTER SESSION";
        private const string CreateSynonym = "CREATE SYNONYM";
        private const string CreateDatabaseLink = "CREATE DATABASE LINK";
        private const string CreateMaterializedView = "CREATE MATERIALIZED VIEW";
        private const string ForceTransaction = "FORCE TRANSACTION";

        private static readonly List<string> _permissionList;

        /// <summary>
        /// The order of this initializer is the order in which Get yields the names.
        /// </summary>
        static OraclePermissions()
        {
            _permissionList = new List<string>
                    {
                        Connect, CreateSession, CreateProcedure, CreateTrigger, CreateType, CreateTable, CreateSequence,
                        CreateView, AlterSession, CreateSynonym, CreateDatabaseLink, CreateMaterializedView, ForceTransaction
                    };
        }

        /// <summary>
        /// Returns the same shared list instance on every call, exposed only as an enumerable.
        /// </summary>
        public static IEnumerable<string> Get()
        {
            return _permissionList;
        }
    }
}
