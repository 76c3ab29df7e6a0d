/*
 * Translates Oracle provider errors into the shared database exception types. A single instance
 * maps Oracle error numbers, stored as strings, to event ids. The base factory reads the code of a
 * caught exception through GetErrorCode, looks it up in that table, and has one of the
 * CreateException overloads wrap the outcome in an OracleDatabaseException.
 */
namespace ZalneZa.Database.Oracle
{
    using System;
    using System.Data.Common;

    using global::Oracle.DataAccess.Client;

    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Exceptions;
    using ZalneZa.Database.Oracle.Exceptions;

    internal class OracleExceptionFactory : DatabaseExceptionFactoryBase
    {
        /// <summary>
        /// The constructor is private, so this field is the only instance and every caller shares
        /// one mapping table.
        /// </summary>
        internal static readonly OracleExceptionFactory Instance = new OracleExceptionFactory();

        private OracleExceptionFactory()
        {
        }

        protected override void InitErrorMapping()
        {
            // Keys are plain error numbers without the ORA prefix or leading zeros, matching the
            // text GetErrorCode produces.
            this.AddErrorMapping("1", 1013);
            this.AddErrorMapping("2291", 1001);
            this.AddErrorMapping("2449", 1001);
            this.AddErrorMapping("2273", 1001);
            
            // Server unavailable
            this.AddErrorMapping("12500", 1002);
            this.AddErrorMapping("12545", 1002);
            this.AddErrorMapping("12514", 1002);
            this.AddErrorMapping("3114", 1002);

            // Login Failed
            this.AddErrorMapping("28000", 1003);
            this.AddErrorMapping("1017", 1003);

            // Deadlock
            this.AddErrorMapping("54", 1004);
            this.AddErrorMapping("60", 1004);
            this.AddErrorMapping("2049", 1004);
            this.AddErrorMapping("4020", 1004);
            this.AddErrorMapping("18014", 1004);

            // Timeout: 959 and 1129 are named connections; 12541 and 12154 are easy connections
            this.AddErrorMapping("959", 1005);
            this.AddErrorMapping("1129", 1005);
            this.AddErrorMapping("12541", 1005);
            this.AddErrorMapping("12154", 1005);

            // TNS Listener
            this.AddErrorMapping("12546", 1007);

            // ORA-04067: not executed, package body does not exist
            this.AddErrorMapping("4067", 1008);

            this.AddErrorMapping("20999", 1014);
        }

        protected override string GetErrorCode(DbException exception)
        {
            // The cast throws InvalidCastException for any DbException that is not an
            // OracleException. Convert.ToString on the int number drops leading zeros, so error 54
            // becomes "54" and matches the key registered above.
            var oraException = (OracleException)exception;
            return Convert.ToString(oraException.Number);
        }

        protected override DatabaseException CreateException(
            Type type,
            int eventId,
            DbException exception,
            string message)
        {
            return new OracleDatabaseException(type, eventId, exception, message);
        }

        protected override DatabaseException CreateException(
            Type type,
            int eventId,
            Exception exception,
            string message)
        {
            return new OracleDatabaseException(type, eventId, exception, message);
        }
    }
}
