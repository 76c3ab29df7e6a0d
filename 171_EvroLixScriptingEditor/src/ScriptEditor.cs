/*
 * Hosts the script editor control and routes editing commands. The host calls UpdateCommand to
 * enable its UI, then ProcessCommands to run a command. Copy, Cut, Paste, Undo, Redo, the language
 * switches and the settings dialog are handled here. Every other command goes back to the host
 * through the Command event. Text-changing commands and key presses first ask the CanEdit
 * subscribers, then mark the text Dirty, which raises Modified.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EltaNor.Common;
using Syncfusion.Windows.Forms.Edit;
using ExceptionHandling = QuateTo.Tools;

namespace EvroLix.ScriptingEditor {
  internal delegate void ScriptStateChanged ();

  /// <summary>
  /// States that EditControlInt.ReplaceAll reports to its ReplaceAllInfo subscribers.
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
  /// Values are explicit and leave gaps. Search and Replace are aliases with the same values as
  /// Find and FindReplace, so every switch case on Find or FindReplace also handles them.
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
    // The names the report editor (169) uses.
    Search = Find, Replace = FindReplace,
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

  /// <summary>
  /// The script editor: the code editor the host docks beside the report, its settings, and the editing commands
  /// the host routes to it. One editor stands at a time (Instance). The commands it does not carry out itself
  /// (running, importing, includes, find/replace, bookmarks, help, ...) go to the host through Command.
  /// </summary>
  public class ScriptEditor : UserControl {
    /// <summary>
    /// Set by each constructor, so Instance is the most recently created editor; Dispose clears it.
    /// </summary>
    private static ScriptEditor instance;
    private readonly IApplicationContext context;
    private readonly EditControlInt editControl;
    private readonly ScriptEditorSettings settings = new ScriptEditorSettings ();

    public ScriptEditor (IApplicationContext context) {
      this.context = context;
      editControl = new EditControlInt (this);
      editControl.Dock = DockStyle.Fill;
      editControl.KeyDown += OnEditKeyDown;
      Controls.Add (editControl);
      instance = this;
    }

    public static ScriptEditor Instance {
      get { return instance; }
    }

    public event EventHandler Modified;
    /// <summary>Raised for the commands the host carries out.</summary>
    public event CommandDelegate Command;
    /// <summary>Asked before the text is changed; a handler that sets Continue to false keeps it read-only.</summary>
    public event CanEditDelegate CanEdit;

    public ScriptEditorSettings Settings {
      get { return settings; }
    }

    public ScriptLanguage Language { get; set; }

    public bool Dirty {
      get { return editControl.IsModified; }
      set {
        // Modified is raised only when the value actually changes.
        if (editControl.IsModified == value) return;
        editControl.IsModified = value;
        if (Modified != null) Modified (this, EventArgs.Empty);
      }
    }

    public Font EditorFont {
      get { return editControl.Font; }
      set { editControl.Font = value; }
    }

    /// <summary>Whether a script debugger (the Process Debug Manager) is installed.</summary>
    public bool IsScriptDebugger () {
      try {
        // GetTypeFromProgID returns null for an unregistered ProgID; any exception is treated as
        // not installed.
        return Type.GetTypeFromProgID ("ProcessDebugManager") != null;
      } catch (Exception) {
        return false;
      }
    }

    /// <summary>Loads the syntax definition file of the settings, when highlighting is on.</summary>
    public void ReloadSyntaxHighlightingFile () {
      if (settings.HighlightingInDlg && File.Exists (settings.SyntaxFile))
        editControl.Configurator.Open (settings.SyntaxFile);
    }

    /// <summary>
    /// Tells the host whether a command should be enabled. Commands not listed, including those the
    /// host carries out, are always enabled.
    /// </summary>
    public bool UpdateCommand (Commands command) {
      switch (command) {
        case Commands.Copy:
          return editControl.SelectionLength > 0;
        case Commands.Cut:
          return editControl.SelectionLength > 0 && !editControl.ReadOnly;
        case Commands.Paste:
          return !editControl.ReadOnly && Clipboard.ContainsText ();
        case Commands.Undo:
          return editControl.CanUndo;
        case Commands.Redo:
          return editControl.CanRedo;
        case Commands.Find:
        case Commands.FindReplace:
          return editControl.TextLength > 0;
        default:
          return true;
      }
    }

    public void ProcessCommands (Commands command) {
      switch (command) {
        case Commands.Copy:
          editControl.Copy ();
          break;
        case Commands.Cut:
        case Commands.Paste:
        case Commands.Undo:
        case Commands.Redo:
          // Copy skips this check because it leaves the text unchanged. Dirty is set after any
          // allowed Cut, Paste, Undo or Redo, even if the command changed nothing.
          if (!AskCanEdit (command)) break;
          if (command == Commands.Cut) editControl.Cut ();
          else if (command == Commands.Paste) editControl.Paste ();
          else if (command == Commands.Undo) editControl.Undo ();
          else editControl.Redo ();
          Dirty = true;
          break;
        case Commands.SetLangVB:
          Language = ScriptLanguage.VBScript;
          break;
        case Commands.SetLangJS:
          Language = ScriptLanguage.JScript;
          break;
        case Commands.Settings:
          // UpdateSettings is sent to the host only when the dialog closes with OK; the form is
          // disposed either way.
          using (SettingsForm form = new SettingsForm (context, this)) {
            if (form.ShowDialog (this) == DialogResult.OK)
              OnCommand (Commands.UpdateSettings);
          }
          break;
        default:
          OnCommand (command);
          break;
      }
    }

    private void OnCommand (Commands command) {
      if (Command != null) Command (this, new CommandEventArgs (command));
    }

    private bool AskCanEdit (Commands command) {
      ContinueEventArgs e = new ContinueEventArgs (command);
      // With no subscriber, Continue keeps its default of true, so editing is allowed.
      if (CanEdit != null) CanEdit (this, e);
      return e.Continue;
    }

    private void OnEditKeyDown (object sender, KeyEventArgs e) {
      if (!editControl.IsDirtyKey (e)) return;
      // Commands.None marks a key press rather than a menu command. On a veto, SuppressKeyPress
      // also stops the character from reaching the control.
      if (AskCanEdit (Commands.None))
        Dirty = true;
      else
        e.Handled = e.SuppressKeyPress = true;
    }

    protected override void Dispose (bool disposing) {
      // Clears Instance only when it still points to this editor, so disposing an older editor
      // leaves a newer one's reference in place.
      if (disposing && instance == this) instance = null;
      base.Dispose (disposing);
    }
  }
}
