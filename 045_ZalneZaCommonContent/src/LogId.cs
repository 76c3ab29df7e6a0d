/*
 * Event ids logged with this assembly's exceptions, each one an offset from First.
 */
namespace ZalneZa.Common.Content
{
    /// <summary>Log event IDs for the content assembly.</summary> 
    static class LogId
    {
        /// <summary>
        /// With First at 500, the ids run from 501 (PackageSerialization) to 510 (PackageImport).
        /// </summary>
        public static readonly int First = 500;
        #region Content Package IDs
        public static readonly int PackageSerialization = First + 1;
        public static readonly int PackageDeserialization = First + 2;
        public static readonly int PackageFormat = First + 3;
        public static readonly int PackageVersion = First + 4;
        public static readonly int PackageTask = First + 5;
        public static readonly int PackageContent = First + 6;
        #endregion
        #region Content Identity IDs
        public static readonly int ContentIdentity = First + 7;
        public static readonly int ContentIdentityVerification = First + 8;
        #endregion
        #region Export IDs
        public static readonly int PackageExport = First + 9;
        #endregion
        #region Import IDs
        public static readonly int PackageImport = First + 10;
        #endregion
    }
}
