/*
 * Reports an error under the fixed value 0xAA8, with its message text taken from the
 * Strings_Exceptions resources rather than written as a literal.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Resources;

  /// <summary>
  /// User tried to create new object inside new object (not supporting repository configuration).
  /// </summary>
  [Serializable]
  public class FirstTimeCheckinRecursiveException : RepositoryException
  {
    /// <summary>
    /// The descriptor and id follow the resource text in that order, so the resource's placeholders
    /// must number them the same way or the wrong value appears in each slot.
    /// </summary>
    public FirstTimeCheckinRecursiveException(Type type, ObjectDescriptor databaseObjectType, ObjectId id)
      : base(type, 0xAA8, Strings_Exceptions.Exp_Tree_FirstTimeCheckinRecursiveException, databaseObjectType, id)
    {
    }

    #region Serialization

    private FirstTimeCheckinRecursiveException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #endregion
  }
}
