using System;
using System.ComponentModel;
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.Ribbon;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using Torvodex.Interop.Scripting;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using EltaNor.CommonObjectModel.Resources;
using EltaNor.Controls;
using EltaNor.Controls.Print;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectProperties;
using EltaNor.ObjectProperties.Resources;
using EltaNor.OlapObjectModel;
using EltaNor.Panes;
using EltaNor.Panes.CollapsiblePanels;
using EltaNor.Panes.SpreadsheetPane.Properties;
using EltaNor.Panes.SpreadsheetPane.Resources;
using EltaNor.Utilities;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.InteropScripting;
using EvroLix.InteropSpreadsheet;
using EvroLix.Panes.ContentPane;
using EvroLix.Utilities;

namespace EvroLix.Panes
{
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
