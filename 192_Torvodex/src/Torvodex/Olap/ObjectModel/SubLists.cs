namespace Torvodex.Olap.ObjectModel
{
    using System;
    using QuateTo.Tools.Xml;
    using System.Collections.Generic;
    using System.Linq;
    using AlnoLix.ObjectModel;
    using EltaNor.Common;
    using EltaNor.Common.Exceptions;

    /// <summary>
    /// A read-only view over the OLAP subsystem's shared list collection that shows only the lists
    /// owned by one hierarchy, alias or export service. Nothing is cached: every member re-reads
    /// and re-filters oss.Lists, so results follow the shared collection.
    /// </summary>
    internal class SubLists : ILists
    {
        private OlapSubSystem oss;
        private IHierarchyBase hierarchy;
        private DatabaseAlias alias;
        private ExportService service;
        private string owner;

        public SubLists(Hierarchy _hierarchy)
        {
            this.hierarchy = _hierarchy;
            // The hierarchy must sit three ParentEx steps below an OlapSubSystem. Otherwise oss is
            // null and every member that reads the lists throws a NullReferenceException.
            this.oss = _hierarchy.ParentEx.ParentEx.ParentEx.Parent as OlapSubSystem;
            // The owner key is the hierarchy's unique path. It is compared against each list's
            // OwnerID, ignoring case.
            this.owner = _hierarchy.HierarchyUniquePath.ToString();
        }

        public SubLists(ProjectStringHierarchyEx _hierarchy)
        {
            this.hierarchy = _hierarchy;
            this.oss = _hierarchy.ParentOlapSubSystem;
            // For string hierarchies the owner key is the plain Name. Two such hierarchies whose
            // names differ only by case therefore see the same lists.
            this.owner = _hierarchy.Name;
        }

        public SubLists(DatabaseAlias _alias)
        {
            this.alias = _alias;
            // The alias's Parent must be the OlapSubSystem, or oss is null and later reads of the
            // lists throw.
            this.oss = this.alias.Parent as OlapSubSystem;
            this.owner = this.alias.UniqueName;
        }

        public SubLists(ExportService _service)
        {
            this.service = _service;
            // The service's Parent must be an ExportServiceGroup. Otherwise this line throws a
            // NullReferenceException during construction.
            this.oss = (this.service.Parent as ExportServiceGroup).Alias.Parent as OlapSubSystem;
            this.owner = this.service.UniquePath.ToString();
        }

        public SubLists(OlapSubSystem _oss, ListCollectionType type)
        {
            this.oss = _oss;
            // With no hierarchy, alias or service set, only the owner check and the callback's
            // type support apply, and CollectionType reports AllLists.
            this.owner = "%VARIABLE_LIST%";
        }

        /// <summary>
        /// Count of Lists returned by this object model
        /// </summary>
        public int Count
        {
            get
            {
                // Counts only lists that pass IsMyList, so the cost grows with the whole subsystem
                // collection rather than with this view.
                return this.oss.Lists.Cast<ProjectListEx>().Count(IsMyList);
            }
        }

        /// <summary>
        /// An indexer of the Lists returned by this object model
        /// </summary>
        public IList this[int index]
        {
            get
            {
                // The index counts within the filtered sequence. Example: if oss.Lists holds five
                // lists and only the second and fourth are owned here, index 1 returns the fourth
                // list, while index 2 or any negative index returns null.
                return this.oss.Lists.Cast<ProjectListEx>().Where(IsMyList).ElementAtOrDefault(index);
            }
        }

        /// <summary>
        /// An indexer of the Lists returned by this object model based on GUID
        /// </summary>
        public IList this[System.Guid guid]
        {
            get
            {
                // Returns null when the ID exists but belongs to another owner or to an
                // unsupported type.
                return this.oss.Lists.Cast<ProjectListEx>().FirstOrDefault(list => IsMyList(list) && list.ID == guid);
            }
        }

        /// <summary>
        /// An indexer of the Lists returned by this object model based on name
        /// </summary>
        public IList this[string name]
        {
            get
            {
                // Name matching ignores case and returns the first match in the shared
                // collection's order.
                return this.oss.Lists.Cast<ProjectListEx>().FirstOrDefault(list => IsMyList(list) && string.Compare(list.UniqueName, name, true) == 0);
            }
        }

        /// <summary>
        /// Gets access permission for this object model
        /// </summary>
        public CollectionPermissionAccess Permission
        {
            // This is the permission of the whole subsystem list collection, not one per owner.
            get { return this.oss.Lists.Permission; }
        }

        /// <summary>
        /// Gets what type of object model is this object
        /// </summary>
        public ListCollectionType CollectionType
        {
            get
            {
                // The constructors set at most one of hierarchy, alias and service. When none is
                // set, the view reports AllLists.
                if (this.hierarchy != null)
                    return ListCollectionType.HierarchyLists;
                else if (this.alias != null)
                    return ListCollectionType.AliasLists;
                else if (this.service != null)
                    return ListCollectionType.ExportServiceLists;
                return ListCollectionType.AllLists;
            }
        }

        /// <summary>
        /// Refreshes the object model
        /// </summary>
        /// <returns>true on success, false if there were errors</returns>
        public bool Refresh()
        {
            // Refreshes the shared collection, so every view built over the same subsystem sees
            // the reload. The result is passed through unchanged.
            return this.oss.Lists.Refresh();
        }

        #region Read-Only List Collection ========================
        /// <summary>
        /// Adds a server-based list to the object model
        /// </summary>
        /// <param name="name">Name of the server-based list</param>
        /// <returns>Instance of added server-based object model</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IList Add(string name)
        {
            // This view never accepts changes: every add, create and paste overload below throws
            // ReadOnlyListCollection.
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Adds a GlobalList to the specified database alias
        /// </summary>
        /// <param name="name">Name of the added GlobalList</param>
        /// <param name="alias">Parent database alias where the list is placed</param>
        /// <returns>Instance of added GlobalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IGlobalList AddGlobalList(string name, IDatabaseAlias alias)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Adds a GlobalList to the specified hierarchy
        /// </summary>
        /// <param name="name">Name of the added GlobalList</param>
        /// <param name="hierarchy">Parent hierarchy where the list is placed</param>
        /// <returns>Instance of added GlobalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IGlobalList AddGlobalList(string name, IHierarchyBase hierarchy)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Adds a GlobalList to the specified hierarchy
        /// </summary>
        /// <param name="name">Name of the added GlobalList</param>
        /// <param name="hierarchy">Parent hierarchy where the list is placed</param>
        /// <param name="clientList">If the list is clientlist or serverlist</param>
        /// <returns>Instance of added GlobalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IGlobalList AddGlobalList(string name, IHierarchyBase hierarchy, bool clientList)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Adds a GlobalList to the specified export service
        /// </summary>
        /// <param name="name">Name of the added GlobalList</param>
        /// <param name="service">Parent export service where the list is placed</param>
        /// <returns>Instance of added GlobalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IGlobalList AddGlobalList(string name, IExportService service)
        {
            throw new ReadOnlyListCollection();
        }
        /// <summary>
        /// Adds a list to the collection.
        /// </summary>
        /// <param name="name">Name of the list</param>
        /// <param name="model">A list model to add</param>
        /// <returns>Instance of added GlobalList</returns>
        public IGlobalList AddGlobalList(string name, QuaneRa.Executor.ListObjectModel.ListModel model)
        {
            throw new ReadOnlyListCollection();
        }
        public IGlobalList AddGlobalList(string name, string xmlModel)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Adds a LocalList to the specified database alias
        /// </summary>
        /// <param name="name">Name of the added LocalList</param>
        /// <param name="alias">Parent database alias where the list is placed</param>
        /// <param name="parentContext">Parent context object</param>
        /// <returns>Instance of added LocalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public ILocalList CreateLocalList(string name, IDatabaseAlias alias, IContextObject parentContext)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Adds a LocalList to the specified hierarchy
        /// </summary>
        /// <param name="name">Name of the added LocalList</param>
        /// <param name="hierarchy">Parent hierarchy where the list is placed</param>
        /// <param name="parentContext">Parent context object</param>
        /// <returns>Instance of added LocalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public ILocalList CreateLocalList(string name, IHierarchyBase hierarchy, IContextObject parentContext)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Adds a LocalList to the specified hierarchy
        /// </summary>
        /// <param name="name">Name of the added LocalList</param>
        /// <param name="hierarchy">Parent hierarchy where the list is placed</param>
        /// <param name="clientList">If the list is clientlist or serverlist</param>
        /// <param name="parentContext">Parent context object</param>
        /// <returns>Instance of added LocalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public ILocalList CreateLocalList(string name, IHierarchyBase hierarchy, bool clientList, IContextObject parentContext)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Adds a LocalList to the specified export service
        /// </summary>
        /// <param name="name">Name of the added LocalList</param>
        /// <param name="service">Parent export service where the list is placed</param>
        /// <param name="parentContext">Parent context object</param>
        /// <returns>Instance of added LocalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public ILocalList CreateLocalList(string name, IExportService service, IContextObject parentContext)
        {
            throw new ReadOnlyListCollection();
        }
        /// <summary>
        /// Adds a LocalList to the specified export service
        /// </summary>
        /// <param name="name">Name of the added LocalList</param>
        /// <param name="model">A list model to add</param>
        /// <param name="parentContext">Parent context object</param>
        /// <returns>Instance of added LocalList</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public ILocalList CreateLocalList(string name, QuaneRa.Executor.ListObjectModel.ListModel model, IContextObject parentContext)
        {
            throw new ReadOnlyListCollection();
        }
        public ILocalList CreateLocalList(string name, string xmlModel, IContextObject parentContext)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Pastes a list
        /// </summary>
        /// <param name="loader">The xml loader containing the copied serialized content</param>
        /// <param name="coManager">The ID manager containing mappings for various IContextObjets</param>
        /// <param name="updateDependencies">If dependecies should be updated</param>
        /// <returns>Pasted List</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IList Paste(XmlLoader loader, ContextObjectIDManager coManager, bool updateDependencies)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Pastes a list
        /// </summary>
        /// <param name="loader">The xml loader containing the copied serialized content</param>
        /// <param name="alias">The database alias where to paste the content</param>
        /// <param name="coManager">The ID manager containing mappings for various IContextObjets</param>
        /// <param name="updateDependencies">If dependecies should be updated</param>
        /// <returns>Pasted List</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IList Paste(XmlLoader loader, IDatabaseAlias alias, ContextObjectIDManager coManager, bool updateDependencies)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Pastes a list
        /// </summary>
        /// <param name="loader">The xml loader containing the copied serialized content</param>
        /// <param name="alias">The hierarchy where to paste the content</param>
        /// <param name="coManager">The ID manager containing mappings for various IContextObjets</param>
        /// <param name="updateDependencies">If dependecies should be updated</param>
        /// <returns>Pasted List</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IList Paste(XmlLoader loader, IHierarchyBase alias, ContextObjectIDManager coManager, bool updateDependencies)
        {
            throw new ReadOnlyListCollection();
        }

        /// <summary>
        /// Pastes a list
        /// </summary>
        /// <param name="loader">The xml loader containing the copied serialized content</param>
        /// <param name="alias">The export service where to paste the content</param>
        /// <param name="coManager">The ID manager containing mappings for various IContextObjets</param>
        /// <param name="updateDependencies">If dependecies should be updated</param>
        /// <returns>Pasted List</returns>
        /// <exception cref="ReadOnlyListCollection">The object model cannot be modified, this method is not supported</exception>
        public IList Paste(XmlLoader loader, IExportService alias, ContextObjectIDManager coManager, bool updateDependencies)
        {
            throw new ReadOnlyListCollection();
        }
        #endregion

        public System.Collections.Generic.IEnumerator<IList> GetEnumerator()
        {
            // Filtering is deferred, so IsMyList runs while the caller iterates, against the
            // collection's state at that moment.
            return this.oss.Lists.Cast<ProjectListEx>().Where(IsMyList).Cast<IList>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public event System.EventHandler<ListEventArgs> Added;

        public event System.EventHandler<System.EventArgs> Refreshed;

        /// <summary>
        /// Decides membership in order: owner match first, then callback support, then a flag test
        /// that depends on the owner kind.
        /// </summary>
        private bool IsMyList(ProjectListEx list)
        {
            // Owner IDs compare case-insensitively.
            if (string.Compare(list.OwnerID, owner, true) != 0)
                return false;
            // Lists whose type the subsystem callback doesn't support stay hidden even when the
            // owner matches.
            if (!this.oss.Callback.IsListSupported(list.Type))
                return false;
            if (this.hierarchy != null)
            {
                // A Hierarchy shows OLAP lists; any other IHierarchyBase, such as
                // ProjectStringHierarchyEx, shows string lists.
                if (this.hierarchy is Hierarchy)
                {
                    // list.Type is a flag set. The list passes when the Olap bit is present,
                    // whatever other bits it carries.
                    if ((list.Type & ListType.Olap) != ListType.Olap)
                        return false;
                }
                else if ((list.Type & ListType.String) != ListType.String)
                    return false;
            }
            else if (this.alias != null)
            {
                // Only Relational and DataLink aliases filter by type. An alias of any other type
                // accepts every owned, supported list.
                if (this.alias.Type == DatabaseAliasType.Relational)
                {
                    if ((list.Type & ListType.Relational) != ListType.Relational)
                        return false;
                }
                else if (this.alias.Type == DatabaseAliasType.DataLink)
                {
                    if ((list.Type & ListType.DataLink) != ListType.DataLink)
                        return false;
                }
            }
            else if (this.service != null)
            {
                // Export service views show only lists carrying the BIS flag.
                if ((list.Type & ListType.BIS) != ListType.BIS)
                    return false;
            }
            return true;
        }

        private void MakeCompilerHappy()
        {
            if (Added != null)
                Added(this, null);
            if (Refreshed != null)
                Refreshed(this, null);
        }
    }
}
