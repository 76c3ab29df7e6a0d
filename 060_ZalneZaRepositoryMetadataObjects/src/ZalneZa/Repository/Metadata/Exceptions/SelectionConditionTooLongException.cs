/*
 * Wraps a database exception in a repository exception with the fixed value 0xAB4, naming the
 * descriptor and id of the object involved in the load.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;

  /// <summary>
  /// Selection condition too long.
  /// </summary>
  [Serializable]
  public class SelectionConditionTooLongException : RepositoryException
  {
    public SelectionConditionTooLongException(Type type, RepositoryDatabaseException inner, ObjectDescriptor objectType, ObjectId id)
      : base(type, 0xAB4, inner, "Objects cannot be loaded, selection condition is too long. ({0}, Id: '{1}')", objectType, id) { }

    #region Serialization

    /// <summary>
    /// Formatter-based deserialization needs this constructor; without it this type cannot be
    /// deserialized.
    /// </summary>
    private SelectionConditionTooLongException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
