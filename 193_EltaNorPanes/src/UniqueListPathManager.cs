/*
 * Converts between a six-field path string separated by '|' and the OLAP objects it names. The
 * first constructor resolves a path against a view definition and cube into alias, dimension,
 * hierarchy, level or set and a server list; the second builds the path from an existing server
 * list. All work happens in the constructors. Any exception during parsing or composing is
 * swallowed, so objects resolved before the failure stay set and the rest stay null, or the path
 * stays empty.
 */
namespace EltaNor.Panes
{
	public class UniqueListPathManager
	{
		public const string FORMAT = "UniqueListPath";

		public const char SEPARATOR = '|';

		public const int TOKENCOUNT = 6;

		/// <summary>
		/// Values index into the split path, so their order must match the field order Compose
		/// writes and TOKENCOUNT must equal their count.
		/// </summary>
		public enum Tokens
		{
			Alias,
			Cube,
			Dimension,
			Hierarchy,
			List,
			OlapList
		}

		private EltaNor.ViewExecutor.ViewObjectModel.ViewDefinition viewDefinition;

		private Torvodex.Olap.ObjectModel.IDatabaseAlias alias;

		private Torvodex.Olap.ObjectModel.ICube cube;

		private Torvodex.Olap.ObjectModel.IDimension dimension;

		private Torvodex.Olap.ObjectModel.IHierarchy hierarchy;

		private Torvodex.Olap.ObjectModel.ILevel level;

		private Torvodex.Olap.ObjectModel.ISet set;

		private Torvodex.Olap.ObjectModel.IServerOlapList list;

		private QuaneRa.Executor.ListObjectModel.ServerListModel olapList;

		private string uniqueListPath = "";

		public string UniqueListPath
		{
			get
			{
				return uniqueListPath;
			}
		}

		public Torvodex.Olap.ObjectModel.IDatabaseAlias Alias
		{
			get
			{
				return alias;
			}
		}

		public Torvodex.Olap.ObjectModel.ICube Cube
		{
			get
			{
				return cube;
			}
		}

		public Torvodex.Olap.ObjectModel.IDimension Dimension
		{
			get
			{
				return dimension;
			}
		}

		public Torvodex.Olap.ObjectModel.IHierarchy Hierarchy
		{
			get
			{
				return hierarchy;
			}
		}

		public Torvodex.Olap.ObjectModel.ILevel Level
		{
			get
			{
				return level;
			}
		}

		public Torvodex.Olap.ObjectModel.ISet Set
		{
			get
			{
				return set;
			}
		}

		/// <summary>
		/// Prefers the model of a resolved server list; olapList is only set when Parse finds the
		/// list in the view definition.
		/// </summary>
		public QuaneRa.Executor.ListObjectModel.ServerListModel OlapList
		{
			get
			{
				if (list != null)
				{
					return list.Model as QuaneRa.Executor.ListObjectModel.ServerListModel;
				}
				else
				{
					return olapList;
				}
			}
		}

		public Torvodex.Olap.ObjectModel.IOlapList List
		{
			get
			{
				return list;
			}
		}

		/// <summary>
		/// Rejects an empty path as well as null arguments, then resolves the path at once through
		/// Parse.
		/// </summary>
		public UniqueListPathManager(EltaNor.ViewExecutor.ViewObjectModel.ViewDefinition viewDefinition, Torvodex.Olap.ObjectModel.ICube cube, string uniqueListPath)
		{
			if (viewDefinition == null || uniqueListPath == null || uniqueListPath == "" || cube == null)
			{
				throw new System.ArgumentNullException("Some input argument for UniqueListPathManager is missing.");
			}
			this.viewDefinition = viewDefinition;
			this.cube = cube;
			this.uniqueListPath = uniqueListPath;
			Parse();
		}

		/// <summary>
		/// Builds the path string immediately through Compose.
		/// </summary>
		public UniqueListPathManager(Torvodex.Olap.ObjectModel.IServerOlapList list)
		{
			if (list == null)
			{
				throw new System.ArgumentNullException("IList not specified!");
			}
			this.list = list;
			Compose();
		}

