/*
 * A user control that edits an OLAP dataspace: a list of entries, each bound to a cube hierarchy
 * or to an element, set or tuple, with a member selection, plus an aggregation function. Reload
 * rebuilds one tree row per entry and appends a trailing virtual row whose Hierarchy dropdown adds
 * entries. FixVirtualNode keeps that row last and can hide it once hierarchies run out. The mode
 * changes how rows are built: Classic uses a multi-member dialog, Sparklines a members dropdown
 * and Slicers a formula dialog. ValidateDataspace marks rows with empty selections, and
 * ContentChanged and ErrorsCountChanged notify the host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls.Resources;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor.ListObjectModel;
using Dimension = QuaneRa.Executor.ListObjectModel.Dimension;

namespace EltaNor.Controls.DesignerCommon
{
	public partial class DataspaceControl : UserControl
	{
		public enum Mode
		{
			Classic,
			Sparklines,
			Slicers
		}
		/// <summary>
		/// Filter for the OLAP browser dropdown. After Reload it admits only cube hierarchies not
		/// yet referenced by the dataspace and not the ignored one. A dimension drops out once all
		/// its hierarchies are taken. With Empty set nothing matches, and IsMatch needs a prior
		/// Reload, since the map is created there.
		/// </summary>
		private class OlapBrowserFilter : OlapBrowserDocumentBase.IFilter
		{
			public bool Empty { get; set; }

			private Dictionary<IDimension, List<IHierarchy>> _allowedDimensionHierarchies;

			public OlapStructureMode StructureMode
			{
				get { return OlapStructureMode.Measure | OlapStructureMode.StandardDimension | OlapStructureMode.UnassignedDimension | OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy; }
			}

			public bool IsMatch(IDimension dimension)
			{
				return _allowedDimensionHierarchies.ContainsKey(dimension);
			}

			public bool IsMatch(IHierarchy hierarchy)
			{
				return _allowedDimensionHierarchies.ContainsKey(hierarchy.Parent)
				       && _allowedDimensionHierarchies[hierarchy.Parent].Contains(hierarchy);
			}

			/// <summary>
			/// E.g. a dimension with hierarchies A and B, where A is ignored and B is already in
			/// the dataspace, ends with no list and is filtered out.
			/// </summary>
			public void Reload(ICube cube, Dataspace dataspace, IHierarchy explicitlyIgnoredHierarchy)
			{
				_allowedDimensionHierarchies = new Dictionary<IDimension, List<IHierarchy>>();

				if (this.Empty) return;

				foreach (IDimension dimension in GetCubeDimensions(cube))
				{
					foreach (IHierarchy hierarchy in dimension.Hierarchies)
					{
						if (explicitlyIgnoredHierarchy != hierarchy)
						{
							if (!_allowedDimensionHierarchies.ContainsKey(dimension))
							{
								_allowedDimensionHierarchies.Add(dimension, new List<IHierarchy>());
							}
							_allowedDimensionHierarchies[dimension].Add(hierarchy);
						}
					}
				}
				if (dataspace.Dimensions != null)
				{
					foreach (Dimension dataspaceDimension in dataspace.Dimensions)
					{
						IHierarchy hierarchy = GetDataspaceHierarchy(dataspaceDimension, cube);
						if (hierarchy != null)
						{
							IDimension dimension = hierarchy.Parent;
							if (_allowedDimensionHierarchies.ContainsKey(dimension))
							{
								List<IHierarchy> hierarchies = _allowedDimensionHierarchies[dimension];
								if (hierarchies.Contains(hierarchy))
								{
									hierarchies.Remove(hierarchy);
									if (hierarchies.Count == 0)
									{
										_allowedDimensionHierarchies.Remove(dimension);
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Resolves an entry to a cube hierarchy only when its dimension and hierarchy names
			/// are both Value-typed; formula or missing names give null. The dimension is looked up
			/// among regular dimensions first, then among measures.
			/// </summary>
			public static IHierarchy GetDataspaceHierarchy(Dimension dataspaceDimension, ICube cube)
			{
				if (dataspaceDimension.DimensionUName != null
				    && dataspaceDimension.DimensionUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value)
				{
					IDimension cubeDimension = cube.Dimensions[dataspaceDimension.DimensionUName.Value] ??
					                           cube.Measures[dataspaceDimension.DimensionUName.Value];

					if (cubeDimension != null
					    && dataspaceDimension.HierarchyUName != null
					    && dataspaceDimension.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value)
					{
						return cubeDimension.Hierarchies[dataspaceDimension.HierarchyUName.Value];
					}
				}
				return null;
			}

			/// <summary>
			/// Yields regular dimensions first and then measure dimensions, lazily on enumeration.
			/// </summary>
			public static IEnumerable<IDimension> GetCubeDimensions(ICube cube)
			{
				foreach (IDimension dimension in cube.Dimensions)
				{
					yield return dimension;
				}
				foreach (IDimension dimension in cube.Measures)
				{
					yield return dimension;
				}
			}

			/// <summary>
			/// Case-insensitive match on the unique name; null when nothing matches.
			/// </summary>
			public static IDimension GetCubeDimension(ICube cube, string dimensionUniqueName)
			{
				foreach (IDimension dimension in GetCubeDimensions(cube))
				{
					if (String.Compare(dimension.UniqueName, dimensionUniqueName, true) == 0)
					{
						return dimension;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Supplies the members browser's extra nodes: first a custom data node for a user-defined
		/// formula, then one leaf per implicit formula of the selected entry. CustomNodeUserData
		/// tells OnDimensionsNodeEdited which kind of node was picked.
		/// </summary>
		private class CustomNodes : ICustomNodesSupport
		{
			private readonly List<TypedString> _implicitFormulas;

			public CustomNodes(List<TypedString> implicitFormulas)
			{
				_implicitFormulas = implicitFormulas;
			}

			internal enum CustomNodeType
			{
				UserDefinedFormula,
				Formula
			}

			internal class CustomNodeUserData
			{
				public CustomNodeType Type { get; set; }
				public TypedString Data { get; set; }
			}

			public void CustomReload(ITreeNode rootNode)
			{
				ITreeNode node = rootNode.AddChild(Strings.Browsers_Item_CustomData);
				node.UserData = new CustomNodeUserData {Type = CustomNodeType.UserDefinedFormula};
				if (_implicitFormulas != null)
				{
					foreach (TypedString formula in _implicitFormulas)
					{
						node = rootNode.AddChild(formula.Caption);
						node.UserData = new CustomNodeUserData { Data = formula, Type = CustomNodeType.Formula };
						node.IsParent = false;
					}
				}
			}

			public bool IsCustomNode(ITreeNode node)
			{
				return node.UserData != null && node.UserData is CustomNodeUserData;
			}

			public void CustomEnterBranch(ITreeNode node)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Finer than DimensionEntryType: an Element whose hierarchy name is missing or a formula
		/// counts as VariableElement, which changes its icon.
		/// </summary>
		private enum RealDataspaceEntryType
		{
			Element,
			VariableElement,
			Set,
			Tuple
		}

		/// <summary>
		/// Raised only from FillDataspace for local contexts; handlers return rows through the
		/// Members list of the event arguments.
		/// </summary>
		public event CustomDataEventHandler NeedCustomData;
		public event EventHandler<EventArgs> ErrorsCountChanged;
		public event EventHandler<EventArgs> ContentChanged;

		/// <summary>
		/// Carries the fill button and the aggregation input; it is parented to the view and
		/// attached as the view's custom control.
		/// </summary>
		private readonly DataspaceHeader _header = new DataspaceHeader();
		private readonly OlapBrowserFilter _olapBrowserFilter = new OlapBrowserFilter();
		/// <summary>
		/// Formula members per entry, collected in Reload and offered as custom nodes in the
		/// members browser; entries added after the last Reload have no key here.
		/// </summary>
		private readonly Dictionary<Dimension, List<TypedString>> _implicitFormulas =
			new Dictionary<Dimension, List<TypedString>>();

		/// <summary>
		/// Wires the events and configures both browsers. The context and the dataspace arrive
		/// later through SetContext and the Dataspace setter.
		/// </summary>
		public DataspaceControl()
		{
			_dataspaceFactory = new DefaultDataspaceFactory();
			InitializeComponent();
			viewDimensions.CaptionText = Strings.Dataspace;

			_header.Parent = viewDimensions;
			_header.FillButtonClicked += OnHeaderFillButtonClicked;
			_header.AggregationFunctionChanged += OnHeaderAggregationFunctionChanged;

			viewDimensions.NodeEdited += OnDimensionsNodeEdited;
			viewDimensions.NodeDeleting += OnDimensionNodeDeleting;
			viewDimensions.NodeDeleted += OnDimensionsNodeDeleted;
			viewDimensions.Resize += OnDataspaceControlResize;
			viewDimensions.ColumnSized += OnDimensionsColumnSized;
			viewDimensions.ButtonSubControlClick += OnDimensionsButtonClicked;
			viewDimensions.NodeEditing += OnDimensionsNodeEditing;
			viewDimensions.SelectionChanged += OnDimensionsSelectionChanged;
			viewDimensions.NodeDoubleClicked += OnNodeDoubleClicked;

			// Two-column document with in-cell dropdowns and buttons, and with node and column
			// editing enabled.
			_docDimensions = new ListDocTree(DocDataMode.Internal, 2) { AllowSubControls = true, NodeEditMode = EditMode.NodeEdit | EditMode.ColumnEdit };
			viewDimensions.IconImageList = ImageManager.Singleton.ImageList;
			viewDimensions.CaptionIconIndex = (int)Images.Dataspace;
			viewDimensions.AttachCustomControl(_header);
			viewDimensions.UsedDocument = _docDimensions;

			viewDimensions.Columns.AddColumn((int)DimensionsColumns.Selection, Strings.DataspaceDefineMemberSelection);
			viewDimensions.RootColumnID = (int)DimensionsColumns.Hierarchy;
			// Starts at half the width, so UpdateSizeOfFirstColumn then records a 50 percent
			// proportion.
			viewDimensions.GetColumn((int)DimensionsColumns.Hierarchy).Width = Width / 2;
			viewDimensions.GetColumn((int)DimensionsColumns.Hierarchy).HeaderText = Strings.DataspaceHierrachy;
			viewDimensions.TreeLines = false;
			viewDimensions.TreeLinesForRootItem = false;
			viewDimensions.InitialIndent = 0;
			UpdateSizeOfFirstColumn();

			_docOlapBrowser = new OlapBrowserExternalDocument();
			_docOlapBrowser.StructureMode = OlapStructureMode.Measure | OlapStructureMode.StandardDimension
			                                | OlapStructureMode.UnassignedDimension
			                                | OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy;
			_docOlapBrowser.SelectionStructureMode = OlapStructureMode.All;
			_docOlapBrowser.FolderStructureMode = OlapStructureMode.None;
			_docOlapBrowser.ShowUniqueNames = false;
			_docOlapBrowser.ExtraItems = OlapBrowserExtraItems.Tuple | OlapBrowserExtraItems.Set | OlapBrowserExtraItems.Element;
			_docOlapBrowser.ExtraItemsDisplayedInTheEnd = true;
			_docOlapBrowser.Attach();
			// The filter only has content after its Reload, which OnDimensionsNodeEditing runs
			// before the dropdown opens.
			_docOlapBrowser.Filter = _olapBrowserFilter;

			_members = new MemberBrowserExternalDocument();
			_members.Attach();
		}

		/// <summary>
		/// A double-click opens the member dialog only in Classic mode, and rows without UserData
		/// (the virtual row) are ignored.
		/// </summary>
		private void OnNodeDoubleClicked(object sender, ListControlEventArgs e)
		{
			switch (CurrentMode)
			{
					case Mode.Classic:
					if (e.Node.UserData != null)
					{
						Dimension dataspaceDimension = e.Node.UserData as Dimension;
						if (dataspaceDimension == null)
						{
							throw new InvalidOperationException();
						}
						EditDimension(dataspaceDimension, DimensionsColumns.Selection, e.Node as ITreeNodeExt2);
					}
					break;
					case Mode.Sparklines:
					case Mode.Slicers:
						break;
				default:
					return;
			}
		}

		[Browsable(false)]
		public bool ShowExtraItems
		{
			get { return _docOlapBrowser.ShowExtraItems; }
			set { _docOlapBrowser.ShowExtraItems = value; }
		}

		[Browsable(false)]
		public OlapBrowserExtraItems ExtraItems
		{
			get { return _docOlapBrowser.ExtraItems; }
			set { _docOlapBrowser.ExtraItems = value; }
		}

		/// <summary>
		/// The values are the tree column IDs: Hierarchy is the root column and Selection the added
		/// second column.
		/// </summary>
		private enum DimensionsColumns
		{
			Selection = 1,
			Hierarchy = 2
		}

		private IDataspaceFactory _dataspaceFactory;

		/// <summary>
		/// Read by Reload, AddNode and the caption methods, so set it before Dataspace for rows to
		/// be built in the right mode.
		/// </summary>
		public Mode CurrentMode { get; set; }

		public IDataspaceFactory DataspaceFactory
		{
			get { return _dataspaceFactory; }
			set { _dataspaceFactory = value; }
		}

		private readonly ListDocTree _docDimensions;
		private IDataspaceContext _dataspaceContext;
		private Dataspace _dataspace;
		private readonly OlapBrowserExternalDocument _docOlapBrowser;
		/// <summary>
		/// Trailing empty row used to add entries; recreated on every Reload.
		/// </summary>
		private ITreeNodeExt2 _virtualNode;
		/// <summary>
		/// Width of the Hierarchy column as a percentage of the control width.
		/// </summary>
		private double _lastSizeOfFirstColumn;
		private readonly MemberBrowserExternalDocument _members;

		/// <summary>
		/// Total hierarchies of all cube dimensions and measures; FixVirtualNode compares the row
		/// count with it.
		/// </summary>
		private int _hierarchiesCount;

		/// <summary>
		/// Rebuilds all rows from _dataspace. It needs the context, binds the browser to its OLAP
		/// source and cube, and empties the filter in Slicers mode. Implicit formulas are
		/// recollected only when entries exist, so with none the previous map is kept.
		/// </summary>
		private void Reload()
		{
			UpdateHierarchiesCount();
			// Removing all children also drops the previous virtual row, which is recreated below.
			_docDimensions.RootNode.RemoveChilds(false);
			_docOlapBrowser.OlapSubSystem = _dataspaceContext.ApplicationConnection.OlapSubSystem;
			_docOlapBrowser.SetStructureContext(Cube);
			_olapBrowserFilter.Empty = CurrentMode == Mode.Slicers;
			if (DataspaceEntriesCount > 0)
			{
				foreach (Dimension dataspaceEntry in _dataspace.Dimensions)
				{
					AddNode(dataspaceEntry);
				}
				_header.EnableAggregationFunctionInput();
				_header.CurrentAggregationFunction = _dataspace.AggregationFunction;
				_implicitFormulas.Clear();
				foreach (Dimension dimension in _dataspace.Dimensions)
				{
					if (dimension.Members != null)
					{
						foreach (TypedString formula in dimension.Members.Where(x => x.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula))
						{
							if (!_implicitFormulas.ContainsKey(dimension))
							{
								_implicitFormulas.Add(dimension, new List<TypedString>());
							}
							_implicitFormulas[dimension].Add(formula);
						}
					}
				}
			}
			else
			{
				_header.DisableAggregationFunctionInput();
			}

			// The virtual row is added after all entry rows, so it starts in last position.
			_virtualNode = _docDimensions.RootNode.AddChild(String.Empty) as ITreeNodeExt2;
			if (_virtualNode == null)
			{
				throw new InvalidOperationException();
			}
			_virtualNode.SetColumnType((int)DimensionsColumns.Hierarchy, ColumnType.ComboBox);
			_virtualNode.SetComboBoxExtControlData((int)DimensionsColumns.Hierarchy, _docOlapBrowser.ListViewDocument, false, false);
			UpdateFirstColumnCaption();
			FixVirtualNode();
			ValidateDataspace();
		}

		private void UpdateHierarchiesCount()
		{
			_hierarchiesCount = 0;
			foreach (IDimension dimension in Cube.Dimensions)
			{
				_hierarchiesCount += dimension.Hierarchies.Count;
			}
			foreach (IDimension dimension in Cube.Measures)
			{
				_hierarchiesCount += dimension.Hierarchies.Count;
			}
		}

		private void UpdateFirstColumnCaption()
		{
			switch (CurrentMode)
			{
				case Mode.Classic:
					viewDimensions.GetColumn((int)DimensionsColumns.Hierarchy).HeaderText = Resources.Strings.DataspaceHierrachy;
					break;
				case Mode.Sparklines:
					viewDimensions.GetColumn((int)DimensionsColumns.Hierarchy).HeaderText = Resources.Strings.DataspaceHierrachy;
					break;
				case Mode.Slicers:
					viewDimensions.GetColumn((int)DimensionsColumns.Hierarchy).HeaderText = Resources.Strings.DataspaceItem;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void UpdateVirtualNodeText()
		{
			switch (CurrentMode)
			{
				case Mode.Classic:
					_virtualNode.SetColumnText((int)DimensionsColumns.Hierarchy, Strings.DataspaceSelectHierarchy);
					break;
				case Mode.Sparklines:
					_virtualNode.SetColumnText((int)DimensionsColumns.Hierarchy, Strings.DataspaceAddItem);
					break;
				case Mode.Slicers:
					_virtualNode.SetColumnText((int)DimensionsColumns.Hierarchy, Strings.DataspaceAddItem);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Flags each entry row with a blank Selection text and clears the flag once text returns,
		/// raising ErrorsCountChanged only on a change. In Sparklines mode the virtual row is then
		/// shown only while entries differ from the number of hierarchies of Cube.Dimensions, with
		/// measures not counted.
		/// </summary>
		private void ValidateDataspace()
		{
			int dataspaceEntries = 0;
			foreach (ITreeNodeExt2 node in _docDimensions.RootNode.GetChilds(false))
			{
				if (node.UserData != null)
				{
					string text = node.GetColumnText((int)DimensionsColumns.Selection);
					if (String.IsNullOrEmpty(text.Trim()))
					{
						// HasErrors keeps an already flagged row from getting a second error or
						// firing the event again.
						if (!node.HasErrors)
						{
							node.AddError((int)DimensionsColumns.Selection, Strings.DataspaceErrorEmptySelection);
							RaiseErrorsCountChanged();
						}
					}
					else if (node.HasErrors)
					{
						node.RemoveError((int)DimensionsColumns.Selection);
						RaiseErrorsCountChanged();
					}
					dataspaceEntries++;
				}
			}
			if (_virtualNode != null && CurrentMode == Mode.Sparklines)
			{
				int hierarchiesCount = 0;
				foreach (IDimension dimension in Cube.Dimensions)
				{
					hierarchiesCount += dimension.Hierarchies.Count();
				}
				// E.g. five hierarchies and five entry rows hide the virtual row.
				_virtualNode.Visible = (hierarchiesCount != dataspaceEntries);
			}
		}

		private void RaiseErrorsCountChanged()
		{
			if (ErrorsCountChanged != null)
			{
				ErrorsCountChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Appends a row bound to the entry. Classic gets a hierarchy dropdown and a members
		/// button, Sparklines a hierarchy dropdown and a members dropdown, and Slicers fixed
		/// element text and a button. Rows land after the virtual row, so callers run
		/// FixVirtualNode afterwards.
		/// </summary>
		private ITreeNodeExt2 AddNode(Dimension dataspaceEntry)
		{
			ITreeNodeExt2 node = _docDimensions.RootNode.AddChild(String.Empty) as ITreeNodeExt2;
			if (node == null)
			{
				throw new InvalidOperationException();
			}
			node.UserData = dataspaceEntry;
			switch (CurrentMode)
			{
				case Mode.Classic:
					node.SetColumnType((int)DimensionsColumns.Hierarchy, ColumnType.ComboBox);
					node.SetComboBoxExtControlData((int)DimensionsColumns.Hierarchy, _docOlapBrowser.ListViewDocument, false, false);
					node.SetColumnText((int)DimensionsColumns.Hierarchy, GetDataspaceHierarchyCaption(dataspaceEntry));
					node.SetColumnType((int)DimensionsColumns.Selection, ColumnType.Button);
					node.SetColumnText((int)DimensionsColumns.Selection, GetDataspaceMembersCaption(dataspaceEntry));
					break;
				case Mode.Sparklines:
					node.SetColumnType((int) DimensionsColumns.Hierarchy, ColumnType.ComboBox);
					node.SetComboBoxExtControlData((int) DimensionsColumns.Hierarchy, _docOlapBrowser.ListViewDocument, false, false);
					node.SetColumnText((int) DimensionsColumns.Hierarchy, GetDataspaceHierarchyCaption(dataspaceEntry));
					node.SetColumnType((int)DimensionsColumns.Selection, ColumnType.ComboBox);
					node.SetComboBoxExtControlData((int)DimensionsColumns.Selection, _members.ListViewDocument, false, false);
					node.SetColumnText((int) DimensionsColumns.Selection, GetDataspaceMembersCaption(dataspaceEntry));
					break;
				case Mode.Slicers:
					node.SetColumnType((int) DimensionsColumns.Hierarchy, ColumnType.String);
					node.SetColumnText((int) DimensionsColumns.Hierarchy, Strings.Browsers_Item_Element);
					node.SetColumnType((int) DimensionsColumns.Selection, ColumnType.Button);
					node.SetColumnText((int) DimensionsColumns.Selection, GetDataspaceMembersCaption(dataspaceEntry));
					node.StandardIcon = (int) Images.SlicerValue;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			FixDimensionEntryIcon(node, dataspaceEntry);
			return node;
		}

		private void FixDimensionEntryIcon(ITreeNode node, Dimension dataspaceEntry)
		{
			node.StandardIcon = (int)GetDataspaceEntryIcon(dataspaceEntry);
			node.OpenedIcon = (int)GetDataspaceEntryIcon(dataspaceEntry);
			node.HighlightIcon = (int)GetDataspaceEntryIcon(dataspaceEntry);
			node.OpenedHighlightIcon = (int)GetDataspaceEntryIcon(dataspaceEntry);
		}

		/// <summary>
		/// EntryType.Value is cast to DimensionEntryType; values other than Element, Set and Tuple
		/// throw.
		/// </summary>
		private static RealDataspaceEntryType GetRealDimensionEntryType(Dimension dataspaceEntry)
		{
			switch ((DimensionEntryType)dataspaceEntry.EntryType.Value)
			{
				case DimensionEntryType.Element:
					if (dataspaceEntry.HierarchyUName == null || dataspaceEntry.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
					{
						return RealDataspaceEntryType.VariableElement;
					}
					else
					{
						return RealDataspaceEntryType.Element;
					}
				case DimensionEntryType.Set:
					return RealDataspaceEntryType.Set;
				case DimensionEntryType.Tuple:
					return RealDataspaceEntryType.Tuple;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Slicers rows always use the member icon; otherwise the icon follows the real entry type.
		/// </summary>
		private Images GetDataspaceEntryIcon(Dimension dataspaceEntry)
		{
			if (CurrentMode == Mode.Slicers)
			{
				return Images.Member;
			}
			switch (GetRealDimensionEntryType(dataspaceEntry))
			{
				case RealDataspaceEntryType.Element:
					return Images.Hierachy;
				case RealDataspaceEntryType.VariableElement:
					return Images.Member;
				case RealDataspaceEntryType.Set:
					return Images.Set;
				case RealDataspaceEntryType.Tuple:
					return Images.Tuple;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Hierarchy-bound elements show the hierarchy's display name, falling back to the raw
		/// unique name when it is unresolved or blank; variable elements, sets and tuples show
		/// fixed captions.
		/// </summary>
		private string GetDataspaceHierarchyCaption(Dimension dataspaceDimension)
		{
			string hierarchyText = null;
			switch ((DimensionEntryType)dataspaceDimension.EntryType.Value)
			{
				case DimensionEntryType.Element:
					if (dataspaceDimension.HierarchyUName == null || dataspaceDimension.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
					{
						hierarchyText = Strings.DataspaceElement;
					}
					else
					{
						IHierarchy hierarchy = OlapBrowserFilter.GetDataspaceHierarchy(dataspaceDimension, Cube);
						if (hierarchy != null)
						{
							hierarchyText = hierarchy.DisplayName;
						}
						if (String.IsNullOrEmpty(hierarchyText))
						{
							hierarchyText = dataspaceDimension.HierarchyUName.Value;
						}
					}
					break;
				case DimensionEntryType.Set:
					hierarchyText = Strings.DataspaceSet;
					break;
				case DimensionEntryType.Tuple:
					hierarchyText = Strings.DataspaceTuple;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			return hierarchyText;
		}

		/// <summary>
		/// With no members, hierarchy elements show the current-member text and every other entry
		/// is blank, which ValidateDataspace reports as an error. Classic joins all captions, e.g.
		/// A and B give A, B; the other modes show only the first. TrimEnd drops the final
		/// separator, along with any trailing commas or spaces of the last caption.
		/// </summary>
		private string GetDataspaceMembersCaption(Dimension dataspaceEntry)
		{
			if (dataspaceEntry.Members == null || dataspaceEntry.Members.Count == 0)
			{
				switch ((DimensionEntryType)dataspaceEntry.EntryType.Value)
				{
					case DimensionEntryType.Element:
						if (dataspaceEntry.HierarchyUName == null || dataspaceEntry.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
						{
							return String.Empty;
						}
						else
						{
							return Strings.DataspaceDefineCurrentMember;
						}
					case DimensionEntryType.Set:
					case DimensionEntryType.Tuple:
						return String.Empty;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			var caption = new StringBuilder();
			switch (CurrentMode)
			{
				case Mode.Classic:
					foreach (TypedString member in dataspaceEntry.Members)
					{
						caption.Append(member.Caption);
						caption.Append(", ");
					}
					break;
				case Mode.Sparklines:
				case Mode.Slicers:
					caption.Append(dataspaceEntry.Members.First().Caption);
					break;
			}
			return caption.ToString().TrimEnd(',', ' ');
		}

		#region Width manipulation

		private void UpdateSizeOfFirstColumn()
		{
			// E.g. a 200-pixel column on a 500-pixel control stores 40.
			_lastSizeOfFirstColumn = viewDimensions.GetColumn((int)DimensionsColumns.Hierarchy).Width / (Width / 100.0);
		}

		#endregion

		/// <summary>
		/// Moves the virtual row to the last position. Unless variables are allowed, it is visible
		/// only while the counted root rows are fewer than _hierarchiesCount, e.g. 10 rows against
		/// 10 hierarchies hide it.
		/// </summary>
		private void FixVirtualNode()
		{
			int dataspaceEntriesCount = _docDimensions.RootNode.GetChilds(true).Count;
			_virtualNode.MoveNode(_virtualNode.Parent, _virtualNode.Parent.ChildCount - 1);
			if (!_dataspaceContext.AllowVariables)
			{
				_virtualNode.Visible = (dataspaceEntriesCount < _hierarchiesCount);
			}
			UpdateVirtualNodeText();
		}

		#region Dataspace methods
		/// <summary>
		/// Applies a browser selection to an entry. Extra items set the entry type and clear both
		/// names, since elements, sets and tuples are not tied to a hierarchy. A dimension gets its
		/// first unused hierarchy, the default first, and a hierarchy is used directly. Null or any
		/// other object throws.
		/// </summary>
		private void UpdateDataspaceHierarchy(Dimension dataspaceDimension, Object newHierarchyItem)
		{
			if (newHierarchyItem is CustomBrowserItem)
			{
				CustomBrowserItem customNewHierarchyItem = newHierarchyItem as CustomBrowserItem;
				switch (customNewHierarchyItem.Type)
				{
					case CustomBrowserItemType.VariableElement:
						dataspaceDimension.EntryType = DimensionEntryType.Element;
						break;
					case CustomBrowserItemType.DataspaceTuple:
						dataspaceDimension.EntryType = DimensionEntryType.Tuple;
						break;
					case CustomBrowserItemType.DataspaceSet:
						dataspaceDimension.EntryType = DimensionEntryType.Set;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				dataspaceDimension.DimensionUName = null;
				dataspaceDimension.HierarchyUName = null;
			}
			else
			{
				IDimension cubeDimension;
				IHierarchy cubeHierarchy;
				if (newHierarchyItem is IDimension)
				{
					cubeDimension = newHierarchyItem as IDimension;
					cubeHierarchy = GetUnusedHierachy(cubeDimension, Hierarchy);
				}
				else
				{
					cubeHierarchy = newHierarchyItem as IHierarchy;
					if (cubeHierarchy == null)
					{
						throw new InvalidOperationException();
					}
					cubeDimension = cubeHierarchy.Parent;
				}
				dataspaceDimension.DimensionUName = CreateTypedString(cubeDimension);
				dataspaceDimension.HierarchyUName = CreateTypedString(cubeHierarchy);
				dataspaceDimension.EntryType = DimensionEntryType.Element;
			}
		}

		/// <summary>
		/// Creates the dataspace and its list on demand. The first entry enables the aggregation
		/// input and sets Max in both header and dataspace; later entries keep the chosen function.
		/// </summary>
		private void AddDataspaceEntry(Dimension dataspaceEntry)
		{
			if (_dataspace == null)
			{
				_dataspace = DataspaceFactory.CreateNewDataspace();
			}
			if (_dataspace.Dimensions == null)
			{
				_dataspace.Dimensions = new GenericList<Dimension>();
			}
			if (DataspaceEntriesCount == 0)
			{
				_header.EnableAggregationFunctionInput();
				_header.CurrentAggregationFunction = AggregationFunction.Max;
				_dataspace.AggregationFunction = AggregationFunction.Max;
			}
			_dataspace.AddDimension(dataspaceEntry);
		}

		private void RemoveDataspaceDimension(Dimension dataspaceDimension)
		{
			_dataspace.RemoveDimension(dataspaceDimension);
			if (DataspaceEntriesCount == 0)
			{
				_header.DisableAggregationFunctionInput();
			}
		}
		#endregion

		#region Helpers

		/// <summary>
		/// Prefers the default hierarchy, then the first other one that is neither ignored nor
		/// already used; null when none is left.
		/// </summary>
		private IHierarchy GetUnusedHierachy(IDimension dimension, IHierarchy explicitlyIgnoredHierarchy)
		{
			if (explicitlyIgnoredHierarchy != dimension.Hierarchies[dimension.DefaultHierarchyUniqueName] &&
				!IsHierarchyUsed(dimension.Hierarchies[dimension.DefaultHierarchyUniqueName]))
			{
				return dimension.Hierarchies[dimension.DefaultHierarchyUniqueName];
			}
			foreach (IHierarchy hierarchy in dimension.Hierarchies)
			{
				if (explicitlyIgnoredHierarchy != hierarchy && !IsHierarchyUsed(hierarchy))
				{
					return hierarchy;
				}
			}
			return null;
		}

		/// <summary>
		/// Case-insensitive comparison against the dimension names of existing entries.
		/// </summary>
		private bool IsDimensionUsed(IDimension dimension)
		{
			foreach (string cubeUniqueName in GetDataspaceDimensions())
			{
				if (String.Compare(cubeUniqueName, dimension.UniqueName, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		private bool IsHierarchyUsed(IHierarchy hierarchy)
		{
			foreach (string cubeUniqueName in GetDataspaceHierarchies(hierarchy.Parent))
			{
				if (String.Compare(cubeUniqueName, hierarchy.UniqueName, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Yields the dimension name of each entry whose hierarchy name is Value-typed and whose
		/// dimension name is non-empty.
		/// </summary>
		private IEnumerable<string> GetDataspaceDimensions()
		{
			if (_dataspace != null && _dataspace.Dimensions != null)
			{
				foreach (Dimension dataspaceDimension in _dataspace.Dimensions)
				{
					if (dataspaceDimension.DimensionUName != null
						&& dataspaceDimension.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value
						&& !String.IsNullOrEmpty(dataspaceDimension.DimensionUName.Value))
					{
						yield return dataspaceDimension.DimensionUName.Value;
					}
				}
			}
		}

		/// <summary>
		/// Yields the Value-typed hierarchy names of entries whose dimension name matches the given
		/// dimension, case-insensitively.
		/// </summary>
		private IEnumerable<string> GetDataspaceHierarchies(IDimension dimension)
		{
			if (_dataspace != null && _dataspace.Dimensions != null)
			{
				foreach (Dimension dataspaceDimension in _dataspace.Dimensions)
				{
					if (dataspaceDimension.DimensionUName != null
						&& dataspaceDimension.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value
						&& String.Compare(dimension.UniqueName, dataspaceDimension.DimensionUName.Value, true) == 0
						&& dataspaceDimension.HierarchyUName != null
						&& dataspaceDimension.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value
						&& !String.IsNullOrEmpty(dataspaceDimension.HierarchyUName.Value))
					{
						yield return dataspaceDimension.HierarchyUName.Value;
					}
				}
			}
		}

		/// <summary>
		/// Used for both dimensions and hierarchies; the result is always Value-typed.
		/// </summary>
		private static TypedString CreateTypedString(IOlapObject hierarchy)
		{
			var typedString = new TypedString();
			typedString.Value = hierarchy.UniqueName;
			typedString.Caption = hierarchy.DisplayName;
			typedString.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
			return typedString;
		}

		/// <summary>
		/// Null without subscribers; otherwise whatever Members list the handlers left on the
		/// arguments.
		/// </summary>
		private List<String> RaiseNeedCustomData(string alias, string cube)
		{
			if (NeedCustomData != null)
			{
				CustomDataEventArgs needCustomDataArgs = new CustomDataEventArgs(alias, cube);
				NeedCustomData(this, needCustomDataArgs);
				return needCustomDataArgs.Members;
			}
			return null;
		}

		private static IHierarchy GetDefaultHierachy(IDimension dimension)
		{
			return dimension.Hierarchies[dimension.DefaultHierarchyUniqueName];
		}
		#endregion

		/// <summary>
		/// Returns the browser's active OLAP item when set. Otherwise an active extra item maps to
		/// a CustomBrowserItem of the matching type, and null means nothing is active.
		/// </summary>
		private object GetOlapBrowserSelection()
		{
			if (_docOlapBrowser.ActiveItem != null)
			{
				return _docOlapBrowser.ActiveItem;
			}
			OlapBrowserDocumentBase.IItem item = _docOlapBrowser.GetActiveItem(false, out bool searchedItem);
			if (item != null)
			{
				switch (item.ExtraItemType)
				{
					case OlapBrowserExtraItems.Tuple:
						return new CustomBrowserItem(CustomBrowserItemType.DataspaceTuple);
					case OlapBrowserExtraItems.Set:
						return new CustomBrowserItem(CustomBrowserItemType.DataspaceSet);
					case OlapBrowserExtraItems.Element:
						return new CustomBrowserItem(CustomBrowserItemType.VariableElement);
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			return null;
		}

		private void FireContentChanged()
		{
			if (ContentChanged != null)
			{
				ContentChanged(this, EventArgs.Empty);
			}
		}
	}
}
