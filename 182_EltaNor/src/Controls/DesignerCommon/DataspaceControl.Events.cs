/*
 * Handles the tree view and header events of the dataspace control. An edit in either column
 * updates the bound Dimension entry, refreshes the row's captions and icon, revalidates, marks the
 * context dirty and raises ContentChanged. A row whose UserData is null is the trailing virtual
 * row, so a Hierarchy edit there creates a new entry and row instead. Member choice goes through
 * the members browser dropdown or through the custom data dialog built in EditFormula and
 * EditDimension. Selecting a row reloads the members browser for that row's hierarchy, and
 * deleting a row removes its entry but never the virtual row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.Tools;
using QuaneRaControls;
using QuaneRa.Executor.ListObjectModel;
using Dimension = QuaneRa.Executor.ListObjectModel.Dimension;
using EltaNor.Common;
using EltaNor.Controls.Resources;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Controls.DesignerCommon
{
	public partial class DataspaceControl
	{
		#region Dataspace control

		/// <summary>
		/// Copies the header's aggregation choice into the dataspace and marks the context dirty;
		/// unlike the other handlers it raises no ContentChanged.
		/// </summary>
		private void OnHeaderAggregationFunctionChanged(object sender, EventArgs e)
		{
			_dataspace.AggregationFunction = _header.CurrentAggregationFunction;
			_dataspaceContext.Dirty = true;
		}

		private void OnHeaderFillButtonClicked(object sender, EventArgs e)
		{
			// Adds an entry for each cube dimension not yet used, excluding the context's own
			// dimension.
			FillDataspace();
		}

		/// <summary>
		/// 		Occurs when the node is edited
		/// </summary>
		private void OnDimensionsNodeEdited(object sender, ListControlTreeEventArgs e)
		{
			// The column ID comes from the tree control; only Hierarchy and Selection are handled,
			// and any other value throws.
			switch ((DimensionsColumns) e.CurrentColumnID)
			{
				case DimensionsColumns.Hierarchy:
					Dimension dataspaceEntry;
					ITreeNodeExt2 entryNode;
					// Null UserData marks the virtual row: the edit creates a new dataspace entry
					// and appends a new row for it, leaving the virtual row empty, and
					// FixVirtualNode then moves the virtual row back to the end.
					if (e.Node.UserData == null)
					{
						dataspaceEntry = DataspaceFactory.CreateNewDimension();
						UpdateDataspaceHierarchy(dataspaceEntry, GetOlapBrowserSelection());
						AddDataspaceEntry(dataspaceEntry);
						entryNode = AddNode(dataspaceEntry);
						FixVirtualNode();
					}
					else
					{
						dataspaceEntry = e.Node.UserData as Dimension;
						// Every other row must carry a Dimension; anything else is treated as an
						// inconsistent tree.
						if(dataspaceEntry == null)
						{
							throw new InvalidOperationException();
						}
						UpdateDataspaceHierarchy(dataspaceEntry, GetOlapBrowserSelection());
						// After the hierarchy changes, non-formula members no longer match it. In
						// Sparklines and Slicers modes each one becomes a quoted literal formula,
						// e.g. value Abc becomes ="Abc" with the same caption. In Classic mode it
						// is dropped. Formula members stay as they are.
						if (dataspaceEntry.Members != null && dataspaceEntry.Members.Count > 0)
						{
							// The matching members are copied into a new list first, so removing
							// from Members inside the loop does not alter the sequence being
							// enumerated.
							var customFormulas =
								new List<TypedString>(dataspaceEntry.Members.Where(x => x.Type != QuaneRa.Executor.ListObjectModel.ValueType.Formula));
							foreach (TypedString customFormula in customFormulas)
							{
								if (CurrentMode == Mode.Sparklines || CurrentMode == Mode.Slicers)
								{
									customFormula.Value = String.Format("=\"{0}\"", customFormula.Value);
									customFormula.Type = QuaneRa.Executor.ListObjectModel.ValueType.Formula;
									customFormula.Caption = customFormula.Value;
								}
								else
								{
									dataspaceEntry.Members.Remove(customFormula);
								}
							}
						}
						(e.Node as ITreeNodeExt2).SetColumnText((int) DimensionsColumns.Selection,
						                                        GetDataspaceMembersCaption(dataspaceEntry));
						FixDimensionEntryIcon(e.Node, dataspaceEntry);
						entryNode = e.Node as ITreeNodeExt2;
					}
					// In Sparklines and Slicers modes an entry holds one member, shown as the
					// Selection text; an entry left without members gets one seeded here.
					if (CurrentMode == Mode.Sparklines || CurrentMode == Mode.Slicers)
					{
						if (dataspaceEntry != null)
						{
							if (dataspaceEntry.Members == null || dataspaceEntry.Members.Count == 0)
							{
								TypedString member = new TypedString();
								dataspaceEntry.Members = new GenericList<TypedString>();
								// Sparklines seeds the hierarchy's default member; in Slicers
								// mode, or when the hierarchy is not found in the cube, a blank
								// TypedString is added.
								if (CurrentMode == Mode.Sparklines)
								{
									IHierarchy hierarchy = OlapBrowserFilter.GetDataspaceHierarchy(dataspaceEntry, Cube);
									if (hierarchy != null)
									{
										member.Value = hierarchy.DefaultMemberUniqueName;
										member.Caption = hierarchy.DefaultMemberName;
										member.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
									}
								}
								dataspaceEntry.Members.Add(member);
							}
							entryNode.SetColumnText((int) DimensionsColumns.Selection, dataspaceEntry.Members.First().Caption);
						}
					}
					break;
				// Only Sparklines and Slicers modes change the entry here; the Selection column is
				// then refreshed with the first member's caption.
				case DimensionsColumns.Selection:
					Dimension dimension = e.Node.UserData as Dimension;
					if (dimension == null)
					{
						throw new InvalidOperationException();
					}
					IHierarchy dataspaceHierarchy = OlapBrowserFilter.GetDataspaceHierarchy(dimension, Cube);
					if (CurrentMode == Mode.Sparklines || CurrentMode == Mode.Slicers)
					{
						// The first selected node of the members browser decides the result: a
						// custom node yields a formula, and any other node yields a plain member.
						ITreeNodeExt2 membersNode =
							_members.ListViewDocument.GetSelection().FirstOrDefault() as ITreeNodeExt2;
						EltaNor.Controls.DesignerCommon.DataspaceControl.CustomNodes.CustomNodeUserData customNodeData;

						if (membersNode != null && membersNode.UserData is EltaNor.Controls.DesignerCommon.DataspaceControl.CustomNodes.CustomNodeUserData)
						{
							customNodeData = membersNode.UserData as EltaNor.Controls.DesignerCommon.DataspaceControl.CustomNodes.CustomNodeUserData;
							switch (customNodeData.Type)
							{
								// The custom data node opens the formula dialog, passing the
								// current first member only when it is already a formula so the
								// dialog starts from it; on cancel Members is left unchanged.
								case EltaNor.Controls.DesignerCommon.DataspaceControl.CustomNodes.CustomNodeType.UserDefinedFormula:
									TypedString formula = EditFormula(
										dataspaceHierarchy, dimension.Members.First().Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula ? dimension.Members.First() : null);
									if (formula != null)
									{
										if (dimension.Members == null)
										{
											dimension.Members = new GenericList<TypedString>();
										}
										else
										{
											dimension.Members.Clear();
										}
										dimension.Members.Add(formula);
									}
									break;
								// An implicit formula node copies its stored formula in as the
								// only member.
								case EltaNor.Controls.DesignerCommon.DataspaceControl.CustomNodes.CustomNodeType.Formula:
									if (dimension.Members == null)
									{
										dimension.Members = new GenericList<TypedString>();
									}
									else
									{
										dimension.Members.Clear();
									}
									dimension.Members.Add(customNodeData.Data);
									break;
								default:
									throw new ArgumentOutOfRangeException();
							}

						}
						else
						{
							// A regular member becomes a Value-typed entry with its unique name as
							// value and its name as caption; with nothing selected, Members is
							// kept as it was.
							MemberBrowserDocumentBase.Member member = _members.GetSelectedMembers().FirstOrDefault();
							if (member != null)
							{
								TypedString formula = new TypedString(member.UniqueName, QuaneRa.Executor.ListObjectModel.ValueType.Value) { Caption = member.Name };
								if (dimension.Members == null)
								{
									dimension.Members = new GenericList<TypedString>();
								}
								else
								{
									dimension.Members.Clear();
								}
								dimension.Members.Add(formula);
							}
						}
						(e.Node as ITreeNodeExt2).SetColumnText((int) DimensionsColumns.Selection,
						                                        dimension.Members.First().Caption);
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			// Runs for both columns, so error marks and the virtual row's visibility follow every
			// edit.
			ValidateDataspace();
			_dataspaceContext.Dirty = true;
			FireContentChanged();
		}

		/// <summary>
		/// Opens the custom data dialog for one formula and returns it as a Formula-typed
		/// TypedString. It returns null on cancel, or when the first returned item is not a
		/// formula. In Classic mode the dialog shows the members and variables tabs with an editor
		/// and no list box; the other modes keep the dialog's defaults. An existing formula passed
		/// as input is preloaded so it can be edited in place. The using block disposes the dialog
		/// on every path.
		/// </summary>
		private TypedString EditFormula(IHierarchy hierarchy, TypedString input)
		{
			using (ICustomDataDialog inputDialog =
				_dataspaceContext.CreateCustomDataDialog())
			{
				inputDialog.Context = _dataspaceContext.Context;
				inputDialog.Hierarchy = hierarchy;
				inputDialog.Text = Strings.CustomDataDialogCaptionSelectMembers;
				if (CurrentMode == Mode.Classic)
				{
					inputDialog.EnabledTabMembers = true;
					inputDialog.EnabledTabMDXFunction = false;
					inputDialog.EnabledTabVariables = true;
					inputDialog.ShowListBox(false);
					inputDialog.ShowEditor();
				}
				// Internal validation is turned off, so OnValidateCustomData alone decides whether
				// OK is accepted, through the context's formula check.
				inputDialog.SkipInternalValidation = true;
				inputDialog.OnValidateCustomData += OnValidateCustomData;
				if(input != null)
				{
					CustomDataCollection customDataCollection = new CustomDataCollection();
					customDataCollection.Add(new CustomData {ID = input.Value, Text = input.Caption, Type = CustomDataType.Formula});
					inputDialog.CustomDataCollection = customDataCollection;
				}
				// Only the first item of the returned collection is read; any further items are
				// ignored.
				if (inputDialog.ShowDialog(_dataspaceContext.ApplicationContext.MainWindow) == System.Windows.Forms.DialogResult.OK
				    && inputDialog.CustomDataCollection != null &&
				    inputDialog.CustomDataCollection[0].Type == CustomDataType.Formula)
				{
					TypedString formula = new TypedString(inputDialog.CustomDataCollection[0].ID,
					                                      QuaneRa.Executor.ListObjectModel.ValueType.Formula) { Caption = inputDialog.CustomDataCollection[0].Text };
					return formula;
				}
			}
			return null;
		}

		private void OnValidateCustomData(object sender, CustomDataValidationEventArgs e)
		{
			// Valid only when there is at least one item, the first is a formula and the context
			// accepts its text; later items are not checked.
			e.Valid =
				e.CustomDataCollection != null && e.CustomDataCollection.Count > 0 && e.CustomDataCollection[0].Type == CustomDataType.Formula
					&& _dataspaceContext.IsValidFormula(e.CustomDataCollection[0].Text);
		}

		/// <summary>
		/// 		Prevents to delete virtual node
		/// </summary>
		private void OnDimensionNodeDeleting(object sender, ListControlDeletingEventArgs e)
		{
			// The virtual row is the permanent add row, so its deletion is cancelled.
			e.CancelAction = e.Node == _virtualNode;
		}

		/// <summary>
		/// 		It moves virtual node to the end of node collection
		/// </summary>
		private void OnDimensionsNodeDeleted(object sender, ListControlEventArgs e)
		{
			// Removing the last entry also disables the header's aggregation input. The error
			// count event is raised unconditionally, because the deleted row's error no longer
			// counts.
			RemoveDataspaceDimension(e.Node.UserData as Dimension);
			FixVirtualNode();
			ValidateDataspace();
			RaiseErrorsCountChanged();
			_dataspaceContext.Dirty = true;
			FireContentChanged();
		}

		/// <summary>
		/// 		Uses old proportion of sizes for first and second column while resizing data space control
		/// </summary>
		private void OnDataspaceControlResize(object sender, EventArgs e)
		{
			// _lastSizeOfFirstColumn is a percentage of the control width, e.g. 40 on a 500-pixel
			// control gives a 200-pixel Hierarchy column.
			viewDimensions.GetColumn((int) DimensionsColumns.Hierarchy).Width = (int) (Width/100.0*_lastSizeOfFirstColumn);
		}

		/// <summary>
		/// 		Updates sizes of first and second column
		/// </summary>
		private void OnDimensionsColumnSized(object sender, ListControlBoxEventArgs e)
		{
			// Records the new percentage so later resizes keep the user's proportion.
			UpdateSizeOfFirstColumn();
		}

		/// <summary>
		/// 		Occurs when button subcontrol is clicked to show custom data dialog for definition of members
		/// </summary>
		private void OnDimensionsButtonClicked(object sender, ListControlTreeEventArgs e)
		{
			// Rows without a Dimension are rejected before any dialog opens.
			Dimension dimension = e.Node.UserData as Dimension;
			if (dimension == null)
			{
				throw new InvalidOperationException();
			}
			EditDimension(dimension, (DimensionsColumns) e.CurrentColumnID, e.Node as ITreeNodeExt2);
		}

		/// <summary>
		/// Edits an entry's members, and only the Selection column does anything. In Sparklines and
		/// Slicers modes it edits a single formula member against the context's hierarchy. In
		/// Classic mode it opens the multi-item custom data dialog.
		/// </summary>
		private void EditDimension(Dimension dataspaceDimension, DimensionsColumns column, ITreeNodeExt2 node)
		{
			if(column == DimensionsColumns.Selection)
			{
				if(CurrentMode == Mode.Sparklines || CurrentMode == Mode.Slicers)
				{
					// Members is read without a null check here, so in these modes the entry must
					// already have a member list, which the Hierarchy edit creates.
					TypedString customFormula = dataspaceDimension.Members.Count > 0 ? dataspaceDimension.Members.First() : null;
					customFormula = EditFormula(_dataspaceContext.OlapHierarchy, customFormula != null && customFormula.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula ? customFormula : null);
					if(customFormula != null)
					{
						dataspaceDimension.Members.Clear();
						dataspaceDimension.Members.Add(customFormula);
						node.SetColumnText((int)DimensionsColumns.Selection, customFormula.Caption);
					}
					// Revalidation, the dirty flag and ContentChanged happen even when the dialog
					// was cancelled.
					ValidateDataspace();
					_dataspaceContext.Dirty = true;
					FireContentChanged();
				}
				else
				{
					using (ICustomDataDialog inputDialog = _dataspaceContext.CreateCustomDataDialog())
					{
						inputDialog.Context = _dataspaceContext.Context;
						// An entry bound to a cube hierarchy gets that hierarchy's members tab.
						// Variable elements, sets and tuples have no hierarchy, so the MDX
						// function tab is offered instead.
						IHierarchy dataspaceHierarchy = OlapBrowserFilter.GetDataspaceHierarchy(dataspaceDimension, Cube);
						if (dataspaceHierarchy != null)
						{
							inputDialog.Hierarchy = dataspaceHierarchy;
							inputDialog.EnabledTabMembers = true;
							inputDialog.EnabledTabMDXFunction = false;
						}
						else
						{
							inputDialog.EnabledTabMembers = false;
							inputDialog.EnabledTabMDXFunction = true;
						}
						inputDialog.ShowListBox(true);
						inputDialog.EnabledTabVariables = _dataspaceContext.AllowVariables;
						inputDialog.Text = Strings.CustomDataDialogCaptionSelectMembers;
						if (dataspaceDimension.Members != null && dataspaceDimension.Members.Count > 0)
						{
							var customData = new CustomDataCollection();
							foreach (TypedString member in dataspaceDimension.Members)
							{
								// Existing members are preloaded: Value entries as members and
								// every other type as a variable; variables map back to Formula
								// when the dialog returns.
								customData.Add(member.Value, member.Caption,
											   member.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value ? CustomDataType.Member : CustomDataType.Variable);
							}
							inputDialog.CustomDataCollection = customData;
						}
						if (inputDialog.ShowDialog(_dataspaceContext.ApplicationContext.MainWindow) == System.Windows.Forms.DialogResult.OK)
						{
							// An empty result, or a blank first item, sets Members to null.
							// GetDataspaceMembersCaption then shows the current-member text for
							// hierarchy elements and an empty caption for the rest.
							if (inputDialog.CustomDataCollection.Count > 0 && !inputDialog.CustomDataCollection[0].IsEmpty)
							{
								dataspaceDimension.Members = new GenericList<TypedString>();
								for (int i = 0; i < inputDialog.CustomDataCollection.Count; i++)
								{
									ICustomData customData = inputDialog.CustomDataCollection[i];
									TypedString typedString = new TypedString();
									// Variables and formulas are both stored as Formula; every
									// other item type is stored as Value.
									typedString.Type = customData.Type == CustomDataType.Variable ||
										customData.Type == CustomDataType.Formula ? QuaneRa.Executor.ListObjectModel.ValueType.Formula : QuaneRa.Executor.ListObjectModel.ValueType.Value;
									typedString.Value = customData.ID;
									typedString.Caption = customData.Text;
									dataspaceDimension.Members.Add(typedString);
								}
							}
							else
							{
								dataspaceDimension.Members = null;
							}
							node.SetColumnText((int)DimensionsColumns.Selection,
											   GetDataspaceMembersCaption(dataspaceDimension));
							ValidateDataspace();
							_dataspaceContext.Dirty = true;
							FireContentChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps the members browser in step with the selected row. It reloads only when the row's
		/// hierarchy differs from the loaded one, so moving between rows of the same hierarchy
		/// keeps the browser's state. The virtual row is ignored, and without a cube the hierarchy
		/// is null.
		/// </summary>
		private void OnDimensionsSelectionChanged(Object sender, ListControlEventArgs e)
		{
			Dimension dimension = e.Node.UserData as Dimension;
			if (dimension == null)
			{
				return;
			}
			IHierarchy dataspaceHierarchy = null;
			if (Cube != null)
			{
				dataspaceHierarchy = OlapBrowserFilter.GetDataspaceHierarchy(dimension, Cube);
			}
			bool hierarchyChanged = dataspaceHierarchy != _members.Hierarchy;
			if (hierarchyChanged)
			{
				_members.Hierarchy = dataspaceHierarchy;
				_members.CustomNodesPosition = CustomNodesPosition.First;
				// Custom nodes are the custom data node plus any formulas that Reload gathered for
				// this entry.
				_members.CustomNodesSupport = new CustomNodes(_implicitFormulas.ContainsKey(dimension) ? _implicitFormulas[dimension] : null);
				_members.Reload();
				// Only a Value-typed first member can be selected in the browser, by its unique
				// name.
				if (dimension.Members != null && dimension.Members.Count > 0
					&&
					dimension.Members.First().Type == QuaneRa.Executor.ListObjectModel.ValueType.Value)
				{
					_members.SelectItems(new[] { dimension.Members.First().Value });
				}
			}
		}


		/// <summary>
		/// Before the Hierarchy dropdown opens, the filter is rebuilt to exclude hierarchies
		/// already used by entries and the context's own hierarchy, and then the browser reloads to
		/// show only what remains.
		/// </summary>
		private void OnDimensionsNodeEditing(object sender, ListControlTreeEventArgs e)
		{
			switch ((DimensionsColumns) e.CurrentColumnID)
			{
				case DimensionsColumns.Hierarchy:
					if (Cube != null && Hierarchy != null)
					{
						_olapBrowserFilter.Reload(Cube, _dataspace, Hierarchy);
						_docOlapBrowser.Reload();
					}
					break;
				case DimensionsColumns.Selection:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion
	}
}
