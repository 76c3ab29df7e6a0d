/*
 * Collapsible panel where the user picks the single hierarchy member whose children define a
 * list's structure. When a list is set, it reads the existing structure from the data manager,
 * shows its caption and fills the combo's tree with top-level members; deeper levels load when a
 * branch opens. Picking a member, or the formula entry that opens a data dialog, stores that
 * member in the structure's first Children selection and marks the data manager dirty. The reset
 * button clears the structure. UpdateControls enables the combo only for list models whose
 * structure isn't disabled, and enables reset only when selections exist.
 */
using QuaneRa.Designers.Helpers;
using QuaneRa.Designers.Resources;
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using EltaNor.CollapsiblePanels;
using EltaNor.Controls;
using EltaNor.DatabaseObjectModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;
using SortOrder = QuaneRaControls.SortOrder;
using Member = QuaneRa.Designers.Helpers.Member;

namespace QuaneRa.Designers
{
	internal class StructureSimpleControl : CollapsiblePanelUserControl, IEventCallback
	{
		private readonly StringDataManager _dataManager;
		private StructureSelection _structure;
		private ListDocBase _docParents;
		private Label _textChildrenOf;
		private ListViewCombo _viewComboStructureSelection;
		private ToolStrip _stripTop;
		private ToolStripButton _resetButton;

		public StructureSimpleControl(StringDataManager manager)
		{
			_dataManager = manager;
			// Each time a list is set, the handler rebuilds the tree and caption from the data
			// manager.
			_dataManager.ListSet += OnDataManagerListSet;
			InitializeComponent();
			// Tree callbacks come back to this control; BranchOpening uses them to load child
			// members on demand.
			_docParents.Events = this;

			ToolStripImageListAssigner.AssignImageListSingleton(_stripTop);
			_resetButton.ImageIndex = (int) EltaNor.Common.Images.ResetView;
		}

		public bool EnableStructure
		{
			set
			{
				// With no structure yet, the value is ignored rather than stored.
				if (_structure == null)
				{
					return;
				}

				if (_structure.Enable == null)
				{
					_structure.Enable = new TypedBool();
				}

				// Only a real change marks the data dirty and refreshes the controls.
				if (_structure.Enable.Value != value)
				{
					_structure.Enable.Value = value;
					_dataManager.Dirty = true;

					UpdateControls();
				}
			}
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof (StructureSimpleControl));

			_docParents = new ListDocBase();
			_textChildrenOf = new Label();
			_viewComboStructureSelection = new ListViewCombo();
			_stripTop = new ToolStrip();
			_resetButton = new ToolStripButton();

			_stripTop.SuspendLayout();
			SuspendLayout();

			_docParents.DataBufferSize = -1;
			_docParents.ShowChildrensOfInvisibleNode = false;
			_docParents.SortingComparer = null;

			resources.ApplyResources(_textChildrenOf, "_textChildrenOf");
			_textChildrenOf.Name = "_textChildrenOf";

			resources.ApplyResources(_viewComboStructureSelection, "_viewComboStructureSelection");
			_viewComboStructureSelection.Name = "_viewComboStructureSelection";
			_viewComboStructureSelection.ShowNodeIconEdit = false;
			_viewComboStructureSelection.UsedDocument = _docParents;
			_viewComboStructureSelection.SelectionChanged += OnStructureSelectionSelectionChanged;

			_stripTop.GripStyle = ToolStripGripStyle.Hidden;
			_stripTop.Items.AddRange(new ToolStripItem[] {
				_resetButton
			});
			resources.ApplyResources(_stripTop, "_stripTop");
			_stripTop.Name = "_stripTop";
			_resetButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(_resetButton, "_resetButton");
			_resetButton.Name = "tsbResetToNone";
			_resetButton.Click += OnResetToNoneClick;

			Controls.Add(_stripTop);
			Controls.Add(_textChildrenOf);
			Controls.Add(_viewComboStructureSelection);
			Name = "StructureSimpleControl";
			resources.ApplyResources(this, "$this");

			_stripTop.ResumeLayout(false);
			_stripTop.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		private void OnResetToNoneClick(object sender, EventArgs e)
		{
			// The local reference is dropped, so the next pick asks the data manager for a
			// structure again with GetStructure(true).
			_dataManager.ClearStructure();

			_structure = null;
			_viewComboStructureSelection.Text = string.Empty;

			_dataManager.Dirty = true;

			UpdateControls();
		}

