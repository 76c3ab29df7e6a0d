/*
 * Serves a project's lists through the ILists interface, showing only lists whose type the OLAP
 * subsystem's callback reports as supported. Global lists are built from an alias, hierarchy,
 * export service or list model inside a repository transaction and announced through the Added
 * event. Local lists are constructed directly, with no transaction and no Added event. Refresh
 * reloads each list's model, then the collection, and raises Refreshed. The support check runs on
 * every count, lookup and enumeration, so a change in the callback's answer shows up at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.DatabaseInterfaces;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Carries the newly added list to Added handlers.
    /// </summary>
    public sealed class ListEventArgs : AddedEventArgs<IList>
    {
        public ListEventArgs(IList list)
            : base(list) { }
    }

    internal sealed class ProjectListsEx : ProjectLists, ILists
    {
        private readonly Project parent;

        /// <summary>
        /// Raised after a global list is committed; BindToEvents can copy this handler list from
        /// another instance.
        /// </summary>
        public event EventHandler<ListEventArgs> Added;
        public event EventHandler<EventArgs> Refreshed;

        #region Constructors

        public ProjectListsEx(DataObjectBase _parent)
            : base(_parent, false)
        { parent = _parent as Project; }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Each of these members rescans Dictionary and filters by IsSupported, so every call costs
        /// a pass over all lists.
        /// </summary>
        public int Count { get { return Dictionary.Values.Cast<IList>().Count(list => IsSupported(list.Type)); } }
        /// <summary>
        /// The index counts only supported lists; an index past their end gives null instead of
        /// throwing.
        /// </summary>
        public IList this[int index] { get { return Dictionary.Values.Cast<IList>().Where(list => IsSupported(list.Type)).ElementAtOrDefault(index); } }
        public IList this[Guid guid] { get { return Dictionary.Values.Cast<IList>().FirstOrDefault(list => IsSupported(list.Type) && list.ID == guid); } }
        /// <summary>
        /// Names match case-insensitively, and the first supported list with that name wins.
        /// </summary>
        public IList this[string name] { get { return Dictionary.Values.Cast<IList>().FirstOrDefault(list => IsSupported(list.Type) && String.Compare(list.UniqueName, name, true) == 0); } }

        public CollectionPermissionAccess Permission { get { return parent.GetChildrenPermissions(); } }

        public ListCollectionType CollectionType { get { return ListCollectionType.AllLists; } }

        #endregion Public Properties

        #region Public Methods

        public bool Refresh()
        {
            // Each list's model is refreshed before the collection itself; every enumerated list
            // must be a ProjectListEx or the cast throws.
            foreach (ProjectListEx list in this)
                list.RefreshModel();

            return RefreshInternal(true);
        }

        #region ILists

        public IList Add(string name)
        {
            return null;
        }

        public IGlobalList AddGlobalList(string name, IDatabaseAlias alias)
        {
            // Only relational and data-link aliases produce a global list here; any other alias
            // type gives null.
            if (alias.Type == DatabaseAliasType.Relational)
                return AddGlobalListInternal(name, null, ListType.Relational, alias, null, null, null, false);

            if (alias.Type == DatabaseAliasType.DataLink)
                return AddGlobalListInternal(name, null, ListType.DataLink, alias, null, null, null, false);

            return null;
        }

        public IGlobalList AddGlobalList(string name, IHierarchyBase hierarchy)
        {
            return this.AddGlobalList(name, hierarchy, false);
        }

        public IGlobalList AddGlobalList(string name, IHierarchyBase hierarchy, bool clientList)
        {
            IHierarchy serverHierarchy = hierarchy as IHierarchy;
            if (serverHierarchy != null)
            {
                // A server hierarchy becomes a Client or Server list depending on clientList; a
                // string hierarchy always becomes a String list, and any other hierarchy gives
                // null.
                if (clientList) return AddGlobalListInternal(name, null, ListType.Client, null, serverHierarchy, null, null, false);
                return AddGlobalListInternal(name, null, ListType.Server, null, serverHierarchy, null, null, false);
            }

            IStringHierarchy stringHierarchy = hierarchy as IStringHierarchy;
            if (stringHierarchy != null) return AddGlobalListInternal(name, null, ListType.String, null, stringHierarchy, null, null, false);

            return null;
        }

        public IGlobalList AddGlobalList(string name, IExportService service)
        {
            // An export service that reports itself invalid gives null without touching the
            // repository.
            if (!service.IsValid) return null;

            return AddGlobalListInternal(name, null, ListType.BIS, null, null, service, null, false);
        }

        public IGlobalList AddGlobalList(string name, ListModel model)
        {
            // The model is tested against each concrete model class in turn, and because
            // reuseListModel is true the list takes this very instance rather than a clone.
            if (model as ServerListModel != null) return AddGlobalListInternal(name, null, ListType.Server, null, null, null, model, true);
            if (model as StringListModel != null) return AddGlobalListInternal(name, null, ListType.String, null, null, null, model, true);
            if (model as ClientListModel != null) return AddGlobalListInternal(name, null, ListType.Client, null, null, null, model, true);
            if (model as RelationalListModel != null) return AddGlobalListInternal(name, null, ListType.Relational, null, null, null, model, true);
            if (model as DataLinkListModel != null) return AddGlobalListInternal(name, null, ListType.DataLink, null, null, null, model, true);
            if (model as BISListModel != null) return AddGlobalListInternal(name, null, ListType.BIS, null, null, null, model, true);

            return null;
        }

        public IGlobalList AddGlobalList(string name, string xmlModel)
        {
            // Deserializes the XML into a ListModel and dispatches on its concrete class like the
            // overload above.
            return this.AddGlobalList(name, ListModel.Deserialize(xmlModel));
        }

        public ILocalList CreateLocalList(string name, IDatabaseAlias alias, IContextObject parentContext)
        {
            if (alias.Type == DatabaseAliasType.Relational)
            {
                AssureListSupported(ListType.Relational);

                return new ProjectLocalRelationalList(Parent, parentContext, name, alias as IRelationalDatabaseAlias);
            }

            if (alias.Type == DatabaseAliasType.DataLink)
            {
                AssureListSupported(ListType.DataLink);

                return new ProjectLocalDataLinkList(Parent, parentContext, name, alias as IDataLinkDatabaseAlias);
            }

            return null;
        }

        public ILocalList CreateLocalList(string name, IHierarchyBase hierarchy, IContextObject parentContext)
        {
            return this.CreateLocalList(name, hierarchy, false, parentContext);
        }

        public ILocalList CreateLocalList(string name, IHierarchyBase hierarchy, bool clientList, IContextObject parentContext)
        {
            IHierarchy serverHierarchy = hierarchy as IHierarchy;
            if (serverHierarchy != null)
            {
                if (!clientList)
                {
                    // Three Parent steps lead from the hierarchy up to its database alias; an Alea
                    // alias on the Alea10NativeServer driver always gets a client list, whatever
                    // clientList says.
                    IDatabaseAlias alias = serverHierarchy.Parent.Parent.Parent;
                    if (alias.Type == DatabaseAliasType.Alea && alias.Driver == EltaNor.DatabaseInterfaces.ProviderDriver.Alea10NativeServer)
                        clientList = true;
                }

                AssureListSupported(clientList ? ListType.Client : ListType.Server);
                if (clientList) return new ProjectLocalClientOlapList(Parent, parentContext, name, serverHierarchy);

                // A null parent context selects the constructor that takes no context.
                if (parentContext == null)
                    return new ProjectLocalServerOlapList(Parent, name, serverHierarchy);
                else
                    return new ProjectLocalServerOlapList(Parent, parentContext, name, serverHierarchy);
            }

            // Any hierarchy that is not an IHierarchy reaches this check, so an unsupported String
            // type throws here even when the hierarchy is not a string hierarchy.
            AssureListSupported(ListType.String);
            IStringHierarchy stringHierarchy = hierarchy as IStringHierarchy;
            if (stringHierarchy != null)
                return new ProjectLocalStringList(Parent, parentContext, name, stringHierarchy);

            return null;
        }

        public ILocalList CreateLocalList(string name, IExportService service, IContextObject parentContext)
        {
            AssureListSupported(ListType.BIS);

            return new ProjectLocalBISList(Parent, parentContext, name, service);
        }

        public ILocalList CreateLocalList(string name, ListModel listModel, IContextObject parentContext)
        {
            ServerListModel serverModel = listModel as ServerListModel;
            if (serverModel != null) return new ProjectLocalServerOlapList(Parent, parentContext, name, serverModel, false);

            ClientListModel clientModel = listModel as ClientListModel;
            if (clientModel != null)
            {
                // Of the model kinds handled here, only the client model goes through the support
                // check before construction.
                AssureListSupported(ListType.Client);
                return new ProjectLocalClientOlapList(Parent, parentContext, name, clientModel, true);
            }

            StringListModel stringModel = listModel as StringListModel;
            if (stringModel != null) return new ProjectLocalStringList(Parent, parentContext, name, stringModel, true);

            RelationalListModel relationalModel = listModel as RelationalListModel;
            if (relationalModel != null) return new ProjectLocalRelationalList(Parent, parentContext, name, relationalModel, true);

            DataLinkListModel dataLinkModel = listModel as DataLinkListModel;
            if (dataLinkModel != null) return new ProjectLocalDataLinkList(Parent, parentContext, name, dataLinkModel, true);

            BISListModel bisModel = listModel as BISListModel;
            if (bisModel != null) return new ProjectLocalBISList(Parent, parentContext, name, bisModel, false);

            return null;
        }

        public ILocalList CreateLocalList(string name, string xmlModel, IContextObject parentContext)
        {
            return this.CreateLocalList(name, ListModel.Deserialize(xmlModel), parentContext);
        }

        #endregion ILists

        public IEnumerator<IList> GetEnumerator()
        {
            return this.Values<IList>().Where(list => IsSupported(list.Type)).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion Public Methods

        #region Public Properties (internal)

        /// <summary>
        /// Resolved from the project's subsystems on each access, not cached.
        /// </summary>
        public OlapSubSystem Parent { get { return (parent as IProject).SubSystems[SubSystemType.Olap] as OlapSubSystem; } }

        #endregion Public Properties (internal)

        #region Public Methods (internal)

        public void BindToEvents(ProjectListsEx lists)
        {
            // Delegates are immutable, so this copies the other instance's current subscribers;
            // handlers added to either instance afterwards are not shared.
            Added = lists.Added;
            Refreshed = lists.Refreshed;
        }

        public bool RefreshInternal(bool raiseEvent)
        {
            // Reloads the collection through the base class before notifying, and the result is
            // always true.
            this.Refresh(true);

            if (raiseEvent && Refreshed != null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        #endregion Public Methods (internal)

        #region Private Methods

        private IGlobalList AddGlobalListInternal(string name, string description, ListType listType, IDatabaseAlias alias, IHierarchyBase hierarchy, IExportService service, ListModel listModel, bool reuseListModel)
        {
            AssureListSupported(listType);

            try
            {
                // The transaction covers creating, naming, initializing and updating the list; any
                // exception in that span rolls it back and is rethrown wrapped in a
                // CollectionAddException.
                Root().BeginTransaction(new string[] { ProjectList.ObjectName() });

                // The list is created by the Guid that identifies its ListType, and the result is
                // expected to be a ProjectListEx.
                ProjectListEx list = Add(listType.Identification()) as ProjectListEx;
                list.Name = name;
                list.Description = description;
                list.IsGlobal = true;

                // A source object takes priority over a model; when a model is used, it is cloned
                // unless reuseListModel is set.
                if (alias != null || hierarchy != null || service != null)
                {
                    list.Initialize(alias, hierarchy, service);
                }
                else if (listModel != null)
                {
                    list.Model = reuseListModel ? listModel : listModel.Clone();
                }

                list.UpdateInternal();

                Root().CommitTransaction();

                // Added is raised only after CommitTransaction returns.
                if (Added != null)
                    Added(this, new ListEventArgs(list));

                return list;
            }
            catch (Exception ex)
            {
                Root().RollbackTransaction();
                throw new CollectionAddException(Parent.Parent.Parent.Parent.Parent, ex, ProjectList.ObjectName());
            }
        }

        /// <summary>
        /// Both helpers ask the OLAP subsystem's callback; IsSupported filters quietly, while
        /// AssureListSupported throws InvalidOperationException.
        /// </summary>
        private bool IsSupported(ListType type) { return Parent.Callback.IsListSupported(type); }
        private void AssureListSupported(ListType type)
        {
            bool isSupported = Parent.Callback.IsListSupported(type);
            if (!isSupported)
                throw new InvalidOperationException("This list type is not supported.");
        }

        #endregion Private Methods
    }
}
