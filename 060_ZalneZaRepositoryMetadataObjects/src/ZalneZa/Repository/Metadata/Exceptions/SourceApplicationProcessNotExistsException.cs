namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Repository.Common.Exceptions;

  /// <summary>
  /// Source application process does not exist.
  /// </summary>
  [Serializable]
  public class SourceApplicationProcessNotExistsException : RepositoryException
  {
    /// <summary>
    /// Error 0xAB7. Wraps the database error that reported the missing process; the message is a
    /// fixed literal.
    /// </summary>
    public SourceApplicationProcessNotExistsException(Type type, RepositoryDatabaseException inner)
      : base(type, 0xAB7, inner, "Source application process does not exist.") { }

    #region Serialization

    private SourceApplicationProcessNotExistsException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
