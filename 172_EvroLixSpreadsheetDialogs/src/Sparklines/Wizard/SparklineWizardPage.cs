namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard
{
  /// <summary>
  /// The member order follows the wizard pages. MethodOfCreation is 0 and therefore the default
  /// page.
  /// </summary>
  internal enum SparklineWizardPage
  {
    /// <summary>
    /// Select manual or auto generation method.
    /// </summary>
    MethodOfCreation,

    /// <summary>
    /// User selects series and children members that should be generated.
    /// </summary>
    CalculatedSourceChildren,

    /// <summary>
    /// User selects data source as series and all descandands of selected members.
    /// </summary>
    CalculatedSourceDescendants,

    /// <summary>
    /// User selects the data source cell.
    /// </summary>
    DataSource,
  }
}
