using EltaNor.ObjectModel;

namespace EltaNor.Panes.ReportPane
{
  /// <summary>
  /// Provides object' types for report panes.
  /// </summary>
  public enum ReportPaneObjectType
  {
    /// <summary>
    /// Formula report.
    /// </summary>
    Report,

    /// <summary>
    /// Report catalog.
    /// </summary>
    ReportCatalog,

    /// <summary>
    /// Catalog folder node.
    /// </summary>
    Folder,

    /// <summary>
    /// Excel report.
    /// </summary>
    ExcelReport,

    /// <summary>
    /// Report according to a specified aleaview.
    /// </summary>
    AleaViewReport,

    /// <summary>
    /// Adhoc report in excel format.
    /// </summary>
    ExcelAdHocReport,

    /// <summary>
    /// Adhoc report in DataLink format.
    /// </summary>
    DataLinkAdHocReport,

    /// <summary>
    /// BIS adhoc report
    /// </summary>
    BISAdHocReport,
  }
}
