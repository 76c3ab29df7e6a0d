namespace EvroLix.Forms.ReportBooks
{
  /// <summary>
  /// Single or general, for a report or a book.
  /// </summary>
  public enum ExportAndPrintWizardMode
  {
    SingleReport,
    GeneralReport,
    SingleBook,
    GeneralBook,
  }
}
