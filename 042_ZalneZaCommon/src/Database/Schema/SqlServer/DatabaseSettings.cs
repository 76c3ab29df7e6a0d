using System.Runtime.Serialization;

using ZalneZa.Common.Database.SqlServer;




namespace ZalneZa.Common.Database.Schema.SqlServer
{
    /// <summary>
    /// Represents the settings for the database.
    /// </summary>
    [DataContract]
    public class DatabaseSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSettings"/> class.
        /// </summary>
        public DatabaseSettings()
        {
            // The server default collation applies unless a caller picks another one.
            Collation = SqlServerDatabaseCollation.ServerDefault;
        }

        /// <summary>
        /// Gets or sets the collation type for the database.
        /// </summary>
        /// <value>The collation type.</value>
        [DataMember]
        public SqlServerDatabaseCollation Collation { get; set; }
    }
}
