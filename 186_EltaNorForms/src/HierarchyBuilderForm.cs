/*
 * Edits a string hierarchy as a tree, with a project string table beside it that can be shown or
 * hidden. Each tree node's Tag holds an IStringHierarchyMember whose Value is a shared string, and
 * the constructor builds the tree from the hierarchy's members. Toolbar buttons, keys, drag and
 * drop and double-clicks all lead into CreateNode, DeleteNode and MoveNode. Those methods change
 * the tree nodes and also the back-end members by setting Parent, Prev or Next and calling Update.
 * Selection follows between tree and grid according to syncMode, and EnableControls recomputes the
 * toolbar after each selection or structural change. Window geometry, splitter, sync mode and
 * string table visibility are stored as integers under a current-user registry key, read in Load
 * and written when they change or on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using QuateTo.Controls;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms
{
	public partial class HierarchyBuilderForm : Form
	{
		/// <summary>
		/// Width taken off the form when the string table is hidden and added back when it is
		/// shown; ChangeDialogSize replaces it with a measured value each time it hides the table.
		/// </summary>
		private int expandWidth = 389;
		/// <summary>
		/// Placement used when the main part of the new-string split button is clicked.
		/// </summary>
		private TargetLocation targetLocation = TargetLocation.Sibling;
		/// <summary>
		/// String ID of the last selected tree node; AfterSelect skips grid syncing when a newly
		/// selected node refers to the same string, as two nodes sharing one string do.
		/// </summary>
		private Guid lastSelection = Guid.Empty;
		/// <summary>
		/// When true, double-clicking in the string table inserts the selected strings into the
		/// tree rather than locating them there.
		/// </summary>
		private bool insertOnDoubleClick = true;


		/// <summary>
		/// Both syncs selection in both directions, Grid blocks grid-to-tree syncing, Tree blocks
		/// tree-to-grid syncing, and None blocks both; the toolbar toggle only sets Both or None,
		/// but Load casts whatever integer is stored.
		/// </summary>
		private enum SyncMode
		{
			Both = 0,
			Grid = 1,
			Tree = 2,
			None = 4
		}

		/// <summary>
		/// Left and Right change a node's nesting level; Up and Down reorder it among the visible
		/// nodes.
		/// </summary>
		private enum MoveDirection
		{
			Left = 0,
			Right = 1,
			Up = 2,
			Down = 4
		}

		/// <summary>
		/// Where a new node goes relative to a reference node: appended as its last child, inserted
		/// right after it, or put in its place with the reference node moved under it.
		/// </summary>
		private enum TargetLocation
		{
			Child,
			Sibling,
			Parent
		}

		/// <summary>
		/// Source of the project strings, message boxes and help used throughout the form.
		/// </summary>
		private IApplicationConnection appConnection;
		private IStringHierarchy stringHierarchy;
		/// <summary>
		/// Set at the end of the constructor; FormClosing deletes the hierarchy only when this is
		/// false and the dialog result is not OK.
		/// </summary>
		private bool edit;
		private SyncMode syncMode;
		/// <summary>
		/// IDs of hierarchy members created with a fresh placeholder string whose first label edit
		/// is still pending; that first committed edit also sets the string's Name, and the ID is
		/// removed once the edit ends or is cancelled.
		/// </summary>
		private List<Guid> newCoinedNodes;
		/// <summary>
		/// Set around the programmatic Text changes in ChangeLabelsForNodesWithSameID;
		/// AfterLabelEdit returns at once while it is true.
		/// </summary>
		private bool suspendAfterLabelEditEvent;
		/// <summary>
		/// When true, nodes show and edit the member's Name; when false, they show and edit the
		/// string's LocalizedText.
		/// </summary>
		private bool showHiearchyMemberNames;

		#region Constructors and Initializers

		/// <summary>
		/// Creates a new <see cref="IStringHierarchy"/> in the given collection
		/// </summary>
		public static IStringHierarchy CreateStringHierarchy(IStringHierarchyCollection stringHierarchyCollection, IProject project)
		{
			// Both arguments are checked before anything is added to the collection.
			if (stringHierarchyCollection == null)
			{
				throw new ArgumentNullException(Strings.Msg_stringHierarchyCollectionNull);
			}
			if (project == null)
			{
				throw new ArgumentNullException(Strings.Msg_projectNull);
			}
			// The new hierarchy gets the fixed name "New" and a localized default description.
			return stringHierarchyCollection.Add("New", Strings.Text_Description);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public HierarchyBuilderForm(IApplicationConnection connection, IStringHierarchy stringHierarchy)
		{
			appConnection = connection;
			if (stringHierarchy == null)
			{
				// A null hierarchy is rejected before any controls are created; the connection
				// itself is not checked.
				throw new ArgumentNullException(Strings.Msg_stringHierarchyCollectionNull);
			}
			this.stringHierarchy = stringHierarchy;
			// Must run before filling the tree, since it creates the tree view and the string grid
			// that the rest of the form relies on.
			Initialization();
			FillHierarchyTreeMembers(
				tvHierarchyStructure.Nodes, this.stringHierarchy.StringMembers);
			edit = true;
		}

		/// <summary>
		/// Components initialization
		/// </summary>
		void Initialization()
		{
			// Creates the designer controls; the lines after it override their images and texts.
			InitializeComponent();
			Icon = System.Drawing.Icon.FromHandle((
		ImageManager.Singleton.GetImage(Common.Images.Hierarchy) as Bitmap).GetHicon());

			// Gives the toolbar the shared image list, so the ImageIndex values set below refer to
			// that list.
			ToolStripImageListAssigner.AssignImageListSingleton(toolStripHierarchy);

			tbtnNewString.ImageIndex = 203;
			tbtnDeleteString.ImageIndex = 28;
			tbtnMoveLeft.ImageIndex = 15;
			tbtnMoveRight.ImageIndex = 16;
			tbtnMoveUp.ImageIndex = 17;
			tbtnMoveDown.ImageIndex = 14;
			tbtnStringGrid.ImageIndex = 85;
			tbtnShowHiearchyMemberNames.ImageIndex = 447;
			tbtnSync.ImageIndex = 434;
			// syncMode still holds its default, Both, at this point, so the Sync button starts
			// checked; Load later replaces the mode with the stored setting.
			tbtnSync.CheckState = syncMode != SyncMode.Both ?
				CheckState.Unchecked : CheckState.Checked;

			// Only drags that carry ProjectSharedStringDropData get a Copy effect in
			// treeView1_DragEnter.
			tvHierarchyStructure.AllowDrop = true;
			tvHierarchyStructure.DragEnter += new DragEventHandler(treeView1_DragEnter);
			tvHierarchyStructure.DragDrop += new DragEventHandler(treeView1_DragDrop);

			//Message strings.
			Text = Strings.Header_HierarchyBuilder;
			btnHelp.Text = Strings.BUTTON_TEXT_HELP;
			btnOk.Text = Strings.BUTTON_TEXT_CLOSE;
			ctxmnuAsChild.Text = tbtnmnuAsChild.Text = Strings.Text_AsChild;
			ctxmnuAsParent.Text = tbtnmnuAsParent.Text = Strings.Text_AsParent;
			ctxmnuAsSibling.Text = tbtnmnuAsSibling.Text = Strings.Text_AsSibling;
			label1.Text = Strings.Text_StringTable;
			label2.Text = Strings.Text_HierarchyStructure;
			tbtnDeleteString.ToolTipText = Strings.ToolTip_DeleteMember;
			tbtnmnuDeleteST.Text = Strings.Text_DeleteFromStringTable;
			tbtnNewString.ToolTipText = Strings.Text_AddString;
			tbtnStringGrid.ToolTipText = Strings.ToolTip_ShowStringTable;
			tbtnSync.ToolTipText = Strings.ToolTip_Synchronize;
			tbtnMoveRight.ToolTipText = Strings.ToolTip_MoveRight;
			tbtnMoveLeft.ToolTipText = Strings.ToolTip_MoveLeft;
			tbtnMoveDown.ToolTipText = Strings.ToolTip_MoveDown;
			tbtnMoveUp.ToolTipText = Strings.ToolTip_MoveUp;
			tbtnShowHiearchyMemberNames.ToolTipText = Strings.ToolTip_ShowHiearchyMemberNames;
			// Created before InitializeGrid and EnableControls so that later handlers can use it.
			newCoinedNodes = new List<Guid>();

			// Depends on appConnection, which the constructor assigns before calling
			// Initialization.
			InitializeGrid();
			EnableControls();
		}

		private StringsControl stringsControl;
		/// <summary>
		/// Sets up the string table as a picker: multi-select, most commands turned off, and filled
		/// with documentation strings. Its edit, selection and double-click events feed back into
		/// the tree.
		/// </summary>
		void InitializeGrid()
		{
			stringsControl = new StringsControl();
			stringsControl.Project = appConnection.Project.Service<Project>();
			stringsControl.CurrentLanguage = appConnection.CommonSubSystem.Language.Service<ProjectLanguage>();
			stringsControl.ViewMode = StringsControlViewMode.Unrestricted;
			stringsControl.Messages = appConnection.Parent.Messages;
			stringsControl.BorderStyle = BorderStyle.None;
			stringsControl.Dock = DockStyle.Fill;
            stringsControl.NewStringType = EProjectSharedStringType.Documentation;
			stringsControl.ShowNameColumn = true;
			stringsControl.ShowTypeColumn = false;
			stringsControl.ShowAllLanguages = true;
			// MultiSimple lets several strings be selected, which InsertStringFromGrid then
			// inserts one after another.
			stringsControl.SelectionMode = SelectionMode.MultiSimple;
			stringsControl.EditOnDblClick = false;
			stringsControl.DisableAction(StringsControlCommand.AddNew);
			stringsControl.DisableAction(StringsControlCommand.EditName);
			stringsControl.DisableAction(StringsControlCommand.EditTitle);
			stringsControl.DisableAction(StringsControlCommand.Delete);
			stringsControl.DisableAction(StringsControlCommand.Copy);
			stringsControl.DisableAction(StringsControlCommand.Paste);
			stringsControl.DisableAction(StringsControlCommand.GroupByGroup);
			stringsControl.DisableAction(StringsControlCommand.GroupByLanguages);
			stringsControl.DisableAction(StringsControlCommand.GroupByType);
			stringsControl.DisableAction(StringsControlCommand.GroupByDescription);
			stringsControl.DisableAction(StringsControlCommand.GroupByLastUpdateDate);
			stringsControl.DisableAction(StringsControlCommand.GroupByLastUpdateUser);
			stringsControl.DisableAction(StringsControlCommand.Import);
			stringsControl.DisableAction(StringsControlCommand.Export);
			stringsControl.DisableAction(StringsControlCommand.PasteWithProperties);
			stringsControl.DisableAction(StringsControlCommand.ShowTranslations);
			// Fills with documentation strings, the same type used for strings created here
			// through NewStringType.
			stringsControl.Fill(AlnoLix.Controls.StringType.Documentation);
			stringsControl.StringEdited +=
				new EventHandler<ProjectSharedStringEventArgs>(stringsControl_StringEdited);
			stringsControl.SelectionChanged +=
				new EventHandler<ProjectSharedStringEventArgs>(stringsControl_SelectionChanged);
			stringsControl.DoubleClick +=
				new EventHandler<ProjectSharedStringEventArgs>(stringsControl_DoubleClick);
			// The grid sits in panelStringTable, which lives in the right half of the split
			// container.
			panelStringTable.Controls.Add(stringsControl);
		}
		#endregion Constructors and Initializers

		#region Public Properties

		/// <summary>
		/// Gets the <see cref="IStringHierarchy"/> that is bound to the form.
		/// </summary>
		public IStringHierarchy StringHierarchy
		{
			get { return stringHierarchy; }
		}
		#endregion Public Properties


		#region Control Event Handlers
		/// <summary>
		/// Expanding changes which nodes are visible, and CanMove walks only visible nodes, so the
		/// move buttons are recomputed.
		/// </summary>
		private void tvHierarchyStructure_AfterExpand(object sender, TreeViewEventArgs e)
		{
			EnableControls();
		}

		/// <summary>
		/// Collapsing hides nodes that the up/down walk could reach, so the move buttons are
		/// recomputed.
		/// </summary>
		private void tvHierarchyStructure_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			EnableControls();
		}
		#endregion Control Event Handlers

		#region Form Event Handlers
		private void HierarchyBuilderForm_Load(object sender, EventArgs e)
		{
			// A missing value yields -1, and ChangeDialogSize stores -1 when hiding and 1 when
			// showing, so the table is hidden on load unless 1 was stored.
			int showStringTable = GetSetting("ShowStringTable", -1);
			if (showStringTable < 1)
			{
				ChangeDialogSize();
			}

			// Each geometry setting is applied only when it is positive, so a missing value (-1)
			// keeps the designer size and position.
			int windowHeight = GetSetting("Height", -1);
			if (windowHeight > 0)
				this.Height = windowHeight;
			int width = GetSetting("Width", -1);
			if (width > 0)
				this.Width = width;
			int splitter = GetSetting("SplitterPosition", -1);
			if (splitter > 0)
				splitContainer.SplitterDistance = splitter;
			int top = GetSetting("PosY", -1);
			if (top > 0)
				this.Top = top;
			int left = GetSetting("PosX", -1);
			if (left > 0)
				this.Left = left;
			// The default 0 maps to Both when no mode has been stored.
			syncMode = (SyncMode)GetSetting("SyncMode", 0);
			tbtnSync.Checked = syncMode == SyncMode.Both ? true : false;
		}

		private void splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Saved on every splitter move, so Load can restore the last position.
			SetSetting("SplitterPosition", splitContainer.SplitterDistance);
		}

		/// <summary>
		/// Walks the whole tree recursively and relabels every node whose member refers to the
		/// string ID, so all places that reuse one string show the same text.
		/// </summary>
		private void ChangeLabelsForNodesWithSameID(TreeNodeCollection nodes, Guid ID, string label)
		{
			//Rename all the nodes with the same ID
			foreach (TreeNode node in nodes)
			{
				if (node.Tag is IStringHierarchyMember)
				{
					IStringHierarchyMember tag = node.Tag as IStringHierarchyMember;
					if (tag.Value.ID == ID)
					{
						suspendAfterLabelEditEvent = true;
						node.Text = label;
						suspendAfterLabelEditEvent = false;
					}
				}
				if (node.GetNodeCount(false) > 0)
				{
					ChangeLabelsForNodesWithSameID(node.Nodes, ID, label);
				}
			}
		}

		/// <summary>
		/// Commits a tree label edit. In name mode the label becomes the member's Name (at most 50
		/// characters); otherwise it becomes the string's LocalizedText (at most 255 characters). A
		/// first edit on a freshly created node also names the string.
		/// </summary>
		private void tvHierarchyStructure_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (suspendAfterLabelEditEvent)
				return;

			IStringHierarchyMember treeTag = e.Node.Tag as IStringHierarchyMember;
			// A null label means the edit was cancelled or left unchanged; the node then leaves
			// newCoinedNodes, so a later edit will not rename its string.
			if (treeTag == null || e.Label == null)
			{
				if (treeTag != null && newCoinedNodes.Contains(treeTag.ID))
				{
					newCoinedNodes.Remove(treeTag.ID);
				}
				return;
			}

			// An empty label is refused and the old text stays.
			if (e.Label.Length == 0)
			{
				e.CancelEdit = true;
				return;
			}

			IString tagValue = treeTag.Value;

			if (showHiearchyMemberNames)
			{
				//change name
				if (e.Label.Length > 50)
				{
					appConnection.Parent.Messages.Warning(
						string.Format(Strings.Msg_NameIsLongerThanXXChars, 50));
					e.CancelEdit = true;
					// Reopens editing so the user can shorten the text they typed.
					e.Node.BeginEdit();
					return;
				}
				treeTag.Name = e.Label;
				// Update stores the name and Refresh reloads it; the steps inside run only if both
				// succeed.
				if (treeTag.Update() && treeTag.Refresh())
				{
					// If the stored name differs from what was typed, the node shows the stored
					// name and the typed text is discarded.
					if (treeTag.Name != e.Label)
					{
						e.CancelEdit = true;
						e.Node.Text = treeTag.Name;
					}
					// For a freshly created node, the string's name and localized text are also
					// taken from the label.
					if (newCoinedNodes.Contains(treeTag.ID) && tagValue != null)
					{
						tagValue.Name = e.Label.Length <= 50 ? e.Label : e.Label.Remove(50, e.Label.Length - 50);
						tagValue.LocalizedText = e.Label;
						newCoinedNodes.Remove(treeTag.ID);
					}
					// Saves the string and refreshes its row in the grid; this runs whenever the
					// member update succeeded, whether or not the node is new.
					if (tagValue != null && tagValue.Update())
					{
						stringsControl.Refresh(tagValue as ProjectSharedString);
						return;
					}
				}
			}
			else
			{
				if (tagValue == null)
					return;

				// Text mode has the longer limit of 255 characters, since the label is the
				// string's localized text.
				if (e.Label.Length > 255)
				{
					appConnection.Parent.Messages.Warning(
						string.Format(Strings.Msg_ExceedMaxTextLength, 255));
					e.CancelEdit = true;
					e.Node.BeginEdit(); //Takes back to editing of node
					return;
				}


				if (newCoinedNodes.Contains(treeTag.ID))
				{
					// The string name keeps only the first 50 characters: an 80-character label
					// gives Remove(50, 30), which leaves characters 0 to 49.
					tagValue.Name = e.Label.Length <= 50 ? e.Label : e.Label.Remove(50, e.Label.Length - 50);
					newCoinedNodes.Remove(treeTag.ID);
				}

				//change localized text
				tagValue.LocalizedText = e.Label;

				// After the save succeeds, every node using the same string is relabelled and the
				// grid row is refreshed.
				if (tagValue != null && tagValue.Update())
				{
					//Rename all the nodes with the same ID
					ChangeLabelsForNodesWithSameID(tvHierarchyStructure.Nodes,
						tagValue.ID,
						e.Label);
					stringsControl.Refresh(tagValue as ProjectSharedString);
				}
			}
		}

		private void tvHierarchyStructure_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The toolbar is refreshed first, even when nothing is selected.
			EnableControls();

			if (tvHierarchyStructure.SelectedNode == null)
			{
				lastSelection = Guid.Empty;
				return;
			}

			// Reselecting a node that refers to the same string as before does not touch the grid.
			if (lastSelection == (tvHierarchyStructure.SelectedNode.Tag as IStringHierarchyMember).Value.ID)
				return;
			lastSelection = (tvHierarchyStructure.SelectedNode.Tag as IStringHierarchyMember).Value.ID;

			// No grid syncing happens while the table is hidden or while syncMode blocks
			// tree-to-grid syncing.
			if (splitContainer.Panel2Collapsed ||
				syncMode == SyncMode.None || syncMode == SyncMode.Tree)
				return;

			SelectGridLine(tvHierarchyStructure.SelectedNode);
		}

		private void tvHierarchyStructure_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// A double-click shows the string table if it is hidden, then selects the node's
			// string, whatever syncMode is.
			if (splitContainer.Panel2Collapsed)
			{
				ChangeDialogSize();
			}
			SelectGridLine(e.Node);
		}

		private void stringsControl_SelectionChanged(object sender, ProjectSharedStringEventArgs e)
		{
			SyncMode oldMode = syncMode;
			try
			{
				// Returns early when grid-to-tree syncing is blocked, or when the selected tree
				// node's string is already among the grid selection.
				if (syncMode == SyncMode.None || syncMode == SyncMode.Grid ||
					(tvHierarchyStructure.SelectedNode != null &&
						IsStringSelectedInStringTable((tvHierarchyStructure.SelectedNode.Tag as
							IStringHierarchyMember).Value.ID)))
					return;
				// Switching to None while selecting the tree node makes the resulting AfterSelect
				// return before it pushes the selection back into the grid; finally puts the old
				// mode back.
				syncMode = SyncMode.None;
				if (stringsControl.SelectedString != null)
				{
					SelectTreeNode(stringsControl.SelectedString.ID, tvHierarchyStructure.Nodes);
				}
			}
			finally
			{
				syncMode = oldMode;
			}
		}

		private void stringsControl_DoubleClick(object sender, ProjectSharedStringEventArgs e)
		{
			// Inserts every selected grid string after the current tree node.
			if (insertOnDoubleClick)
			{
				InsertStringFromGrid(TargetLocation.Sibling);
				return;
			}
			// Otherwise it jumps to the first tree node using the grid's selected string, unless
			// the current node's string is already selected there.
			if (tvHierarchyStructure.SelectedNode != null &&
				IsStringSelectedInStringTable((tvHierarchyStructure.SelectedNode.Tag as
					IStringHierarchyMember).Value.ID))
				return;
			if (stringsControl.SelectedString != null)
			{
				SelectTreeNode(stringsControl.SelectedString.ID, tvHierarchyStructure.Nodes);
			}
		}

		private void stringsControl_StringEdited(object sender, ProjectSharedStringEventArgs e)
		{
			// A string edited in the grid is reloaded into every tree node that uses it.
			RefreshMember(e.ProjectSharedString.ID, tvHierarchyStructure.Nodes);
		}

		private void treeView1_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(ProjectSharedStringDropData)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void treeView1_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(ProjectSharedStringDropData)))
			{
				// The dropped data is not read; the strings currently selected in the grid are
				// inserted as siblings of the selected node.
				InsertStringFromGrid(TargetLocation.Sibling);
			}
		}

		/// <summary>
		/// F2 starts a label edit, Ctrl with an arrow key moves the node, Return adds a sibling,
		/// Insert adds a child and Ctrl+Insert a parent, and Delete removes the member (with Ctrl,
		/// its string too).
		/// </summary>
		private void tvHierarchyStructure_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F2:
					if (tvHierarchyStructure.SelectedNode != null)
					{
						tvHierarchyStructure.SelectedNode.BeginEdit();
					}
					break;

				case Keys.Left:
					if (e.Control)
					{
						MoveNode(MoveDirection.Left);
					}
					break;
				case Keys.Right:
					if (e.Control)
					{
						MoveNode(MoveDirection.Right);
					}
					break;
				case Keys.Up:
					if (e.Control)
					{
						MoveNode(MoveDirection.Up);
					}
					break;
				case Keys.Down:
					if (e.Control)
					{
						MoveNode(MoveDirection.Down);
					}
					break;
				case Keys.Return:
					CreateNode(null, TargetLocation.Sibling, Guid.Empty);
					break;
				case Keys.Insert:
					if (e.Control)
					{
						CreateNode(null, TargetLocation.Parent, Guid.Empty);
					}
					else
					{
						CreateNode(null, TargetLocation.Child, Guid.Empty);
					}
					break;
				case Keys.Delete:
					DeleteNode(e.Control);
					break;
			}
		}
		#endregion Form Event Handlers

		#region Button Events Handlers

		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			// Saves the hierarchy when the dialog is confirmed.
			stringHierarchy.Update();
		}

		private void HierarchyBuilderForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Geometry is saved on every close, so Load can restore it next time.
			SetSetting("Height", this.Height);
			SetSetting("Width", this.Width);
			SetSetting("PosX", this.Left);
			SetSetting("PosY", this.Top);
			if (!edit && DialogResult != DialogResult.OK)
			{
				stringHierarchy.Delete();
			}
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		private void HierarchyBuilderForm_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so F1 reaches the form even while a child control has focus.
			switch (e.KeyCode)
			{
				case Keys.F1:
					ShowHelp();
					break;
			}
		}
		#endregion Button Events Handlers

		#region Toolstrip events

		private void tbtnStringGrid_Click(object sender, EventArgs e)
		{
			// Toggles the string table and resizes the window to match.
			ChangeDialogSize();
		}

		private void tbtnDeleteString_ButtonClick(object sender, EventArgs e)
		{
			DeleteNode(false);
		}

		private void tbtnmnuDeleteST_Click(object sender, EventArgs e)
		{
			DeleteNode(true);
		}

		private void tbtnNewString_ButtonClick(object sender, EventArgs e)
		{
			CreateNode(null, targetLocation, Guid.Empty);
		}

		private void tbtnmnuAsChild_Click(object sender, EventArgs e)
		{
			CreateNode(null, TargetLocation.Child, Guid.Empty);
		}

		private void tbtnmnuAsSibling_Click(object sender, EventArgs e)
		{
			CreateNode(null, TargetLocation.Sibling, Guid.Empty);
		}

		private void tbtnmnuAsParent_Click(object sender, EventArgs e)
		{
			CreateNode(null, TargetLocation.Parent, Guid.Empty);
		}

		private void tbtnMoveLeft_Click(object sender, EventArgs e)
		{
			MoveNode(MoveDirection.Left);
		}

		private void tbtnMoveRight_Click(object sender, EventArgs e)
		{
			MoveNode(MoveDirection.Right);
		}

		private void tbtnMoveUp_Click(object sender, EventArgs e)
		{
			MoveNode(MoveDirection.Up);
		}
		private void tbtnMoveDown_Click(object sender, EventArgs e)
		{
			MoveNode(MoveDirection.Down);
		}

		private void tbtnSync_Click(object sender, EventArgs e)
		{
			// Only Both and None can be set from here, and the choice is stored for the next
			// session.
			syncMode = tbtnSync.CheckState == CheckState.Checked ? SyncMode.Both : SyncMode.None;
			SetSetting("SyncMode", (int)syncMode);
		}

		private void tbtnShowHiearchyMemberNames_Click(object sender, EventArgs e)
		{
			if (tvHierarchyStructure.SelectedNode != null &&
				tvHierarchyStructure.SelectedNode.IsEditing)
			{

				// Cancels any open label edit before the mode flips, so the typed text is not
				// applied under the new mode.
				tvHierarchyStructure.SelectedNode.EndEdit(true);
			}

			showHiearchyMemberNames = !showHiearchyMemberNames;
			ShowHiearchyMemberNames(tvHierarchyStructure.Nodes);
		}

		/// <summary>
		/// Recursively switches each node's text between the member Name and the string's
		/// LocalizedText.
		/// </summary>
		private void ShowHiearchyMemberNames(TreeNodeCollection nodesCollection)
		{
			foreach (TreeNode node in nodesCollection)
			{
				IStringHierarchyMember tag = node.Tag as IStringHierarchyMember;

				node.Text = showHiearchyMemberNames ? tag.Name : tag.Value.LocalizedText;

				ShowHiearchyMemberNames(node.Nodes);
			}
		}
		#endregion Toolstrip events

		#region Private methods


		/// <summary>
		/// Builds tree nodes recursively in the members' position order; each node shows the
		/// string's localized text, with the member name as tooltip and the member as Tag.
		/// </summary>
		private void FillHierarchyTreeMembers(
			TreeNodeCollection nodesCollection,
			IStringHierarchyMemberCollection membersCollection)
		{
			foreach (IStringHierarchyMember member in membersCollection.SortedByPosition)
			{
                TreeNode node = new TreeNode(member.Value.LocalizedText);
				node.ToolTipText = member.Name;
				node.ImageIndex = 192;
				node.SelectedImageIndex = 192;
				node.Tag = member;
				nodesCollection.Add(node);
				FillHierarchyTreeMembers(node.Nodes, member.StringMembers);
			}
		}

		/// <summary>
		/// Adds a hierarchy member and its tree node next to relativeToNode, or next to the
		/// selected node when that is null, or at the end of the root when neither exists. An empty
		/// stringID creates a new placeholder string and starts a label edit on the new node.
		/// Otherwise the existing string is looked up. It returns the new node, or null if anything
		/// throws.
		/// </summary>
		private TreeNode CreateNode(
			TreeNode relativeToNode,
			TargetLocation location,
			Guid stringID)
		{
			IString stringValue = null;
			
			try
			{

				if(relativeToNode==null)
				relativeToNode= tvHierarchyStructure.SelectedNode;
		

				if (stringID == Guid.Empty)
				{
					string label = Strings.Text_NewNode;
					stringValue = appConnection.CommonSubSystem.Strings.Add(label, label);
					// The new string is refreshed into the grid straight away so the table lists
					// it.
					stringsControl.Refresh(stringValue as ProjectSharedString);
				}
				else
				{
					stringValue =
						appConnection.CommonSubSystem.Strings[stringID];
				}
				TreeNode newNode = new TreeNode();

				newNode.Text = stringValue.LocalizedText;
				newNode.ImageIndex = 192;
				newNode.SelectedImageIndex = 192;
				IStringHierarchyMember parentMember = null;

				if (relativeToNode == null)
				{
					tvHierarchyStructure.Nodes.Add(newNode);

					parentMember = stringHierarchy.StringMembers.Add(
						"node",
						Strings.Text_Description,
						stringValue,
						null);

				}
				else
				{
					// Sibling and Parent insertions happen in the collection that holds
					// relativeToNode, which is the root or its parent's children.
					TreeNodeCollection currentNodeCollection = tvHierarchyStructure.Nodes;
					IStringHierarchyMemberCollection currentMemberCollection = stringHierarchy.StringMembers;
					if (relativeToNode.Parent != null)
					{
						currentNodeCollection = relativeToNode.Parent.Nodes;
						currentMemberCollection = (relativeToNode.Parent.Tag as IStringHierarchyMember).StringMembers;
					}

					switch (location)
					{
						case TargetLocation.Child:
							{
								relativeToNode.Nodes.Add(newNode);
								relativeToNode.Expand();
								parentMember =
									(relativeToNode.Tag as IStringHierarchyMember).StringMembers.Add(
										"node",
										Strings.Text_Description,
										stringValue,
										null);
								break;
							}
						case TargetLocation.Sibling:
							{
								// The next sibling's member, or null when relativeToNode is last,
								// is passed along with the new member, which matches the tree
								// insert just after relativeToNode.
								parentMember = currentMemberCollection.Add(
														   "node",
														   Strings.Text_Description,
														   stringValue,
														   relativeToNode.NextNode == null ?
																null :
																relativeToNode.NextNode.Tag as IStringHierarchyMember);
								currentNodeCollection.Insert(relativeToNode.Index + 1, newNode);
								break;
							}
						case TargetLocation.Parent:
							{
								parentMember = currentMemberCollection.Add(
														   "node",
														   Strings.Text_Description,
														   stringValue,
														   relativeToNode.NextNode == null ?
																null :
																relativeToNode.NextNode.Tag as IStringHierarchyMember);
								// The reference member moves under the new member as its first
								// child (Prev null) and is saved.
								IStringHierarchyMember relativeToMember = relativeToNode.Tag as IStringHierarchyMember;
								relativeToMember.Parent = parentMember;
								relativeToMember.Prev = null;
								relativeToMember.Update();
								// In the tree, relativeToNode is swapped for the new node, and the
								// new node then adopts it as a child.
								currentNodeCollection.Remove(relativeToNode);
								currentNodeCollection.Insert(relativeToNode.Index, newNode);
								newNode.Nodes.Add(relativeToNode);
								newNode.Expand();

								break;
							}

						default:
							{
								throw new InvalidEnumArgumentException(Strings.Msg_BadTypeOfLocation);
							}
					}
				}
				if (showHiearchyMemberNames)
				{
					// In name mode the node shows the member name instead of the string text.
					newNode.Text = parentMember.Name;
				}
				newNode.Tag = parentMember;
				// Selecting the new node makes it the reference point for the next insertion,
				// which InsertStringFromGrid relies on.
				tvHierarchyStructure.SelectedNode = newNode;
				if (stringID == Guid.Empty)
				{
					// Recorded so that the first label edit also names the new string.
					newCoinedNodes.Add(parentMember.ID);
					newNode.BeginEdit();
				}
				EnableControls();
				return newNode;
			}
			catch (Exception)
			{
				// Any exception ends the insertion with a null result and no message.
				return null;
			}
		}

		/// <summary>
		/// Each CreateNode call selects its new node, so the strings end up in order. After a Child
		/// insert the location switches to Sibling: with A selected, s1 and s2 go in as s1 under A,
		/// then s2 after s1.
		/// </summary>
		private void InsertStringFromGrid(TargetLocation targetLocation)
		{
			foreach (ProjectSharedString sString in stringsControl.SelectedStrings)
			{
				CreateNode(null,targetLocation, sString.ID);
				if (targetLocation == TargetLocation.Child)
				{
					targetLocation = TargetLocation.Sibling;
				}
			}
		}

		private void DeleteNode(bool fromStringTable)
		{
			if (tvHierarchyStructure.SelectedNode == null)
				return ;
			TreeNode selectedNode = tvHierarchyStructure.SelectedNode;

			// A node with children is removed only if the user does not cancel the question.
			if (selectedNode.Nodes.Count > 0)
			{
				if (appConnection.Parent.Messages.Question(
					Strings.Msg_HasChildren) ==
					QuestionResult.Cancel)
					return ;
			}

			IStringHierarchyMember member = selectedNode.Tag as IStringHierarchyMember;
			if (member == null)
			{
				return ;
			}

			try
			{
				// The string's ID is read before the member is deleted, for the optional string
				// lookup after it.
				Guid id = member.Value.ID;
				member.Delete();
				if (fromStringTable)
				{

					try
					{
						IString sharedString = appConnection.CommonSubSystem.Strings[id];
						if (sharedString != null)
						{
							sharedString.Delete();
						}
						stringsControl.Refresh();
					}
					catch (DeletedMemberStillReferencedException ex)
					{
						appConnection.Parent.Messages.Information(ex.Message);
						appConnection.CommonSubSystem.Strings.Refresh();
					}
				}
				tvHierarchyStructure.Nodes.Remove(selectedNode);
				tvHierarchyStructure.Focus();
				EnableControls();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void MoveNode(MoveDirection moveType)
		{
			// Moves the selected node one step and mirrors the change in the members. Left and
			// Right are handled here; Up and Down go to the three-argument overload.
			TreeNode selectedNode = tvHierarchyStructure.SelectedNode;
			if (selectedNode == null)
				return;
			IStringHierarchyMember member = selectedNode.Tag as IStringHierarchyMember;
			if (member == null)
			{
				return ;
			}

			TreeNodeCollection destNodeCollection = tvHierarchyStructure.Nodes;

		
			switch (moveType)
			{
				case MoveDirection.Left:
					{
						if (selectedNode.Parent != null)
						{
							// Left: the node becomes the sibling right after its old parent, one
							// level up, so the member's Parent becomes the grandparent and its
							// Prev becomes the old parent.
							IStringHierarchyMember parentMember = member.Parent;
							member.Parent = member.Parent.Parent;
							member.Prev = parentMember;
							member.Update();
							// The target index is read before the node is removed from its parent.
							int index = selectedNode.Parent.Index + 1;

							if (selectedNode.Parent.Parent != null)
							{
								destNodeCollection = selectedNode.Parent.Parent.Nodes;
							}
							selectedNode.Parent.Nodes.Remove(selectedNode);
							destNodeCollection.Insert(index, selectedNode);
						}
						else
						{
							return;
						}
						break;
					}

				case MoveDirection.Right:
					{
						if (selectedNode.PrevNode == null)
						{
							return;
						}

						// Right: the member moves under its previous sibling, after that sibling's
						// last child if it has any, otherwise as its first child.
						IStringHierarchyMember parentMember = member.Prev;

						IStringHierarchyMember prevMember = null;
						if (selectedNode.PrevNode.Nodes.Count > 0)
						{
							prevMember = selectedNode.PrevNode.LastNode.Tag as IStringHierarchyMember;
						}
						member.Parent = parentMember;
						member.Prev = prevMember;
						member.Update();
						if (selectedNode.Parent != null)
						{
							destNodeCollection = selectedNode.Parent.Nodes;
						}
						// The previous node is saved before removal, since PrevNode changes once
						// the node has moved.
						TreeNode node = selectedNode.PrevNode;
						destNodeCollection.Remove(selectedNode);
						node.Nodes.Add(selectedNode);
						break;
					}
				case MoveDirection.Up:
					MoveNode(selectedNode, MoveDirection.Up, false);
					break;
				case MoveDirection.Down:
					MoveNode(selectedNode, MoveDirection.Down, false);
					break;
				default:
					throw new InvalidEnumArgumentException(Strings.Msg_BadTargetLocation);
			}

			// Reselects the moved node, since removing and reinserting it can change the tree's
			// selection.
			tvHierarchyStructure.SelectedNode = selectedNode;
		}

		/// <summary>
		/// Moves a node into a neighbouring parent: Down makes it the first child of node, Up the
		/// last. The member's Parent is set, plus a Next or Prev link when node already had other
		/// children. _suspendToolbarUpdate stops EnableControls from running during the move.
		/// </summary>
		private void MoveToNewParent(TreeNode initialNode, TreeNode node, MoveDirection direction)
		{
			_suspendToolbarUpdate = true;
			IStringHierarchyMember hierarchyMemberOne = initialNode.Tag as IStringHierarchyMember;
			if (hierarchyMemberOne == null)
			{
				throw new InvalidOperationException();
			}
			IStringHierarchyMember hierarchyMemberTwo = node.Tag as IStringHierarchyMember;
			if (hierarchyMemberTwo == null)
			{
				throw new InvalidOperationException();
			}

			// FIRST UI WORK
			// 1. remove from parent's collection
			initialNode.Parent.Nodes.Remove(initialNode);

			// 2. As indicated by the direction, move to the new parent's
			// collection
			switch (direction)
			{
				case MoveDirection.Down:
					node.Nodes.Insert(0, initialNode);
					break;
				case MoveDirection.Up:
					node.Nodes.Add(initialNode);
					break;
				default:
					throw new ArgumentOutOfRangeException("direction");
			}
			// SECONDLY, do the BACK-END work
			// update the hierarchy member
			hierarchyMemberOne.Parent = hierarchyMemberTwo;
			if (node.Nodes.Count > 1)
			{

				switch (direction)
				{
					case MoveDirection.Down:
						hierarchyMemberOne.Next = node.Nodes[1].Tag as IStringHierarchyMember;
						break;
					case MoveDirection.Up:
						hierarchyMemberOne.Prev = node.Nodes[node.Nodes.Count - 2].Tag as
							IStringHierarchyMember;
						break;
					default:
						throw new ArgumentOutOfRangeException("direction");
				}
			}

			hierarchyMemberOne.Update();
			_suspendToolbarUpdate = false;
		}

		/// <summary>
		/// Swaps a node with its adjacent sibling. With siblings A,B and B moved up, B is inserted
		/// at A's index to give B,A, and A.Prev is set to B. The link is set on the other member,
		/// in the opposite direction.
		/// </summary>
		private void MoveWithinParent(TreeNode initialNode, TreeNode node, MoveDirection direction)
		{
			_suspendToolbarUpdate = true;
			IStringHierarchyMember hierarchyMemberOne = initialNode.Tag as IStringHierarchyMember;
			if (hierarchyMemberOne == null)
			{
				throw new InvalidOperationException();
			}
			IStringHierarchyMember hierarchyMemberTwo = node.Tag as IStringHierarchyMember;
			if (hierarchyMemberTwo == null)
			{
				throw new InvalidOperationException();
			}

			// FIRST UI WORK
			// 1. remove from parent's collection
			TreeNodeCollection collection;
			if (node.Parent == null)
			{
				// Root nodes have no parent node, so their collection comes from the tree view.
				collection = node.TreeView.Nodes;
			}
			else
			{
				collection = node.Parent.Nodes;
			}
			collection.Remove(initialNode);

			// 2. As indicated by the direction, move into the parent's collection
			// at the appropriate position
			switch (direction)
			{
				case MoveDirection.Down:
					collection.Insert(node.Index + 1, initialNode);
					break;
				case MoveDirection.Up:
					collection.Insert(node.Index, initialNode);
					break;
				default:
					throw new ArgumentOutOfRangeException("direction");
			}

			// SECONDLY, do the BACK-END work
			// update the hierarchy member in the opposite direction.
			switch (direction)
			{
				case MoveDirection.Down:
					hierarchyMemberTwo.Next = hierarchyMemberOne;
					break;
				case MoveDirection.Up:
					hierarchyMemberTwo.Prev = hierarchyMemberOne;
					break;
				default:
					throw new ArgumentOutOfRangeException("direction");
			}
			hierarchyMemberTwo.Update();
			_suspendToolbarUpdate = false;
		}

		/// <summary>
		/// Runs the up/down search without moving anything, to decide whether the buttons are
		/// enabled.
		/// </summary>
		private bool CanMove(MoveDirection direction)
		{
			return MoveNode(tvHierarchyStructure.SelectedNode, direction, true);
		}

		/// <summary>
		/// Walks visible nodes up or down from initialNode. The first node sharing its parent gives
		/// a move within the parent. Otherwise the walk goes on until a node at the parent's level
		/// that is not the parent itself, and moves there. Root nodes never find such a node.
		/// Returns false when the walk runs out.
		/// </summary>
		private bool MoveNode(TreeNode initialNode, MoveDirection direction, bool doNotMove)
		{
			if (initialNode == null)
				return false;
			TreeNode node = initialNode;
			IStringHierarchyMember member = initialNode.Tag as IStringHierarchyMember;
			if (member == null)
				throw new InvalidOperationException();

			do
			{
				switch (direction)
				{
					case MoveDirection.Up:
						node = node.PrevVisibleNode;
						break;
					case MoveDirection.Down:
						node = node.NextVisibleNode;
						break;
					default:
						throw new ArgumentOutOfRangeException("direction");
				}

				if (node == null)
					return false;

				// if the siblings share a parent
				if (initialNode.Parent == node.Parent)
				{
					if (!doNotMove)
						MoveWithinParent(initialNode, node, direction);
					return true;
				}
			}
				// keep moving up or down the tree until a node is found that can be
				// moved to:
				// 1. if the initial node has a parent
				// 2. and the parent is not that node
				// 3. and the node's siblings are the initial node's cousins
			while (initialNode.Parent == null
				   || initialNode.Parent == node
				   || initialNode.Parent.Level != node.Level);


			if (!doNotMove)
				MoveToNewParent(initialNode, node, direction);
			return true;
		}

		/// <summary>
		/// Reloads the string behind every node that uses the given ID, and updates the label only
		/// in text mode.
		/// </summary>
		private void RefreshMember(Guid ID, TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if ((node.Tag as IStringHierarchyMember).Value.ID == ID)
				{
					IString tagValue = (node.Tag as IStringHierarchyMember).Value;
					if (tagValue != null)
					{
						tagValue.Refresh();
						if (!showHiearchyMemberNames)
						{
							node.Text = tagValue.LocalizedText;
						}
					}
				}
				if (node.Nodes.Count > 0)
				{
					RefreshMember(ID, node.Nodes);
				}
			}
		}

		private void SelectGridLine(TreeNode treeNode)
		{
			if (treeNode == null)
				return;
			IStringHierarchyMember member = treeNode.Tag as IStringHierarchyMember;
			if (member != null)
			{
				// Selects the row of the node's string in the grid.
				stringsControl.SelectedString = member.Value as ProjectSharedString;
			}
		}

		private bool IsStringSelectedInStringTable(Guid id)
		{
			foreach (ProjectSharedString selectedString in stringsControl.SelectedStrings)
			{
				if (selectedString.ID == id)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Depth-first search that selects and scrolls to the first node using the string;
		/// returning true stops the outer loops.
		/// </summary>
		private bool SelectTreeNode(Guid stringID, TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if ((node.Tag as IStringHierarchyMember).Value.ID == stringID)
				{
					tvHierarchyStructure.SelectedNode = node;
					tvHierarchyStructure.SelectedNode.EnsureVisible();
					return true;
				}

				if (node.Nodes.Count > 0 && SelectTreeNode(stringID, node.Nodes))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Hides or shows the string table and resizes the form by expandWidth. For example, with
		/// Width 800 and splitter 300, hiding sets expandWidth to 800-300-14=486 and the form to
		/// 314; showing adds the 486 back. The table state is stored, and layout is suspended
		/// across the change.
		/// </summary>
		void ChangeDialogSize()
		{
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			panelLeft.SuspendLayout();
			panelRight.SuspendLayout();
			panelStringTable.SuspendLayout();
			tvHierarchyStructure.SuspendLayout();
			toolStripHierarchy.SuspendLayout();
			btnOk.SuspendLayout();
			this.SuspendLayout();
			if (!splitContainer.Panel2Collapsed)
			{
				expandWidth = this.Width - splitContainer.SplitterDistance - 14;
				// Panel2MinSize is dropped to 0 before collapsing, and set back to 100 only after
				// the panel is shown again.
				splitContainer.Panel2MinSize = 0;
				MinimumSize = new Size(260, 200);
				Width = Width - expandWidth;
				tbtnStringGrid.Text = Strings.ToolTip_ShowStringTable;
				tbtnStringGrid.Checked = false;
				// Sync is turned off while the table is hidden, since there is no grid to follow.
				tbtnSync.Enabled = false;
				SetSetting("ShowStringTable", -1);
			}
			else
			{
				Width = Width + expandWidth;
				MinimumSize = new Size(340, 200);
				tbtnStringGrid.Text = Strings.ToolTip_HideStringTable;
				tbtnStringGrid.Checked = true;
				tbtnSync.Enabled = true;
				SetSetting("ShowStringTable", 1);
			}

			// The left pane's width is captured before the toggle and used as the splitter
			// distance afterwards, so the tree keeps its width when the table reappears.
			int splitterDistance = splitContainer.Panel1.Width;
			splitContainer.Panel2Collapsed = !splitContainer.Panel2Collapsed;
			btnOk.ResumeLayout();
			panelLeft.ResumeLayout();
			tvHierarchyStructure.ResumeLayout();
			toolStripHierarchy.ResumeLayout();
			panelRight.ResumeLayout();
			panelStringTable.ResumeLayout();
			splitContainer.ResumeLayout();
			splitContainer.Panel1.ResumeLayout();
			splitContainer.Panel2.ResumeLayout();
			this.ResumeLayout();
			this.PerformLayout();
			if (!splitContainer.Panel2Collapsed)
			{
				splitContainer.SplitterDistance = splitterDistance;
				splitContainer.Panel2MinSize = 100;
			}
		}

		/// <summary>
		/// Set during the helper moves so that selection events raised by node removal do not run
		/// EnableControls partway through.
		/// </summary>
		bool _suspendToolbarUpdate = false;
		/// <summary>
		/// Delete needs a selection, Left needs a parent, Right needs a previous sibling, and Up or
		/// Down need CanMove's dry run to find a target.
		/// </summary>
		private void EnableControls()
		{
			if (_suspendToolbarUpdate)
			{
				return;
			}
			TreeNode selectedNode = tvHierarchyStructure.SelectedNode;
			tbtnDeleteString.Enabled = selectedNode != null;

			if (selectedNode == null)
			{
				tbtnMoveLeft.Enabled = false;
				tbtnMoveRight.Enabled = false;
				tbtnMoveUp.Enabled = false;
				tbtnMoveDown.Enabled = false;
			}
			else
			{
				tbtnMoveLeft.Enabled = selectedNode.Parent != null;
				tbtnMoveRight.Enabled = selectedNode.PrevNode != null;
				tbtnMoveUp.Enabled = CanMove(MoveDirection.Up);
				tbtnMoveDown.Enabled = CanMove(MoveDirection.Down);
			}

		}


		 /// <summary>
		 /// Reads an integer from the current-user registry key; a missing key or value gives
		 /// defaultValue.
		 /// </summary>
		 int GetSetting(string key, int defaultValue)
		{
			int result = defaultValue;
			RegistryKey keyOpened = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\TORVODEX AG\Hirerarchy Builder");
			if (keyOpened != null)
			{
				result = (int)keyOpened.GetValue(key, defaultValue);
			}
			return result;
		}

		 void SetSetting(string key, int value)
		{
			// CreateSubKey opens the key or creates it, so the first save works; an int is stored
			// as a DWORD.
			RegistryKey keyOpened = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\TORVODEX AG\Hirerarchy Builder");
			if (keyOpened != null)
			{
				keyOpened.SetValue(key, value);
			}
		}

		private void ShowHelp()
		{
			// Opens application help at a fixed topic; both the Help button and F1 come here.
			appConnection.Parent.ApplicationHelp.Open(HelpIDs.OlapManager);
		}

		#endregion Private methods
    }
}
