using System;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class is for mapping between the ObjectStatus enum and RawDataStatus enum that extends it.
    /// </summary>
    internal static class ObjectStatusExtender
    {
        /// <summary>
        /// Every status except Normal includes the CheckedOut flag, because deleted and inserted
        /// objects count as checked out too. Example: Inserted gives Inserted | CheckedOut.
        /// </summary>
        internal static RawDataStatus ToRawDataStatus(this ObjectStatus status)
        {
            switch (status)
            {
                case ObjectStatus.Normal:
                    return RawDataStatus.None;
                case ObjectStatus.Deleted:
                    return RawDataStatus.CheckedOut | RawDataStatus.Deleted;
                case ObjectStatus.Checkedout:
                    return RawDataStatus.CheckedOut;
                case ObjectStatus.Inserted:
                    return RawDataStatus.Inserted | RawDataStatus.CheckedOut;
                default:
                    // A status with no mapping throws instead of falling back to None.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
