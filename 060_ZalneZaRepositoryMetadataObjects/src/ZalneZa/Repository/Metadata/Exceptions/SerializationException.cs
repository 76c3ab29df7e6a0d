/*
 * Passes the fixed value 0x7D8, and both constructors require an inner exception; inside this
 * namespace the class name hides System.Runtime.Serialization.SerializationException despite the
 * using directive.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Repository.Common.Exceptions;

  /// <summary>
  /// (Visualisation) Object serializaton or deserialization data corruption.
  /// </summary>
  [Serializable]
  public class SerializationException : RepositoryException
  {
    public SerializationException(Type type, Exception inner, String message) : base(type, 0x7D8, inner, message) { }

    public SerializationException(Type type, Exception inner, String format, params Object[] args) : base(type, 0x7D8, inner, format, args) { }

    #region Serialization

    /// <summary>
    /// Protected so subclasses can chain to it during deserialization.
    /// </summary>
    protected SerializationException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
