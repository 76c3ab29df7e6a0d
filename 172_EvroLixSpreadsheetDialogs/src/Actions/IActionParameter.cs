/*
 * Defines the parameter kinds an action can carry and the contracts a parameter fulfils:
 * IActionParameter exposes name, value, validity and XML round trip for any parameter, while
 * IFormulaParameter, IComboBoxParameter and IContextObjectParameter add optional editing
 * capabilities. Each parameter points back to its owning IAction.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Forms;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using EltaNor.Controls;
using System.Windows.Forms;
using System.Drawing.Design;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
  /// <summary>
  /// Values count up from JumpTarget at 212; Report and Formula both hold 213, and CommandText
  /// follows at 214.
  /// </summary>
  public enum ParameterTypes
  {
    Undefined,
    JumpTarget = 212,
    Report = 213,
    Formula = 213,
    CommandText,
    Optional,
    LazyUser,
    GlobalList,
    ActionResult,
    SelectedMember,
    String,
    Integer,
    InputDlgCaption,
    InputDlgTitle,
    InputDlgButtonMode,
    Variable,
    ContextObject,
    ExportType,
    Folder,
    FileExtension,
    Bool,
    ShowPrintSettings,
    ElementsOutputFormat,
    DialogResult,
    DialogTitle,
    Width,
    Height,
    Position,
    ShowScrollbars,
    RefreshType,
    EmailTo,
    EmailCc,
    EmailBcc,
    ExportDirectory
  }

  /// <summary>
  /// Lets action classes to add several setteing/parameter to LVActions without need to know their real type
  /// </summary>
  public interface IActionParameter
  {
    string Name { get; }
    string Value { get; }
    bool IsValid { get; }
    bool IsModified { get; set; }
    ParameterTypes Type { get; }

    /// <summary>
    /// Settable, so the owning action can be assigned after the parameter is built.
    /// </summary>
    IAction Action { get; set; }

    /// <summary>
    /// The fromInputs flag is passed alike to error collection and both XML methods, as
    /// IAction.FindContextObject also takes it.
    /// </summary>
    void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs);
    void WriteXml(XmlBuilder builder, bool fromInputs);
    void ReadXml(XmlLoader loader, bool fromInputs);
  }

  public interface IFormulaParameter
  {
    string Formula { get; set; }
  }

  public interface IComboBoxParameter
  {
    List<ComboBoxData> ComboValues();
    int ComboSelection { get; set; }
  }

  public interface IContextObjectParameter
  {
    IContextObject ContextObj { get; set; }
    ContextObjectType ContextObjType { get; }
    string ContextObjGuid { get; }
    ContextStructureMode StructureMode { get; }
    List<ContextObjectType> AllowedTypes { get; }
    LVColumns ContextObjColumn { get; }

    ContextBrowserExternalDocument Browser { get; set; }
  }

}
