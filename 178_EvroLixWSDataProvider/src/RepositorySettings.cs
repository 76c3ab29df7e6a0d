/*
 * Holds repository-wide display and behaviour options and maps them to flat XML: point-of-view
 * layout, PDF printing, button visibility, writeback cells and browsing. Load and Save override
 * the XmlObject hooks. They pair each of the 32 properties with an element named exactly like it,
 * in one shared order. The two enums beside the class are the types of PDFFileTargetWindow and
 * WritebackBehavior.
 */
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider
{
  /// <summary>
  /// Type of PDFFileTargetWindow; Current is the zero value a new settings object starts with.
  /// </summary>
  public enum BrowserWindow
  {
    Current,
    New,
    ReportFrame,
    TopWindow
  }

  /// <summary>
  /// Plain property bag: every property has a public getter and setter with no validation, so
  /// counts and sizes are not range-checked here.
  /// </summary>
  public class RepositorySettings:XmlObject
  {
    /// <summary>
    /// ShowPOVs through POVHeight form the point-of-view group; the three int values default to 0
    /// and accept any value, negatives included.
    /// </summary>
    public bool ShowPOVs { get;set;}
    public bool ShowScrollbarForPOVs { get; set; }
    public int NumberOfPOVsInRow { get; set; }
    public int MinimumPOVWidth { get; set; }
    public int POVHeight { get; set; }
    /// <summary>
    /// PDFFileTargetWindow, EnablePDFPrinting and PDFPrinterName form the PDF group; PDFPrinterName
    /// stays null until set or loaded.
    /// </summary>
    public BrowserWindow PDFFileTargetWindow { get; set; }
    public bool EnablePDFPrinting { get; set; }
    public string PDFPrinterName { get; set; }
    /// <summary>
    /// The button flags from ShowChangePasswordButton to ShowSchedulingTasksButton are independent
    /// booleans that default to false on a new instance.
    /// </summary>
    public bool ShowChangePasswordButton { get; set; }
    public bool ShowChangeAliasSettingsButton { get; set; }
    public bool ShowRefreshButton { get; set; }
    public bool ShowLogOffButton { get; set; }
    public bool ShowPDFPrintButton { get; set; }
    public bool ShowExportToExcelButton { get; set; }
    public bool ShowFolderPrintButton { get; set; }
    public bool ShowBackButton { get; set; }
    public bool ShowWritebackButton { get; set; }
    public bool ShowHelpButton { get; set; }
    public bool ShowSchedulingTasksButton { get; set; }
    public bool UseDynamicComboBoxes { get; set; }
    public bool UseDynamicListBoxes { get; set; }
    /// <summary>
    /// The writeback cell options cover the text for empty cells, underlining, and swapping Enter
    /// and Tab; EmptyWritebackCellText is null until set or loaded.
    /// </summary>
    public string EmptyWritebackCellText { get; set; }
    public bool UnderlineWritebackCells { get; set; }
    public bool SwapEnterAndTabForWritebackCells { get; set; }
    public bool AutoUpdateAfterSelection { get; set; }
    public bool DeleteTemporaryFiles { get; set; }

    public bool UseClientRegionalSettings { get; set; }

    public bool UseTabsForBrowsing { get; set; }

    public bool UseAutoTermination { get; set; }

    public bool UseImmediateWriteback { get; set; }

    /// <summary>
    /// On a new instance this holds 0, and no WritebackBehavior member has that value, until it is
    /// set or loaded.
    /// </summary>
    public WritebackBehavior WritebackBehavior { get; set; }

    public string SchedulerRootFolderDisplayName { get; set; }

    /// <summary>
    /// Each ReadElement call names an element and passes its typed value to a lambda that assigns
    /// the matching property. To add a setting, add a read here and a write in Save with the same
    /// name and type argument; otherwise the value will not round-trip.
    /// </summary>
    protected override void Load(XmlLoader loader)
    {
      loader.ReadElement<bool>("ShowPOVs", value =>
        {
          ShowPOVs = value;
        });
      loader.ReadElement<bool>("ShowScrollbarForPOVs", value =>
      {
        ShowScrollbarForPOVs = value;
      });
      loader.ReadElement<int>("NumberOfPOVsInRow", value =>
      {
        NumberOfPOVsInRow = value;
      });
      loader.ReadElement<int>("MinimumPOVWidth", value =>
      {
        MinimumPOVWidth = value;
      });
      loader.ReadElement<int>("POVHeight", value =>
      {
        POVHeight = value;
      });
      // Enum-typed elements, such as this one and WritebackBehavior further down, are read through
      // the same generic call, with the enum as the type argument.
      loader.ReadElement<BrowserWindow>("PDFFileTargetWindow", value =>
        {
          PDFFileTargetWindow = value;
        });
      loader.ReadElement<bool>("EnablePDFPrinting", value =>
        {
          EnablePDFPrinting = value;
        });
      loader.ReadElement<string>("PDFPrinterName", value =>
        {
          PDFPrinterName = value;
        });
      loader.ReadElement<bool>("ShowChangePasswordButton", value =>
      {
        ShowChangePasswordButton = value;
      });
      loader.ReadElement<bool>("ShowChangeAliasSettingsButton", value =>
      {
        ShowChangeAliasSettingsButton = value;
      });
      loader.ReadElement<bool>("ShowRefreshButton", value =>
      {
        ShowRefreshButton = value;
      });
      loader.ReadElement<bool>("ShowLogOffButton", value =>
      {
        ShowLogOffButton = value;
      });
      loader.ReadElement<bool>("ShowPDFPrintButton", value =>
      {
        ShowPDFPrintButton = value;
      });
      loader.ReadElement<bool>("ShowExportToExcelButton", value =>
      {
        ShowExportToExcelButton = value;
      });
      loader.ReadElement<bool>("ShowFolderPrintButton", value =>
      {
        ShowFolderPrintButton = value;
      });
      loader.ReadElement<bool>("ShowBackButton", value =>
      {
        ShowBackButton = value;
      });
      loader.ReadElement<bool>("ShowWritebackButton", value =>
      {
        ShowWritebackButton = value;
      });
      loader.ReadElement<bool>("ShowHelpButton", value =>
      {
        ShowHelpButton = value;
      });
      loader.ReadElement<bool>("ShowSchedulingTasksButton", value =>
      {
        ShowSchedulingTasksButton = value;
      });
      loader.ReadElement<bool>("UseDynamicComboBoxes", value =>
      {
        UseDynamicComboBoxes = value;
      });
      loader.ReadElement<bool>("UseDynamicListBoxes", value =>
      {
        UseDynamicListBoxes = value;
      });
      loader.ReadElement<string>("EmptyWritebackCellText", value =>
      {
        EmptyWritebackCellText = value;
      });
      loader.ReadElement<bool>("UnderlineWritebackCells", value =>
      {
        UnderlineWritebackCells = value;
      });
      loader.ReadElement<bool>("SwapEnterAndTabForWritebackCells", value =>
      {
        SwapEnterAndTabForWritebackCells = value;
      });
      loader.ReadElement<bool>("AutoUpdateAfterSelection", value =>
      {
        AutoUpdateAfterSelection = value;
      });
      loader.ReadElement<bool>("DeleteTemporaryFiles", value =>
      {
        DeleteTemporaryFiles = value;
      });
      // The last six reads cover the properties declared after the main block and follow the same
      // rule: the element name equals the property name.
      loader.ReadElement<bool>("UseClientRegionalSettings", value =>
      {
        UseClientRegionalSettings = value;
      });
      loader.ReadElement<bool>("UseTabsForBrowsing", value =>
      {
        UseTabsForBrowsing = value;
      });
      loader.ReadElement<bool>("UseAutoTermination", value =>
      {
        UseAutoTermination = value;
      });
      loader.ReadElement<bool>("UseImmediateWriteback", value =>
      {
        UseImmediateWriteback = value;
      });
      loader.ReadElement<WritebackBehavior>("WritebackBehavior", value =>
      {
        WritebackBehavior = value;
      });
      loader.ReadElement<string>("SchedulerRootFolderDisplayName", value =>
      {
        SchedulerRootFolderDisplayName = value;
      });
    }

    /// <summary>
    /// Writes all 32 properties unconditionally, in the order Load reads them. Null strings and
    /// default numbers or flags are passed to AddElement like any other value.
    /// </summary>
    protected override void Save(XmlBuilder builder)
    {
      builder.AddElement<bool>("ShowPOVs", ShowPOVs);
      builder.AddElement<bool>("ShowScrollbarForPOVs", ShowScrollbarForPOVs);
      builder.AddElement<int>("NumberOfPOVsInRow", NumberOfPOVsInRow);
      builder.AddElement<int>("MinimumPOVWidth", MinimumPOVWidth);
      builder.AddElement<int>("POVHeight", POVHeight);
      builder.AddElement<BrowserWindow>("PDFFileTargetWindow", PDFFileTargetWindow);
      builder.AddElement<bool>("EnablePDFPrinting", EnablePDFPrinting);
      builder.AddElement<string>("PDFPrinterName", PDFPrinterName);
      builder.AddElement<bool>("ShowChangePasswordButton", ShowChangePasswordButton);
      builder.AddElement<bool>("ShowChangeAliasSettingsButton", ShowChangeAliasSettingsButton);
      builder.AddElement<bool>("ShowRefreshButton", ShowRefreshButton);
      builder.AddElement<bool>("ShowLogOffButton", ShowLogOffButton);
      builder.AddElement<bool>("ShowPDFPrintButton", ShowPDFPrintButton);
      builder.AddElement<bool>("ShowExportToExcelButton", ShowExportToExcelButton);
      builder.AddElement<bool>("ShowFolderPrintButton", ShowFolderPrintButton);
      builder.AddElement<bool>("ShowBackButton", ShowBackButton);
      builder.AddElement<bool>("ShowWritebackButton", ShowWritebackButton);
      builder.AddElement<bool>("ShowHelpButton", ShowHelpButton);
      builder.AddElement<bool>("ShowSchedulingTasksButton", ShowSchedulingTasksButton);
      builder.AddElement<bool>("UseDynamicComboBoxes", UseDynamicComboBoxes);
      builder.AddElement<bool>("UseDynamicListBoxes", UseDynamicListBoxes);
      builder.AddElement<string>("EmptyWritebackCellText", EmptyWritebackCellText);
      builder.AddElement<bool>("UnderlineWritebackCells", UnderlineWritebackCells);
      builder.AddElement<bool>("SwapEnterAndTabForWritebackCells", SwapEnterAndTabForWritebackCells);
      builder.AddElement<bool>("AutoUpdateAfterSelection", AutoUpdateAfterSelection);
      builder.AddElement<bool>("DeleteTemporaryFiles", DeleteTemporaryFiles);
      builder.AddElement<bool>("UseClientRegionalSettings", UseClientRegionalSettings);
      builder.AddElement<bool>("UseTabsForBrowsing", UseTabsForBrowsing);
      builder.AddElement<bool>("UseAutoTermination", UseAutoTermination);
      builder.AddElement<bool>("UseImmediateWriteback", UseImmediateWriteback);
      // A never-set WritebackBehavior of 0 is passed on unchanged.
      builder.AddElement<WritebackBehavior>("WritebackBehavior", WritebackBehavior);
      builder.AddElement<string>("SchedulerRootFolderDisplayName", SchedulerRootFolderDisplayName);
    }
  }

  /// <summary>
  /// Numbered from 1 with no zero member, so default(WritebackBehavior) equals none of the listed
  /// values.
  /// </summary>
  public enum WritebackBehavior
  {
    Spreadsheet = 1,
    Form = 2,
    ActiveBrowser = 3,
  }

}
