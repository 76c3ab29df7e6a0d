/*
 * Serves as the list-tree view that panes derive from, and passes its user events on to the owning
 * pane. It stores the parent pane and the document, and reads the connection and application
 * context through the document. Before a selection changes, it checks whether the target object
 * still exists in the database. A missing object's node is removed; otherwise the change is
 * reported to the pane, which may cancel it. Focus and completed selection changes are forwarded
 * as well, and Return and Ctrl+D are turned into Edit and Duplicate on the active node.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using QuateTo.Controls;
using QuateTo.Tools;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Panes.Resources;
using EltaNor.Panes.Events;

namespace EltaNor.Panes
{
	/// <summary>
	/// PaneView
	/// </summary>
	public abstract class PaneView : ListViewTree
	{
		#region Constructors
		public PaneView(Pane parent, PaneDocument document)
			: base()
		{
			this.parentPane = parent;
			this.UsedDocument = document;
			// This must be assigned before the ApplicationContext check below, because that
			// property reads through paneDocument.
			this.paneDocument = document;

			this.Caption = false;
			this.IconImageList = ImageManager.Singleton.ImageList;
			this.MenuToolbarImageList = ImageManager.Singleton.ImageList;
			this.VerticalScrollBar = true;
			this.HorizontalScrollBar = true;

			// Return is taken out of the default key map; OnKeyDown handles it instead by calling
			// Edit on the active node.
			this.KeyMapping.Remove(Keys.Return);
			if( this.ApplicationContext.ApplicationInfo.Type == ApplicationType.Viewer )
			{
				// Only Viewer applications get Ctrl+N mapped to appending an item.
				this.KeyMapping.Add(Keys.N | Keys.Control, ListViewCommands.AppendItem);
			}
		}
		#endregion

		#region Properties
		protected IApplicationConnection ApplicationConnection
		{
			get
			{
				return paneDocument.ApplicationConnection;
			}
		}

		protected IApplicationContext ApplicationContext
		{
			get
			{
				return this.paneDocument.ApplicationContext;
			}
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// A wait cursor is shown while the base class and the pane handle the change. The finally
		/// block always restores the previous cursor, and exceptions from either call are caught
		/// and dropped.
		/// </summary>
		protected override void OnSelectionChanged(ListControlEventArgs e)
		{
			Cursor prev = Cursor.Current;

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				base.OnSelectionChanged(e);
				parentPane.OnSelectionChanged(e.Node.UserData);
			}
			catch (Exception)
			{
			}
			finally
			{
				Cursor.Current = prev;
			}
		}

		/// <summary>
		/// First the target node's object is checked for existence in the database. If it is gone,
		/// a warning names it and its node is removed. Otherwise its proxy object is fetched. The
		/// pane then receives the old active node's data, the new node's data and the proxy, and
		/// its Cancel flag decides whether the change goes ahead.
		/// </summary>
		protected override void OnSelectionChanging(ListControlCancelEventArgs e)
		{
			base.OnSelectionChanging(e);
			object proxyObject = null;

			// ExistsInDatabase test
			if (e.Node != null)
			{
				PaneObjectBase child = e.Node.Provider as PaneObjectBase;

				bool existsInDatabase = true;
				if (child != null && (child.ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Selecting) == ObjectDatabaseExistenceTestResult.DoesNotExist))
				{
					existsInDatabase = false;
					this.ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Selecting,
						child.TreeNode.Text);
				}
				if (existsInDatabase) 
				{
					Debug.Assert(e.Node.UserData != null, "Invalid node userdata");
					if (child != null)
					{
						proxyObject = child.GetProxyObject();
					}
				}
				else
				{
					// The node is removed from its parent pane object's tree node, or from the
					// document root when it has no parent object.
					ITreeNode parentNode = (child.ParentPaneObject != null) ? child.ParentPaneObject.TreeNode : this.paneDocument.RootNode;
					parentNode.RemoveChild(child.Name, /*deleteNode */ true);
				}
			}

			PaneSelectionChangingEventArgs args = null;
			// The old data is null when nothing is active yet; the new data is null when the
			// selection is being cleared.
			ITreeNode activeNode = this.paneDocument.GetSelection().ActiveNode;
			object newUserData = (e.Node != null) ? e.Node.UserData : null;
			if (activeNode != null)
			{
				args = new PaneSelectionChangingEventArgs(activeNode.UserData, newUserData, proxyObject);
			}
			else
			{
				args = new PaneSelectionChangingEventArgs(null, newUserData, proxyObject);
			}
			parentPane.OnSelectionChanging(this, args);
			e.CancelAction = args.Cancel;
		}

		/// <summary>
		/// The pane receives the active node's user data, or null when nothing is selected.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			object proxyObject;
			ITreeNode activeNode = this.paneDocument.GetSelection().ActiveNode;
			if (activeNode != null)
			{
				proxyObject = activeNode.UserData;
			}
			else
			{
				proxyObject = null;
			}

			parentPane.OnGotFocus(proxyObject);
		}

		/// <summary>
		/// With no active node, or a provider that is not a PaneObjectBase, the method returns
		/// before base.OnKeyDown runs. Those keys then get no default handling.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.ActiveNode == null)
			{
				return;
			}
			PaneObjectBase ctrl = this.ActiveNode.Provider as PaneObjectBase;
			if (ctrl == null)
			{
				return;
			}
			switch (e.KeyCode)
			{
				case Keys.Return:
					ctrl.Edit();
					break;
				case Keys.D:
					// D acts only when Control is held, and the modifier is read from the global
					// keyboard state.
					if (((Control.ModifierKeys & Keys.Control) == Keys.Control))
					{
						ctrl.Duplicate();
					}
					break;
			}

			base.OnKeyDown(e);
		}
		#endregion
	
		#region protected Fields
		protected Pane parentPane;
		protected PaneDocument paneDocument;
		#endregion
	}//class
}//namespace