		private void OnStructureSelectionSelectionChanged(object sender, ListControlEventArgs e)
		{
			var selNdCol = _docParents.GetSelection();

			// Only a single selected node is handled; anything else leaves the text and the
			// structure untouched.
			if (selNdCol.Count == 1)
			{
				string caption;
				TypedString structureUName = new TypedString();
				var node = selNdCol[0];

				bool isEmpty = true;

				// In this tree, the only node without a Member payload is the edit-formula entry
				// added when variables are allowed.
				var member = node.UserData as Member;
				if (member != null)
				{
					structureUName.Caption = member.Name;
					structureUName.Value = member.UniqueName;
					structureUName.Type = ValueType.Value;
					isEmpty = member.IsEmpty();
				}
				else
				{
					// The dialog is prefilled with the current Children member; a literal value
					// shows its unique name as the caption.
					if (_structure != null && _structure.Selections != null && _structure.Selections.Count > 0 && 1 == _structure.Selections.Count)
					{
						var children = _structure.Selections[0] as Children;

						if (children != null)
						{
							structureUName = children.MemberUName.DeepCopy();

							if (structureUName.Type == ValueType.Value) structureUName.Caption = structureUName.Value;
						}
					}

					// structureUName is read again after the dialog, which is how its edited value
					// comes back; a false result counts as an empty pick.
					if (DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, structureUName, true, true))
					{
						if (structureUName.Type == ValueType.Value)
						{
							// The caption is searched for as a unique name from the root. On a
							// miss the search returns the empty root name, which marks the pick
							// empty.
							structureUName.Caption = GetCaptionFromUniqueName(String.Empty, structureUName.Caption);
							isEmpty = String.IsNullOrEmpty(structureUName.Caption);
						}
						else if (structureUName.Type == ValueType.Formula)
						{
							// A formula counts as empty when the parser resolves it to no unique
							// name in the list context.
							var uName = _dataManager.ApplicationContext.FormulaParser.ToUniqueName(structureUName.Caption, _dataManager.ListContext);
							isEmpty = String.IsNullOrEmpty(uName);
						}
					}
					else
					{
						isEmpty = true;
					}
				}

				// On an empty pick the combo falls back to the caption of the existing Children
				// member, if there is one, so the previous choice stays visible.
				if (isEmpty)
				{
					if (_structure != null && _structure.Selections != null && _structure.Selections.Count > 0)
					{
						if (_structure.Selections[0] is Children)
						{
							structureUName = ((Children) (_structure.Selections[0])).MemberUName;

							if (structureUName.Type == ValueType.Value)
							{
								structureUName.Caption = GetCaptionFromUniqueName(String.Empty, structureUName.Value);
							}

							caption = structureUName.Caption;
						}
						else
						{
							caption = String.Empty;
						}
					}
					else
					{
						caption = String.Empty;
					}
				}
				else
				{
					caption = structureUName.Caption;
				}

				_viewComboStructureSelection.Text = caption;

				// A non-empty pick creates the structure on demand, makes sure a first Children
				// selection exists and stores a DeepCopy of the picked name in it.
				if (!isEmpty)
				{
					if (_structure == null)
					{
						_structure = _dataManager.GetStructure(true);
					}

					if (_structure.Selections == null)
					{
						_structure.Selections = new GenericList<Selection>();
					}

					if (_structure.Selections.Count == 0)
					{
						_structure.Selections.Add(new Children());
					}

					// If the first selection is some other type, it is left unchanged, yet the
					// structure is still enabled and marked dirty.
					var firstChildren = _structure.Selections[0] as Children;
					if (firstChildren != null)
					{
						firstChildren.MemberUName = structureUName.DeepCopy();
					}

					_structure.Enable = true;
					_dataManager.Dirty = true;
				}

				UpdateControls();
			}
		}

		#region IEventCallback Members

		public IListBaseDocument Sender
		{
			set { }
		}

		public void BranchClosed(ITreeNode node)
		{
		}

		public void BranchClosing(ITreeNode node)
		{
		}

		public void BranchOpened(ITreeNode node)
		{
		}

		public int NeedDynamicCount(ITreeNode node)
		{
			return 0;
		}

		public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
		{
		}

		public string NeedTooltip(ITreeNode node)
		{
			return String.Empty;
		}

		public void NodeDragged(ITreeNodeCollection nodes)
		{
		}

		public IDataObject NodeDragging(ITreeNodeCollection nodes)
		{
			return null;
		}

		public void NodeCheckStateChanged(ITreeNode node)
		{
		}

		public void SelectionChanged(ITreeNode newNode)
		{
		}

		public bool SelectionChanging(ITreeNode newNode)
		{
			return true;
		}

		public void BranchOpening(ITreeNode node)
		{
			// Children load only once: a node that already has children, or carries no Member, is
			// skipped.
			if (null == node || node.ChildCount > 0) return;

			if (!(node.UserData is Member))
			{
				return;
			}

			ITreeNode subNode = null;

			using (var memberReader =
				_dataManager.StringHierarchy.GetMembersFromParent((node.UserData as Member).UniqueName, true))
			{
				// A null reader adds nothing. IsParent marks members that have children, so those
				// nodes can open and load in turn.
				while (null != memberReader && memberReader.Read())
				{
					subNode = node.AddChild(memberReader.MEMBER_CAPTION);
					subNode.UserData = new Member(memberReader.MEMBER_CAPTION, memberReader.MEMBER_UNIQUE_NAME);

					if (memberReader.CHILDREN_CARDINALITY > 0)
					{
						subNode.IsParent = true;
					}
				}
			}
		}

