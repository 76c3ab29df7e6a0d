/*
 * Gives internal-consistency failures one repository exception type, passing the fixed value 0xAA6
 * from each of four constructors that differ only in whether an inner exception and format
 * arguments are supplied.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Repository.Common.Exceptions;

  /// <summary>
  /// Internal consistency problem. Should not happen.
  /// </summary>
  [Serializable]
  public class InconsistentDataException : RepositoryException
  {
    public InconsistentDataException(Type type, String message) : base(type, 0xAA6, message) { }

    /// <summary>
    /// Under C# overload rules, a call with only a type and a message binds to the overload above,
    /// so this one runs only when arguments are actually given.
    /// </summary>
    public InconsistentDataException(Type type, String message, params Object[] args) : base(type, 0xAA6, message, args) { }

    public InconsistentDataException(Type type, Exception innerException, String message) : base(type, 0xAA6, innerException, message) { }

    public InconsistentDataException(Type type, Exception innerException, String message, params Object[] args) : base(type, 0xAA6, innerException, message, args) { }

    #region Serialization

    private InconsistentDataException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
