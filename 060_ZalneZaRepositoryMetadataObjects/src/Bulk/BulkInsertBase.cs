using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Objects.Bulk
{
    /// <summary>
    /// Shared check-in options for a bulk insert. Only types in this assembly can derive, because
    /// the constructor is internal.
    /// </summary>
    public abstract class BulkInsertBase
    {
        internal BulkInsertBase()
        {
            // Defaults mean no check-in after save, no recursive check-in, and an empty comment
            // rather than null.
            AutomaticCheckin = false;
            CheckinRecursive = false;
            CheckinComment = string.Empty;
        }

        /// <summary>
        /// Determains if the current object should be checked back in after save
        /// </summary>
        public bool AutomaticCheckin { get; set; }

        /// <summary>
        /// Determains if the checkin should checkin child objects
        /// </summary>
        public bool CheckinRecursive { get; set; }

        /// <summary>
        /// Check in comment
        /// </summary>
        public string CheckinComment { get; set; }
    }
}
