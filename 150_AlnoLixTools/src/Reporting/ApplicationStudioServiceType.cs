namespace AlnoLix.Tools.Reporting
{
  /// <summary>
  /// Kinds of services offered by an application studio
  /// </summary>
  public enum ApplicationStudioServiceType
  {
    /// <summary>
    /// The value passed to IApplicationStudio.GetService; Type on the returned service should match
    /// it.
    /// </summary>
    Connection = 0,
    ReportWizard = 1,
    Printing = 2
  }
}
