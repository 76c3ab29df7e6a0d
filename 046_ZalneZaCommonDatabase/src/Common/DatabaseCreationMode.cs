namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Database creation mode.
    /// </summary>
    public enum DatabaseCreationMode
    {
        /// <summary>
        /// When set, means that database should be created, and if it already exists, then exception is thrown.
        /// </summary>
        CreateNew,

        /// <summary>
        /// When set, means that database should be created, and if it already exists, then it's replaced with new one.
        /// </summary>
        Create,

        /// <summary>
        /// When set, means that database should be used, and if it doesn't exist, then exception is thrown.
        /// </summary>
        Use,

        /// <summary>
        /// When set, means that database should be used or created if it doesn't exist.
        /// </summary>
        UseOrCreate
    }
}
