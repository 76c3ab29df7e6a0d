/*
 * Builds a browsable tree of an OLAP subsystem in a list-view document. The tree can show the
 * repository, database aliases, cubes, measures, dimensions, named sets, hierarchy display
 * folders, hierarchies, levels, lists, export service groups and services, custom hierarchies and
 * variable lists. Three flag sets drive loading: StructureMode picks which kinds get nodes,
 * FolderStructureMode picks which groups collapse into one placeholder folder, and
 * SelectionStructureMode picks which nodes can be selected or checked. Loading runs top-down from
 * LoadOlapSystem through a chain of LoadX methods. When a kind is not wanted, each method loads
 * that level's children straight under the same parent. The structure-context fields narrow
 * loading to one alias, cube, dimension or hierarchy, and static CompareStructureContext overloads
 * rank any node against a target object as -1, 0 or 1. Every node carries a NodeData or
 * CustomNodeData as user data, which SortingComparer reads to order siblings.
 */
using System;
using System.Collections;
using System.Threading;

using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using Torvodex.Olap.ObjectModel;
using QuaneRaControls;
using EltaNor.Controls.Resources;
using EltaNor.DatabaseInterfaces;

using IList = Torvodex.Olap.ObjectModel.IList;

namespace EltaNor.Controls
{
	/// <summary>
	/// Subclasses must implement AllowVisualSelect and drive the protected Load methods. Every load
	/// method reads that property and the mode flags at the moment a node is created, so changing a
	/// property later does not alter nodes already in the tree.
	/// </summary>
	public abstract class OlapBrowserDocumentBase
	{
		/// <summary>
		/// Kinds whose children collapse into one placeholder folder node (created with isFolder
		/// true and no child content) instead of being listed inline. These are exactly the five
		/// kinds for which the load methods can build such a folder: measures, unassigned
		/// dimensions, named sets, custom hierarchies and variable lists.
		/// </summary>
		public const OlapStructureMode DefaultFolderStructureMode =
			OlapStructureMode.Measure |
			OlapStructureMode.UnassignedDimension |
			OlapStructureMode.NamedSet |
			OlapStructureMode.CustomHierarchy |
			OlapStructureMode.VariableList;

		// global vars

		private OlapStructureMode			_structureMode = OlapStructureMode.All;
		/// <summary>
		/// Only consulted where a placeholder folder is possible. If the matching bit is set, the
		/// folder is added; otherwise the children are loaded inline.
		/// </summary>
		private OlapStructureMode			_folderStructureMode = DefaultFolderStructureMode;
		/// <summary>
		/// A node is selectable and gets a checkbox only if its kind bit (or, for variable lists
		/// and unassigned dimensions, its full item type) is present here.
		/// </summary>
		private OlapStructureMode			_selectionStructureMode = OlapStructureMode.All;
		/// <summary>
		/// When false, no node gets a checkbox, whatever the selection mode says. The LocalList
		/// extra item takes this value directly as its HasCheckBox.
		/// </summary>
		private bool						_allowCheckboxes = true;

		private IOlapSubSystem				_olapSystem;

		/// <summary>
		/// The four context fields are kept consistent by the SetStructureContext overloads:
		/// setting a deeper object fills in its ancestors and clears deeper ones. A null field
		/// means no restriction at that level, and the loaders compare against them by reference.
		/// </summary>
		private IDatabaseAlias				_aliasStructContext;
		private ICube						_cubeStructContext;
		private IDimension					_dimensionStructContext;
		private IHierarchy					_hierarchyStructContext;

		/// <summary>
		/// Copied into CheckBoxDisabled of every node at creation time; the setter does not revisit
		/// existing nodes.
		/// </summary>
		private bool						_readOnlySelect;
		/// <summary>
		/// Chooses UniqueName over DisplayName for the captions of cubes, dimensions, measures,
		/// hierarchies, levels, sets, groups, services and custom hierarchies. Aliases and lists
		/// are always captioned by UniqueName.
		/// </summary>
		private bool						_showUniqueNames;

		/// <summary>
		/// Bit set of extra entries that LoadExtraItems appends to the root, independent of the
		/// OLAP structure.
		/// </summary>
		private OlapBrowserExtraItems		_extraItems;
		private bool						_showExtraItems;

		/// <summary>
		/// The document that owns every node this class builds; RootNode is the parent used by
		/// LoadOlapSystem and LoadExtraItems.
		/// </summary>
		private ListDocBase					_listViewDoc;

		/// <summary>
		/// Optional; when null, every dimension, measure and hierarchy passes. Otherwise it is
		/// asked only for the kinds present in its own StructureMode.
		/// </summary>
		private IFilter						_filter;

		private bool						_extraItemsDisplayedInTheEnd;


		// c'tor d'tor

		public OlapBrowserDocumentBase (bool allowCheckboxes)
		{
			// Checkbox permission is fixed here but can still be changed through the protected
			// AllowCheckboxes property before loading.
			_allowCheckboxes = allowCheckboxes;

			_listViewDoc = new ListDocBase();
			// Sorting is delegated to SortingComparer in ascending order, so siblings are ordered
			// by name within a category and by insertion index otherwise.
			_listViewDoc.SortingMode = SortMode.DocumentComparer;
			_listViewDoc.SortingOrder = SortOrder.Ascending;
			_listViewDoc.SortingComparer = new SortingComparer();
		}


		// public properties

		public IOlapSubSystem OlapSubSystem
		{
			// Must be assigned before LoadOlapSystem or LoadRepository runs, since both read its
			// name, aliases, string hierarchies and variable lists.
			get { return _olapSystem; }
			set { _olapSystem = value; }
		}

		/// <summary>
		/// Changing this flag set does not rebuild the tree; it only affects the next load.
		/// </summary>
		public OlapStructureMode StructureMode
		{
			get { return _structureMode; }
			set { _structureMode = value; }
		}

		public OlapStructureMode FolderStructureMode
		{
			get { return _folderStructureMode; }
			set { _folderStructureMode = value; }
		}

		public OlapStructureMode SelectionStructureMode
		{
			get { return _selectionStructureMode; }
			set { _selectionStructureMode = value; }
		}

		protected bool AllowCheckboxes
		{
			get { return _allowCheckboxes; }
			set { _allowCheckboxes = value; }
		}

		/// <summary>
		/// When true, every structural node is made selectable regardless of
		/// SelectionStructureMode, while checkboxes still follow the selection mode. Placeholder
		/// folders are selectable only under this setting.
		/// </summary>
		protected abstract bool AllowVisualSelect
		{
			get;
			set;
		}

		public bool ReadOnlySelect
		{
			get { return _readOnlySelect; }
			set { _readOnlySelect = value; }
		}

		public bool ShowUniqueNames
		{
			get { return _showUniqueNames; }
			set { _showUniqueNames = value; }
		}

		public bool ExtraItemsDisplayedInTheEnd
		{
			get { return _extraItemsDisplayedInTheEnd; }
			set { _extraItemsDisplayedInTheEnd = value; }
		}

		public OlapBrowserExtraItems ExtraItems
		{
			get { return _extraItems; }
			set { _extraItems = value; }
		}

		public bool ShowExtraItems
		{
			get { return _showExtraItems; }
			set 
			{ 
				// Only a real change walks the tree. If the document is still empty, the new value
				// is simply picked up later when LoadExtraItems creates the nodes.
				if (_showExtraItems != value)
				{
					_showExtraItems = value;
					if (_listViewDoc.Count > 0) // nemame sa teraz horlit o definiciu, ale o nakreslenie
					{
						UpdateExtraItemsVisible();
					}
				}
			}
		}

		public IFilter Filter
		{
			get { return _filter; }
			set { _filter = value; }
		}

		/// <summary>
		/// The context getters are read-only; the context is changed only through
		/// SetStructureContext and ResetStructureContext.
		/// </summary>
		public IDatabaseAlias DatabaseAliasStructureContext
		{
			get { return _aliasStructContext; }
		}

		public ICube CubeStructureContext
		{
			get { return _cubeStructContext; }
		}

		public IDimension DimensionStructureContext
		{
			get { return _dimensionStructContext; }
		}

		public IHierarchy HierarchyStructureContext
		{
			get { return _hierarchyStructContext; }
		}

		public IListBaseDocument ListViewDocument
		{
			get { return _listViewDoc; }
		}
 

		// static methods

