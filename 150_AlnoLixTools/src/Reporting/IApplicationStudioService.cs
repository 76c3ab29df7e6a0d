namespace AlnoLix.Tools.Reporting
{
  /// <summary>
  /// Interface of a service offered by an application studio
  /// </summary>
  public interface IApplicationStudioService
  {
    /// <summary>
    /// Name and Description are text for display.
    /// </summary>
    ApplicationStudioServiceType Type { get; }
    string Name { get; }
    string Description { get; }
  }
}
