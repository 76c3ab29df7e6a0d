using System;
using ZalneZa.Common.Application;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// Entry point of the DebugTree framework for database exceptions.
    /// </summary>
    internal sealed class DebugTree
    {
        private DebugTree() { }

        /// <summary>
        /// Reporting hook for a database exception. The current implementation records nothing.
        /// </summary>
        /// <param name="message">The message describing the nature of exception.</param>
        /// <param name="exc">The exception itself.</param>
        public static void WriteDBException(string message, ObjectDescriptor objectType, string guid, string systemType, System.Exception exc)
        {
        }

        public static void WriteDBException(string message, Exception exc)
        {
            // The short overload passes no object type and empty guid and system-type strings.
            WriteDBException(message, null, string.Empty, string.Empty, exc);
        }
    }
}
