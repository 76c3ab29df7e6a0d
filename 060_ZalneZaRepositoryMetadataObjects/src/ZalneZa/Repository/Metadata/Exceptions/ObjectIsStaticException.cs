/*
 * Wraps a database exception, kept as the inner exception, in a repository exception with the
 * fixed value 0xAB0 that names the object's descriptor and id.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common;
  using ZalneZa.Repository.Common.Exceptions;
  using ZalneZa.Repository.Common.Metadata;

  /// <summary>
  /// Attempt to edit static object. 
  /// <seealso cref="StaticVisibility.Hide"/>
  /// <seealso cref="StaticVisibility.ReadOnly"/> 
  /// </summary>
  [Serializable]
  public class ObjectIsStaticException : RepositoryException
  {
    public ObjectIsStaticException(Type type, RepositoryDatabaseException inner, ObjectDescriptor objectType, ObjectId id)
      : base(type, 0xAB0, inner, "Object {0} (Id:'{1}') is static.", objectType, id) { }

    #region Serialization

    /// <summary>
    /// Formatter-based deserialization calls this constructor to rebuild the instance from stored
    /// data.
    /// </summary>
    private ObjectIsStaticException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
