using System;

namespace EvroLix.WebConfiguration
{
    /// <summary>
    /// This exception is thrown when the site ID is missing in the directory entry path.
    /// </summary>
    public class MissingSiteIdInDirectoryEntryPathException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MissingSiteIdInDirectoryEntryPathException"/> class.
        /// </summary>
        public MissingSiteIdInDirectoryEntryPathException()
        {
        }
    }
}
