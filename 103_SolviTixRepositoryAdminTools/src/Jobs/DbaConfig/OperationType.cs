using System;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    /// <summary>
    /// Defines operation type for folder/file checkout and checkin operations
    /// </summary>
    [Flags]
    public enum OperationType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Recursive operation
        /// </summary>
        Recursively = 0x1,

        /// <summary>
        /// Force chekcin of files
        /// </summary>
        ForceCheckin = 0x2,

        /// <summary>
        /// Silent recursive checkout
        /// </summary>
        SilentRecursiveCheckout = 4,

        /// <summary>
        /// No checkin
        /// </summary>
        NoCheckin = 0x8,
    }
}
