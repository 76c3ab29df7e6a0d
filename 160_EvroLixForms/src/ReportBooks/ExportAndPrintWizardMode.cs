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
    // The names the client's panes (169) use.
    Report = SingleReport, Book = SingleBook, ReportOfBook = GeneralReport, BookAndReport = GeneralBook,
  }
}
