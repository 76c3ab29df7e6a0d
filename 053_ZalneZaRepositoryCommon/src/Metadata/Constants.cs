namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Represents the record of constant values.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Table names used to recognize a repository schema.
        /// </summary>
        public static readonly string[] RepositorySchemaIdentificationTables
            = { "SOBJSTORE", "SOBJPROP" };
    }
}
