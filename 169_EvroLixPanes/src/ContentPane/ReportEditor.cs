/*
 * A Windows Forms control that edits one report: a point-of-view strip sits on top and a
 * spreadsheet fills the rest, and the control serves as the content pane's IEditor. The
 * constructor subscribes to the spreadsheet's modified and status events and forwards them as
 * GotDirty and as status changes to the panes. Load and SetMode suspend updates on both the point
 * of view and the spreadsheet while they work, then restore them. Clipboard, undo, search and goto
 * commands go to the spreadsheet when it has focus, otherwise to the script editor, which stays
 * null until SetScriptManager is called. OnResize lays the point of view out above the
 * spreadsheet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.Resources;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EltaNor.CommonObjectModel;
using EltaNor.CommonObjectModel.Resources;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectProperties;
using EltaNor.OlapObjectModel;
using EltaNor.Panes;
using EvroLix.Forms;
using EvroLix.InteropScripting;
using EvroLix.InteropSpreadsheet;
using OVCommands = EvroLix.Panes.ContentPane.NativeCommands;
using EvroLix.ScriptingEditor;
using EvroLix.Utilities;
using EvroLix.Application;
using EvroLix.ObjectModel;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;

namespace EvroLix.Panes.ContentPane
{
   internal class ReportEditor : Control, IEditor
   {
      /// <summary>
      /// The owning content pane; every access to the panes, session, view mode and messages goes
      /// through it.
      /// </summary>
      private ContentPane parent;
      private Spreadsheet spreadsheet;
      private PointOfView pov;
      /// <summary>
      /// Created and owned here, handed to the spreadsheet, and disposed in Dispose.
      /// </summary>
      private ScriptManager scriptManager;
      /// <summary>
      /// Null until SetScriptManager runs, so every script-editor branch checks for null first.
      /// </summary>
      private ScriptEditor scriptEditor;

      public ReportEditor(ContentPane pane)
      {
         parent = pane;
         // The script manager is created before the spreadsheet because the spreadsheet takes it
         // as an argument, and the point of view needs the finished spreadsheet.
         scriptManager = new ScriptManager();
         spreadsheet = new Spreadsheet(this, Spreadsheets.StandardEngineID, parent.Panes.Session, scriptManager,
            new StandardJumpHandler(parent.Panes.ReportPane));
         spreadsheet.ModifiedChanged += OnSpreadsheetModified;
         spreadsheet.StatusChanged += OnSpreadsheetStatusChanged;
         pov = new PointOfView(this, spreadsheet);
         pov.Visible = Settings.Instance.PovsVisible;
         // When the point of view changes its layout, the whole layout is rerun so the spreadsheet
         // moves with the new strip height.
         pov.LayoutChanged += (sender, args) => OnResize(EventArgs.Empty);
         Controls.Add(pov);
      }

      public bool ContainsFocus
      {
         // Also true when focus is in the script editor, once one has been set.
         get { return base.ContainsFocus || (scriptEditor != null && scriptEditor.ContainsFocus); }
      }

      public Spreadsheet Spreadsheet
      {
         get { return spreadsheet; }
      }

      public PointOfView Pov
      {
         get { return pov; }
      }

      /// <summary>
      /// Initialises the script manager with the given COM pointer and the point-of-view control,
      /// then takes the shared ScriptEditor.Instance.
      /// </summary>
      public void SetScriptManager(IntPtr pUnknown)
      {
          scriptManager.Init(pUnknown, Pov.Control);
          scriptEditor = ScriptEditor.Instance;
      }

      public Control Control
      {
         get { return this; }
      }

      public bool IsDirty
      {
         get
         {
            // A user who is not a designer never reports changes, whatever was edited.
            if(!parent.Panes.Session.IsDesignerUser)
            {
               return false;
            }
            // Dirty when either the spreadsheet or the local scripts have unsaved changes.
            return spreadsheet.IsDirty || scriptManager.HasScriptChanges(ScriptManager.ScriptType.Local);
         }
      }

      public bool ReadOnly
      {
         get { return false; }
         set { }
      }

      public IEditorObject Object { get; private set; }

      /// <summary>
      /// The getter reads only the spreadsheet, but the setter writes both controls so they stay in
      /// step.
      /// </summary>
      public bool AllowUpdate
      {
         get { return spreadsheet.AllowUpdate; }
         set
         {
            pov.AllowUpdate = value;
            spreadsheet.AllowUpdate = value;
         }
      }

      /// <summary>
      /// Returns the value of spreadsheet.LoadReport. Updates stay off for the whole load, and the
      /// finally block turns them back on even if loading throws.
      /// </summary>
      public bool Load(IEditorObject editorObject, object initValue = null)
      {
         bool notWarnOnCompatibilityIssues = false;

         Object = editorObject;
         var report = editorObject.Value<IReportBase>();
         AllowUpdate = false;
         try
         {
            pov.Visible = Settings.Instance.PovsVisible;
            // A failed point-of-view load only shows the message stack; the spreadsheet is still
            // loaded.
            if (!pov.Load(report))
            {
               parent.Panes.Messages.ShowStack();
            }

            // LoadReport may ask for a different mode through the callback, which sends it to
            // parent.SetMode. The mode that results is written back to the panes only if it
            // differs.
            ViewMode mode = parent.Panes.Mode;
            notWarnOnCompatibilityIssues = spreadsheet.LoadReport(
               report,
               parent.Panes.Mode,
               newMode => { mode = parent.SetMode(newMode); });
            if (parent.Panes.Mode != mode)
            {
               parent.Panes.Mode = mode;
            }
         }
         finally
         {
            AllowUpdate = true;
         }
         // Layout is redone after loading because the point-of-view height can differ for the new
         // report.
         UpdatePovSize();
         return notWarnOnCompatibilityIssues;
      }

      private void UpdatePovSize()
      {
         OnResize(EventArgs.Empty);
      }

      /// <summary>
      /// Only a checked-out report is saved; any other status returns Succeeded without saving.
      /// </summary>
      public ActionResult Save(bool explicitSave)
      {
        ActionResult result = ActionResult.Succeeded;
         if (spreadsheet.CurrentReport.CheckStatus == CheckStatus.CheckedOut)
         {
            // An explicit save passes false as the last argument; an implicit save passes true.
            result = spreadsheet.SaveReport(parent.Panes.Mode, explicitSave, !explicitSave);
            if (parent.Panes.ReportPane != null)
            {
               //refresh the selection
               parent.Panes.ReportPane.ForceUpdate();
            }
            if (result == ActionResult.Failed)
            {
               parent.Panes.Messages.Error(EvroLix.Panes.Resources.Strings.Error_SaveReport);
            }
         }
        return result;
      }

      public void Discard()
      {
        
      }

      /// <summary>
      /// Loading a null report empties the spreadsheet. Updates stay off and Object is null until
      /// the next Load turns them back on in its finally block.
      /// </summary>
      public void Clear()
      {
         pov.Clear();
         spreadsheet.LoadReport(null, parent.Panes.Mode, null);
         AllowUpdate = false;
         Object = null;
      }

      /// <summary>
      /// Commands go to the spreadsheet first, then to the script editor when it holds focus; with
      /// neither focused nothing happens. Cut, Paste, Undo and Redo route the same way.
      /// </summary>
      public void Copy()
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.HandleCommand((int)OVCommands.Copy);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          scriptEditor.ProcessCommands(Commands.Copy);
        }
      }

      public void Cut()
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.HandleCommand((int) OVCommands.Cut);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          scriptEditor.ProcessCommands(Commands.Cut);
        }
      }

      public void Paste()
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.HandleCommand((int) OVCommands.Paste);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          scriptEditor.ProcessCommands(Commands.Paste);
        }
      }

      public void Undo()
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.HandleCommand((int) OVCommands.Undo);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          scriptEditor.ProcessCommands(Commands.Undo);
        }
      }

      public void Redo()
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.HandleCommand((int) OVCommands.Redo);
        }
        else if(scriptEditor != null && scriptEditor.ContainsFocus)
        {
          scriptEditor.ProcessCommands(Commands.Redo);
        }
      }

      /// <summary>
      /// Same routing as Copy, and with neither target focused the command is disabled. The other
      /// Update methods below work the same way.
      /// </summary>
      public void UpdateCopy(IUpdateCommandHandler handler)
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.UpdateCommand((int) OVCommands.Copy, handler);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          handler.SetEnable(scriptEditor.UpdateCommand(Commands.Copy));
        }
        else
        {
          handler.SetEnable(false);
        }
      }

      public void UpdateCut(IUpdateCommandHandler handler)
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.UpdateCommand((int) OVCommands.Cut, handler);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          handler.SetEnable(scriptEditor.UpdateCommand(Commands.Cut));
        }
        else
        {
          handler.SetEnable(false);
        }
      }

      public void UpdatePaste(IUpdateCommandHandler handler)
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.UpdateCommand((int) OVCommands.Paste, handler);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          handler.SetEnable(scriptEditor.UpdateCommand(Commands.Paste));
        }
        else
        {
          handler.SetEnable(false);
        }
      }

      public void UpdateUndo(IUpdateCommandHandler handler)
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.UpdateCommand((int) OVCommands.Undo, handler);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          handler.SetEnable(scriptEditor.UpdateCommand(Commands.Undo));
        }
        else
        {
          handler.SetEnable(false);
        }
      }

      public void UpdateRedo(IUpdateCommandHandler handler)
      {
        if (spreadsheet.HasFocus)
        {
          spreadsheet.UpdateCommand((int) OVCommands.Redo, handler);
        }
        else if (scriptEditor != null && scriptEditor.ContainsFocus)
        {
          handler.SetEnable(scriptEditor.UpdateCommand(Commands.Redo));
        }
        else
        {
          handler.SetEnable(false);
        }
      }

      public void OnHelp()
      {
        
      }

      /// <summary>
      /// "Style" reapplies the report style and "Link" refreshes the report pane's selection; any
      /// other property is ignored.
      /// </summary>
      public void OnObjectPropertyChanged(string property, object value)
      {
         if(property == "Style")
         {
            spreadsheet.ApplyReportStyle();
         }
         else if(property == "Link")
         {
            Panes.ReportPane.RefreshSelection(false);
         }
      }

      /// <summary>
      /// Raised each time the spreadsheet's ModifiedChanged fires.
      /// </summary>
      public event EventHandler<EventArgs> GotDirty;

      internal OVPanes Panes { get { return parent.Panes; } }

      internal ScriptManager ScriptManager
      {
         get { return scriptManager; }
      }

      protected override void Dispose(bool disposing)
      {
         if(disposing)
         {
            // The handlers are removed before the spreadsheet is disposed and its field cleared.
            // The script editor is the shared instance, so it is only dropped.
            spreadsheet.ModifiedChanged -= OnSpreadsheetModified;
            spreadsheet.StatusChanged -= OnSpreadsheetStatusChanged;
            pov.Dispose();
            pov = null;
            spreadsheet.Dispose();
            spreadsheet = null;
            scriptManager.Dispose();
            scriptManager = null;
            scriptEditor = null;
         }
         base.Dispose(disposing);
      }

      protected override void OnVisibleChanged(EventArgs e)
      {
         base.OnVisibleChanged(e);
         // The null check covers calls after Dispose. Each time this control becomes visible, the
         // spreadsheet is hidden and shown again.
         if(spreadsheet != null && Visible)
         {
            spreadsheet.Visible = false;
            spreadsheet.Visible = true;
         }
      }

      protected override void OnResize(EventArgs e)
      {
         base.OnResize(e);
         int offset = 0;
         pov.Location = new Point(0, offset);
         // The point of view is always sized, but its height is taken off the spreadsheet only
         // while points of view are visible. Example: for an 800×600 client with a 120-pixel
         // strip, the spreadsheet sits at y=120 and measures 800×480; with the strip hidden it
         // sits at y=0 and measures 800×600.
         pov.Size = new Size(ClientRectangle.Width,
            pov.GetHeight(parent.Panes.Mode, ClientRectangle.Width));
         if(Settings.Instance.PovsVisible)
         {
            offset += pov.Size.Height;
         }
         spreadsheet.Location = new Point(0, offset);
         spreadsheet.Size = new Size(ClientRectangle.Width, ClientRectangle.Height - offset);
      }

      /// <summary>
      /// newMode is updated to the mode actually reached. The method returns false only when a
      /// failed calculation cannot fall back to the definition view.
      /// </summary>
      internal bool SetMode(ref ViewMode newMode)
      {
         ReportPane.ReportPaneDocument doc = parent.Panes.ReportPane.Document;
         IReportBase report = spreadsheet.CurrentReport;
         if(newMode == ViewMode.DefinitionView)
         {
            // Caption generators, SQL scripts and excluded reports cannot open in definition view
            // and are sent to the report view. A checked-in report is checked out first, and if
            // that fails it falls back to the report view.
            if(report.Type == ReportType.CaptionGenerator || report.Type == ReportType.SqlScript
               || report.CheckStatus == CheckStatus.Excluded)
            {
               newMode = ViewMode.ReportView;
            }
            else if(report.CheckStatus == CheckStatus.CheckedIn)
            {
               //Force checkout in order to open read/write
               if(doc.CheckOut(report, true, true) != ActionResult.Succeeded)
               {
                  newMode = ViewMode.ReportView;
               }
               else
               {
                  parent.Panes.ReportPane.RefreshSelection(false);
               }
            }
         }
         // The earlier AllowUpdate value is restored rather than forced to true, so a caller that
         // already had updates suspended keeps them suspended.
         bool allowUpdate = AllowUpdate;
         AllowUpdate = false;
         try
         {
            // If the spreadsheet cannot switch, usually because calculation failed, an error is
            // shown and the definition view is tried under the same type and check-in rules.
            if(!spreadsheet.SetMode(newMode))
            {
               parent.Panes.Messages.Error(Resources.Strings.Error_CalculateReport);
               newMode = ViewMode.DefinitionView;
               if(report.Type == ReportType.CaptionGenerator || report.Type == ReportType.SqlScript
                  || report.CheckStatus == CheckStatus.Excluded)
               {
                  newMode = ViewMode.ReportView;
                  return false;
               }
               if(report.CheckStatus == CheckStatus.CheckedIn)
               {
                  //Force checkout in order to open read/write
                  if(doc.CheckOut(report, true, true) != ActionResult.Succeeded)
                  {
                     newMode = ViewMode.ReportView;
                     return false;
                  }
                  spreadsheet.SetMode(ViewMode.DefinitionView);
               }
               else
               {
                  spreadsheet.SetMode(ViewMode.DefinitionView);
               }
            }
         }
         finally
         {
            AllowUpdate = allowUpdate;
         }
         // Layout is redone because the point-of-view height depends on the mode.
         OnResize(new EventArgs());
         return true;
      }

      internal void UpdateSearch(IUpdateCommandHandler handler, bool replace)
      {
         if(spreadsheet.HasFocus)
         {
            // replace chooses the Replace command over Search.
            spreadsheet.UpdateCommand((int)(replace? OVCommands.Replace : OVCommands.Search), handler);
         }
         else if(scriptEditor != null && scriptEditor.ContainsFocus)
         {
            handler.SetEnable(scriptEditor.UpdateCommand(replace?
               Commands.Replace : Commands.Search));
         }
         else
         {
            handler.SetEnable(false);
         }
      }

      internal void DoSearch(bool replace)
      {
         if(spreadsheet.HasFocus)
         {
            spreadsheet.HandleCommand((int)(replace ? OVCommands.Replace : OVCommands.Search));
         }
         else if(scriptEditor != null && scriptEditor.ContainsFocus)
         {
            scriptEditor.ProcessCommands(replace ?
               Commands.Replace : Commands.Search);
         }
      }

      /// <summary>
      /// Goto is only offered by the spreadsheet, never by the script editor.
      /// </summary>
      internal void UpdateGoto(IUpdateCommandHandler handler)
      {
         if(spreadsheet.HasFocus)
         {
            spreadsheet.UpdateCommand((int)OVCommands.Goto, handler);
         }
         else
         {
            handler.SetEnable(false);
         }
      }

      internal void DoGoto()
      {
         if(spreadsheet.HasFocus)
         {
            spreadsheet.HandleCommand((int)OVCommands.Goto);
         }
      }

      private void OnSpreadsheetModified(object sender, ModifiedChangedEventArgs e)
      {
         if(GotDirty != null)
         {
            GotDirty(this, EventArgs.Empty);
         }
      }

      private void OnSpreadsheetStatusChanged(object sender, StatusChangedEventArgs e)
      {
         // Status text is forwarded only while the spreadsheet is visible.
         if (spreadsheet.Visible)
            parent.Panes.StatusChange(e.Text, e.State);
      }
   }
}
