using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
  /// <summary>
  /// Status about repository database schema.
  /// </summary>
  [DataContract]
  public enum RepositoryDatabaseSchemaStatus
  {
    /// <summary>
    /// The schema created and the version is equal with Repository Server version
    /// </summary>
    [EnumMember]
    CreatedAndReady,
    /// <summary>
    /// The schema has to be created
    /// </summary>
    [EnumMember]
    NotCreated,
    /// <summary>
    /// The schema has to be updated
    /// </summary>
    [EnumMember]
    OldSchema,
    /// <summary>
    /// The schema is newer than expected—ssuming an existing schema.
    /// </summary>
    [EnumMember]
    NewerSchema,
    /// <summary>
    /// Unable to connect to database.
    /// </summary>
    [EnumMember]
    UnableToConnect,

    // Other names the engine (056) gives the same values.
    Valid = CreatedAndReady,
    NotExists = NotCreated,
    ObsoleteVersion = OldSchema,
    IncompatibleVersion = NewerSchema,
    ConnectionFailure = UnableToConnect
  }
}