		/// <summary>
		/// Each mismatch returns quietly, so callers must check the properties for null to detect
		/// an unresolved path.
		/// </summary>
		private void Parse()
		{
			try
			{
				System.String[] tokens = uniqueListPath.Split(SEPARATOR);
				if (tokens.Length != TOKENCOUNT)
				{
					return;
				}
				if (tokens[(int)Tokens.Alias] != cube.Parent.ID.ToString())
				{
					return;
				}
				// Alias is stored before the cube check, so a path with a matching alias but a
				// different cube still exposes Alias.
				alias = cube.Parent;
				if (tokens[(int)Tokens.Cube] != cube.UniqueName)
				{
					return;
				}
				System.String dimensionUName = tokens[(int)Tokens.Dimension];
				dimension = cube.Dimensions[dimensionUName];
				// A name that is not a regular dimension is tried as the measures dimension.
				if (dimension == null)
				{
					dimension = cube.Measures[dimensionUName];
				}
				System.String hierarchyUName = tokens[(int)Tokens.Hierarchy];
				// An empty hierarchy field falls back to the dimension's first hierarchy.
				if (hierarchyUName.Length == 0)
				{
					hierarchy = dimension.Hierarchies[0];
				}
				else
				{
					hierarchy = dimension.Hierarchies[hierarchyUName];
				}
				System.String olapListUName;
				EltaNor.ViewExecutor.ViewObjectModel.ListLocation listLocation;
				System.Int32 moduleOffset;
				Torvodex.Olap.ObjectModel.IOlapSubSystem olapSubSystem = alias.Parent;
				if (olapSubSystem == null)
				{
					return;
				}
				System.String olapListType;
				// The last field is either the marker "<<LEVEL>>" or "<<SET>>", in which case the
				// List field names a level of the hierarchy or a set of the dimension, or
				// otherwise it is a list name looked up in the view definition.
				if ((olapListType = tokens[(int)Tokens.OlapList]) == "<<LEVEL>>")
				{
					System.String levelUName = tokens[(int)Tokens.List];
					level = hierarchy.Levels[levelUName];
				}
				else if (olapListType == "<<SET>>")
				{
					System.String setUName = tokens[(int)Tokens.List];
					set = dimension.Sets[setUName];
				}
				else
				{
					olapListUName = tokens[(int)Tokens.OlapList];
					olapList = viewDefinition.FindOlapList(olapListUName, out listLocation, out moduleOffset);
				}
				// A list found in the view definition ends parsing; no server list is created or
				// fetched.
				if (olapList != null)
				{
					return;
				}
				System.String listUName = tokens[(int)Tokens.List];
				// An empty List field, or a resolved level or set, gets a new local list on the
				// hierarchy instead of a named server list.
				if (listUName.Length == 0 || level != null || set != null)
				{
					System.String name = hierarchy.DisplayName + " - " + hierarchy.DisplayName;
					Torvodex.Olap.ObjectModel.ILocalServerOlapList localList = null;
					if (level != null)
					{
						localList = olapSubSystem.Lists.CreateLocalList(name, hierarchy, null) as Torvodex.Olap.ObjectModel.ILocalServerOlapList;
					}
					else if (set != null)
					{
						localList = olapSubSystem.Lists.CreateLocalList(name, hierarchy, null) as Torvodex.Olap.ObjectModel.ILocalServerOlapList;
					}
					else
					{
						localList = olapSubSystem.Lists.CreateLocalList(name, hierarchy, null) as Torvodex.Olap.ObjectModel.ILocalServerOlapList;
					}
					list = localList;
					QuaneRa.Executor.ListObjectModel.ServerListModel model = localList.Model as QuaneRa.Executor.ListObjectModel.ServerListModel;
					// Default names are filled only when the model has none, combining the
					// hierarchy with the local list's unique name.
					if (model.UName == null)
					{
						model.UName = hierarchy.UniqueName + " - " + localList.UniqueName;
					}
					if (model.Name == null)
					{
						model.Name = hierarchy.DisplayName + " - " + localList.UniqueName;
					}
					tokens[(int)Tokens.OlapList] = model.UName;
				}
				else
				{
					Torvodex.Olap.ObjectModel.IServerOlapList subList = olapSubSystem.Lists[listUName] as Torvodex.Olap.ObjectModel.IServerOlapList;
					if (subList == null)
					{
						// This exception is caught by the handler below, so the constructor
						// returns with List left null instead of failing.
						throw new EltaNor.Common.Exceptions.ReportingException(olapSubSystem.Parent.Parent.Parent.Parent, "List '{0}' not found.", listUName);
					}
					QuaneRa.Executor.ListObjectModel.ServerListModel subModel = subList.Model as QuaneRa.Executor.ListObjectModel.ServerListModel;
					if (subModel.UName == null)
					{
						subModel.UName = hierarchy.UniqueName + " - " + subList.UniqueName;
					}
					if (subModel.Name == null)
					{
						subModel.Name = hierarchy.DisplayName + " - " + subList.UniqueName;
					}
					tokens[(int)Tokens.OlapList] = subModel.UName;
					list = subList;
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Writes the fields in Tokens order by walking up from the hierarchy: its parent is the
		/// dimension, then the cube, then the alias. For example, alias ID 3, cube C, dimension D,
		/// hierarchy H, list L and model M give "3|C|D|H|L|M".
		/// </summary>
		private void Compose()
		{
			try
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
				sb.Append(list.Hierarchy.Parent.Parent.Parent.ID.ToString());
				sb.Append(SEPARATOR);
				sb.Append(list.Hierarchy.Parent.Parent.UniqueName);
				sb.Append(SEPARATOR);
				sb.Append(list.Hierarchy.Parent.UniqueName);
				sb.Append(SEPARATOR);
				sb.Append(list.Hierarchy.UniqueName);
				sb.Append(SEPARATOR);
				sb.Append(list.UniqueName);
				sb.Append(SEPARATOR);
				sb.Append(list.Model.UName);
				uniqueListPath = sb.ToString();
			}
			catch (System.Exception)
			{
			}
		}
	}
}
