/*
 * Declares fixed integer log identifiers for database connection and command failures, numbered
 * one apart from 1001 to 1015, in a class that extends the base LogId class.
 */
using System;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Database conection log IDs
    /// </summary>
    public class LogId : ZalneZa.Common.LogId
    {
        /// <summary>
        /// These are compile-time constants, so their values are copied into any assembly that uses
        /// them, and renumbering one means rebuilding those assemblies.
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

        /// <summary>
        /// Command or query took longer than the allowed amount of time
        /// </summary>
        public const Int32 CommandTimeout = 1010;

        public const Int32 OtherServerErrors = 1011;

        public const Int32 OtherClientErrors = 1012;

        /// <summary>
        /// The unique-constraint identifier comes after 1012 rather than beside the
        /// foreign-constraint one at 1001.
        /// </summary>
        public const Int32 UniqueConstraint = 1013;

        public const Int32 UserDefinedServerError = 1014;

        public const Int32 DatabaseAlreadyExists = 1015;
    }
}
