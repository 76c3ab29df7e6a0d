namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Resources;

  /// <summary>
  /// Object is protected from rename or deletion as it is in use by content MO.
  /// </summary>
  [Serializable]
  public sealed class UniqueNameProtectedByContentException : RepositoryException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UniqueNameProtectedByContentException"/> class.
    /// </summary>
    /// <param name="type">creator's type.</param>
    /// <param name="databaseObjectType">confilct object descriptor.</param>
    /// <param name="id">confilct object id.</param>
    public UniqueNameProtectedByContentException(Type type, ObjectDescriptor databaseObjectType, ObjectId id)
      : base(type, 0xAAC, Strings_Exceptions.Exp_Tree_UniqueNameProtectedByContent, databaseObjectType, id)
    {
    }

    #region Serialization

    /// <summary>
    /// Initializes a new instance of the <see cref="UniqueNameProtectedByContentException"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    private UniqueNameProtectedByContentException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #endregion
  }
}
