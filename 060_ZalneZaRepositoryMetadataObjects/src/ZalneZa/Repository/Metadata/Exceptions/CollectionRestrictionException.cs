/*
 * Defines a repository exception that passes the fixed value 0xAB6 to its base from each of four
 * constructors; they differ only in whether an inner exception and format arguments are supplied.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Repository.Common.Exceptions;

  [Serializable]
  public class CollectionRestrictionException : RepositoryException
  {
    public CollectionRestrictionException(Type type, String message) : base(type, 0xAB6, message) { }

    public CollectionRestrictionException(Type type, String message, params Object[] args) : base(type, 0xAB6, message, args) { }

    public CollectionRestrictionException(Type type, Exception innerException, String message) : base(type, 0xAB6, innerException, message) { }

    public CollectionRestrictionException(Type type, Exception innerException, String message, params Object[] args) : base(type, 0xAB6, innerException, message, args) { }

    #region Serialization

    /// <summary>
    /// Formatter-based deserialization calls this constructor to rebuild the instance from stored
    /// data, so removing it breaks deserialization of this type.
    /// </summary>
    private CollectionRestrictionException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
