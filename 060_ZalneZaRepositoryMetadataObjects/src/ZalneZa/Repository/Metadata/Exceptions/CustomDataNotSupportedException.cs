namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;
  using ZalneZa.Repository.Resources;

  /// <summary>
  /// Limited repository configuration isn't supported by repository.
  /// </summary>
  [Serializable]
  public sealed class CustomDataNotSupportedException : RepositoryException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CustomDataNotSupportedException"/> class.
    /// </summary>
    /// <param name="type">creator's type.</param>
    /// <param name="objectType">object descriptor.</param>
    /// <param name="id">object id.</param>
    public CustomDataNotSupportedException(Type type, ObjectDescriptor objectType, ObjectId id)
      : base(type, 0xAAA, Strings_Exceptions.Exp_Tree_CustomDataNotSupportedException, objectType, id)
    {
    }

    #region Serialization

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomDataNotSupportedException"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    private CustomDataNotSupportedException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #endregion
  }
}
