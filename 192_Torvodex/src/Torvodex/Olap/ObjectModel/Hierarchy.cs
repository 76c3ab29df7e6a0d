/*
 * Wraps one database hierarchy for the object model. Metadata reads and member queries go straight
 * to the inner database hierarchy. Levels, named sets, lists and calculations are sub-collections
 * built on first access. DoRefresh drops all of them except calculations. Captions are fetched in
 * one batched member query, with a missing member keeping its unique name. The display folder is
 * found by turning the folder text into a path and searching the dimension's folder tree. A
 * tick-based time stamp lets callers tell when the calculations last changed.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using DatabaseOlap = EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// A hierarchy of a dimension: its levels, named sets, display folder, and the lists and
    /// calculations owned by its unique path. Member reads go to the database's hierarchy.
    /// </summary>
    internal sealed class Hierarchy : OlapObject<IDimension, Dimension, DatabaseOlap.IHierarchy>, IHierarchy
    {
        private Levels levels;
        private HierarchySets sets;
        private SubLists lists;
        private SubCalculations calculations;
        /// <summary>
        /// Holds the construction time in ticks until ModifyCalculationsTimeStamp replaces it with
        /// the current time, so comparing two reads shows whether calculations were marked changed
        /// in between.
        /// </summary>
        private long calculationsTimeStamp = DateTime.Now.Ticks;

        public Hierarchy(Dimension dimension, DatabaseOlap.IHierarchy hierarchy) : base(dimension, hierarchy) { }

        /// <summary>
        /// The path lists and calculations keep as their owner id.
        /// </summary>
        internal HierarchyUniquePath HierarchyUniquePath
        {
            get
            {
                // parent is the dimension and its ParentEx is the cube, whose ParentEx supplies
                // the alias name; a new path object is built on every read.
                Cube cube = parent.ParentEx;
                return new HierarchyUniquePath(cube.ParentEx.UniqueName, cube.UniqueName, parent.UniqueName, UniqueName);
            }
        }

        /// <summary>
        /// The display folder as a folder path: "\" followed by the folder ("\" alone for none).
        /// </summary>
        internal string DisplayFolderName
        {
            // Trims backslashes from both ends before adding one in front, so "A\B\" and "\A\B"
            // both become "\A\B". Null or empty text gives "\", which equals the root folder's
            // UniqueName.
            get { return "\\" + (inner.DisplayFolder ?? string.Empty).Trim('\\'); }
        }

        /// <summary>
        /// Runs one member query per read; if the default member is not found, its unique name
        /// comes back in place of a caption.
        /// </summary>
        public string DefaultMemberName { get { return GetMemberCaption(inner.DefaultMember); } }
        public string DefaultMemberUniqueName { get { return inner.DefaultMember; } }
        public long Cardinality { get { return inner.Cardinality; } }
        /// <summary>
        /// Converted through int, so the database enum and this enum must share numeric values.
        /// </summary>
        public HierarchyOrigin Origin { get { return (HierarchyOrigin)(int)inner.HierarchyOrigin; } }
        public HierarchyType HierarchyType { get { return (HierarchyType)(int)inner.HierarchyType; } }
        public IMemberDataReader Members { get { return inner.Members; } }

        public IHierarchyFolder DisplayFolder
        {
            get
            {
                HierarchyFolder root = (HierarchyFolder)parent.RootHierarchyFolder;
                // No folder gives the root itself; otherwise the tree is searched, and the result
                // is null when no folder has that path.
                return DisplayFolderName == root.UniqueName ? root : FindFolder(root, DisplayFolderName);
            }
        }

        /// <summary>
        /// Depth-first and case-insensitive on full paths: each child is compared before its own
        /// subtree, and its subtree is searched before the next sibling.
        /// </summary>
        private static IHierarchyFolder FindFolder(IHierarchyFolder folder, string path)
        {
            foreach (IHierarchyFolder child in folder.Folders)
            {
                if (string.Compare(child.UniqueName, path, true) == 0)
                    return child;
                IHierarchyFolder found = FindFolder(child, path);
                if (found != null)
                    return found;
            }
            return null;
        }

        public ISets Sets
        {
            get
            {
                // Built on first read and cleared by DoRefresh, so the next read after a refresh
                // rebuilds it from the database.
                if (sets == null)
                    sets = new HierarchySets(this);
                return sets;
            }
        }

        public ILevels Levels
        {
            get
            {
                if (levels == null)
                    levels = new Levels(this);
                return levels;
            }
        }

        public ILists Lists
        {
            get
            {
                if (lists == null)
                    lists = new SubLists(this);
                return lists;
            }
        }

        public ICalculations Calculations
        {
            get
            {
                // Unlike levels, sets and lists, calculations are not cleared by DoRefresh.
                if (calculations == null)
                    calculations = new SubCalculations(this);
                return calculations;
            }
        }

        public long GetCalculationsTimeStamp()
        {
            return calculationsTimeStamp;
        }

        public void ModifyCalculationsTimeStamp()
        {
            calculationsTimeStamp = DateTime.Now.Ticks;
        }

        public string GetMemberCaption(string uniqueName)
        {
            // GetMemberCaptions returns exactly one entry per name asked, so the result is the
            // caption, or the unique name itself when the member is unknown.
            List<string> captions = GetMemberCaptions(new List<string> { uniqueName });
            return captions.Count > 0 ? captions[0] : null;
        }

        /// <summary>
        /// The captions of the members in the order asked; a member the hierarchy lacks keeps its
        /// unique name.
        /// </summary>
        public List<string> GetMemberCaptions(List<string> uniqueNames)
        {
            // Case-insensitive keys, so a name returned with different casing still matches the
            // name asked; a name returned twice keeps the last caption read.
            Dictionary<string, string> found = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            // A null reader finds nothing, and every name is then returned as it was given.
            using (IMemberDataReader reader = inner.GetMembers(uniqueNames))
                while (reader != null && reader.Read())
                    found[reader.MEMBER_UNIQUE_NAME] = reader.MEMBER_CAPTION;
            List<string> captions = new List<string>(uniqueNames.Count);
            foreach (string uniqueName in uniqueNames)
            {
                string caption;
                // Null names are passed through without a lookup, because dictionary keys cannot
                // be null. Example: asked ["[A].[x]", "[A].[y]"] with only x found, captioned "X",
                // the result is ["X", "[A].[y]"].
                captions.Add(uniqueName != null && found.TryGetValue(uniqueName, out caption) ? caption : uniqueName);
            }
            return captions;
        }

        public void GetMemberCaptions<T>(IEnumerable<T> elements, DatabaseOlap.GetUniqueName<T> getUniqueName, SetCaption<T> setCaption)
        {
            // Copies the elements once, so a lazy sequence is enumerated only one time and
            // captions pair up with items by index.
            List<T> items = new List<T>(elements);
            List<string> uniqueNames = items.ConvertAll(e => getUniqueName(e));
            List<string> captions = GetMemberCaptions(uniqueNames);
            for (int i = 0; i < items.Count; i++)
                setCaption(items[i], captions[i]);
        }

        public IAscendants GetAscendants(string[] members)
        {
            return inner.GetAscendants(members);
        }

        public bool IsMemberOfHierarchy(string memberUniqueName)
        {
            // True when the query returns at least one row for the name; a null reader counts as
            // not a member.
            using (IMemberDataReader reader = inner.GetMembers(new List<string> { memberUniqueName }))
                return reader != null && reader.Read();
        }

        public IMemberDataReader GetMembersFromParent(string parentUniqueName, bool rootMembersOnly, bool addCalculated)
        {
            return inner.GetMembers(parentUniqueName, rootMembersOnly, addCalculated);
        }

        public IMemberDataReader GetMembersFromParent(string parentUniqueName, bool rootMembersOnly, bool addCalculated, bool supressEmptyElements)
        {
            return inner.GetMembers(parentUniqueName, rootMembersOnly, addCalculated, supressEmptyElements);
        }

        public IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes)
        {
            return inner.GetMembersAndAttributes(parentUniqueName, rootMembersOnly, addCalculated, attributes);
        }

        public IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes, bool supressEmptyElements)
        {
            return inner.GetMembersAndAttributes(parentUniqueName, rootMembersOnly, addCalculated, attributes, supressEmptyElements);
        }

        public IMemberDataReader GetMembers(string mdx)
        {
            return inner.GetMembers(mdx);
        }

        public IMemberDataReader GetMembers(List<string> memberNames)
        {
            return inner.GetMembers(memberNames);
        }

        public IMemberDataReader GetDescendantsOfCollapsedMember(string collapsedMember, List<string> allChildrenOf)
        {
            return inner.GetDescendantsOfCollapsedMember(collapsedMember, allChildrenOf);
        }

        public List<string> GetDescendantsOfExpandedMember(string expandedMember)
        {
            List<string> descendants = new List<string>();
            // Collects the names into a list and disposes the reader before returning, so the
            // caller holds no open reader.
            using (IMemberDataReader reader = inner.GetDescendantsOfExpandedMember(expandedMember))
                while (reader != null && reader.Read())
                    descendants.Add(reader.MEMBER_UNIQUE_NAME);
            return descendants;
        }

        public string GetGetParentOfParentOfMember(string member)
        {
            // Returns the first row's unique name, or null when the reader is null or has no rows.
            using (IMemberDataReader reader = inner.GetGetParentOfParentOfMember(member))
                return reader != null && reader.Read() ? reader.MEMBER_UNIQUE_NAME : null;
        }

        public IMemberDataReader GetSiblings(string memberName, bool addCalculated)
        {
            return inner.GetSiblings(memberName, addCalculated);
        }

        public IMemberDataReader GetSiblings(string memberName, bool addCalculated, bool supressEmptyElements)
        {
            return inner.GetSiblings(memberName, addCalculated, supressEmptyElements);
        }

        public string GetMemberLevel(string uniqueName, bool bCaption)
        {
            return inner.GetMemberLevel(uniqueName, bCaption);
        }

        /// <summary>
        /// The caption of the member property of that unique name on any level; null if none.
        /// </summary>
        public string GetMemberPropertyCaption(string uniqueName)
        {
            // Searches every level's member properties in level order, case-insensitively; when
            // two levels share a name, the first level wins.
            foreach (ILevel level in Levels)
                foreach (IMemberProperty property in level.MemberProperties)
                    if (string.Compare(property.UniqueName, uniqueName, true) == 0)
                        return property.DisplayName;
            return null;
        }

        /// <summary>
        /// The unique name of the member property of that caption on any level; null if none.
        /// </summary>
        public string GetMemberPropertyUniqueName(string caption)
        {
            // The same search as GetMemberPropertyCaption, in the other direction: matches the
            // display name and returns the unique name.
            foreach (ILevel level in Levels)
                foreach (IMemberProperty property in level.MemberProperties)
                    if (string.Compare(property.DisplayName, caption, true) == 0)
                        return property.UniqueName;
            return null;
        }

        public string GetMemberUniqueName(string sName, bool bCaption)
        {
            return inner.GetMemberUniqueName(sName, bCaption);
        }

        public bool GetMemberCardinality(string uniqueName, out int result)
        {
            // result stays 0 and the method returns false when the member is not found; otherwise
            // result holds the member's CHILDREN_CARDINALITY.
            result = 0;
            using (IMemberDataReader reader = inner.GetMembers(new List<string> { uniqueName }))
            {
                if (reader == null || !reader.Read())
                    return false;
                result = reader.CHILDREN_CARDINALITY;
                return true;
            }
        }

        protected override void DoRefresh()
        {
            // Dropping the collections makes the next access rebuild them; calculations and their
            // time stamp are kept.
            levels = null;
            sets = null;
            lists = null;
        }

        protected override OlapMetaDataMemberBase CreateMetadataProvider()
        {
            // Returns null, because the metadata tree has nodes only for the root, the aliases and
            // their cubes.
            return null;
        }
    }
}