		#endregion

		protected override void Expand()
		{
			Show();
			// This minimum size applies only while expanded; both collapsed states reset it to
			// zero.
			MinimalSize = new Size(200, 220);

			UpdateControls();
		}

		protected override void Collapse()
		{
			Hide();
			MinimalSize = new Size(0, 0);
		}

		protected override void CollapsePartially()
		{
			Hide();
			MinimalSize = new Size(0, 0);
		}

		/// <summary>
		/// Searches depth-first below parentUniqueName for an exact unique-name match and returns
		/// that member's caption. On a miss it returns parentUniqueName, so a caller starting from
		/// the empty root gets an empty string. For example, when searching under member B finds
		/// nothing, the recursive call returns "B"; that equals B's unique name, so the loop moves
		/// on to the next member, while a found caption differs and is returned.
		/// </summary>
		private string GetCaptionFromUniqueName(string parentUniqueName, string uniqueNameToSearch)
		{
			using (var memberReader = _dataManager.StringHierarchy.GetMembersFromParent(parentUniqueName, false))
			{
				while (null != memberReader && memberReader.Read())
				{
					if (memberReader.MEMBER_UNIQUE_NAME == uniqueNameToSearch)
					{
						return memberReader.MEMBER_CAPTION;
					}

					if (memberReader.CHILDREN_CARDINALITY > 0)
					{
						string resultStr =
							GetCaptionFromUniqueName(
								memberReader.MEMBER_UNIQUE_NAME,
								uniqueNameToSearch);

						if (resultStr != memberReader.MEMBER_UNIQUE_NAME)
						{
							return resultStr;
						}
					}
				}
			}

			return parentUniqueName;
		}

		private void OnDataManagerListSet(object sender, EventArgs e)
		{
			// The structure is read without creating one; the tree is emptied and rebuilt, and the
			// caption recomputed.
			_structure = _dataManager.GetStructure(false);

			_docParents.RootNode.RemoveChilds(true);
			_viewComboStructureSelection.Text = String.Empty;

			// For non-list models the tree stays empty and UpdateControls disables the combo.
			if (_dataManager.IsListModel())
			{
				if (null != _structure && null != _structure.Selections && _structure.Selections.Count > 0 && _structure.Selections[0] is Children)
				{
					var structureUName = ((Children) (_structure.Selections[0])).MemberUName;

					string result = String.Empty;

					// A literal value is looked up in the hierarchy and a formula is turned into a
					// caption by the formula parser; any other type leaves the text empty.
					if (structureUName.Type == ValueType.Value)
					{
						result = GetCaptionFromUniqueName(String.Empty, structureUName.Value);
					}
					else if (structureUName.Type == ValueType.Formula)
					{
						result = _dataManager.ApplicationContext.FormulaParser.ToCaption(structureUName.FormulaUName, _dataManager.ListContext);
					}

					_viewComboStructureSelection.Text = result;
				}

				if (_dataManager.AllowVariables)
				{
					// This entry carries no user data, which is how the selection handler
					// recognises it and opens the data dialog.
					_docParents.RootNode.AddChild(DataManagerBase.EditFormulaCaption);
				}

				// Only top-level members are read here; deeper levels come from BranchOpening.
				using (var memberReader = _dataManager.StringHierarchy.GetMembersFromParent(string.Empty, true))
				{
					while (null != memberReader && memberReader.Read())
					{
						var childNode = _docParents.RootNode.AddChild(memberReader.MEMBER_CAPTION);
						childNode.UserData = new Member(memberReader.MEMBER_CAPTION, memberReader.MEMBER_UNIQUE_NAME);

						if (memberReader.CHILDREN_CARDINALITY > 0)
						{
							childNode.IsParent = true;
						}
					}
				}
			}

			UpdateControls();
		}

		private void UpdateControls()
		{
			// An absent Enable counts as enabled; only an explicit false disables the combo and
			// the reset button.
			if (_dataManager == null || !_dataManager.IsListModel() ||
			    (_structure != null && _structure.Enable != null && _structure.Enable == false))
			{
				_viewComboStructureSelection.Enabled = false;

				_resetButton.Enabled = false;
			}
			else
			{
				_viewComboStructureSelection.Enabled = true;

				_resetButton.Enabled = _structure != null &&
					_structure.Selections != null &&
					_structure.Selections.Count > 0;
			}
		}
	}
}
