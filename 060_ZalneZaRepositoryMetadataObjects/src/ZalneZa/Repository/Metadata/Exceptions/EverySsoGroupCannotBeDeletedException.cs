/*
 * Wraps a database exception, kept as the inner exception, in a repository exception that carries
 * the fixed value 0xAB2 and a literal message with no format arguments.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Repository.Common.Exceptions;

  [Serializable]
  public class EverySsoGroupCannotBeDeletedException : RepositoryException
  {
    public EverySsoGroupCannotBeDeletedException(Type type, RepositoryDatabaseException inner)
      : base(type, 0xAB2, inner, "Every SSO group cannot be deleted.") { }

    #region Serialization

    private EverySsoGroupCannotBeDeletedException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
