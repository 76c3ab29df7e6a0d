namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Maps a DataLoadingType to the two kinds of data it asks for, so callers test inclusion
    /// instead of comparing enum values.
    /// </summary>
    public static class DataLoadingTypeExtender
    {
        #region Common

        /// <summary>
        /// A helper method for checking if this <see cref="DataLoadingType"/> represents that non-lazy data needs to be included as well.
        /// </summary>
        public static bool ContainsNonLazyData(this DataLoadingType loadingType)
        {
            // Both counts as including non-lazy data, so callers asking for Both get it alongside
            // lazy data.
            return loadingType == DataLoadingType.Both || loadingType == DataLoadingType.NotLazyOnly;
        }

        /// <summary>
        /// A helper method for checking if this <see cref="DataLoadingType"/> represents that lazy data needs to be included as well.
        /// </summary>
        public static bool ContainsLazyData(this DataLoadingType loadingType)
        {
            // Default value 0 is NotLazyOnly, so an unset loading type never includes lazy data.
            return loadingType == DataLoadingType.Both || loadingType == DataLoadingType.LazyOnly;
        }

        #endregion // Common
    }
}
