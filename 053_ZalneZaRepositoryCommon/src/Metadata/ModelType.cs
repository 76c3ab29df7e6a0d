namespace ZalneZa.Repository.Common.Metadata
{
  /// <summary>
  /// Available model types that function on the Repository.
  /// </summary>
  public enum ModelType
  {
    /// <summary>
    /// The reporting model that uses Item Designer objects and their relations.
    /// </summary>
    Reporting,
    /// <summary>
    /// The modern reporting model.
    /// </summary>
    Dashboard,
    /// <summary>
    /// The data modeling model which uses publish packages.
    /// </summary>
    Modeling,
    /// <summary>
    /// The application model.
    /// </summary>
    Application
  }
}
