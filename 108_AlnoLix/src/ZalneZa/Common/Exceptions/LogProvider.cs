namespace ZalneZa.Common.Exceptions
{
  using System;

  /// <summary>
  /// Provides the native exception factory as a singleton to all common libraries
  /// </summary>
  /// <example>
  /// LogProvider.Initialize(new ExceptionFactory());
  /// </example>
  public static class LogProvider
  {
    #region private members

    private static IExceptionFactory _factory;

    #endregion
    #region public methods

    /// <summary>
    /// To be called by the application.
    /// </summary>
    /// <param name="factory">The provider issue logging or tracing. </param>
    public static void Initialize(IExceptionFactory factory)
    {
      // Initialize may run only once per application unless Close runs first; a second call
      // throws.
      if (_factory != null)
      {
        throw new InvalidOperationException("Exception factory is already set for this application.");
      }

      // Passing null leaves the provider uninitialized, so a later Initialize is still allowed.
      _factory = factory;
    }

    /// <summary>
    /// The implementation to log the exception.
    /// </summary>
    /// <param name="e">common exception</param>
    public static void LogException(CommonException e)
    {
      // Without a factory, exceptions are dropped silently instead of raising a new error.
      if (_factory == null)
      {
        return;
      }

      _factory.LogException(e);
    }

    /// <summary>
    /// Closes the logging.
    /// </summary>
    public static void Close()
    {
      _factory = null;
    }

    #endregion
  }
}
