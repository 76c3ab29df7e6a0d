namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Resources;

  /// <summary>
  /// Prohibited object type operation. Removed or renamed etc.
  /// </summary>
  [Serializable]
  public sealed class ObjectProtectedException : RepositoryException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectProtectedException"/> class.
    /// </summary>
    /// <param name="type">creator's type.</param>
    /// <param name="databaseObjectType">object descriptor.</param>
    /// <param name="id">object's id.</param>
    public ObjectProtectedException(Type type, ObjectDescriptor databaseObjectType, ObjectId id)
      : base(type, 0xAA9, Strings_Exceptions.Exp_Tree_ObjectProtectedException, databaseObjectType, id)
    {
    }

    #region Serialization

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectProtectedException"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    private ObjectProtectedException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #endregion
  }
}
