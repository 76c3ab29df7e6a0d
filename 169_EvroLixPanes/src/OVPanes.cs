using System;
using System.ComponentModel;
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using EltaNor.CommonObjectModel.Resources;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectProperties;
using EltaNor.ObjectProperties.Resources;
using EltaNor.OlapObjectModel;
using EltaNor.Panes;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.InteropScripting;
using EvroLix.InteropSpreadsheet;
using EvroLix.Panes.ContentPane;
using EvroLix.Utilities;

namespace EvroLix.Panes
{
   /// <summary>
   /// The pane manager of the rich client's main window: the report pane (the catalog tree) beside the
   /// content pane (the editor of the selected object), for one session. The host docks it in its window.
   /// </summary>
   public class OVPanes : UserControl
   {
      /// <summary>
      /// The panes of the main window.
      /// </summary>
      public enum Panes { ReportPane, DatabasePane, UtilityPane, ContentPane }

      private OVSession session;
      private ReportPane.ReportPane reportPane;
      private ContentPane.ContentPane contentPane;
      private EltaNor.Panes.DatabasePane.BridaLor.OnVisionDatabasePane databasePane;
      private EltaNor.Panes.UtilityPane.UtilityPane utilityPane;
      private ViewMode mode = ViewMode.ReportView;

      public OVPanes(OVSession session)
      {
         this.session = session;
         Settings.Init(session.Connection.Connection);

         // The report pane reads this.Session in its constructor, so the session is stored first.
         reportPane = new ReportPane.ReportPane(this);
         contentPane = new ContentPane.ContentPane(this);

         SplitContainer split = new SplitContainer();
         split.Dock = DockStyle.Fill;
         contentPane.Dock = DockStyle.Fill;
         reportPane.AddToParent(split.Panel1);
         split.Panel2.Controls.Add(contentPane);
         Controls.Add(split);
      }

      public OVSession Session
      { get { return session; } }

      public ReportPane.ReportPane ReportPane
      { get { return reportPane; } }

      public ContentPane.ContentPane ContentPane
      { get { return contentPane; } }

      /// <summary>
      /// The data-source pane; created when first asked for.
      /// </summary>
      public EltaNor.Panes.DatabasePane.BridaLor.OnVisionDatabasePane DatabasePane
      {
         get
         {
            if (databasePane == null)
               databasePane = new EltaNor.Panes.DatabasePane.BridaLor.OnVisionDatabasePane(session.Connection.Connection);
            return databasePane;
         }
      }

      /// <summary>
      /// The pane of the report variables and objects of the standard spreadsheet engine; created when first asked for.
      /// </summary>
      public EltaNor.Panes.UtilityPane.UtilityPane UtilityPane
      {
         get
         {
            if (utilityPane == null)
               utilityPane = new EltaNor.Panes.UtilityPane.UtilityPane(session.Connection.Connection, Spreadsheets.StandardEngineID);
            return utilityPane;
         }
      }

      /// <summary>
      /// The engine and context of the report editor's spreadsheet.
      /// </summary>
      public EltaNor.ObjectModel.bridaLor.Engine.EngineID DefaultEngine
      { get { return contentPane.DefaultEngine; } }

      public EltaNor.ObjectModel.bridaLor.Engine.EngineContextID DefaultContext
      { get { return contentPane.DefaultContext; } }

      public IApplicationMessages Messages
      { get { return session.Application.Context.Messages; } }

      /// <summary>
      /// The view the reports are shown in.
      /// </summary>
      public ViewMode Mode
      {
         get { return mode; }
         set { mode = value; }
      }

      /// <summary>
      /// Set before a jump, so the report pane is brought forward for the selected report.
      /// </summary>
      public bool ForceReportPaneSelection { get; set; }

      /// <summary>
      /// The status text of the report on screen, for the host's status bar.
      /// </summary>
      public event EventHandler<StatusChangedEventArgs> StatusChanged;

      internal void StatusChange(string text, long state)
      {
         if (StatusChanged != null)
            StatusChanged(this, new StatusChangedEventArgs(text, state));
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
            Settings.Dispose();
         base.Dispose(disposing);
      }
   }

   /// <summary>
   /// Event data carrying the object a pane event refers to. It may be null.
   /// </summary>
   public class OVPanesEventArgs : EventArgs
   {
      private object _currentObject;

      internal OVPanesEventArgs(object currentObject)
      {
         _currentObject = currentObject;
      }

      public object CurrentObject
      {
         get { return _currentObject; }
      }
   }

   /// <summary>
   /// Cancelable variant. Handlers set Cancel to stop the action on CurrentObject.
   /// </summary>
   public class OVPanesCancelEventArgs : CancelEventArgs
   {
      private object _currentObject;

      internal OVPanesCancelEventArgs(object currentObject)
      {
         _currentObject = currentObject;
      }

      public object CurrentObject
      {
         get { return _currentObject; }
      }
   }

   /// <summary>
   /// Names the panel whose docking changed.
   /// </summary>
   public class OVPanesDockingEventArgs : EventArgs
   {
      private OVPanes.Panes _panel;

      internal OVPanesDockingEventArgs(OVPanes.Panes panel)
      {
         _panel = panel;
      }

      public OVPanes.Panes Panel
      {
         get { return _panel; }
      }
   }

   /// <summary>
   /// Reports a pane together with its new visibility.
   /// </summary>
   public class OVPanesPaneEventArgs : EventArgs
   {
      private OVPanes.Panes _pane;
      private bool _visible;
      internal OVPanesPaneEventArgs(OVPanes.Panes pane, bool visible)
      {
         _pane = pane;
         _visible = visible;
      }

      public OVPanes.Panes Pane
      {
         get { return _pane; }
      }

      public bool Visible
      {
         get { return _visible; }
      }
   }

   /// <summary>
   /// Carries the new title for a pane.
   /// </summary>
   public class OVPanesSetTitleArgs : EventArgs
   {
      private OVPanes.Panes _pane;
      private string _title;
      internal OVPanesSetTitleArgs(OVPanes.Panes pane, string title)
      {
         _pane = pane;
         _title = title;
      }

      public OVPanes.Panes Pane
      {
         get { return _pane; }
      }

      public string Title
      {
         get { return _title; }
      }
   }

   /// <summary>
   /// Status text plus a numeric state. The constructor takes the text first, unlike the field
   /// order.
   /// </summary>
   public class StatusChangedEventArgs : EventArgs
   {
      private long _State;
      private string _Text;

      public StatusChangedEventArgs(string Text, long State)
      {
         _State = State;
         _Text = Text;
      }

      public long State
      {
         get { return _State; }
      }

      public string Text
      {
         get { return _Text; }
      }
   }

    /// <summary>
    /// True asks for scripting to be activated, and false asks for it to be deactivated.
    /// </summary>
    public class ActivateScriptingEventArgs : EventArgs
    {
        private bool _activate;
        internal ActivateScriptingEventArgs(bool activate)
        {
            _activate = activate;
        }

        public bool Activate
        {
            get { return _activate; }
        }
    }
}
