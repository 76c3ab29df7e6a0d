namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Resources;

  /// <summary>
  /// User being currently logged on has been deleted while plugin is working.
  /// </summary>
  [Serializable]
  public sealed class DeletedCurrentlyLoggedOnUserException : RepositoryException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DeletedCurrentlyLoggedOnUserException"/> class.
    /// </summary>
    /// <param name="type">creator's type.</param>
    /// <param name="id">user object's id.</param>
    public DeletedCurrentlyLoggedOnUserException(Type type, ObjectId id)
      : base(type, 0xAAB, Strings_Exceptions.Exp_DeletedCurrentlyLoggedOnUser, id)
    {
    }

    #region Serialization

    /// <summary>
    /// Initializes a new instance of the <see cref="DeletedCurrentlyLoggedOnUserException"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    private DeletedCurrentlyLoggedOnUserException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #endregion
  }
}
