using System;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// What this engine defines about the repository schema: the schema version it runs on, the system
    /// columns of every object row (the per-object-type procedures are named by SelectSpCode/ActionSpCode.SpCode()).
    /// </summary>
    internal static class RepositoryDefinition
    {
        /// <summary>
        /// The schema version this engine runs on (the schema scripts create it).
        /// </summary>
        public static readonly DatabaseVersion DatabaseVersion = new DatabaseVersion(1, 14, 1, 1);

        /// <summary>
        /// The system columns each stored row holds after the object's own columns and before its lazy
        /// ones, in their order; a lazy property's data index is its position without them plus their count.
        /// </summary>
        public static readonly string[] SystemColumns = { "StampTime", "StampStatus", "StampActor", "StampVersion", "StampComment", "IsStatic", "IsInitial", "UcParentId" };

        public static readonly int NumberOfSystemColumns = SystemColumns.Length;
    }
}
