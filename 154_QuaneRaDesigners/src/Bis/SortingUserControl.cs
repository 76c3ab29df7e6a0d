/*
 * A WinForms pane that edits the sort criteria held in a DataProvider's ListModelSorting, showing
 * each criterion as a row of a ListViewTree with column, order and enabled cells. Reload rebuilds
 * the rows from the provider, marks cells whose stored values fail validation, and appends a
 * trailing placeholder row that adds a new criterion when a column is picked in it. Edits, deletes
 * and moves from the tree and the toolbar are written straight back into ListModelSorting,
 * followed by refreshing the placeholder visibility and the toolbar, and a RaiseChanged call.
 * SetDataProvider must be called before Reload, and Reload before any edit, because the combos,
 * the validation and the placeholder row are all built there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using QuaneRaControls;
using EltaNor.Controls;
using ModelSortingResources=QuaneRa.Designers.Resources.Strings;
using ValueType=QuaneRa.Executor.ListObjectModel.ValueType;
using SortOrder=QuaneRa.Executor.ListObjectModel.SortOrder;

namespace QuaneRa.Designers.Bis {
	/// <summary>
	/// Tree rows and ListModelSorting are kept in the same order; criteria rows carry their
	/// criterion in UserData, and the placeholder row carries none, which is how the handlers tell
	/// them apart.
	/// </summary>
	public class SortingUserControl:ListDesignerPaneUserControl {
		/// <summary>
		/// These IDs are used both as tree column IDs and as keys for errors, combo items and cell
		/// text; ColumnName is also the document's key column and the tree's root column.
		/// </summary>
		private enum Columns {
			Order=1,
			Enable=2,
			ColumnName=3
		}

		/// <summary>
		/// Choices for the Order cell, rebuilt on every Reload; when formulas are allowed, the
		/// first entry is an empty item that opens the formula editor.
		/// </summary>
		private Collection<ComboItem<SortOrder>> _orderItems;

		/// <summary>
		/// Same layout as the order items, but for the Enable cell; the empty formula item is told
		/// apart from false only by IsEmpty, since its Data is also false.
		/// </summary>
		private Collection<ComboItem<bool>> _enabledItems;

		/// <summary>
		/// Set only through SetDataProvider; almost every method dereferences it.
		/// </summary>
		private DataProvider _dataProvider;

		/// <summary>
		/// Rows are direct children of RootNode: one per criterion, in model order, then the
		/// placeholder row.
		/// </summary>
		private readonly ListDocTree _docSorting;

		/// <summary>
		/// The placeholder row that turns a column choice into a new criterion; it is recreated by
		/// each Reload.
		/// </summary>
		private ITreeNodeExt2 _virtualNode;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ToolStripButton tsbDelete;

		private ListViewTree lvSorting;

		private ToolStrip tsSorting;

		private ToolStripButton tsbUp;

		private ToolStripButton tsbDown;

		public SortingUserControl() {
			InitializeComponent();

			ToolStripImageListAssigner.AssignImageListSingleton(tsSorting);
			tsbDelete.ImageIndex=28;
			this.tsbUp.ImageIndex = 17;
			this.tsbDown.ImageIndex = 14;

			// The document must exist before it is assigned to the tree and before
			// InitializeSortingColumns configures the columns.
			_docSorting=new ListDocTree(DocDataMode.Internal,(int)Columns.ColumnName) {
				NodeEditMode=EditMode.ColumnEdit,
				AllowSubControls=true
			};
			lvSorting.UsedDocument=_docSorting;
			lvSorting.TreeLines=false;
			lvSorting.TreeLinesForRootItem=false;
			lvSorting.InitialIndent=0;

			lvSorting.FitLastColumn=true;

			InitializeSortingColumns();
		}

		/// <summary>
		/// Requires _dataProvider; empty items, built with only a caption delegate, are the entries
		/// OnNodeEdited treats as requests to edit a formula.
		/// </summary>
		private void PopulateCombos() {
			_orderItems=new Collection<ComboItem<SortOrder>>();
			if(_dataProvider.AllowFormulas) {
				_orderItems.Add(new ComboItem<SortOrder>(e => DataManagerBase.EditFormulaCaption));
			}
			_orderItems.Add(new ComboItem<SortOrder>(SortOrder.ASC,e => ModelSortingResources.SORTING_ORDER_ASCENDING));
			_orderItems.Add(new ComboItem<SortOrder>(SortOrder.DESC,e => ModelSortingResources.SORTING_ORDER_DESCENDING));

			_enabledItems=new Collection<ComboItem<bool>>();
			if(_dataProvider.AllowFormulas) {
				_enabledItems.Add(new ComboItem<bool>(e => DataManagerBase.EditFormulaCaption));
			}
			_enabledItems.Add(new ComboItem<bool>(true,e => ModelSortingResources.LIST_PROPERTY_TRUE));
			_enabledItems.Add(new ComboItem<bool>(false,e => ModelSortingResources.LIST_PROPERTY_FALSE));
		}

		/// <summary>
		/// The ColumnName column already exists as the root column, so only its header and width
		/// are set; Order and Enable are then added as new columns.
		/// </summary>
		private void InitializeSortingColumns() {
			lvSorting.RootColumnID=(int)Columns.ColumnName;
			IColumnNode column=lvSorting.Columns.GetColumn((int)Columns.ColumnName);
			column.HeaderText=ModelSortingResources.ParametersColumnName;
			column.Width=160;
			column=lvSorting.Columns.AddColumn((int)Columns.Order,ModelSortingResources.CAPTION_SORTING_ORDER);
			column.Width=80;
			lvSorting.Columns.AddColumn((int)Columns.Enable,ModelSortingResources.PANEL_COMBOBOX_TEXT_ENABLED);
		}

		/// <summary>
		/// Each criterion is checked against the current export columns. A value column must match
		/// a UniqueName and then takes that column's DisplayName as its caption. A formula column
		/// is flagged when its Value equals its Caption, ignoring case. Order and Enable formulas
		/// are flagged when the caption is empty or equals StringValue. For example, an Order
		/// formula with an empty Caption gets an InvalidValue error on its Order cell only.
		/// </summary>
		public void Reload() {
			_docSorting.RootNode.RemoveChilds(false);

			PopulateCombos();

			// Maps UniqueName to DisplayName; Dictionary.Add throws if two export columns share a
			// UniqueName.
			var columnNames=new Dictionary<string,string>();
			foreach(IOutputColumn column in _dataProvider.ExportService.Columns) {
				columnNames.Add(column.UniqueName,column.DisplayName);
			}

			foreach(BISListModelSortingCriteria criteria in _dataProvider.ListModelSorting) {
				bool invalidColumn=false;
				if(criteria.ColumnName.Type==ValueType.Value) {
					if(!columnNames.ContainsKey(criteria.ColumnName.Value)) {
						invalidColumn=true;
					} else {
						criteria.ColumnName.Caption=columnNames[criteria.ColumnName.Value];
					}
				} else {
					if(String.Compare(criteria.ColumnName.Value,criteria.ColumnName.Caption,true)==0) {
						invalidColumn=true;
					}
				}
				bool invalidOrder=false;
				if(criteria.Order.Type==ValueType.Formula) {
					if(String.IsNullOrEmpty(criteria.Order.Caption) || String.Compare(criteria.Order.StringValue,criteria.Order.Caption,true)==0) {
						invalidOrder=true;
					}
				}
				bool invalidEnabled=false;
				if(criteria.Enable.Type==ValueType.Formula) {
					if(String.IsNullOrEmpty(criteria.Enable.Caption) || String.Compare(criteria.Enable.StringValue,criteria.Enable.Caption,true)==0) {
						invalidEnabled=true;
					}
				}
				ITreeNodeExt2 node=AddCriteriaNode(criteria);
				if(invalidColumn) {
					node.AddError((int)Columns.ColumnName,ModelSortingResources.InvalidValue);
				}
				if(invalidOrder) {
					node.AddError((int)Columns.Order,ModelSortingResources.InvalidValue);
				}
				if(invalidEnabled) {
					node.AddError((int)Columns.Enable,ModelSortingResources.InvalidValue);
				}
			}

			// The placeholder is created after all criteria rows, so it starts as the last child.
			CreateVirtualNode();

			UpdateVirtualNodeVisibility();
			UpdateToolbar();

			// Loading alone changes nothing, but when stored values are invalid the host is
			// notified so it can react to the error state.
			if(HasErrors) {
				RaiseChanged();
			}
		}

		/// <summary>
		/// Appends a row at the end of RootNode. Only the Order and Enable combos get items here;
		/// ColumnName items are supplied later by UpdateFirstColumnCombo when that cell is
		/// selected.
		/// </summary>
		private ITreeNodeExt2 AddCriteriaNode(BISListModelSortingCriteria criteria) {
			var node=_docSorting.RootNode.AddChild(String.Empty) as ITreeNodeExt2;
			if(node == null) {
				throw new InvalidOperationException();
			}

			node.UserData=criteria;
			node.SetColumnsType(new[]{ColumnType.ComboBox,ColumnType.ComboBox,ColumnType.ComboBox});
			node.SetComboItems((int)Columns.Order,_orderItems);
			node.SetComboItems((int)Columns.Enable,_enabledItems);
			node.SetColumnText((int)Columns.ColumnName, criteria.ColumnName.Caption);
			node.SetColumnText((int)Columns.Order,GetSortOrderCaption(criteria.Order));
			node.SetColumnText((int)Columns.Enable,GetEnabledCaption(criteria.Enable));

			return node;
		}

		/// <summary>
		/// Only the ColumnName cell is a combo; it has no UserData, and its items also come from
		/// UpdateFirstColumnCombo.
		/// </summary>
		private void CreateVirtualNode() {
			_virtualNode=_docSorting.RootNode.AddChild(String.Empty) as ITreeNodeExt2;
			if(_virtualNode==null) {
				throw new InvalidOperationException();
			}

			_virtualNode.SetColumnType((int)Columns.ColumnName,ColumnType.ComboBox);
			_virtualNode.SetColumnText((int)Columns.ColumnName,ModelSortingResources.SelectColumnCaption);
		}

		/// <summary>
		/// Returns the formula entry first, when allowed, then each export column that no value
		/// criterion already uses, compared by UniqueName ignoring case. Formula criteria never use
		/// up a column. With columns A, B and C and criteria on A and on a formula, the result is
		/// [formula, B, C]. Because the formula entry counts, the list is never empty while
		/// formulas are allowed.
		/// </summary>
		private Collection<ComboItem<IOutputColumn>> GetAvailableColumnsList() {
			var available=new Collection<ComboItem<IOutputColumn>>();
			if(_dataProvider.AllowFormulas) {
				available.Add(new ComboItem<IOutputColumn>(e => DataManagerBase.EditFormulaCaption));
			}
			foreach(IOutputColumn column in _dataProvider.ExportService.Columns) {
				bool used=false;
				foreach(BISListModelSortingCriteria criteria in _dataProvider.ListModelSorting) {
					if(criteria.ColumnName==null) {
						continue;
					}
					if(criteria.ColumnName.Type==ValueType.Formula) {
						continue;
					}
					if(String.Compare(column.UniqueName,criteria.ColumnName.Value,true)==0) {
						used=true;
						break;
					}
				}
				if(!used) {
					available.Add(new ComboItem<IOutputColumn>(column,outputColumn => outputColumn.DisplayName));
				}
			}
			return available;
		}

		/// <summary>
		/// Only stores the provider; Reload must be called to show its criteria.
		/// </summary>
		public void SetDataProvider(DataProvider dataProvider) {
			_dataProvider=dataProvider;
		}

		/// <summary>
		/// Returns true as soon as any child row of the root reports an error.
		/// </summary>
		public override bool HasErrors {
			get {
				foreach(ITreeNodeExt2 node in _docSorting.RootNode.GetChilds(false)) {
					if(node.HasErrors) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Removes every row, including the placeholder, and refreshes the toolbar against the
		/// emptied tree.
		/// </summary>
		public void Unload() {
			_docSorting.RootNode.RemoveChilds(false);
			UpdateToolbar();
		}

		/// <summary>
		/// The placeholder branch builds a new criterion from the chosen column or formula. The
		/// other branch replaces the typed value of the edited cell in the row's criterion.
		/// Cancelling a formula edit restores the cell text and returns before errors are cleared
		/// or a change is raised. Formulas are stored as the parser's unique name, with the typed
		/// text kept as the caption.
		/// </summary>
		private void OnNodeEdited(object sender,ListControlTreeEventArgs e) {
			var node=e.Node as ITreeNodeExt2;
			if(node==null) {
				throw new InvalidOperationException();
			}

			if(e.Node==_virtualNode) {
				if(e.CurrentColumnID!=(int)Columns.ColumnName) {
					throw new InvalidOperationException();
				}

				// Virtual node works as "add new" node
				var criteria=new BISListModelSortingCriteria();

				var columnItem=node.GetComboSelectedItem((int)Columns.ColumnName) as ComboItem<IOutputColumn>;
				if(columnItem==null) {
					throw new InvalidOperationException();
				}

				// The formula entry carries no column, so null Data means the user asked to type a
				// formula.
				if(columnItem.Data==null) {
					//Empty data indicates the custom value edit request
					string columnCaption;
					// The formula editor starts empty because a new criterion has no previous
					// formula.
					if(_dataProvider.GetCustomValue(String.Empty,out columnCaption,true)) {
						node.SetColumnText((int)Columns.ColumnName,columnCaption);
						criteria.ColumnName=new TypedString(_dataProvider.FormulaParser.ToUniqueName(columnCaption,_dataProvider.ContextObject), ValueType.Formula);
						criteria.ColumnName.Caption=columnCaption;
					} else {
						_virtualNode.SetColumnText((int)Columns.ColumnName,ModelSortingResources.SelectColumnCaption);
						return;
					}
				} else {
					var column=columnItem.Data;
					if(column==null) {
						throw new InvalidOperationException();
					}
					criteria.ColumnName=new TypedString(column.UniqueName, ValueType.Value);
					criteria.ColumnName.Caption=column.DisplayName;
				}
				
				// The criterion is added to the model first, so the rows and
				// GetAvailableColumnsList see it as used.
				_dataProvider.ListModelSorting.Add(criteria);

				// We need to update added node
				_docSorting.SelectNode(AddCriteriaNode(criteria).ID,true,(int)Columns.ColumnName);
				// AddCriteriaNode appended the new row after the placeholder; moving the
				// placeholder back to the last position keeps it below every criteria row.
				_virtualNode.MoveNode(_virtualNode.Parent,_virtualNode.Parent.ChildCount-1);
				//Set default caption
				_virtualNode.SetColumnText((int)Columns.ColumnName,ModelSortingResources.SelectColumnCaption);
			} else {
				var criteria=node.UserData as BISListModelSortingCriteria;
				if(criteria==null) {
					throw new InvalidOperationException();
				}

				if(e.CurrentColumnID==(int)Columns.Order) {
					var item=node.GetComboSelectedItem((int)Columns.Order) as ComboItem<SortOrder>;
					if(item==null) {
						throw new InvalidOperationException();
					}

					if(item.IsEmpty) {
						string itemCaption;
						// A value-typed order has no formula text, so the editor is seeded with an
						// empty string instead of its caption.
						string oldCaption=criteria.Order.Type==ValueType.Value ? String.Empty : criteria.Order.Caption;
						if(_dataProvider.GetCustomValue(oldCaption,out itemCaption,true)) {
							node.SetColumnText((int)Columns.Order,itemCaption);
							criteria.Order=new TypedSortOrder(_dataProvider.FormulaParser.ToUniqueName(itemCaption,_dataProvider.ContextObject), ValueType.Formula);
							criteria.Order.Caption=itemCaption;
						} else {
							node.SetColumnText((int)Columns.Order,GetSortOrderCaption(criteria.Order));
							return;
						}
					} else {
						criteria.Order=new TypedSortOrder {
							Value=item.Data,
							Type=ValueType.Value
						};
					}
				} else if(e.CurrentColumnID==(int)Columns.Enable) {
					var item = node.GetComboSelectedItem((int)Columns.Enable) as ComboItem<bool>;
					if(item == null) {
						throw new InvalidOperationException();
					}

					if (item.IsEmpty) {
						string itemCaption;
						// Same seeding rule as for Order: a value gives an empty start, a formula
						// gives its caption.
						string oldCaption=criteria.Enable.Type==ValueType.Value ? String.Empty : criteria.Enable.Caption;
						if(_dataProvider.GetCustomValue(oldCaption,out itemCaption,true)) {
							node.SetColumnText((int)Columns.Enable,itemCaption);
							criteria.Enable=new TypedBool(_dataProvider.FormulaParser.ToUniqueName(itemCaption,_dataProvider.ContextObject), ValueType.Formula);
							criteria.Enable.Caption=itemCaption;
						} else {
							node.SetColumnText((int)Columns.Enable,GetEnabledCaption(criteria.Enable));
							return;
						}
						
					} else {
						criteria.Enable=new TypedBool {
							Value=item.Data,
							Type=ValueType.Value
						};
					}
				} else if(e.CurrentColumnID==(int)Columns.ColumnName) {
					var item=node.GetComboSelectedItem((int)Columns.ColumnName) as ComboItem<IOutputColumn>;
					if(item==null){
						throw new InvalidOperationException();
					}

					if(item.IsEmpty) {
						string itemCaption;
						// Same seeding rule as for Order, applied to the column name.
						string oldCaption=criteria.ColumnName.Type==ValueType.Value ? String.Empty : criteria.ColumnName.Caption;
						if(_dataProvider.GetCustomValue(oldCaption,out itemCaption,true)) {
							node.SetColumnText((int)Columns.ColumnName,itemCaption);
							criteria.ColumnName=new TypedString(_dataProvider.FormulaParser.ToUniqueName(itemCaption,_dataProvider.ContextObject), ValueType.Formula);
							criteria.ColumnName.Caption=itemCaption;
						} else {
							node.SetColumnText((int)Columns.ColumnName,criteria.ColumnName.Caption);
							return;
						}
					} else {
						// The caption is taken from the chosen column so the cell shows its
						// DisplayName while the criterion stores its UniqueName.
						var itemValue=new TypedString(item.Data.UniqueName,ValueType.Value);
						itemValue.Caption=item.Data.DisplayName;
						criteria.ColumnName=itemValue;
					}
				} else {
					throw new ArgumentOutOfRangeException();
				}
			}

			// Only the edited cell's error is cleared; errors on the row's other cells remain
			// until those cells are edited.
			node.RemoveError(e.CurrentColumnID);
			UpdateFirstColumnCombo();
			UpdateVirtualNodeVisibility();
			RaiseChanged();
		}

		/// <summary>
		/// Hides the placeholder once every export column is in use and formulas are not allowed,
		/// since nothing would be left to choose.
		/// </summary>
		private void UpdateVirtualNodeVisibility() {
			_virtualNode.Visible=GetAvailableColumnsList().Count>0;
		}

		/// <summary>
		/// A formula shows its stored caption; values map to localized text, and any other enum
		/// value throws.
		/// </summary>
		private static String GetSortOrderCaption(TypedEnum sortOrder) {
			if(sortOrder.Type==ValueType.Formula) {
				return sortOrder.Caption;
			}

			switch((SortOrder)sortOrder.Value) {
				case SortOrder.ASC:
					return ModelSortingResources.SORTING_ORDER_ASCENDING;
				case SortOrder.DESC:
					return ModelSortingResources.SORTING_ORDER_DESCENDING;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// A formula shows its caption; otherwise the value is read through TypedBool's cast to
		/// bool.
		/// </summary>
		private static String GetEnabledCaption(TypedBool enabled) {
			if(enabled.Type==ValueType.Formula) {
				return enabled.Caption;
			}

			if(!(bool)enabled){
				return ModelSortingResources.LIST_PROPERTY_FALSE;
			}
			return ModelSortingResources.LIST_PROPERTY_TRUE;
		}

		private void OnNodeEditing(object sender,ListControlTreeCancelEventArgs e) {
		}

		/// <summary>
		/// Cancelling on missing UserData keeps the placeholder row undeletable. For a criteria
		/// row, the model entry is removed here, and the toolbar is refreshed afterwards in
		/// OnNodeDeleted.
		/// </summary>
		private void OnNodeDeleting(object sender,ListControlCancelEventArgs e) {
			var criteria=e.Node.UserData as BISListModelSortingCriteria;
			if(criteria==null) {
				//Do not allow deleting of virtual node
				e.CancelAction=true;
				return;
			}
			_dataProvider.ListModelSorting.Remove(criteria);

			UpdateVirtualNodeVisibility();

			RaiseChanged();
		}

		/// <summary>
		/// Acts only when exactly one row and exactly one of its cells, the ColumnName cell, are
		/// selected. The cell's current column counts as used, so it is not offered in its own
		/// list. When nothing is available, the cell becomes plain text. The text is saved and
		/// written back because the type and item changes happen on the same cell.
		/// </summary>
		private void UpdateFirstColumnCombo() {
			ITreeNodeCollection selection=_docSorting.GetSelection();
			if(selection==null || selection.Count!=1) {
				return;
			}
			var node=selection[0] as ITreeNodeExt2;
			if(node==null) {
				throw new InvalidOperationException();
			}

			IList<int> columns=node.SelectedColumns;
			if(columns==null || columns.Count!=1) {
				return;
			}

			if(columns[0]==(int)Columns.ColumnName) {
				Collection<ComboItem<IOutputColumn>> available=GetAvailableColumnsList();
				string oldText=node.GetColumnText((int)Columns.ColumnName);
				if(available.Count==0) {
					node.SetColumnType((int)Columns.ColumnName,ColumnType.Text);
				} else {
					node.SetColumnType((int)Columns.ColumnName,ColumnType.ComboBox);
					node.SetComboItems((int)Columns.ColumnName,available);
				}
				node.SetColumnText((int)Columns.ColumnName,oldText);
			}
		}

		private void OnSelectionChanged(object sender,ListControlEventArgs e) {
			UpdateToolbar();
			UpdateFirstColumnCombo();
		}

		/// <summary>
		/// The buttons are enabled only for a single selected criteria row. Up and down depend on
		/// the criterion's place in the model, so the placeholder never affects them.
		/// </summary>
		private void UpdateToolbar() {
			bool canDelete=false;
			bool canMoveUp=false;
			bool canMoveDown=false;

			ITreeNodeCollection selection=_docSorting.GetSelection();
			if(selection!=null && selection.Count==1) {
				var criteria=selection[0].UserData as BISListModelSortingCriteria;
				if(criteria!=null) {
					canDelete=true;
					canMoveUp=!_dataProvider.ListModelSorting.IsFirst(criteria);
					canMoveDown=!_dataProvider.ListModelSorting.IsLast(criteria);
				}
			}
			tsbDelete.Enabled=canDelete;
			tsbUp.Enabled=canMoveUp;
			tsbDown.Enabled=canMoveDown;
		}

		/// <summary>
		/// GetSelectedNode throws unless exactly one row is selected, which UpdateToolbar
		/// guarantees by enabling Delete only in that case.
		/// </summary>
		private void OnDeleteCriteria(object sender,EventArgs e) {
			ITreeNodeExt2 node=GetSelectedNode();
			var criteria=node.UserData as BISListModelSortingCriteria;
			if(criteria==null) {
				throw new InvalidOperationException();
			}

			_docSorting.RootNode.RemoveChild(node.Index,true,false);

			_dataProvider.ListModelSorting.Remove(criteria);

			UpdateVirtualNodeVisibility();
			UpdateToolbar();
			RaiseChanged();
		}

		/// <summary>
		/// Throws rather than returning null, so callers need no checks.
		/// </summary>
		private ITreeNodeExt2 GetSelectedNode() {
			ITreeNodeCollection selection=_docSorting.GetSelection();
			if(selection==null || selection.Count!=1) {
				throw new InvalidOperationException();
			}
			var node=selection[0] as ITreeNodeExt2;
			if(node==null) {
				throw new InvalidOperationException();
			}
			return node;
		}

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void OnNodeDeleted(object sender,ListControlEventArgs e) {
			UpdateToolbar();
		}

		/// <summary>
		/// The row and its criterion move by the same step so tree order keeps matching model
		/// order; Up is enabled only when the criterion is not first in the model.
		/// </summary>
		private void OnMoveCriteriaUp(object sender,EventArgs e) {
			ITreeNodeExt2 node=GetSelectedNode();

			node.MoveNode(_docSorting.RootNode,node.Index-1);

			_dataProvider.ListModelSorting.Move(node.UserData as BISListModelSortingCriteria,-1);

			UpdateToolbar();
			RaiseChanged();
		}

		/// <summary>
		/// Down is enabled only for a criterion that is not last, so the row never moves below the
		/// placeholder.
		/// </summary>
		private void OnMoveCriteriaDown(object sender,EventArgs e) {
			ITreeNodeExt2 node=GetSelectedNode();

			node.MoveNode(_docSorting.RootNode,node.Index+1);

			_dataProvider.ListModelSorting.Move(node.UserData as BISListModelSortingCriteria,1);

			UpdateToolbar();
			RaiseChanged();
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(SortingUserControl));
			this.tsSorting = new System.Windows.Forms.ToolStrip();
			this.tsbDelete = new System.Windows.Forms.ToolStripButton();
			this.tsbUp = new System.Windows.Forms.ToolStripButton();
			this.tsbDown = new System.Windows.Forms.ToolStripButton();
			this.lvSorting = new QuaneRaControls.ListViewTree();
			this.tsSorting.SuspendLayout();
			this.SuspendLayout();
			// 
			// tsSorting
			// 
			this.tsSorting.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsSorting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDelete,
            this.tsbUp,
            this.tsbDown});
			resources.ApplyResources(this.tsSorting, "tsSorting");
			this.tsSorting.Name = "tsSorting";
			// 
			// tsbDelete
			// 
			this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbDelete, "tsbDelete");
			this.tsbDelete.Name = "tsbDelete";
			this.tsbDelete.Click += new System.EventHandler(this.OnDeleteCriteria);
			// 
			// tsbUp
			// 
			this.tsbUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbUp, "tsbUp");
			this.tsbUp.Name = "tsbUp";
			this.tsbUp.Click += new System.EventHandler(this.OnMoveCriteriaUp);
			// 
			// tsbDown
			// 
			this.tsbDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbDown, "tsbDown");
			this.tsbDown.Name = "tsbDown";
			this.tsbDown.Click += new System.EventHandler(this.OnMoveCriteriaDown);
			// 
			// lvSorting
			// 
			this.lvSorting.Caption = false;
			this.lvSorting.ClientAreaColumnSizing = true;
			this.lvSorting.ColumnLines = false;
			resources.ApplyResources(this.lvSorting, "lvSorting");
			this.lvSorting.FullColumnLines = false;
			this.lvSorting.Header = true;
			this.lvSorting.HelpIcons = false;
			this.lvSorting.Name = "lvSorting";
			this.lvSorting.ShowNodeIcon = false;
			this.lvSorting.NodeEditing += new System.EventHandler<QuaneRaControls.ListControlTreeCancelEventArgs>(this.OnNodeEditing);
			this.lvSorting.NodeEdited += new System.EventHandler<QuaneRaControls.ListControlTreeEventArgs>(this.OnNodeEdited);
			this.lvSorting.NodeDeleting += new System.EventHandler<QuaneRaControls.ListControlDeletingEventArgs>(this.OnNodeDeleting);
			this.lvSorting.NodeDeleted += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnNodeDeleted);
			this.lvSorting.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.OnSelectionChanged);
			// 
			// SortingUserControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lvSorting);
			this.Controls.Add(this.tsSorting);
			this.Name = "SortingUserControl";
			this.tsSorting.ResumeLayout(false);
			this.tsSorting.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// A combo entry pairing a value with a caption delegate whose result becomes the displayed
		/// text. The single-argument constructor leaves Data at its default and sets IsEmpty,
		/// marking the formula-edit entry.
		/// </summary>
		private class ComboItem<T> {
			public delegate String GetCaptionDelegate(T data);

			private readonly T _data;

			private readonly GetCaptionDelegate _getCaptionDelegate;

			private readonly bool _isEmpty;

			public ComboItem(T data,GetCaptionDelegate getCaptionDelegate) {
				_isEmpty=false;
				_data=data;
				_getCaptionDelegate=getCaptionDelegate;
			}

			public ComboItem(GetCaptionDelegate getCaptionDelegate) {
				_isEmpty=true;
				_getCaptionDelegate=getCaptionDelegate;
			}

			public T Data {
				get {
					return _data;
				}
			}

			public bool IsEmpty {
				get {
					return _isEmpty;
				}
			}

			/// <summary>
			/// The caption is computed on each call, so resource strings are read when the combo
			/// draws; a missing delegate throws.
			/// </summary>
			public override string ToString() {
				if(_getCaptionDelegate!=null) {
					return _getCaptionDelegate(_data);
				}
				throw new InvalidOperationException();
			}
		}
	}
}
