using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
    /// <summary>
    /// This class contains several properties used to creation of schema for SQL/Oracle.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SqlSchemaCreationParameters))]
    [KnownType(typeof(OracleRepositorySchemaCreationParameters))]
    public class RepositorySchemaCreationParameters
    {
    }

    /// <summary>
    /// This class contains several properties used as input parameter for setup tool.
    /// </summary>
    [DataContract]
    public class SqlSchemaCreationParameters : RepositorySchemaCreationParameters
    {
        /// <summary>
        /// Gets or sets a value indicating whether existing database can be used.
        /// </summary>
        [DataMember]
        public bool UseExistingDatabase { get; set; }

        /// <summary>
        /// Gets or sets MDF file path.
        /// </summary>
        [DataMember]
        public string MdfFilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the produced schema has to be case-sensitive.
        /// </summary>
        [DataMember]
        public bool CaseSensitiveDatabase { get; set; }
    }
}
