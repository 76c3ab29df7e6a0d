/*
 * Turns a database exception about a check-out into a repository exception with the fixed value
 * 0xAAE, keeping the original as the inner exception.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;

  /// <summary>
  /// User has tried to check out object that's acquired exclusively.
  /// </summary>
  [Serializable]
  public class ObjectCannotBeCheckedOutException : RepositoryException
  {
    /// <summary>
    /// objectType fills {0} and id fills {1}, matching the order of the arguments.
    /// </summary>
    public ObjectCannotBeCheckedOutException(Type type, RepositoryDatabaseException databaseException, ObjectDescriptor objectType, ObjectId id)
      : base(type, 0xAAE, databaseException, "Object {0} ('Id:{1}') cannot be checked out.", objectType, id) { }

    #region Serialization

    private ObjectCannotBeCheckedOutException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
