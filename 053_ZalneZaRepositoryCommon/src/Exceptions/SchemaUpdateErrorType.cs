namespace ZalneZa.Repository.Common.Exceptions
{
  /// <summary>
  /// A list of possible nonspecific errors that can occur when updating the Repository schema.
  /// </summary>
  public enum SchemaUpdateErrorType
  {
    /// <summary>
    /// If calculating the file path of the next update script fails.
    /// </summary>
    InvalidScriptFileVersion,
    /// <summary>
    /// If one of the update scripts fails.
    /// </summary>
    UpdateFailed,
    /// <summary>
    /// If the current Repository schema is newer than all the scripts.
    /// </summary>
    CurrentSchemaIsNewer,
    /// <summary>
    /// If the current Repository schema is the same as the one in the scripts.
    /// </summary>
    SameSchema,
    /// <summary>
    /// If obtaining the current Repository schema fails.
    /// </summary>
    FailedToObtainCurrentSchema,
    /// <summary>
    /// If the update fails on the remote side after the Repository record was updated.
    /// </summary>
    FailsRemotely
  }
}
