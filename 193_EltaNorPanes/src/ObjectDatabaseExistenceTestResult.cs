namespace EltaNor.Panes
{
  /// <summary>
  /// Výsledek testu existence objektu.
  /// </summary>
  public enum ObjectDatabaseExistenceTestResult
  {
    /// <summary>
    /// Není testováno.
    /// </summary>
    NotTested,

    /// <summary>
    /// Je testováno a existuje.
    /// </summary>
    Exists,

    /// <summary>
    /// Je testováno a neexistuje.
    /// </summary>
    DoesNotExist
  }
}