		protected static bool ContainsDimension (IDimensions dimensionCollection, IDimension dimension)
		{
			foreach (IDimension dim in dimensionCollection)
			{
				if (dim == dimension)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false only for an Alea alias using the OLEDB driver. LoadCube uses this to skip
		/// the measures branch for such aliases.
		/// </summary>
		protected static bool SupportsMeasures (IDatabaseAlias alias)
		{
			if (alias.Type == DatabaseAliasType.Alea && alias.Driver == ProviderDriver.OLEDB)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs the same Alea-plus-OLEDB test as SupportsMeasures, but reaches the alias through
		/// dimension.Parent (the cube) and then its Parent.
		/// </summary>
		protected static bool SupportsNamedSets (IDimension dimension)
		{
			IDatabaseAlias alias = dimension.Parent.Parent;
			if (alias.Type == DatabaseAliasType.Alea && alias.Driver == ProviderDriver.OLEDB)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Depth-first search through the folder's own hierarchies and then each subfolder
		/// recursively, stopping at the first reference match.
		/// </summary>
		private static bool ContainsHierarchy (IHierarchyFolder folder, IHierarchy hierarchy)
		{
			foreach (IHierarchy hier in folder.Hierarchies)
			{
				if (hier == hierarchy)
				{
					return true;
				}
			}
			foreach (IHierarchyFolder subFolder in folder.Folders)
			{
				if (ContainsHierarchy(subFolder, hierarchy))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Decides whether a node lies on the path from the root to the given target, starting at
		/// the most specific non-null target and climbing one level whenever the node is not of
		/// that level's kind. Once the search climbs, parent is forced true, so a node holding the
		/// ancestor itself counts. With parent false, a node of exactly the target's kind never
		/// matches. Example: target hierarchy H in dimension D in cube C, node is the Cube node for
		/// C. The hierarchy step moves to D, the dimension step moves to C, and the cube test
		/// matches, so the result is true.
		/// </summary>
		private static bool CompareStructureContext (
			IItem nodeData, ICube cube, IDimension dimension, IHierarchy hierarchy, bool parent)
		{
			if (hierarchy != null)
			{
				// A hierarchy node is on the path only as the target itself, and only when the
				// caller allows the target to count.
				if ((nodeData.ItemType & OlapStructureMode.Hierarchy) != 0)
				{
					if (parent && nodeData.Hierarchy == hierarchy)
					{
						return true;
					}
					return false;
				}
				else if ((nodeData.ItemType & OlapStructureMode.HierarchyFolder) == OlapStructureMode.HierarchyFolder)
				{
					// Display-folder nodes store their dimension as ParentObject and the folder as
					// the inner object. The folder matches when it belongs to the target's
					// dimension and contains the hierarchy somewhere below it.
					if (nodeData.ParentObject == hierarchy.Parent &&
						ContainsHierarchy(nodeData.HierarchyDisplayFolder, hierarchy))
					{
						return true;
					}
					return false;
				}
				dimension = hierarchy.Parent;
				parent = true;
			}

			if (dimension != null)
			{
				if ((nodeData.ItemType & OlapStructureMode.Dimension) != 0)
				{
					// Measure and UnassignedDimension placeholder folders are tested here by
					// content. The measures folder stores its cube as ParentObject, and the
					// unassigned folder stores the alias as its inner object.
					if (nodeData.IsFolder)
					{
						if (nodeData.ItemType == OlapStructureMode.Measure)
						{
							if (ContainsDimension((nodeData.ParentObject as ICube).Measures, dimension))
							{
								return true;
							}
						}
						else if (nodeData.ItemType == OlapStructureMode.UnassignedDimension)
						{
							// Only aliases whose type carries the Alea bit are cast; any other
							// alias leaves aleaAlias null, so the check fails.
							IAleaDatabaseAlias aleaAlias = 
								(nodeData.DatabaseAlias.Type & DatabaseAliasType.Alea) == DatabaseAliasType.Alea ? 
								nodeData.DatabaseAlias as IAleaDatabaseAlias : null;
							if (aleaAlias != null && ContainsDimension(aleaAlias.UnassignedDimensions, dimension))
							{
								return true;
							}
						}
					}
					else if (parent)
					{
						if (nodeData.Dimension == dimension)
						{
							return true;
						}
					}
					// Any dimension-kind node that did not match stops the search here rather than
					// climbing to cube or alias level.
					return false;
				}
				cube = dimension.Parent;
				parent = true;
			}

			// With cube also null (no target at all), alias stays null and the method ends with
			// false.
			IDatabaseAlias alias = null;
			if (cube != null)
			{
				if (nodeData.ItemType == OlapStructureMode.Cube)
				{
					if (parent)
					{
						if (nodeData.Cube == cube)
						{
							return true;
						}
					}
					return false;
				}
				alias = cube.Parent;
			}
			if (alias != null)
			{
				// An OLAP or native alias node matches whenever it holds the cube's parent alias,
				// regardless of the parent flag.
				if ((nodeData.ItemType & OlapStructureMode.OlapAlias) == OlapStructureMode.OlapAlias && 
					nodeData.DatabaseAlias == alias)
				{
					return true;
				}
				if ((nodeData.ItemType & OlapStructureMode.NativeAlias) == OlapStructureMode.NativeAlias && 
					nodeData.DatabaseAlias == alias)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A relational list is located only by its alias node; null list or null alias yields
		/// false.
		/// </summary>
		private static bool CompareStructureContext (IItem nodeData, IRelationalList relationalList)
		{
			if (relationalList != null && relationalList.Alias != null && 
				(nodeData.ItemType & OlapStructureMode.RelationalAlias) == OlapStructureMode.RelationalAlias &&
				nodeData.DatabaseAlias == relationalList.Alias)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A BIS list matches its BIS alias, its own export service, or any group in the parent
		/// chain of that service. The chain walk starts at the service's parent group and stops at
		/// a null parent.
		/// </summary>
		private static bool CompareStructureContext (IItem item, IBISList bisList)
		{
			bool ret = false;
			if ((item.ItemType & OlapStructureMode.BISAlias) == OlapStructureMode.BISAlias)
			{
				if (item.DatabaseAlias == bisList.Alias)
				{
					ret = true;
				}
			}
			else if (item.ItemType == OlapStructureMode.ExportServiceGroup)
			{
				// Example: with the service inside group G2, and G2 inside G1, a node for G1 is
				// reached on the second step and matches.
				IExportServiceGroup subGroup = bisList.ExportService.Parent;
				while (subGroup != null)
				{
					if (subGroup == item.ExportServiceGroup)
					{
						ret = true;
						break;
					}
					subGroup = subGroup.Parent;
				}
			}
			else if (item.ItemType == OlapStructureMode.ExportService)
			{
				if (item.ExportService == bisList.ExportService)
				{
					ret = true;
				}
			}
			return ret;
		}

		/// <summary>
		/// Same rule as the relational overload, but for datalink alias nodes.
		/// </summary>
		private static bool CompareStructureContext (IItem nodeData, IDataLinkList datalinkList)
		{
			if (datalinkList != null && datalinkList.Alias != null && 
				(nodeData.ItemType & OlapStructureMode.DatalinkAlias) == OlapStructureMode.DatalinkAlias &&
				nodeData.DatabaseAlias == datalinkList.Alias)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Custom-hierarchy placeholder folders always match, because they hold no inner object to
		/// compare. A custom-hierarchy node matches only as the target itself when parent is true.
		/// </summary>
		private static bool CompareStructureContext (IItem nodeData, IStringHierarchy stringHierarchy, bool parent)
		{
			if (stringHierarchy != null && nodeData.ItemType == OlapStructureMode.CustomHierarchy)
			{
				bool ret = false;
				if (nodeData.IsFolder)
				{
					ret = true;
				}
				else if (parent)
				{
					if (nodeData.StringHierarchy == stringHierarchy)
					{
						ret = true;
					}
				}
				return ret;
			}
			return false;
		}

		/// <summary>
		/// These int overloads rank a node against a target. The repository is always 1. Nodes of
		/// kinds that can sit above the target are 0, or 1 when they actually lie on its path.
		/// Unrelated kinds are -1. For an alias target, every alias node ranks 0.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, IDatabaseAlias alias)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & OlapStructureMode.Alias) != 0)
			{
				ret = 0;
			}
			return ret;
		}

		/// <summary>
		/// The two matching branches share one body: the first catches OLAP alias and cube nodes,
		/// the second native alias nodes. Because parent is false, the Cube node for the target
		/// itself ranks 0, while its alias ranks 1.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, ICube cube)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & (OlapStructureMode.OlapAlias | OlapStructureMode.Cube)) != 0)
			{
				ret = 0;
				if (CompareStructureContext(nodeData, cube, null, null, false))
				{
					ret = 1;
				}
			}
			else if ((nodeData.ItemType & (OlapStructureMode.Cube | OlapStructureMode.NativeAlias)) != 0)
			{
				ret = 0;
				if (CompareStructureContext(nodeData, cube, null, null, false))
				{
					ret = 1;
				}
			}
			return ret;
		}

		/// <summary>
		/// The target dimension's own node ranks 0, because parent is false. Its cube, the measures
		/// folder containing it, or an unassigned-dimensions folder containing it rank 1.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, IDimension dimension)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & (
				OlapStructureMode.OlapAlias | OlapStructureMode.RelationalAlias | 
				OlapStructureMode.DatalinkAlias | OlapStructureMode.BISAlias | 
				OlapStructureMode.Cube | 
				OlapStructureMode.Measure | OlapStructureMode.StandardDimension | 
				OlapStructureMode.UnassignedDimension | OlapStructureMode.NativeAlias)) != 0)
			{
				ret = 0;
				if (CompareStructureContext(nodeData, null, dimension, null, false))
				{
					ret = 1;
				}
			}
			return ret;
		}

		/// <summary>
		/// Calls the core check with parent false, so the target hierarchy's own node ranks 0.
		/// Display folders that contain it, its dimension, its cube and its alias rank 1.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, IHierarchy hierarchy)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & (
				OlapStructureMode.OlapAlias | OlapStructureMode.RelationalAlias | 
				OlapStructureMode.DatalinkAlias | OlapStructureMode.BISAlias | 
				OlapStructureMode.Cube | 
				OlapStructureMode.Measure | OlapStructureMode.StandardDimension | 
				OlapStructureMode.UnassignedDimension | OlapStructureMode.HierarchyFolder | 
				OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy | OlapStructureMode.NativeAlias)) != 0)
			{
				ret = 0;
				if (CompareStructureContext(nodeData, null, null, hierarchy, false))
				{
					ret = 1;
				}
			}
			return ret;
		}

