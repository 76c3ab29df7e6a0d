/*
 * Wraps a database exception, kept as the inner exception, and names the object involved by
 * descriptor and id, under the fixed value 0xAB1.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;

  /// <summary>
  /// Tried to delete all direct and indirect assignments of the Administer privilege.
  /// </summary>
  [Serializable]
  public class LastAdministerAssignmentDeletedException : RepositoryException
  {
    /// <summary>
    /// The literal format's {0} and {1} match objectType and id in the order they are passed; this
    /// text is written inline, not read from a resource.
    /// </summary>
    public LastAdministerAssignmentDeletedException(Type type, RepositoryDatabaseException inner, ObjectDescriptor objectType, ObjectId id)
      : base(type, 0xAB1, inner, "The sole bearer of the Administer permission cannot be deleted. (Originator {0}, Id:'{1}')", objectType, id) { }

    #region Serialization

    private LastAdministerAssignmentDeletedException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
