/*
 * Wraps the database OLAP objects for the object model: an alias's cubes, dimensions, hierarchy
 * display folders, named sets, KPIs and levels. Collections derive from OlapObjects and supply the
 * inner sequence and a wrapper factory. Single objects derive from OlapObject, read their
 * properties from the inner database object, build child collections on first access and clear
 * them in DoRefresh. A dimension's display-folder tree is built from its hierarchies' folder
 * paths. Each folder registers itself with its parent when it is created, so parents must be
 * created before their children. None of these objects supplies a metadata-tree node.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EltaNor.OlapObjectModel;
using DatabaseOlap = EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// The cubes of an OLAP alias's database.
    /// </summary>
    internal sealed class Cubes : OlapObjects<DatabaseAlias, ICube, DatabaseOlap.ICube>, ICubes
    {
        public Cubes(DatabaseAlias alias)
            : base(alias)
        {
        }

        protected override IEnumerable<DatabaseOlap.ICube> GetInnerCollection()
        {
            // An alias whose database is not an OLAP database yields no cubes instead of an error.
            DatabaseOlap.IOlapDatabase database = parent.Database as DatabaseOlap.IOlapDatabase;
            if (database != null)
                foreach (DatabaseOlap.ICube cube in database.Cubes)
                    yield return cube;
        }

        protected override ICube GetWrapper(DatabaseAlias parent, DatabaseOlap.ICube inner)
        {
            // The base passes the alias as parent, so every cube's ParentEx is that alias.
            return new Cube(parent, inner);
        }

        /// <summary>
        /// Explicit implementation that forwards the generic interface's Count to the base count.
        /// </summary>
        int IOlapObjects<ICube>.Count
        {
            get { return base.Count; }
        }
    }

    /// <summary>
    /// A dimension of a cube: its hierarchies, their display folders and its named sets.
    /// </summary>
    internal sealed class Dimension : OlapObject<ICube, Cube, DatabaseOlap.IDimension>, IDimension
    {
        private Hierarchies hierarchies;
        private HierarchyFolder rootHierarchyFolder;
        private DimensionSets sets;

        public Dimension(Cube cube, DatabaseOlap.IDimension dimension) : base(cube, dimension) { }

        public string DefaultHierarchyName { get { return inner.DefaultHierarchyCaption; } }
        public string DefaultHierarchyUniqueName { get { return inner.DefaultHierarchyUniqueName; } }
        public string DefaultMemberName { get { return inner.DefaultMemberCaption; } }
        public string DefaultMemberUniqueName { get { return inner.DefaultMemberUniqueName; } }
        public long Cardinality { get { return inner.DimensionCardinality; } }
        public bool IsVirtual { get { return inner.IsVirtual; } }

        public IDimensionSettings Settings
        {
            // Looked up again on every read in the alias's OLAP settings, keyed by the cube's and
            // this dimension's unique names.
            get { return parent.ParentEx.OlapSettings.DimensionSettings.Find(parent.UniqueName, UniqueName); }
        }

        public IHierarchies Hierarchies
        {
            get
            {
                if (hierarchies == null)
                    hierarchies = new Hierarchies(this);
                return hierarchies;
            }
        }

        /// <summary>
        /// The folder tree of the hierarchies' display folders: every prefix of a folder path
        /// ("A\B" gives "\A" and "\A\B") is a folder, as the cube builds its KPI folders.
        /// </summary>
        public IHierarchyFolder RootHierarchyFolder
        {
            get
            {
                if (rootHierarchyFolder == null)
                {
                    // The root's path is a single backslash, the same value
                    // Hierarchy.DisplayFolderName gives for a hierarchy with no folder.
                    rootHierarchyFolder = new HierarchyFolder(this, null, @"\");
                    List<string> paths = new List<string>();
                    foreach (Hierarchy hierarchy in Hierarchies)
                    {
                        string path = hierarchy.DisplayFolderName;
                        // Collects every prefix that ends just before a backslash, then the full
                        // path, skipping the leading backslash. For "\A\B", i starts at 2 and
                        // gives "\A"; the next search returns -1, which gives "\A\B" and stops the
                        // loop. The path "\" has length 1 and adds nothing.
                        for (int i = path.IndexOf('\\', 1); path.Length > 1; i = path.IndexOf('\\', i + 1))
                        {
                            string prefix = i < 0 ? path : path.Substring(0, i);
                            if (!paths.Contains(prefix))
                                paths.Add(prefix);
                            if (i < 0)
                                break;
                        }
                    }
                    // A path sorts after its own prefixes, so every folder is created after its
                    // parent.
                    paths.Sort(StringComparer.InvariantCultureIgnoreCase);
                    HierarchyFolder folderParent = rootHierarchyFolder;
                    foreach (string uniqueName in paths)
                    {
                        // Climbs from the last folder created until a folder's path plus a
                        // backslash starts this path, or until the root is reached. Example:
                        // sorted ["\A", "\A\B", "\C"] puts A under the root and B under A; then
                        // "\C" climbs from B to A to the root.
                        while (folderParent != rootHierarchyFolder && !uniqueName.StartsWith(folderParent.UniqueName + @"\"))
                            folderParent = (HierarchyFolder)folderParent.Parent ?? rootHierarchyFolder;
                        // The constructor adds the folder to folderParent's folders, and the new
                        // folder becomes the starting point for the next path.
                        folderParent = new HierarchyFolder(this, folderParent, uniqueName);
                    }
                }
                return rootHierarchyFolder;
            }
        }

        public ISets Sets
        {
            get
            {
                if (sets == null)
                    sets = new DimensionSets(this);
                return sets;
            }
        }

        /// <summary>
        /// Clears all three so the next access rebuilds them; the folder tree has to go with
        /// hierarchies because it is built from them.
        /// </summary>
        internal void InvalidateSubCollections()
        {
            hierarchies = null;
            rootHierarchyFolder = null;
            sets = null;
        }

        protected override void DoRefresh()
        {
            InvalidateSubCollections();
        }

        protected override OlapMetaDataMemberBase CreateMetadataProvider()
        {
            return null;
        }
    }

    /// <summary>
    /// A display folder of a dimension's hierarchies; its UniqueName is the full path, the root's
    /// a single backslash.
    /// </summary>
    internal sealed class HierarchyFolder : IHierarchyFolder
    {
        private Dimension dimension;
        private HierarchyFolder parent;
        /// <summary>
        /// Filled only by child folders' constructors through Put, keyed by the child's path.
        /// </summary>
        private HierarchyFolders folders = new HierarchyFolders();
        private FolderHierarchies hierarchies;
        private string path;

        public HierarchyFolder(Dimension _dimension, HierarchyFolder _parent, string _path)
        {
            dimension = _dimension;
            parent = _parent;
            path = _path;
            // Registration happens here, so creating a folder with a parent changes that parent's
            // child list.
            if (parent != null)
                parent.folders.Put(path, this);
        }

        public string UniqueName { get { return path; } }

        public string DisplayName
        {
            // Removes the parent's path and the separator. With parent "\A", the path "\A\B" gives
            // "B". With the root "\" as parent, "\A" gives "A". The root itself shows "\".
            get { return parent != null ? path.Substring(parent.UniqueName.Length).TrimStart('\\') : path; }
        }

        public string Description { get { return null; } }

        public IHierarchyFolder Parent { get { return parent; } }

        public IHierarchy DefaultHierarchy
        {
            // Looks up the dimension's default hierarchy among this folder's hierarchies, not
            // among all of the dimension's hierarchies.
            get { return Hierarchies[dimension.DefaultHierarchyUniqueName]; }
        }

        public IHierarchyFolders Folders { get { return folders; } }

        public IHierarchies Hierarchies
        {
            get
            {
                if (hierarchies == null)
                    hierarchies = new FolderHierarchies(this);
                return hierarchies;
            }
        }

        internal Dimension Dimension { get { return dimension; } }

        public bool Refresh()
        {
            // Only this folder's hierarchy list is dropped; child folders are kept, Refreshed is
            // raised, and the result is always true.
            hierarchies = null;
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public event EventHandler<EventArgs> Refreshed;
    }

    /// <summary>
    /// A named set of a dimension or of a hierarchy.
    /// </summary>
    internal sealed class Set : OlapObject<IOlapObject, IOlapObject, DatabaseOlap.INamedSet>, ISet
    {
        public Set(Dimension dimension, DatabaseOlap.INamedSet set) : base(dimension, set) { }

        public Set(Hierarchy hierarchy, DatabaseOlap.INamedSet set) : base(hierarchy, set) { }

        public string DimensionUniqueName
        {
            get
            {
                // The two constructors allow only a Dimension or a Hierarchy as parent; for a
                // hierarchy, the dimension is the hierarchy's ParentEx.
                Dimension dimension = parent as Dimension ?? ((Hierarchy)parent).ParentEx;
                return dimension.UniqueName;
            }
        }

        public string HierarchyUniqueName { get { return inner.HierarchyUniqueName; } }

        public IMemberDataReader Members { get { return inner.Members; } }

        protected override OlapMetaDataMemberBase CreateMetadataProvider()
        {
            return null;
        }
    }

    /// <summary>
    /// A KPI of a cube; its display folder path is "\" followed by the KPI's folder.
    /// </summary>
    internal sealed class Kpi : OlapObject<ICube, Cube, DatabaseOlap.IKPI>, IKpi
    {
        public Kpi(Cube cube, DatabaseOlap.IKPI kpi) : base(cube, kpi) { }

        IKpi IKpi.Parent
        {
            // Looks up the parent KPI by name in the cube's KPIs; an empty or null parent name
            // means a top-level KPI.
            get { return string.IsNullOrEmpty(inner.ParentKPIName) ? null : parent.Kpis[inner.ParentKPIName]; }
        }

        public ICube Cube { get { return parent; } }

        internal string DisplayFolderName
        {
            // Unlike Hierarchy.DisplayFolderName, the folder text is not trimmed, so "A\" gives
            // "\A\".
            get { return "\\" + (inner.DisplayFolder ?? string.Empty); }
        }

        public IKpiFolder DisplayFolder
        {
            // No folder means the cube's root KPI folder; otherwise the root is searched by the
            // full path.
            get { return string.IsNullOrEmpty(inner.DisplayFolder) ? parent.RootKpiFolder : ((KpiFolder)parent.RootKpiFolder).Find(DisplayFolderName); }
        }

        public StatusGraphic StatusGraphic
        {
            get
            {
                StatusGraphic graphic;
                // Parses the graphic by name, ignoring case; a null or unrecognised name gives
                // Unknown.
                return Enum.TryParse(inner.StatusGraphics, true, out graphic) ? graphic : StatusGraphic.Unknown;
            }
        }

        public TrendGraphic TrendGraphic
        {
            get
            {
                TrendGraphic graphic;
                return Enum.TryParse(inner.TrendGraphics, true, out graphic) ? graphic : TrendGraphic.Unknown;
            }
        }

        protected override OlapMetaDataMemberBase CreateMetadataProvider()
        {
            return null;
        }
    }

    /// <summary>
    /// The levels of a hierarchy.
    /// </summary>
    internal sealed class Levels : OlapObjects<Hierarchy, ILevel, DatabaseOlap.ILevel>, ILevels
    {
        public Levels(Hierarchy hierarchy)
            : base(hierarchy)
        {
        }

        protected override IEnumerable<DatabaseOlap.ILevel> GetInnerCollection()
        {
            // Levels follow the inner database hierarchy's level list, in its order.
            return parent.DbObject.Levels;
        }

        protected override ILevel GetWrapper(Hierarchy parent, DatabaseOlap.ILevel inner)
        {
            return new Level(parent, inner);
        }

        int IOlapObjects<ILevel>.Count
        {
            get { return base.Count; }
        }
    }

    /// <summary>
    /// A level of a hierarchy with its member properties.
    /// </summary>
    internal sealed class Level : OlapObject<IHierarchy, Hierarchy, DatabaseOlap.ILevel>, ILevel
    {
        private MemberProperties memberProperties;

        public Level(Hierarchy hierarchy, DatabaseOlap.ILevel level) : base(hierarchy, level) { }

        /// <summary>
        /// Converts the database level number to int.
        /// </summary>
        public int Number { get { return (int)inner.Number; } }
        public long Cardinality { get { return inner.Cardinality; } }
        public IMemberDataReader Members { get { return inner.Members; } }

        public IMemberProperties MemberProperties
        {
            get
            {
                if (memberProperties == null)
                    memberProperties = new MemberProperties(this);
                return memberProperties;
            }
        }

        protected override void DoRefresh()
        {
            // Only member properties are dropped; the level keeps reading from the same inner
            // level.
            memberProperties = null;
        }

        protected override OlapMetaDataMemberBase CreateMetadataProvider()
        {
            return null;
        }
    }
}
