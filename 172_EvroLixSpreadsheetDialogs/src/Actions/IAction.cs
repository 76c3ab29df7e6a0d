using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using QuateTo.ObjectModel;
using EvroLix.SpreadsheetDialogs;
using System.Collections.ObjectModel;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
  /// <summary>
  /// Type of action. Every specific action has own type here
  /// </summary>
  public enum ActionTypes
  {
    Undefined,
    ColumnBundling,

    /// <summary>
    /// LazyUser is 2, and the members after it are numbered on from 3 (Jump).
    /// </summary>
    LazyUser       = 2,
    Jump,
    SetParameters,
    RecalcReport,
    SelectMember,

    ShowDialog,
    ExportReport,
    BatchPrint,

    OpenDialog,
    CloseDialog,
    DeliverReportBook
  }

  /// <summary>
  /// Optional input (parameter) controlling
  /// </summary>
  public enum OptionalInput
  {
    None,
    Refresh,
    // A value handed to the action (OptionalParameter reads and writes it).
    Value
  }

  /// <summary>
  /// Export type
  /// </summary>
  public enum ExportType
  {
    Undefined,
    ColumnBundling,
    Html,
    Pdf,
    Excel,
    ExcelPrintOut
  }

  /// <summary>
  /// Type of dialog result (for close dialog action)
  /// </summary>
  public enum CloseDialogResult
  {
    Undefined,
    ColumnBundling,
    Ok,
    Cancel
  }

  public enum Position
  {
    Undefined,
    ColumnBundling,
    Center,
    NextToObject
  }

  /// <summary>
  /// Allows to access action-related information
  /// </summary>
  public interface IAction
  {
    ActionTypes Type { get; }
    ActionModes Mode { get; set; }
    ActionsList ActionsList { get; }
    IBookReport BookReport { get; set; }
    string Condition { get; set; }
    bool IsModified { get; set; }
    bool IsValid { get; }
    bool AllowParameters { get; }
    bool AllowOptSettings { get; }
    ActionHolders Holder { get; }
    /// <summary>
    /// Settings of these types are required for the action to be complete.
    /// </summary>
    List<ParameterTypes> RequiredSettings { get; }
    /// <summary>
    /// Trigger modes in this list are not allowed for this action type.
    /// </summary>
    List<ActionModes> ForbiddenModes { get; }
    IReportBase SourceReport { get; }
    int ParametersCount { get; }
    int SettingsCount { get; }

    IReportBase FindReport(string uniqueName);
    IFolder FindFolder(Guid folderGuid);
    IBook FindBook(Guid bookGuid);
    /// <summary>
    /// The fromInputs flag chooses where the lookup is made, matching the flag the parameters use.
    /// </summary>
    IContextObject FindContextObject(ContextObjectID id, bool fromInputs);
    IContextObject FindContextObject(ContextObjectType type, string name, bool fromInputs);
    IString FindCustomString(string strGuid);

    /// <summary>
    /// The result is a flag set, so more than one error can be reported together.
    /// </summary>
    FormulaValidErrors IsFormulaValid(string formula, bool bImportExportFormat);


    ReadOnlyCollection<IActionParameter> GetSettings();
    IActionParameter GetSetting(ParameterTypes Type);
    bool IsModeSupported(ActionModes Mode);
    bool IsSettingRequired(IActionParameter setting);
    /// <summary>
    /// Returns a bool reporting the outcome of adjusting the settings.
    /// </summary>
    bool AdjustSettings();

    /// <summary>
    /// The replace flag controls whether existing settings are overwritten by the copied ones.
    /// </summary>
    void CopySettings(ReadOnlyCollection<IActionParameter> settings, bool replace);
    void CopyParameters(ReadOnlyCollection<IActionParameter> settings);

    void AddSetting(IActionParameter parm);
    void AddParameter(IActionParameter parm);
    void InsertParameter(int index, IActionParameter parm);
    /// <summary>
    /// Returns whether the parameter was removed.
    /// </summary>
    bool RemoveParameter(IActionParameter parm);

    ReadOnlyCollection<IActionParameter> GetParameters();

    /// <summary>
    /// Errors are added to the list passed in by reference.
    /// </summary>
    void GetErrorInfo(ref List<ErrorInfo> errors);
    void AddStackError(string errText);

    void WriteXml(XmlBuilder builder);
    void ReadXml(XmlLoader loader);
  }

  /// <summary>
  /// Defines main LVItem subitems
  /// </summary>
  public enum LVColumns
  {
    Undefined,
    ColumnBundling,

    /// <summary>
    /// Values 71 to 79 name the subitem columns, split into action, setting, parameter and generic
    /// name/value groups.
    /// </summary>
    ActionMode             = 71,
    ActionCondition        = 72,
    ActionType             = 73,

    SettingName            = 74,
    SettingValue           = 75,

    ParameterName          = 76,
    ParameterValue         = 77,

    Name                   = 78,
    Value                  = 79
  }

  /// <summary>
  /// Type of value for property controls
  /// </summary>
  public enum ValidMembers
  {
    None,
    IString,
    IReport,
    Formula,
    ContextObj,
    ActionType,
    ListName,
    BookName
  }

  /// <summary>
  /// Sets how much of the report is redrawn after an action; None skips the refresh.
  /// </summary>
  public enum RefreshType
  {
    /// <summary>
    /// Refresh all report.
    /// </summary>
    WholeReport,

    /// <summary>
    /// Refresh single cell.
    /// </summary>
    SingleCell,

    /// <summary>
    /// Refresh a range.
    /// </summary>
    Range,

    /// <summary>
    /// No refresh needed.
    /// </summary>
    None
  }

  /// <summary>
  /// Formula Errors
  /// </summary>
  [Flags]
  public enum FormulaValidErrors
  {
    /// <summary>
    /// Undefined
    /// </summary>
    Undefined = 0,

    /// <summary>
    /// No Error
    /// </summary>
    NoError = 1,

    /// <summary>
    /// null formula
    /// </summary>
    Null = 2,

    /// <summary>
    /// No Sign
    /// </summary>
    NoSign = 4,

    /// <summary>
    /// Empty Index
    /// </summary>
    Empty = 16,

    /// <summary>
    /// Not valid formula
    /// </summary>
    NotValid = 32,
  };
}
