/*
 * Tree view control that shows an AdHocPaneDocument with a help-only toolbar and context menu. The
 * constructor binds the document, attaches toolbar and menu, forces the toolbar visible and loads
 * a removal cursor from an embedded resource. Assigning the document re-selects its first node and
 * raises DocumentChanged. While dragging, OnDragEnter records whether the dragged data counts as
 * external, and Feedback reads that flag to choose the cursor when this view is the drop target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Data;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using QuaneRaControls;
using EltaNor.Controls;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using EltaNor.ViewExecutor.ViewObjectModel;
using EltaNor.Forms.Settings;


namespace EltaNor.Panes.AdHocPane
{
    public class AdHocPaneView : BaseListViewTree, 
		IListViewToolbar, ITreeItemToolbar, IListViewLocalMenu, ITreeItemLocalMenu
	{
		/// <summary>
		/// False only when exactly one node is dragged and its UserData is non-null and neither a
		/// DrilledList nor a Slicer; true in every other case.
		/// </summary>
		private bool m_bExternalData;
		/// <summary>
		/// Stays null if the constructor stops before the resource stream is loaded.
		/// </summary>
		private Cursor m_curRemove;
		private System.Collections.Generic.List<ToolStripItem> _toolbarItems;
		private ArrayList _menuItems;
		
		#region constructors
		public AdHocPaneView(Pane parent, AdHocPaneDocument document) : 
			base(parent, document)
		{
			// Any exception in these steps is caught and ignored, so the steps after the failing
			// one do not run.
			try
			{
				Dock = DockStyle.Fill;

				AdHocPaneDocument = document;

				AttachToolbar(this);
				AttachContextMenu(this);

				if (ToolbarVisible == false)
				{
					ToolbarVisible = true;
				}

				//Load the delete cursor
				Stream curStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
					"EltaNor.Panes.Resources.Remove.cur");
				m_curRemove = new Cursor(curStream);
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Public interface

		/// <summary>
		/// The setter stores the document in both UsedDocument and paneDocument; assigning the same
		/// document again returns early, so no DocumentChanged is raised twice.
		/// </summary>
		public AdHocPaneDocument AdHocPaneDocument
		{
			get { return (AdHocPaneDocument)UsedDocument; }
			set
			{
				if (UsedDocument == value)
				{
					return;
				}

				UsedDocument = value;
				paneDocument = value;

				//resselect the first node to update the ledger box
				if (UsedDocument != null && UsedDocument.RootNode.ChildCount > 0)
				{
					UsedDocument.SelectNode(1);
				}
                
				// Raised for a null document as well, after the node selection above.
				OnDocumentChanged(new DocumentChangedEventArgs(UsedDocument));
            }

		}
        #endregion

        #region Event handlers
        protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);
			ITreeNodeExt2[] dropNodes = drgevent.Data.GetData(typeof(ITreeNodeExt2[])) as ITreeNodeExt2[];
			// Multiple dragged nodes, or data that is not a node array, are treated as external.
			if (dropNodes != null && dropNodes.GetLength(0) == 1)
			{
				object obj = dropNodes[0].UserData;
				// For example, a single dragged node holding a Slicer sets the flag true, while
				// one holding a dimension sets it false.
				if (obj == null || obj is DrilledList || obj is Slicer)
				{
					m_bExternalData = true;
				}
				else
				{
					m_bExternalData = false;
				}
			}
			else
			{
				m_bExternalData = true;
			}
		}

		/// <summary>
		/// Over this view, nodes from inside the pane show the No cursor and external data shows
		/// the removal cursor; over any other target default cursors and the base feedback apply.
		/// </summary>
		public override void Feedback(GiveFeedbackEventArgs gfbevent)
		{
			if (!m_bExternalData && (sm_oDropTarget == this))
			{
				gfbevent.UseDefaultCursors = false;
				Cursor.Current = Cursors.No;
			}
			else if (sm_oDropTarget == this)
			{
				gfbevent.UseDefaultCursors = false;
				Cursor.Current = m_curRemove;
			}
			else
			{
				gfbevent.UseDefaultCursors = true;
				base.Feedback(gfbevent);
			}
		}
		#endregion

		#region DocumentChanged event
		public event DocumentChangedEventHandler DocumentChanged;
		private void OnDocumentChanged(DocumentChangedEventArgs e)
		{
			if (DocumentChanged != null)
			{
				DocumentChanged(this, e);  
			}
		}
		#endregion

		#region IListViewLocalMenu Members

		/// <summary>
		/// Only Help is handled; returning false for any other command leaves it unhandled.
		/// </summary>
		public bool OnCommand(int itemCmd, int position)
		{
			CommandIndexes cmdID = (CommandIndexes)itemCmd;

			switch (cmdID)
			{
				case CommandIndexes.Help:
					ApplicationContext.ApplicationHelp.Open(HelpIDs.CubeLedger);
					break;

				default:
					return false;
			}

			return true;
		}

		#endregion


		#region ITreeItemToolbar Members

        IEnumerator ITreeItemToolbar.GetEnumerator()
        {
            // The toolbar list is created on first enumeration and reused afterwards, so the Help
            // button is added once.
            if (_toolbarItems == null)
            {
                ToolbarBuilder tb = new ToolbarBuilder();

                _toolbarItems = tb.CreateContainer();

                tb.AddButton(CommandIndexes.Help,
                             (int)Images.Help,
                             EltaNor.Panes.Resources.Strings.TI_Help);
            }

            return _toolbarItems.GetEnumerator();
        }

        #endregion

        #region ITreeItemLocalMenu Members

        IEnumerator ITreeItemLocalMenu.GetEnumerator()
        {
            // Built lazily like the toolbar; the single Help item maps to the same command the
            // OnCommand method handles.
            if (_menuItems == null)
            {
                MenuBuilder mb = new MenuBuilder();

                _menuItems = mb.CreateContainer();

                mb.AddItem(Strings.TI_Help, CommandIndexes.Help, (int)Images.Help);
            }

            return _menuItems.GetEnumerator();
        }

        #endregion

        #region IListViewToolbar, IListViewMenu

        /// <summary>
        /// These setters discard their values, and RouteCommand reports false.
        /// </summary>
        public ControlPart ControlPart
        {
            set { }
        }

        public ITreeNodeCollection Nodes
        {
            set { }
        }

        public int ColumnID
        {
            set { }
        }

        public bool RouteCommand
        {
            get { return false; }
        }

        #endregion

    }
}
