using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit;
using QuateTo.Controls.ScriptEditorDialaogs;
using ExceptionHandling = QuateTo.Tools;
using EvroLix.Security;

namespace EvroLix.ScriptingEditor {
  internal delegate void ScriptStateChanged ();

  /// <summary>
  /// Tells the ReplaceAllInfo handler why it is asked: the search wrapped at the end, or it
  /// returned to where it began.
  /// </summary>
  internal enum SearchStatus {
    NotSpecified,
    EndOfDocuReached,
    WholeDocuSearched
  }

  public delegate void CommandDelegate (object sender, CommandEventArgs e);
  public delegate void CanEditDelegate (object sender, ContinueEventArgs e);
  internal delegate void ReplaceAllDelegate (object sender, ReplaceAllEventArgs e);

  /// <summary>
  /// Values are explicit and have gaps; they may be stored or mapped to commands elsewhere, so
  /// existing numbers should not change.
  /// </summary>
  public enum Commands {
    None = -1,
    Cut = 0,
    Copy,
    Paste,
    Undo = 4,
    Redo,
    StartScript = 7,
    StopScript,
    ExportScript = 10,
    ImportScript,
    ScriptIncludes = 13,
    TLBIncludes,
    Settings,
    Help,
    ShowScripts = 18,
    ShowObjects,
    ShowClasses,
    AddBookmark = 26,
    RemoveBookmark,
    RemoveAll,
    NextBookmark,
    PreviousBookmark,
    ShowToolbar,
    SetLangVB,
    SetLangJS,
    UpdateSettings,
    Find = 50,
    FindReplace,
  }

  public enum ScriptLanguage
  {
    VBScript,
    JScript
  }

  public enum FindReplaceAction 
  {
    FindNext,
    ReplaceCurrent,
    ReplaceAll,
    EndSearch
  }
}
