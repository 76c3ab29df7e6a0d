namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Resources;

  /// <summary>
  /// Part of changes is not checked in.
  /// </summary>
  [Serializable]
  public sealed class MemberIsNotCheckedInException : RepositoryException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MemberIsNotCheckedInException"/> class.
    /// </summary>
    /// <param name="type">creator's type.</param>
    /// <param name="databaseObjectType">object decsriptor.</param>
    /// <param name="id">object's id.</param>
    public MemberIsNotCheckedInException(Type type, ObjectDescriptor databaseObjectType, ObjectId id)
      : base(type, 0xAAD, Strings_Exceptions.Exp_Tree_MemberIsNotCheckedInException, databaseObjectType, id)
    {
    }

    #region Serialization

    /// <summary>
    /// Initializes a new instance of the <see cref="MemberIsNotCheckedInException"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    private MemberIsNotCheckedInException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #endregion
  }
}
