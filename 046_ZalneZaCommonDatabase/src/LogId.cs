/*
 * Database-specific log identifiers that extend the common LogId set, numbered consecutively from
 * 1001 to 1017. They cover constraint, connection, authentication, syntax, timeout and server or
 * client error categories.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ZalneZa.Common.Database
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class LogId : ZalneZa.Common.LogId
    {
        /// <summary>
        /// Being const, each value is copied into any assembly that references it at compile time,
        /// so renumbering requires rebuilding those assemblies.
        /// </summary>
        public const Int32 ForeignConstraint = 1001;
        public const Int32 ServerNotRunning = 1002;
        public const Int32 InvalidAuthentication = 1003;
        public const Int32 Deadlock = 1004;
        public const Int32 InvalidDatabase = 1005;
        public const Int32 ConnectionRefused = 1006;
        public const Int32 PermissionDenied = 1007;
        public const Int32 StoredProcedureNotExists = 1008;
        public const Int32 IncorrectSyntax = 1009;
        public const Int32 CommandTimeout = 1010;
        public const Int32 OtherServerErrors = 1011;
        public const Int32 OtherClientErrors = 1012;
        public const Int32 UniqueConstraint = 1013;
        public const Int32 UserDefinedServerError = 1014;
        public const Int32 DatabaseAlreadyExists = 1015;
        public const Int32 ConnectionLostError = 1016;
        public const Int32 DatabaseActionException = 1017;
    }
}
