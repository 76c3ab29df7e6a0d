/*
 * Derives from CommonException rather than RepositoryException, so it passes no numeric value,
 * only the creator's type and a message.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Common.Exceptions;

  [Serializable]
  public class ImportCancellationException : CommonException
  {
    public ImportCancellationException(Type type, String message) : base(type, message) { }

    #region Serialization

    /// <summary>
    /// Protected so subclasses can chain to it during deserialization.
    /// </summary>
    protected ImportCancellationException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
