/*
 * Signals a format problem with project visualization objects under the fixed value 0xAB5, with
 * four constructors that differ in whether an inner exception and format arguments are given.
 */
namespace ZalneZa.Repository.Metadata.Exceptions
{
  using System;
  using System.Runtime.Serialization;

  using ZalneZa.Repository.Common.Exceptions;

  [Serializable]
  public class ProjectVisualizationObjectFormatException : RepositoryException
  {
    public ProjectVisualizationObjectFormatException(Type type, String message) : base(type, 0xAB5, message) { }

    public ProjectVisualizationObjectFormatException(Type type, String message, params Object[] args) : base(type, 0xAB5, message, args) { }

    /// <summary>
    /// Accepts any Exception as the inner one; a call written as (type, message, exception) would
    /// instead bind to the params overload above, with the exception taken as a format argument.
    /// </summary>
    public ProjectVisualizationObjectFormatException(Type type, Exception inner, String message) : base(type, 0xAB5, inner, message) { }

    public ProjectVisualizationObjectFormatException(Type type, Exception inner, String message, params Object[] args) : base(type, 0xAB5, inner, message, args) { }

    #region Serialization

    private ProjectVisualizationObjectFormatException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

    #endregion
  }
}