		/// <summary>
		/// Passes the level's hierarchy with parent true, so the hierarchy owning the level also
		/// ranks 1. Level nodes themselves always rank 0.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, ILevel level)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & (
				OlapStructureMode.OlapAlias | OlapStructureMode.RelationalAlias | 
				OlapStructureMode.DatalinkAlias | OlapStructureMode.BISAlias | 
				OlapStructureMode.Cube | 
				OlapStructureMode.Measure | OlapStructureMode.StandardDimension | 
				OlapStructureMode.UnassignedDimension | OlapStructureMode.HierarchyFolder | 
				OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy | OlapStructureMode.NativeAlias)) != 0)
			{
				ret = 0;
				if (CompareStructureContext(nodeData, null, null, level.Parent, true))
				{
					ret = 1;
				}
			}
			else if (nodeData.ItemType == OlapStructureMode.Level)
			{
				ret = 0;
			}
			return ret;
		}

		/// <summary>
		/// Alias nodes rank 1 only as connected OLAP or connected native aliases holding the
		/// dimension. Cube and dimension nodes rank 1 when on the dimension's path, the parent
		/// dimension's own node included. A named-set folder ranks 1, and an individual named set
		/// ranks 0.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, ISet set, IDimension dimension)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & OlapStructureMode.Alias) != 0)
			{
				ret = 0;
				if (nodeData.ItemType == (OlapStructureMode.OlapAlias | OlapStructureMode.ConnectedAlias) && 
					CompareStructureContext(nodeData, null, dimension, null, true))
				{
					ret = 1;
				}
				else if (nodeData.ItemType == (OlapStructureMode.ConnectedAlias | OlapStructureMode.NativeAlias) && 
					CompareStructureContext(nodeData, null, dimension, null, true))
				{
					ret = 1;
				}
			}
			else if ((nodeData.ItemType & (OlapStructureMode.Cube | OlapStructureMode.Measure | OlapStructureMode.StandardDimension | OlapStructureMode.UnassignedDimension)) != 0)
			{
				ret = 0;
				if (CompareStructureContext(nodeData, null, dimension, null, true))
				{
					ret = 1;
				}
			}
			else if (nodeData.ItemType == OlapStructureMode.NamedSet)
			{
				ret = nodeData.IsFolder ? 1 : 0;
			}
			return ret;
		}

		/// <summary>
		/// Ranks by kind alone. Any OLAP or native alias, cube, measure or dimension node, and any
		/// named-set folder, ranks 1. Other aliases and individual named sets rank 0.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, ISet set)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & OlapStructureMode.Alias) != 0)
			{
				if ((nodeData.ItemType & OlapStructureMode.OlapAlias) == OlapStructureMode.OlapAlias)
				{
					ret = 1;
				}
				else if ((nodeData.ItemType & OlapStructureMode.NativeAlias) == OlapStructureMode.NativeAlias)
				{
					ret = 1;
				}
				else
				{
					ret = 0;
				}
			}
			else if ((nodeData.ItemType & (OlapStructureMode.Cube | OlapStructureMode.Measure | OlapStructureMode.StandardDimension | OlapStructureMode.UnassignedDimension)) != 0)
			{
				ret = 1;
			}
			else if (nodeData.ItemType == OlapStructureMode.NamedSet)
			{
				ret = nodeData.IsFolder ? 1 : 0;
			}
			return ret;
		}

		/// <summary>
		/// True when group is the subgroup itself or any ancestor in its Parent chain. Example:
		/// group G1 against subgroup G3 inside G2 inside G1 gives true on the second step. A null
		/// argument throws ArgumentNullException.
		/// </summary>
		protected static bool CompareExportServiceGroupStructureContext (
			IExportServiceGroup group, IExportServiceGroup subgroup)
		{
			if (group == null || subgroup == null)
			{
				throw new ArgumentNullException();
			}
			bool ret = false;
			if (group == subgroup)
			{
				ret = true;
			}
			else
			{
				subgroup = subgroup.Parent;
				while (subgroup != null)
				{
					if (subgroup == group)
					{
						ret = true;
						break;
					}
					subgroup = subgroup.Parent;
				}
			}
			return ret;
		}

		/// <summary>
		/// Compares group nodes against group.Parent, so only strict ancestors rank 1 and the
		/// target group's own node ranks 0. A top-level group (null Parent) leaves every group node
		/// at 0.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, IExportServiceGroup group)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & OlapStructureMode.BISAlias) == OlapStructureMode.BISAlias)
			{
				ret = 0;
				if (nodeData.DatabaseAlias == group.Alias)
				{
					ret = 1;
				}
			}
			else if (nodeData.ItemType == OlapStructureMode.ExportServiceGroup)
			{
				ret = 0;
				if (group.Parent != null && CompareExportServiceGroupStructureContext(nodeData.ExportServiceGroup, group.Parent))
				{
					ret = 1;
				}
			}
			return ret;
		}

		/// <summary>
		/// The BIS alias ranks 1 when it owns the service's group. A group node ranks 1 when it is
		/// that group or one of its ancestors, and service nodes always rank 0.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, IExportService service)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else if ((nodeData.ItemType & OlapStructureMode.BISAlias) == OlapStructureMode.BISAlias)
			{
				ret = 0;
				if (nodeData.DatabaseAlias == service.Parent.Alias)
				{
					ret = 1;
				}
			}
			else if (nodeData.ItemType == OlapStructureMode.ExportServiceGroup)
			{
				ret = 0;
				if (CompareExportServiceGroupStructureContext(nodeData.ExportServiceGroup, service.Parent))
				{
					ret = 1;
				}
			}
			else if (nodeData.ItemType == OlapStructureMode.ExportService)
			{
				ret = 0;
			}
			return ret;
		}

		/// <summary>
		/// Unlike the other overloads, any non-repository node defaults to 0 rather than -1. A
		/// variable list is located only through a VariableList placeholder folder. Other lists are
		/// dispatched by list type to the matching core check. String lists are checked only for
		/// nodes outside the large kind mask, such as custom-hierarchy nodes.
		/// </summary>
		protected static int CompareStructureContext (IItem nodeData, IList list)
		{
			int ret = -1;
			if (nodeData.ItemType == OlapStructureMode.Repository)
			{
				ret = 1;
			}
			else
			{
				ret = 0;
				if (!list.IsVariable)
				{
					if ((nodeData.ItemType & (
						OlapStructureMode.OlapAlias | OlapStructureMode.RelationalAlias | 
						OlapStructureMode.DatalinkAlias | OlapStructureMode.BISAlias | 
						OlapStructureMode.Cube | 
						OlapStructureMode.Measure | OlapStructureMode.StandardDimension | 
						OlapStructureMode.UnassignedDimension | OlapStructureMode.HierarchyFolder | 
						OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy | OlapStructureMode.ExportServiceGroup | OlapStructureMode.ExportService | OlapStructureMode.NativeAlias)) != 0)
					{
						if ((list.Type & ListType.Olap) == ListType.Olap)
						{
							IOlapList olapList = list as IOlapList;
							// Parent is true here, so the hierarchy node that owns the OLAP list
							// also ranks 1.
							if (CompareStructureContext(nodeData, null, null, olapList.Hierarchy, true))
							{
								ret = 1;
							}
						}
						else if ((list.Type & ListType.Relational) == ListType.Relational)
						{
							IRelationalList relationalList = list as IRelationalList;
							if (CompareStructureContext(nodeData, relationalList))
							{
								ret = 1;
							}
						}
						else if ((list.Type & ListType.BIS) == ListType.BIS)
						{
							IBISList bisList = list as IBISList;
							if (CompareStructureContext(nodeData, bisList))
							{
								ret = 1;
							}
						}
						else if ((list.Type & ListType.DataLink) == ListType.DataLink)
						{
							IDataLinkList datalinkList = list as IDataLinkList;
							if (CompareStructureContext(nodeData, datalinkList))
							{
								ret = 1;
							}
						}
						// An alias node on the path is demoted to -1 unless it carries the
						// ConnectedAlias bit, so a disconnected alias never ranks 1 for a list.
						if (ret == 1 && (nodeData.ItemType & OlapStructureMode.Alias) != 0 &&
							(nodeData.ItemType & OlapStructureMode.ConnectedAlias) == 0)
						{
							ret = -1;
						}
					}
					else if ((list.Type & ListType.String) == ListType.String)
					{
						IStringList stringList = list as IStringList;
						if (CompareStructureContext(nodeData, stringList.Hierarchy, true))
						{
							ret = 1;
						}
					}
				}
				else
				{
					if ((nodeData.ItemType & OlapStructureMode.VariableList) == OlapStructureMode.VariableList &&
						nodeData.IsFolder)
					{
						ret = 1;
					}
				}
			}
			return ret;
		}


		// public methods

		public void SetStructureContext (IDatabaseAlias alias)
		{
			_aliasStructContext = alias;
			_cubeStructContext = null;
			_dimensionStructContext = null;
			_hierarchyStructContext = null;
		}

		/// <summary>
		/// The alias context is derived from the cube. A null cube clears all four fields.
		/// </summary>
		public void SetStructureContext (ICube cube)
		{
			_cubeStructContext = cube;
			_aliasStructContext = _cubeStructContext != null ? _cubeStructContext.Parent : null;
			_dimensionStructContext = null;
			_hierarchyStructContext = null;
		}

		public void SetStructureContext (IDimension dimension)
		{
			_dimensionStructContext = dimension;
			_cubeStructContext = _dimensionStructContext != null ? _dimensionStructContext.Parent : null;
			_aliasStructContext = _cubeStructContext != null ? _cubeStructContext.Parent : null;
			_hierarchyStructContext = null;
		}

		/// <summary>
		/// Example: passing hierarchy H sets dimension to H.Parent, cube to that dimension's Parent
		/// and alias to the cube's Parent. A null at any step nulls everything above it.
		/// </summary>
		public void SetStructureContext (IHierarchy hierarchy)
		{
			_hierarchyStructContext = hierarchy;
			_dimensionStructContext = _hierarchyStructContext != null ? _hierarchyStructContext.Parent : null;
			_cubeStructContext = _dimensionStructContext != null ? _dimensionStructContext.Parent : null;
			_aliasStructContext = _cubeStructContext != null ? _cubeStructContext.Parent : null;
		}

		/// <summary>
		/// Clears every level, so the loaders accept every alias, cube, dimension and hierarchy
		/// again.
		/// </summary>
		public void ResetStructureContext ()
		{
			_aliasStructContext = null;
			_cubeStructContext = null;
			_dimensionStructContext = null;
			_hierarchyStructContext = null;
		}


		// protected methods

		protected void LoadOlapSystem ()
		{
			ITreeNode rootNode = _listViewDoc.RootNode;

			if ((_structureMode & OlapStructureMode.Repository) == OlapStructureMode.Repository)
			{
				OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
					OlapStructureMode.Repository, null);
				ITreeNode repository = rootNode.AddChild(_olapSystem.Name, 
					(_structureMode & ~OlapStructureMode.Repository) != 0, 0, itemData);
				repository.ToolTip = _olapSystem.Description;
				repository.OpenedIcon = repository.OpenedHighlightIcon = ListIcons.Repository;
				repository.StandardIcon = repository.HighlightIcon = ListIcons.Repository;
				// This selectability pattern repeats for every node. AllowVisualSelect makes the
				// node selectable unconditionally, while the checkbox appears only when checkboxes
				// are allowed and the selection mode includes the node's kind.
				bool visualSelectable = (_selectionStructureMode & OlapStructureMode.Repository) == OlapStructureMode.Repository;
				repository.IsSelectable = AllowVisualSelect ? true : visualSelectable;
				repository.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
				repository.CheckBoxDisabled = _readOnlySelect;
			}
			else if ((_structureMode & ~OlapStructureMode.Repository) != 0)
			{
				LoadRepository(rootNode);
			}
		}

		/// <summary>
		/// Loads aliases when any alias-level or deeper kind is wanted. Custom hierarchies and
		/// variable lists each become either a placeholder folder or an inline list, depending on
		/// FolderStructureMode.
		/// </summary>
		protected void LoadRepository (ITreeNode parentNode)
		{
			if ((_structureMode & (
				OlapStructureMode.OlapAlias | OlapStructureMode.RelationalAlias | 
				OlapStructureMode.DatalinkAlias | OlapStructureMode.BISAlias | 
				OlapStructureMode.Cube | 
				OlapStructureMode.Measure | OlapStructureMode.StandardDimension | 
				OlapStructureMode.UnassignedDimension | OlapStructureMode.NamedSet | 
				OlapStructureMode.HierarchyFolder | OlapStructureMode.StandardHierarchy | 
				OlapStructureMode.MeasureHierarchy | OlapStructureMode.Level |
				OlapStructureMode.ExportServiceGroup | OlapStructureMode.ExportService | 
				OlapStructureMode.ServerList | OlapStructureMode.ClientList | 
				OlapStructureMode.RelationalList | OlapStructureMode.DatalinkList | 
				OlapStructureMode.BISList | OlapStructureMode.NativeAlias)) != 0)
			{
				LoadDatabaseAliases(_olapSystem.DatabaseAliases, parentNode);
			}

			if ((_structureMode & (OlapStructureMode.CustomHierarchy | OlapStructureMode.CustomList)) != 0)
			{
				if ((_folderStructureMode & OlapStructureMode.CustomHierarchy) == OlapStructureMode.CustomHierarchy)
				{
					OlapBrowserDocumentBase.NodeData folderData = new OlapBrowserDocumentBase.NodeData(
						OlapStructureMode.CustomHierarchy, true);
					// The placeholder folder carries no inner object, only its kind and the folder
					// flag. It is always reported as having children, and it never gets a
					// checkbox.
					ITreeNode customHierFolder = parentNode.AddChild(Strings.OlapBrowser_Item_CustomHierarchies, true, 
						parentNode.Level + 1, folderData);
					customHierFolder.ToolTip = Strings.OlapBrowser_ItemDesc_CustomHierarchies;
					customHierFolder.OpenedIcon = customHierFolder.OpenedHighlightIcon = ListIcons.CustomHierarchies;
					customHierFolder.StandardIcon = customHierFolder.HighlightIcon = ListIcons.CustomHierarchies;
					customHierFolder.IsSelectable = (AllowVisualSelect ? true : false);
					customHierFolder.HasCheckBox = false;
				}
				else
				{
					// Reached when custom hierarchies or custom lists are wanted but the
					// custom-hierarchy folder is disabled.
					LoadCustomHierarchies(_olapSystem.StringHierarchies, parentNode);
				}
			}
			if ((_structureMode & OlapStructureMode.VariableList) != 0)
			{
				if ((_folderStructureMode & OlapStructureMode.VariableList) == OlapStructureMode.VariableList)
				{
					OlapBrowserDocumentBase.NodeData folderData = new OlapBrowserDocumentBase.NodeData(
						OlapStructureMode.VariableList, true);
					ITreeNode customHierFolder = parentNode.AddChild(Strings.OlapBrowser_Item_VariableLists, true, 
						parentNode.Level + 1, folderData);
					customHierFolder.ToolTip = Strings.OlapBrowser_ItemDesc_VariableLists;
					customHierFolder.OpenedIcon = customHierFolder.OpenedHighlightIcon = ListIcons.FolderOpen;
					customHierFolder.StandardIcon = customHierFolder.HighlightIcon = ListIcons.FolderStandard;
					customHierFolder.IsSelectable = (AllowVisualSelect ? true : false);
					customHierFolder.HasCheckBox = false;
				}
				else
				{
					LoadVariableLists(_olapSystem.VariableLists, parentNode);
				}
			}
		}

		/// <summary>
		/// Walks every alias, skipping Undefined types and, when an alias context is set, every
		/// alias other than that one. Each alias kind (ODBO, relational, BIS, datalink) follows the
		/// same rule. A wanted, connected alias becomes a node, and a disconnected one becomes a
		/// leaf node. An unwanted connected alias may have its contents loaded inline instead.
		/// </summary>
		protected void LoadDatabaseAliases (IDatabaseAliases databaseAliases, ITreeNode parentNode)
		{
			bool wantConnected = (_structureMode & OlapStructureMode.ConnectedAlias) == 
				OlapStructureMode.ConnectedAlias;
			bool wantDisconnected = (_structureMode & OlapStructureMode.DisconnectedAlias) == 
				OlapStructureMode.DisconnectedAlias;
			// If neither the connected nor the disconnected bit is set, both are treated as
			// wanted. The selection flags below follow the same rule.
			if (!wantConnected && !wantDisconnected)
			{
				wantConnected = wantDisconnected = true;
			}

			bool selectConnected = (_selectionStructureMode & OlapStructureMode.ConnectedAlias) == 
				OlapStructureMode.ConnectedAlias;
			bool selectDisconnected = (_selectionStructureMode & OlapStructureMode.DisconnectedAlias) == 
				OlapStructureMode.DisconnectedAlias;
			if (!selectConnected && !selectDisconnected)
			{
				selectConnected = selectDisconnected = true;
			}
			foreach (IDatabaseAlias alias in databaseAliases)
			{
				if (alias.Type != DatabaseAliasType.Undefined)
				{
					if ((_aliasStructContext == null || alias == _aliasStructContext))
					{
						if (alias.Provider.IsODBO) 
						{
							bool wantOlapAlias = (_structureMode & OlapStructureMode.OlapAlias) == 
								OlapStructureMode.OlapAlias;
							bool wantNativeAlias = (_structureMode & OlapStructureMode.NativeAlias) == 
								OlapStructureMode.NativeAlias;
							// Example: an ODBO alias using the OLEDB driver is native. If
							// StructureMode has OlapAlias but not NativeAlias, want is false, so
							// when connected its cubes are loaded inline instead of under an alias
							// node.
							bool isNative = alias.Driver == ProviderDriver.OLEDB;
							bool want = (isNative && wantNativeAlias) || (!isNative && wantOlapAlias);
							OlapStructureMode itemType = isNative ? OlapStructureMode.NativeAlias : OlapStructureMode.OlapAlias;
							if (alias.Connected)
							{
								// The node is marked as having children only when some cube-level
								// or deeper kind is wanted, and the same test gates inline loading
								// below.
								bool mayContainCubes = 
									(_structureMode & (OlapStructureMode.Cube | OlapStructureMode.Measure | OlapStructureMode.StandardDimension | OlapStructureMode.UnassignedDimension | OlapStructureMode.NamedSet | OlapStructureMode.HierarchyFolder | OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy | OlapStructureMode.Level | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) != 
									0;
								if (want && wantConnected)
								{
									OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
										itemType | OlapStructureMode.ConnectedAlias, alias);
									ITreeNode aliasNode = parentNode.AddChild(alias.UniqueName, mayContainCubes, parentNode.Level + 1, itemData);
									aliasNode.ToolTip = alias.Description;
									aliasNode.OpenedIcon = aliasNode.OpenedHighlightIcon = ListIcons.AliasConnected;
									aliasNode.StandardIcon = aliasNode.HighlightIcon = ListIcons.AliasConnected;
									bool visualSelectable = 
										((_selectionStructureMode & itemType) != itemType) ? false : selectConnected;
									aliasNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
									aliasNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
									aliasNode.CheckBoxDisabled = _readOnlySelect;
								}
								else if (mayContainCubes)
								{
									// The alias is loaded inline only if it really implements
									// IOlapDatabaseAlias; otherwise nothing is added for it.
									IOlapDatabaseAlias olapAlias = alias as IOlapDatabaseAlias;
									if (olapAlias != null)
									{
										LoadOlapDatabaseAlias(olapAlias, parentNode);
									}
								}
							}
							else if (want)
							{
								if (wantDisconnected)
								{
									OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
										itemType | OlapStructureMode.DisconnectedAlias, alias);
									// Disconnected aliases are always leaves, because nothing can
									// be loaded from them.
									ITreeNode aliasNode = parentNode.AddChild(alias.UniqueName, false, parentNode.Level + 1, itemData);
									aliasNode.ToolTip = alias.Description;
									aliasNode.OpenedIcon = aliasNode.OpenedHighlightIcon = ListIcons.AliasDisconnected;
									aliasNode.StandardIcon = aliasNode.HighlightIcon = ListIcons.AliasDisconnected;
									bool visualSelectable = 
										((_selectionStructureMode & itemType) != itemType) ? false : selectDisconnected;
									aliasNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
									aliasNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
									aliasNode.CheckBoxDisabled = _readOnlySelect;
								}
							}
						}
						else if (alias.Type == DatabaseAliasType.Relational) 
						{
							bool wantRelationalAlias = 
								(_structureMode & OlapStructureMode.RelationalAlias) == OlapStructureMode.RelationalAlias;
							if (alias.Connected)
							{
								// Relational aliases can only contain relational lists, so that
								// bit alone decides whether the node has children or whether lists
								// are loaded inline.
								bool wantLists = 
									(_structureMode & OlapStructureMode.RelationalList) == OlapStructureMode.RelationalList;
								if (wantRelationalAlias && wantConnected)
								{
									OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
										OlapStructureMode.RelationalAlias | OlapStructureMode.ConnectedAlias, alias);
									ITreeNode relAlias = parentNode.AddChild(alias.UniqueName, wantLists, parentNode.Level + 1, itemData);
									relAlias.ToolTip = alias.Description;
									relAlias.OpenedIcon = relAlias.OpenedHighlightIcon = ListIcons.AliasConnected;
									relAlias.StandardIcon = relAlias.HighlightIcon = ListIcons.AliasConnected;
									bool visualSelectable = 
										((_selectionStructureMode & OlapStructureMode.RelationalAlias) != OlapStructureMode.RelationalAlias) ? 
										false : selectConnected;
									relAlias.IsSelectable = AllowVisualSelect ? true : visualSelectable;
									relAlias.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
									relAlias.CheckBoxDisabled = _readOnlySelect;
								}
								else if (wantLists)
								{
									IRelationalDatabaseAlias relAlias = alias as IRelationalDatabaseAlias;
									LoadLists(relAlias, parentNode);
								}
							}
							else if (wantRelationalAlias)
							{
								if (wantDisconnected)
								{
									OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
										OlapStructureMode.RelationalAlias | OlapStructureMode.DisconnectedAlias, alias);
									ITreeNode relAlias = parentNode.AddChild(alias.UniqueName, false, parentNode.Level + 1, itemData);
									relAlias.ToolTip = alias.Description;
									relAlias.OpenedIcon = relAlias.OpenedHighlightIcon = ListIcons.AliasDisconnected;
									relAlias.StandardIcon = relAlias.HighlightIcon = ListIcons.AliasDisconnected;
									bool visualSelectable = 
										((_selectionStructureMode & OlapStructureMode.RelationalAlias) != OlapStructureMode.RelationalAlias) ? 
										false : selectDisconnected;
									relAlias.IsSelectable = AllowVisualSelect ? true : visualSelectable;
									relAlias.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
									relAlias.CheckBoxDisabled = _readOnlySelect;
								}
							}
						}
						else if (alias.Type == DatabaseAliasType.BIS)
						{
							bool wantBISAlias = 
								(_structureMode & OlapStructureMode.BISAlias) == OlapStructureMode.BISAlias;
							if (alias.Connected)
							{
								// A BIS alias has content when groups, services or BIS lists are
								// wanted, and inline loading then starts from its export service
								// groups.
								bool wantLists = (_structureMode & 
									(OlapStructureMode.ExportServiceGroup | OlapStructureMode.ExportService | OlapStructureMode.BISList)) != 0;
								if (wantBISAlias && wantConnected)
								{
									OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
										OlapStructureMode.BISAlias | OlapStructureMode.ConnectedAlias, alias);
									ITreeNode bisAlias = parentNode.AddChild(alias.UniqueName, wantLists, parentNode.Level + 1, itemData);
									bisAlias.ToolTip = alias.Description;
									bisAlias.OpenedIcon = bisAlias.OpenedHighlightIcon = ListIcons.AliasConnected;
									bisAlias.StandardIcon = bisAlias.HighlightIcon = ListIcons.AliasConnected;
									bool visualSelectable = 
										((_selectionStructureMode & OlapStructureMode.BISAlias) != OlapStructureMode.BISAlias) ? 
										false : selectConnected;
									bisAlias.IsSelectable = AllowVisualSelect ? true : visualSelectable;
									bisAlias.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
									bisAlias.CheckBoxDisabled = _readOnlySelect;
								}
								else if (wantLists)
								{
									IBISDatabaseAlias bisAlias = alias as IBISDatabaseAlias;
									LoadBISDatabaseAlias(bisAlias, parentNode);
								}
							}
							else if (wantBISAlias)
							{
								if (wantDisconnected)
								{
									OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
										OlapStructureMode.BISAlias | OlapStructureMode.DisconnectedAlias, alias);
									ITreeNode dlAlias = parentNode.AddChild(alias.UniqueName, false, parentNode.Level + 1, itemData);
									dlAlias.ToolTip = alias.Description;
									dlAlias.OpenedIcon = dlAlias.OpenedHighlightIcon = ListIcons.AliasDisconnected;
									dlAlias.StandardIcon = dlAlias.HighlightIcon = ListIcons.AliasDisconnected;
									bool visualSelectable = 
										((_selectionStructureMode & OlapStructureMode.BISAlias) != OlapStructureMode.BISAlias) ? 
										false : selectDisconnected;
									dlAlias.IsSelectable = AllowVisualSelect ? true : visualSelectable;
									dlAlias.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
									dlAlias.CheckBoxDisabled = _readOnlySelect;
								}
							}
						}
						else if (alias.Type == DatabaseAliasType.DataLink)
						{
							bool wantDatalinkAlias = 
								(_structureMode & OlapStructureMode.DatalinkAlias) == OlapStructureMode.DatalinkAlias;
							if (alias.Connected) 
							{
								// Datalink aliases behave like relational ones, with DatalinkList
								// as the only child kind.
								bool wantLists = 
									(_structureMode & OlapStructureMode.DatalinkList) == OlapStructureMode.DatalinkList;
								if (wantDatalinkAlias && wantConnected)
								{
									OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
										OlapStructureMode.DatalinkAlias | OlapStructureMode.ConnectedAlias, alias);
									ITreeNode dlAlias = parentNode.AddChild(alias.UniqueName, wantLists, parentNode.Level + 1, itemData);
									dlAlias.ToolTip = alias.Description;
									dlAlias.OpenedIcon = dlAlias.OpenedHighlightIcon = ListIcons.AliasConnected;
									dlAlias.StandardIcon = dlAlias.HighlightIcon = ListIcons.AliasConnected;
									bool visualSelectable = 
										((_selectionStructureMode & OlapStructureMode.DatalinkAlias) != OlapStructureMode.DatalinkAlias) ? 
										false : selectConnected;
									dlAlias.IsSelectable = AllowVisualSelect ? true : visualSelectable;
									dlAlias.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
									dlAlias.CheckBoxDisabled = _readOnlySelect;
								}
								else if (wantLists)
								{
									IDataLinkDatabaseAlias dlAlias = alias as IDataLinkDatabaseAlias;
									LoadLists(dlAlias, parentNode);
								}
							}
							else if (wantDatalinkAlias)
							{
								if (wantDisconnected)
								{
									OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
										OlapStructureMode.DatalinkAlias | OlapStructureMode.DisconnectedAlias, alias);
									ITreeNode dlAlias = parentNode.AddChild(alias.UniqueName, false, parentNode.Level + 1, itemData);
									dlAlias.ToolTip = alias.Description;
									dlAlias.OpenedIcon = dlAlias.OpenedHighlightIcon = ListIcons.AliasDisconnected;
									dlAlias.StandardIcon = dlAlias.HighlightIcon = ListIcons.AliasDisconnected;
									bool visualSelectable = 
										((_selectionStructureMode & OlapStructureMode.DatalinkAlias) != OlapStructureMode.DatalinkAlias) ? 
										false : selectDisconnected;
									dlAlias.IsSelectable = AllowVisualSelect ? true : visualSelectable;
									dlAlias.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
									dlAlias.CheckBoxDisabled = _readOnlySelect;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns at once for a disconnected alias. Otherwise it adds its cubes (limited to the
		/// cube context when one is set), or loads their contents inline when cubes themselves are
		/// not wanted. It then adds unassigned dimensions for Alea aliases using the OLEDB driver.
		/// </summary>
		protected void LoadOlapDatabaseAlias (IOlapDatabaseAlias alias, ITreeNode parentNode)
		{
			if (!alias.Connected)
			{
				return;
			}

			bool wantCubes = (_structureMode & OlapStructureMode.Cube) == OlapStructureMode.Cube;
			bool wantCubeContents = 
				(_structureMode & (OlapStructureMode.Measure | OlapStructureMode.StandardDimension | OlapStructureMode.UnassignedDimension | OlapStructureMode.NamedSet | OlapStructureMode.HierarchyFolder | OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy | OlapStructureMode.Level | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) != 
				0;
			foreach (ICube cube in alias.Cubes)
			{
				if ((_cubeStructContext == null || cube == _cubeStructContext))
				{
					if (wantCubes)
					{
						OlapBrowserDocumentBase.NodeData cubeData = new OlapBrowserDocumentBase.NodeData(
							OlapStructureMode.Cube, cube);
						ITreeNode cubeNode = parentNode.AddChild(_showUniqueNames ? cube.UniqueName : cube.DisplayName, 
							wantCubeContents, parentNode.Level + 1, cubeData);
						cubeNode.ToolTip = cube.Description;
						cubeNode.OpenedIcon = cubeNode.OpenedHighlightIcon = ListIcons.Cube;
						cubeNode.StandardIcon = cubeNode.HighlightIcon = ListIcons.Cube;
						bool visualSelectable = (_selectionStructureMode & OlapStructureMode.Cube) == OlapStructureMode.Cube;
						cubeNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
						cubeNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
						cubeNode.CheckBoxDisabled = _readOnlySelect;
					}
					else if (wantCubeContents)
					{
						LoadCube(cube, parentNode);
					}
				}
			}

			// Unassigned dimensions are considered only for Alea aliases, and only when unassigned
			// dimensions, hierarchies or lists are wanted.
			if ((_structureMode & (OlapStructureMode.UnassignedDimension | OlapStructureMode.StandardHierarchy | 
				OlapStructureMode.MeasureHierarchy | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) != 0 &&
				alias.Type == DatabaseAliasType.Alea)
			{
				IAleaDatabaseAlias aleaAlias = alias as IAleaDatabaseAlias;
				if (aleaAlias.Driver == ProviderDriver.OLEDB) 
				{
					if ((_folderStructureMode & OlapStructureMode.UnassignedDimension) == OlapStructureMode.UnassignedDimension)
					{
						OlapBrowserDocumentBase.NodeData folderData = new OlapBrowserDocumentBase.NodeData(
							OlapStructureMode.UnassignedDimension, true, aleaAlias, aleaAlias);
						ITreeNode dimFolder = parentNode.AddChild(Strings.OlapBrowser_Item_UnassignedDimensions, true, 
							parentNode.Level + 1, folderData);
						dimFolder.ToolTip = Strings.OlapBrowser_ItemDesc_UnassignedDimensions;
						dimFolder.OpenedIcon = dimFolder.OpenedHighlightIcon = ListIcons.FolderOpen;
						dimFolder.StandardIcon = dimFolder.HighlightIcon = ListIcons.FolderStandard;
						dimFolder.IsSelectable = AllowVisualSelect ? true : false;
						dimFolder.HasCheckBox = false;
					}
					else
					{
						LoadUnassignedDimensions(aleaAlias, parentNode);
					}
				}
			}
		}

		/// <summary>
		/// Adds the measures group first, then the dimensions. The measures group is skipped for
		/// Alea OLEDB aliases, for cubes with no measures, and when no measure-level kind is
		/// wanted. Dimensions pass the dimension context and the filter before becoming nodes or
		/// being expanded inline.
		/// </summary>
		protected void LoadCube (ICube cube, ITreeNode parentNode)
		{
			if ((_structureMode & (OlapStructureMode.Measure | OlapStructureMode.MeasureHierarchy | 
				OlapStructureMode.Level | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) != 0 && 
				SupportsMeasures(cube.Parent) && cube.Measures.Count > 0)
			{
				if ((_folderStructureMode & OlapStructureMode.Measure) == OlapStructureMode.Measure)
				{
					OlapBrowserDocumentBase.NodeData folderData = new OlapBrowserDocumentBase.NodeData(
						OlapStructureMode.Measure, true, null, cube);
					ITreeNode msrFolder = parentNode.AddChild(Strings.OlapBrowser_Item_Measures, true, 
						parentNode.Level + 1, folderData);
					msrFolder.ToolTip = Strings.OlapBrowser_ItemDesc_Measures;
					msrFolder.OpenedIcon = msrFolder.OpenedHighlightIcon = ListIcons.FolderOpen;
					msrFolder.StandardIcon = msrFolder.HighlightIcon = ListIcons.FolderStandard;
					msrFolder.IsSelectable = (AllowVisualSelect ? true : false);
					msrFolder.HasCheckBox = false;
				}
				else
				{
					LoadMeasures(cube, parentNode);
				}
			}

			bool wantDimensions = (_structureMode & OlapStructureMode.StandardDimension) == OlapStructureMode.StandardDimension;
			bool wantDimensionsContents = (_structureMode & 
				(OlapStructureMode.NamedSet | OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy | OlapStructureMode.Level | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) != 
				0;

			bool olapDimensions = cube.Parent.Type != DatabaseAliasType.Alea;
			// The filter is consulted only if its own StructureMode includes StandardDimension;
			// otherwise every dimension passes.
			bool filtration = _filter != null && 
				(_filter.StructureMode & OlapStructureMode.StandardDimension) == OlapStructureMode.StandardDimension;
			foreach (IDimension dimension in olapDimensions ? cube.Dimensions : (IEnumerable) cube.Dimensions)
			{
				if ((_dimensionStructContext == null || dimension == _dimensionStructContext))
				{
					if (!filtration || _filter.IsMatch(dimension)) 
					{
						if (wantDimensions)
						{
							OlapBrowserDocumentBase.NodeData dimensionData = new OlapBrowserDocumentBase.NodeData(
								OlapStructureMode.StandardDimension, dimension);
							ITreeNode dimNode = parentNode.AddChild(
								_showUniqueNames ? dimension.UniqueName : dimension.DisplayName, 
								wantDimensionsContents, parentNode.Level + 1, dimensionData);
							dimNode.ToolTip = dimension.Description;
							dimNode.OpenedIcon = dimNode.OpenedHighlightIcon = ListIcons.Dimension;
							dimNode.StandardIcon = dimNode.HighlightIcon = ListIcons.Dimension;
							bool visualSelectable = 
								(_selectionStructureMode & OlapStructureMode.StandardDimension) == 
								OlapStructureMode.StandardDimension;
							dimNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
							dimNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
							dimNode.CheckBoxDisabled = _readOnlySelect;
						}
						else if (wantDimensionsContents)
						{
							// Inline expansion of a regular dimension enables display folders and
							// is not treated as a measure.
							LoadDimension(dimension, parentNode, true, false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Measures are IDimension objects and obey the dimension context and the Measure filter.
		/// Inline expansion uses isMeasure true without display folders, which skips named sets and
		/// looks for MeasureHierarchy kinds.
		/// </summary>
		protected void LoadMeasures (ICube cube, ITreeNode parentNode)
		{
			bool wantMeasures = (_structureMode & OlapStructureMode.Measure) == OlapStructureMode.Measure;
			bool wantMeasuresContents = (_structureMode & 
				(OlapStructureMode.MeasureHierarchy | OlapStructureMode.Level | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) != 
				0;

			bool olapDimensions = cube.Parent.Type != DatabaseAliasType.Alea;
			bool filtration = _filter != null && 
				(_filter.StructureMode & OlapStructureMode.Measure) == OlapStructureMode.Measure;
			foreach (IDimension measure in olapDimensions ? cube.Measures : (IEnumerable) cube.Measures)
			{
				if ((_dimensionStructContext == null || measure == _dimensionStructContext))
				{
					if (!filtration || _filter.IsMatch(measure)) 
					{
						if (wantMeasures)
						{
							OlapBrowserDocumentBase.NodeData measureData = new OlapBrowserDocumentBase.NodeData(
								OlapStructureMode.Measure, measure);
							ITreeNode dimNode = parentNode.AddChild(
								_showUniqueNames ? measure.UniqueName : measure.DisplayName, 
								wantMeasuresContents, parentNode.Level + 1, measureData);
							dimNode.ToolTip = measure.Description;
							dimNode.OpenedIcon = dimNode.OpenedHighlightIcon = ListIcons.DimensionMeasures;
							dimNode.StandardIcon = dimNode.HighlightIcon = ListIcons.DimensionMeasures;
							bool visualSelectable =
								(_selectionStructureMode & OlapStructureMode.Measure) == 
								OlapStructureMode.Measure;
							dimNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
							dimNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
							dimNode.CheckBoxDisabled = _readOnlySelect;
						}
						else if (wantMeasuresContents)
						{
							LoadDimension(measure, parentNode, false, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Lists the alias's unassigned dimensions under the dimension context and filter. Inline
		/// expansion passes no display folders and no measure flag.
		/// </summary>
		protected void LoadUnassignedDimensions (IAleaDatabaseAlias aleaAlias, ITreeNode parentNode)
		{
			bool wantDimensions = (_structureMode & OlapStructureMode.UnassignedDimension) == OlapStructureMode.UnassignedDimension;
			bool wantDimensionsContents = (_structureMode & 
				(OlapStructureMode.StandardHierarchy | OlapStructureMode.MeasureHierarchy | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) != 
				0;

			bool filtration = _filter != null && 
				(_filter.StructureMode & OlapStructureMode.UnassignedDimension) == OlapStructureMode.UnassignedDimension;
			foreach (IDimension dimension in aleaAlias.UnassignedDimensions)
			{
				if ((_dimensionStructContext == null || dimension == _dimensionStructContext))
				{
					if (!filtration || _filter.IsMatch(dimension)) 
					{
						if (wantDimensions)
						{
							OlapBrowserDocumentBase.NodeData dimensionData = new OlapBrowserDocumentBase.NodeData(
								OlapStructureMode.UnassignedDimension, dimension);
							ITreeNode dimNode = parentNode.AddChild(
								_showUniqueNames ? dimension.UniqueName : dimension.DisplayName, 
								wantDimensionsContents, parentNode.Level + 1, dimensionData);
							dimNode.ToolTip = dimension.Description;
							dimNode.OpenedIcon = dimNode.OpenedHighlightIcon = ListIcons.Dimension;
							dimNode.StandardIcon = dimNode.HighlightIcon = ListIcons.Dimension;
							// Selectability tests the node's own item type, UnassignedDimension.
							bool visualSelectable = (_selectionStructureMode & dimensionData.ItemType) == 
								dimensionData.ItemType;
							dimNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
							dimNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
							dimNode.CheckBoxDisabled = _readOnlySelect;
						}
						else if (wantDimensionsContents)
						{
							LoadDimension(dimension, parentNode, false, false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds named sets first, unless this is a measure, the alias lacks named-set support, or
		/// the dimension has none. Then display folders, then hierarchies. When display folders are
		/// used, only hierarchies directly in the root folder are listed here. Example: a root
		/// folder with two subfolders and one direct hierarchy yields two folder nodes plus that
		/// one hierarchy.
		/// </summary>
		protected void LoadDimension (IDimension dimension, ITreeNode parentNode, 
			bool enableDisplayFolders, bool isMeasure)
		{
			if (!isMeasure && 
				(_structureMode & OlapStructureMode.NamedSet) == OlapStructureMode.NamedSet && 
				SupportsNamedSets(dimension) && dimension.Sets.Count > 0)
			{
				if ((_folderStructureMode & OlapStructureMode.NamedSet) == OlapStructureMode.NamedSet)
				{
					OlapBrowserDocumentBase.NodeData folderData = new OlapBrowserDocumentBase.NodeData(
						OlapStructureMode.NamedSet, true, null, dimension);
					ITreeNode setFolder = parentNode.AddChild(Strings.OlapBrowser_Item_NamedSets, true, 
						parentNode.Level + 1, folderData);
					setFolder.ToolTip = Strings.OlapBrowser_ItemDesc_NamedSets;
					setFolder.OpenedIcon = setFolder.OpenedHighlightIcon = ListIcons.FolderOpen;
					setFolder.StandardIcon = setFolder.HighlightIcon = ListIcons.FolderStandard;
					setFolder.IsSelectable = (AllowVisualSelect ? true : false);
					setFolder.HasCheckBox = false;
				}
				else
				{
					LoadNamedSets(dimension.Sets, parentNode);
				}
			}

			IHierarchyFolder hierDisplayFolder = null;
			if (enableDisplayFolders && 
				(_structureMode & OlapStructureMode.HierarchyFolder) == OlapStructureMode.HierarchyFolder)
			{
				hierDisplayFolder = dimension.RootHierarchyFolder;
				// A root folder without subfolders is dropped, so the dimension's full hierarchy
				// list is used instead.
				if (hierDisplayFolder.Folders.Count > 0)
				{
					LoadDisplayFolders(dimension, hierDisplayFolder.Folders, parentNode);
				}
				else
				{
					hierDisplayFolder = null;
				}
			}

			LoadHierarchies(hierDisplayFolder != null ? hierDisplayFolder.Hierarchies : dimension.Hierarchies,
				isMeasure, parentNode);
		}

		/// <summary>
		/// Adds one node per top-level folder, marked as having children when hierarchies, levels
		/// or lists are wanted. The folder's own contents are not loaded here, and each node
		/// records its dimension as ParentObject.
		/// </summary>
		protected void LoadDisplayFolders (IDimension dimension, IHierarchyFolders displayFolders, ITreeNode parentNode)
		{
			bool wantHierarchies = (_structureMode & (
				OlapStructureMode.StandardHierarchy | OlapStructureMode.Level | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) 
				!= 0;
			foreach (IHierarchyFolder folder in displayFolders)
			{
				OlapBrowserDocumentBase.NodeData folderData = new OlapBrowserDocumentBase.NodeData(
					OlapStructureMode.HierarchyFolder, false, folder, dimension);
				ITreeNode hierFolder = parentNode.AddChild(folder.DisplayName, wantHierarchies, 
					parentNode.Level + 1, folderData);
				hierFolder.ToolTip = folder.DisplayName;
				hierFolder.OpenedIcon = hierFolder.OpenedHighlightIcon = ListIcons.FolderOpen;
				hierFolder.StandardIcon = hierFolder.HighlightIcon = ListIcons.FolderStandard;
				bool visualSelectable = (_selectionStructureMode & OlapStructureMode.HierarchyFolder) == 
					OlapStructureMode.HierarchyFolder;
				hierFolder.IsSelectable = AllowVisualSelect ? true : visualSelectable;
				hierFolder.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
				hierFolder.CheckBoxDisabled = _readOnlySelect;
			}
		}

		/// <summary>
		/// isMeasure picks MeasureHierarchy or StandardHierarchy as the node kind, the filter kind
		/// and the selection kind. Hierarchies outside the hierarchy context or rejected by the
		/// filter are skipped. Unwanted hierarchies have their levels and lists loaded inline.
		/// </summary>
		protected void LoadHierarchies (IHierarchies hierarchies, bool isMeasure, ITreeNode parentNode)
		{
			OlapStructureMode wantedMode = isMeasure ? OlapStructureMode.MeasureHierarchy : OlapStructureMode.StandardHierarchy;
			bool wantHierarchies = (_structureMode & wantedMode) == wantedMode;
			bool wantLevels = (_structureMode & (OlapStructureMode.Level | OlapStructureMode.ServerList | OlapStructureMode.ClientList)) != 0;
			bool filtration = _filter != null && (_filter.StructureMode & wantedMode) == wantedMode;
			foreach (IHierarchy hierarchy in hierarchies)
			{
				if ((_hierarchyStructContext == null || hierarchy == _hierarchyStructContext))
				{
					if (!filtration || _filter.IsMatch(hierarchy)) 
					{
						if (wantHierarchies)
						{
							OlapBrowserDocumentBase.NodeData hierarchyData = new OlapBrowserDocumentBase.NodeData(
								wantedMode, hierarchy);
							ITreeNode hierNode = parentNode.AddChild(_showUniqueNames ? hierarchy.UniqueName : hierarchy.DisplayName,
								wantLevels, parentNode.Level + 1, hierarchyData);
							hierNode.ToolTip = hierarchy.Description;
							hierNode.OpenedIcon = hierNode.OpenedHighlightIcon = ListIcons.Hierarchy;
							hierNode.StandardIcon = hierNode.HighlightIcon = ListIcons.Hierarchy;
							bool visualSelectable = (_selectionStructureMode & wantedMode) == wantedMode;
							hierNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
							hierNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
							hierNode.CheckBoxDisabled = _readOnlySelect;
						}
						else if (wantLevels)
						{
							LoadHierarchy(hierarchy, parentNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Named sets are always leaves, and are subject to neither the structure context nor the
		/// filter.
		/// </summary>
		protected void LoadNamedSets (ISets sets, ITreeNode parentNode)
		{
			foreach (ISet set in sets)
			{
				OlapBrowserDocumentBase.NodeData namedSetData = new OlapBrowserDocumentBase.NodeData(
					OlapStructureMode.NamedSet, set);
				ITreeNode folderNode = parentNode.AddChild(_showUniqueNames ? set.UniqueName : set.DisplayName, 
					false, parentNode.Level + 1, namedSetData);
				folderNode.ToolTip = set.Description;
				folderNode.OpenedIcon = folderNode.OpenedHighlightIcon = ListIcons.NamedSet;
				folderNode.StandardIcon = folderNode.HighlightIcon = ListIcons.NamedSet;
				bool visualSelectable = (_selectionStructureMode & OlapStructureMode.NamedSet) == 
					OlapStructureMode.NamedSet;
				folderNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
				folderNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
				folderNode.CheckBoxDisabled = _readOnlySelect;
			}
		}

		/// <summary>
		/// Adds level nodes when Level is wanted, then always continues with the hierarchy's lists,
		/// since LoadLists applies the server and client bits itself.
		/// </summary>
		protected void LoadHierarchy (IHierarchy hierarchy, ITreeNode parentNode)
		{
			if ((_structureMode & OlapStructureMode.Level) == OlapStructureMode.Level)
			{
				int[] levelIcons = new int[]
				{
					ListIcons.Level,
					ListIcons.Level0,
					ListIcons.Level1,
					ListIcons.Level2,
					ListIcons.Level3,
					ListIcons.Level4,
					ListIcons.Level5,
				};

				foreach (ILevel level in hierarchy.Levels)
				{
					OlapBrowserDocumentBase.NodeData levelData = new OlapBrowserDocumentBase.NodeData(
						OlapStructureMode.Level, level);
					ITreeNode levelNode = parentNode.AddChild(_showUniqueNames ? level.UniqueName : level.DisplayName, false, 
						parentNode.Level + 1, levelData);
					levelNode.ToolTip = level.Description;
					// Level numbers map to icon slots one position higher, and anything outside 0
					// to 6 uses slot 6. Example: Number 0 gives ListIcons.Level, Number 2 gives
					// Level1, and Number 9 or -1 gives Level5.
					int index = level.Number;
					if (index < 0 || index > 6)
					{
						index = 6;
					}
					levelNode.OpenedIcon = levelNode.OpenedHighlightIcon = levelIcons[index];
					levelNode.StandardIcon = levelNode.HighlightIcon = levelIcons[index];
					bool visualSelectable = (_selectionStructureMode & OlapStructureMode.Level) == 
						OlapStructureMode.Level;
					levelNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
					levelNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
					levelNode.CheckBoxDisabled = _readOnlySelect;
				}
			}

			LoadLists(hierarchy, parentNode);
		}

		/// <summary>
		/// Returns at once for a disconnected alias; otherwise it starts from the alias's top-level
		/// groups.
		/// </summary>
		protected void LoadBISDatabaseAlias (IBISDatabaseAlias alias, ITreeNode parentNode)
		{
			if (!alias.Connected)
			{
				return;
			}

			LoadExportServiceGroups(alias.Groups, parentNode);
		}

		/// <summary>
		/// Wanted groups become nodes, marked as having children when services or BIS lists are
		/// wanted. Otherwise each group's subgroups and services are loaded inline under the same
		/// parent.
		/// </summary>
		protected void LoadExportServiceGroups (IExportServiceGroups groups, ITreeNode parentNode)
		{
			bool wantBIS = (_structureMode & OlapStructureMode.ExportServiceGroup) == OlapStructureMode.ExportServiceGroup;
			bool wantBISContents = (_structureMode & (OlapStructureMode.ExportService | OlapStructureMode.BISList)) != 0;

			foreach (IExportServiceGroup group in groups)
			{
				if (wantBIS)
				{
					OlapBrowserDocumentBase.NodeData groupData = new OlapBrowserDocumentBase.NodeData(
						OlapStructureMode.ExportServiceGroup, group);
					ITreeNode groupNode = parentNode.AddChild(_showUniqueNames ? group.UniqueName : group.DisplayName, 
						wantBISContents, parentNode.Level + 1, groupData);
					groupNode.ToolTip = group.Description;
					groupNode.OpenedIcon = groupNode.OpenedHighlightIcon = ListIcons.ExportServiceGroup;
					groupNode.StandardIcon = groupNode.HighlightIcon = ListIcons.ExportServiceGroup;
					bool visualSelectable = (_selectionStructureMode & OlapStructureMode.ExportServiceGroup) == OlapStructureMode.ExportServiceGroup;
					groupNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
					groupNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
					groupNode.CheckBoxDisabled = _readOnlySelect;
				}
				else if (wantBISContents)
				{
					LoadExportServiceGroup(group, parentNode);
				}
			}
		}

		/// <summary>
		/// Subgroups are handled first through LoadExportServiceGroups, which recurses back here
		/// when groups are unwanted. A fully flattened tree therefore lists the services of nested
		/// groups before those of their parents.
		/// </summary>
		protected void LoadExportServiceGroup (IExportServiceGroup group, ITreeNode parentNode)
		{
			LoadExportServiceGroups(group.Groups, parentNode);

			bool wantLists = (_structureMode & OlapStructureMode.ExportService) == OlapStructureMode.ExportService;
			bool wantListsContents = (_structureMode & OlapStructureMode.BISList) != 0;

			foreach (IExportService service in group.Services)
			{
				if (wantLists)
				{
					OlapBrowserDocumentBase.NodeData exportServiceData = new OlapBrowserDocumentBase.NodeData(
						OlapStructureMode.ExportService, service);
					ITreeNode exportServiceNode = parentNode.AddChild(
						_showUniqueNames ? service.UniqueName : service.DisplayName, 
						wantListsContents, parentNode.Level + 1, exportServiceData);
					exportServiceNode.ToolTip = service.Description;
					exportServiceNode.OpenedIcon = exportServiceNode.OpenedHighlightIcon = 
						ListIcons.ExportService;
					exportServiceNode.StandardIcon = exportServiceNode.HighlightIcon = 
						ListIcons.ExportService;
					bool visualSelectable = (_selectionStructureMode & OlapStructureMode.ExportService) == OlapStructureMode.ExportService;
					exportServiceNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
					exportServiceNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
					exportServiceNode.CheckBoxDisabled = _readOnlySelect;
				}
				else if (wantListsContents)
				{
					LoadExportService(service, parentNode);
				}
			}
		}

		/// <summary>
		/// Each list becomes a leaf captioned by UniqueName, with no kind filter beyond BISList
		/// selection.
		/// </summary>
		protected void LoadExportService (IExportService exportService, ITreeNode parentNode)
		{
			foreach (IList list in exportService.Lists)
			{
				OlapBrowserDocumentBase.NodeData bisListData = new OlapBrowserDocumentBase.NodeData(
					OlapStructureMode.BISList, list);
				ITreeNode bisListNode = parentNode.AddChild(list.UniqueName, false, parentNode.Level + 1, 
					bisListData);
				bisListNode.ToolTip = list.Description;
				bisListNode.OpenedIcon = bisListNode.OpenedHighlightIcon = ListIcons.List;
				bisListNode.StandardIcon = bisListNode.HighlightIcon = ListIcons.List;
				bool visualSelectable = (_selectionStructureMode & OlapStructureMode.BISList) == OlapStructureMode.BISList;
				bisListNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
				bisListNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
				bisListNode.CheckBoxDisabled = _readOnlySelect;
			}
		}

		/// <summary>
		/// Iterates in the collection's name-sorted order. Unwanted custom hierarchies have their
		/// lists loaded inline when custom lists are wanted.
		/// </summary>
		protected void LoadCustomHierarchies (
			IStringHierarchyCollection customHierarchies, ITreeNode parentNode)
		{
			bool wantCustomHierarchies = 
				(_structureMode & OlapStructureMode.CustomHierarchy) == OlapStructureMode.CustomHierarchy;
			bool wantCustomHierarchyContents = (_structureMode & OlapStructureMode.CustomList) == OlapStructureMode.CustomList;

			foreach (IStringHierarchy customHierarchy in customHierarchies.SortedByName)
			{
				if (wantCustomHierarchies)
				{
					OlapBrowserDocumentBase.NodeData itemData = new OlapBrowserDocumentBase.NodeData(
						OlapStructureMode.CustomHierarchy, customHierarchy);
					ITreeNode customHierNode = parentNode.AddChild(
						_showUniqueNames ? customHierarchy.UniqueName : customHierarchy.DisplayName, 
						wantCustomHierarchyContents, parentNode.Level + 1, itemData);
					customHierNode.ToolTip = customHierarchy.Description;
					customHierNode.OpenedIcon = customHierNode.OpenedHighlightIcon = ListIcons.Hierarchy;
					customHierNode.StandardIcon = customHierNode.HighlightIcon = ListIcons.Hierarchy;
					bool visualSelectable = (_selectionStructureMode & OlapStructureMode.CustomHierarchy) == OlapStructureMode.CustomHierarchy;
					customHierNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
					customHierNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
					customHierNode.CheckBoxDisabled = _readOnlySelect;
				}
				else if (wantCustomHierarchyContents)
				{
					LoadLists(customHierarchy, parentNode);
				}
			}
		}

		/// <summary>
		/// A list whose type has the Server bit counts as a server list even if the Client bit is
		/// also set. A list with neither bit is skipped.
		/// </summary>
		protected void LoadLists (IHierarchy hierarchy, ITreeNode parentNode)
		{
			bool wantServerLists = (_structureMode & OlapStructureMode.ServerList) == OlapStructureMode.ServerList;
			bool wantClientLists = (_structureMode & OlapStructureMode.ClientList) == OlapStructureMode.ClientList;
			foreach (IList list in hierarchy.Lists)
			{
				if ((list.Type & ListType.Server) == ListType.Server)
				{
					if (wantServerLists)
					{
						OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
							OlapStructureMode.ServerList, list);
						ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, 
							parentNode.Level + 1, listData);
						listNode.ToolTip = list.Description;
						listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.List;
						listNode.StandardIcon = listNode.HighlightIcon = ListIcons.List;
						bool visualSelectable = (_selectionStructureMode & OlapStructureMode.ServerList) == OlapStructureMode.ServerList;
						listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
						listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
						listNode.CheckBoxDisabled = _readOnlySelect;
					}
				}
				else if ((list.Type & ListType.Client) == ListType.Client)
				{
					if (wantClientLists)
					{
						OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
							OlapStructureMode.ClientList, list);
						ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, 
							parentNode.Level + 1, listData);
						listNode.ToolTip = list.Description;
						listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.ClientList;
						listNode.StandardIcon = listNode.HighlightIcon = ListIcons.ClientList;
						bool visualSelectable = (_selectionStructureMode & OlapStructureMode.ClientList) == OlapStructureMode.ClientList;
						listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
						listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
						listNode.CheckBoxDisabled = _readOnlySelect;
					}
				}
			}
		}

		/// <summary>
		/// Returns at once for a disconnected alias; otherwise every list of the alias becomes a
		/// relational-list leaf.
		/// </summary>
		protected void LoadLists (IRelationalDatabaseAlias alias, ITreeNode parentNode)
		{
			if (!alias.Connected)
			{
				return;
			}
			foreach (IList list in alias.Lists)
			{
				OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
					OlapStructureMode.RelationalList, list);
				ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, parentNode.Level + 1, listData);
				listNode.ToolTip = list.Description;
				listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.RList;
				listNode.StandardIcon = listNode.HighlightIcon = ListIcons.RList;
				bool visualSelectable = (_selectionStructureMode & OlapStructureMode.RelationalList) == OlapStructureMode.RelationalList;
				listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
				listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
				listNode.CheckBoxDisabled = _readOnlySelect;
			}
		}

		/// <summary>
		/// Same as the relational overload, but builds datalink-list leaves with their own icon.
		/// </summary>
		protected void LoadLists (IDataLinkDatabaseAlias alias, ITreeNode parentNode)
		{
			if (!alias.Connected)
			{
				return;
			}
			foreach (IList list in alias.Lists)
			{
				OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
					OlapStructureMode.DatalinkList, list);
				ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, parentNode.Level + 1, listData);
				listNode.ToolTip = list.Description;
				listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.DatalinkList;
				listNode.StandardIcon = listNode.HighlightIcon = ListIcons.DatalinkList;
				bool visualSelectable = (_selectionStructureMode & OlapStructureMode.DatalinkList) == OlapStructureMode.DatalinkList;
				listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
				listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
				listNode.CheckBoxDisabled = _readOnlySelect;
			}
		}

		/// <summary>
		/// Every list of the custom hierarchy becomes a CustomList leaf, with no connection or type
		/// check.
		/// </summary>
		protected void LoadLists (IStringHierarchy customHierarchy, ITreeNode parentNode)
		{
			foreach (IList list in customHierarchy.Lists)
			{
				OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
					OlapStructureMode.CustomList, list);
				ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, parentNode.Level + 1, listData);
				listNode.ToolTip = list.Description;
				listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.List;
				listNode.StandardIcon = listNode.HighlightIcon = ListIcons.List;
				bool visualSelectable = (_selectionStructureMode & OlapStructureMode.CustomList) == OlapStructureMode.CustomList;
				listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
				listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
				listNode.CheckBoxDisabled = _readOnlySelect;
			}
		}

		/// <summary>
		/// Requires the VariableList bit, and each list also needs its own kind bit. Type bits are
		/// checked in the order server, client, relational, datalink, and the first match decides
		/// the node kind.
		/// </summary>
		protected void LoadVariableLists (ILists lists, ITreeNode parentNode)
		{
			bool wantServerLists = (_structureMode & OlapStructureMode.ServerList) == OlapStructureMode.ServerList;
			bool wantClientLists = (_structureMode & OlapStructureMode.ClientList) == OlapStructureMode.ClientList;
			bool wantDatalinkLists =
				(_structureMode & OlapStructureMode.DatalinkList) == OlapStructureMode.DatalinkList;
			bool wantRelationalLists =
				(_structureMode & OlapStructureMode.RelationalList) == OlapStructureMode.RelationalList;
			if ((_structureMode & OlapStructureMode.VariableList) == OlapStructureMode.VariableList)
			{
				foreach (IList list in lists)
				{
					if ((list.Type & ListType.Server) == ListType.Server)
					{
						if (wantServerLists)
						{
							OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
								OlapStructureMode.ServerList | OlapStructureMode.VariableList, list);
							ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, 
								parentNode.Level + 1, listData);
							listNode.ToolTip = list.Description;
							listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.List;
							listNode.StandardIcon = listNode.HighlightIcon = ListIcons.List;
							// The item type combines the list kind with VariableList, so both bits
							// must be in the selection mode. For example, ServerList without
							// VariableList leaves the node unselectable.
							bool visualSelectable = (_selectionStructureMode & listData.ItemType) == listData.ItemType;
							listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
							listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
							listNode.CheckBoxDisabled = _readOnlySelect;
						}
					}
					else if ((list.Type & ListType.Client) == ListType.Client)
					{
						if (wantClientLists)
						{
							OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
								OlapStructureMode.ClientList | OlapStructureMode.VariableList, list);
							ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, 
								parentNode.Level + 1, listData);
							listNode.ToolTip = list.Description;
							listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.ClientList;
							listNode.StandardIcon = listNode.HighlightIcon = ListIcons.ClientList;
							bool visualSelectable = (_selectionStructureMode & listData.ItemType) == listData.ItemType;
							listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
							listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
							listNode.CheckBoxDisabled = _readOnlySelect;
						}
					}
					else if ((list.Type & ListType.Relational) == ListType.Relational)
					{
						if (wantRelationalLists)
						{
							OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
								OlapStructureMode.RelationalList | OlapStructureMode.VariableList, list);
							ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, 
								parentNode.Level + 1, listData);
							listNode.ToolTip = list.Description;
							listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.RList;
							listNode.StandardIcon = listNode.HighlightIcon = ListIcons.RList;
							bool visualSelectable = (_selectionStructureMode & listData.ItemType) == listData.ItemType;
							listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
							listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
							listNode.CheckBoxDisabled = _readOnlySelect;
						}
					}
					else if ((list.Type & ListType.DataLink) == ListType.DataLink)
					{
						if (wantDatalinkLists)
						{
							OlapBrowserDocumentBase.NodeData listData = new OlapBrowserDocumentBase.NodeData(
								OlapStructureMode.DatalinkList | OlapStructureMode.VariableList, list);
							ITreeNode listNode = parentNode.AddChild(list.UniqueName, false, 
								parentNode.Level + 1, listData);
							listNode.ToolTip = list.Description;
							listNode.OpenedIcon = listNode.OpenedHighlightIcon = ListIcons.DatalinkList;
							listNode.StandardIcon = listNode.HighlightIcon = ListIcons.DatalinkList;
							bool visualSelectable = (_selectionStructureMode & listData.ItemType) == listData.ItemType;
							listNode.IsSelectable = AllowVisualSelect ? true : visualSelectable;
							listNode.HasCheckBox = _allowCheckboxes ? visualSelectable : false;
							listNode.CheckBoxDisabled = _readOnlySelect;
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends the chosen extra items under the root in the fixed order NoValue, CustomData,
		/// Element, Set, Tuple, LocalList. Each is visible only if ShowExtraItems is set at this
		/// moment. Their CustomNodeData has no structure kind, so SortingComparer keeps them in
		/// insertion order.
		/// </summary>
		protected void LoadExtraItems ()
		{				
			ITreeNode rootNode = _listViewDoc.RootNode;

			if ((_extraItems & OlapBrowserExtraItems.NoValue) == OlapBrowserExtraItems.NoValue)
			{
				OlapBrowserDocumentBase.CustomNodeData exItem = new OlapBrowserDocumentBase.CustomNodeData(OlapBrowserExtraItems.NoValue);
				ITreeNode newNode = rootNode.AddChild(Strings.Browsers_Item_NoValue, false, rootNode.Level + 1, exItem);
				newNode.Visible = _showExtraItems;
			}
			if ((_extraItems & OlapBrowserExtraItems.CustomData) == OlapBrowserExtraItems.CustomData)
			{
				OlapBrowserDocumentBase.CustomNodeData exItem = new OlapBrowserDocumentBase.CustomNodeData(OlapBrowserExtraItems.CustomData);
				ITreeNode newNode = rootNode.AddChild(Strings.Browsers_Item_CustomData, false, rootNode.Level + 1, exItem);
				newNode.Visible = _showExtraItems;
			}
			if ((_extraItems & OlapBrowserExtraItems.Element) == OlapBrowserExtraItems.Element)
			{
				OlapBrowserDocumentBase.CustomNodeData exItem = new OlapBrowserDocumentBase.CustomNodeData(OlapBrowserExtraItems.Element);
				ITreeNode newNode = rootNode.AddChild(Strings.Browsers_Item_Element, false, rootNode.Level + 1, exItem);
				newNode.OpenedIcon = newNode.OpenedHighlightIcon = ListIcons.Member;
				newNode.StandardIcon = newNode.HighlightIcon = ListIcons.Member;
				newNode.Visible = _showExtraItems;
			}
			if ((_extraItems & OlapBrowserExtraItems.Set) == OlapBrowserExtraItems.Set)
			{
				OlapBrowserDocumentBase.CustomNodeData exItem = new OlapBrowserDocumentBase.CustomNodeData(OlapBrowserExtraItems.Set);
				ITreeNode newNode = rootNode.AddChild(Strings.Browsers_Item_Set, false, rootNode.Level + 1, exItem);
				newNode.OpenedIcon = newNode.OpenedHighlightIcon = ListIcons.NamedSet;
				newNode.StandardIcon = newNode.HighlightIcon = ListIcons.NamedSet;
				newNode.Visible = _showExtraItems;
			}
			if ((_extraItems & OlapBrowserExtraItems.Tuple) == OlapBrowserExtraItems.Tuple)
			{
				OlapBrowserDocumentBase.CustomNodeData exItem = new OlapBrowserDocumentBase.CustomNodeData(OlapBrowserExtraItems.Tuple);
				ITreeNode newNode = rootNode.AddChild(Strings.Browsers_Item_Tuple, false, rootNode.Level + 1, exItem);
				newNode.OpenedIcon = newNode.OpenedHighlightIcon = ListIcons.Tuple;
				newNode.StandardIcon = newNode.HighlightIcon = ListIcons.Tuple;
				newNode.Visible = _showExtraItems;
			}
			if ((_extraItems & OlapBrowserExtraItems.LocalList) == OlapBrowserExtraItems.LocalList)
			{
				OlapBrowserDocumentBase.CustomNodeData exItem = new OlapBrowserDocumentBase.CustomNodeData(OlapBrowserExtraItems.LocalList);
				ITreeNode newNode = rootNode.AddChild(Strings.OlapBrowser_Item_LocalList, false, rootNode.Level + 1, exItem);
				newNode.OpenedIcon = newNode.OpenedHighlightIcon = ListIcons.List;
				newNode.StandardIcon = newNode.HighlightIcon = ListIcons.List;
				newNode.Visible = _showExtraItems;
				// Only the LocalList item gets a checkbox, controlled directly by the checkbox
				// permission without any selection-mode check.
				newNode.HasCheckBox = _allowCheckboxes;
				newNode.CheckBoxDisabled = _readOnlySelect;
			}
		}

		/// <summary>
		/// Toggles only the children of the root returned by GetChilds(false) that carry an
		/// extra-item kind. Structural nodes report None there and are left alone.
		/// </summary>
		private void UpdateExtraItemsVisible ()
		{
			foreach (ITreeNode node in _listViewDoc.RootNode.GetChilds(false))
			{
				OlapBrowserDocumentBase.IItem nodeData = node.UserData as OlapBrowserDocumentBase.IItem;
				if (nodeData != null && nodeData.ExtraItemType != OlapBrowserExtraItems.None)
				{
					node.Visible = _showExtraItems;
				}
			}
		}


		// private classes

		private class NodeDataBase
		{
			// general

			public virtual bool IsFolder
			{
				get { return false; }
			}
			public object InnerObject
			{
				get { return _innerObject; }
			}
			public virtual object ParentObject
			{
				get { return null; }
			}

			// olap

			public IDatabaseAlias DatabaseAlias
			{
				get { return _innerObject as IDatabaseAlias; }
			}
			public ICube Cube
			{
				get { return _innerObject as ICube; }
			}
			public IDimension Dimension
			{
				get { return _innerObject as IDimension; }
			}
			public IHierarchyFolder HierarchyDisplayFolder
			{
				get { return _innerObject as IHierarchyFolder; }
			}
			public IHierarchy Hierarchy
			{
				get { return _innerObject as IHierarchy; }
			}
			public ILevel Level
			{
				get { return _innerObject as ILevel; }
			}
			public IList List
			{
				get { return _innerObject as IList; }
			}
			public IStringHierarchy StringHierarchy
			{
				get { return _innerObject as IStringHierarchy; }
			}
			public ISet Set
			{
				get { return _innerObject as ISet; }
			}

			// bis
			public IExportServiceGroup ExportServiceGroup
			{
				get { return _innerObject as IExportServiceGroup; }
			}
			public IExportService ExportService
			{
				get { return _innerObject as IExportService; }
			}

			// globals

			private object						_innerObject;

			public NodeDataBase ()
			{
				_innerObject = null;
			}
			public NodeDataBase (object innerObject)
			{
				_innerObject = innerObject;
			}
		}

		/// <summary>
		/// Data for structural nodes. The (kind, object) constructor builds ordinary items. The
		/// (kind, isFolder) constructor builds placeholder folders with no inner object. The
		/// four-argument form adds the inner object and ParentObject that CompareStructureContext
		/// needs for folders. ExtraItemType is always None.
		/// </summary>
		private class NodeData : NodeDataBase, IItem
		{
			public OlapStructureMode ItemType
			{
				get { return _itemType; }
			}
			public OlapBrowserExtraItems ExtraItemType
			{
				get { return OlapBrowserExtraItems.None; }
			}
			public override bool IsFolder
			{
				get { return _isFolder; }
			}
			public override object ParentObject
			{
				get { return _parentObject; }
			}


			public NodeData (OlapStructureMode itemType, object innerObject) : base(innerObject)
			{
				_isFolder = false;
				_itemType = itemType;
			}
			public NodeData (OlapStructureMode itemType, bool isFolder)
			{
				_isFolder = isFolder;
				_itemType = itemType;
			}
			public NodeData (OlapStructureMode itemType, bool isFolder, object innerObject, object parentObject) : 
				base(innerObject)
			{
				_isFolder = isFolder;
				_itemType = itemType;
				_parentObject = parentObject;
			}


			private OlapStructureMode			_itemType;
			private bool						_isFolder;
			private object						_parentObject;
		}

		/// <summary>
		/// Data for extra items. ItemType is always None and there is no inner object, so structure
		/// comparisons and name sorting never apply to them.
		/// </summary>
		private class CustomNodeData : NodeDataBase, IItem
		{
			public OlapStructureMode ItemType
			{
				get { return OlapStructureMode.None; }
			}
			public OlapBrowserExtraItems ExtraItemType
			{
				get { return _extraItemType; }
			}


			public CustomNodeData (OlapBrowserExtraItems extraItemType)
			{
				_extraItemType = extraItemType;
			}


			private OlapBrowserExtraItems		_extraItemType;
		}

		/// <summary>
		/// Two siblings are compared by name only when both are aliases, both lists, both export
		/// service groups or both export services. Alias and list pairs compare UniqueName, while
		/// group and service pairs compare DisplayName, case-insensitively in the current UI
		/// culture. Any other pair falls back to node Index.
		/// </summary>
		protected class SortingComparer : IComparer
		{

			#region IComparer implementation

			public int Compare (object x, object y)
			{
				ITreeNode nodeX = x as ITreeNode;
				ITreeNode nodeY = y as ITreeNode;
				// Objects that are not tree nodes, or nodes without IItem data, compare as equal.
				if (nodeX == null || nodeY == null)
				{
					return 0;
				}
				IItem dataX = nodeX.UserData as IItem;
				IItem dataY = nodeY.UserData as IItem;
				if (dataX == null || dataY == null)
				{
					return 0;
				}

				int cmp = 0;
				// Items with no kind or no inner object, such as placeholder folders and extra
				// items, skip name comparison and are ordered by index.
				if (dataX.ItemType != OlapStructureMode.None && dataX.InnerObject != null && 
					dataY.ItemType != OlapStructureMode.None && dataY.InnerObject != null)
				{
					if ((dataX.ItemType & OlapStructureMode.Alias) != 0 && 
						(dataY.ItemType & OlapStructureMode.Alias) != 0)
					{
						if (dataX.DatabaseAlias != null && dataY.DatabaseAlias != null)
						{
							// Example: alias nodes named "b" and "A" compare as "A" before "b",
							// because case is ignored.
							cmp = String.Compare(dataX.DatabaseAlias.UniqueName, dataY.DatabaseAlias.UniqueName, true, 
								Thread.CurrentThread.CurrentUICulture);
						}
					}
					else if ((dataX.ItemType & OlapStructureMode.List) != 0 && 
						(dataY.ItemType & OlapStructureMode.List) != 0)
					{
						if (dataX.List != null && dataY.List != null)
						{
							cmp = String.Compare(dataX.List.UniqueName, dataY.List.UniqueName, true, 
								Thread.CurrentThread.CurrentUICulture);
						}
					}
					else if (dataX.ItemType == OlapStructureMode.ExportServiceGroup &&
						dataY.ItemType == OlapStructureMode.ExportServiceGroup)
					{
						cmp = String.Compare(dataX.ExportServiceGroup.DisplayName, dataY.ExportServiceGroup.DisplayName, true, 
							Thread.CurrentThread.CurrentUICulture);
					}
					else if (dataX.ItemType == OlapStructureMode.ExportService &&
						dataY.ItemType == OlapStructureMode.ExportService)
					{
						cmp = String.Compare(dataX.ExportService.DisplayName, dataY.ExportService.DisplayName, true, 
							Thread.CurrentThread.CurrentUICulture);
					}
				}
				// Equal names and mixed categories fall back to Index, so the original insertion
				// order decides.
				if (cmp == 0)
				{
					return nodeX.Index.CompareTo(nodeY.Index);
				}
				return cmp;
			}

			#endregion

		}


		// public interfaces

		public interface IFilter
		{
			OlapStructureMode StructureMode
			{
				get;
			}
			bool IsMatch (IDimension dimension);
			bool IsMatch (IHierarchy hierarchy);
		}

		/// <summary>
		/// The view of node user data used by the comparer, the CompareStructureContext overloads
		/// and UpdateExtraItemsVisible. The typed accessors return null when the node holds a
		/// different kind of object.
		/// </summary>
		public interface IItem
		{
			OlapStructureMode ItemType
			{
				get;
			}
			OlapBrowserExtraItems ExtraItemType
			{
				get;
			}
			bool IsFolder
			{
				get;
			}
			object InnerObject
			{
				get;
			}
			object ParentObject
			{
				get;
			}
			IDatabaseAlias DatabaseAlias
			{
				get;
			}
			ICube Cube
			{
				get;
			}
			IDimension Dimension
			{
				get;
			}
			IHierarchyFolder HierarchyDisplayFolder
			{
				get;
			}
			IHierarchy Hierarchy
			{
				get;
			}
			ILevel Level
			{
				get;
			}
			IList List
			{
				get;
			}
			IStringHierarchy StringHierarchy
			{
				get;
			}
			ISet Set
			{
				get;
			}
			IExportServiceGroup ExportServiceGroup
			{
				get;
			}
			IExportService ExportService
			{
				get;
			}
		}
	}
}
