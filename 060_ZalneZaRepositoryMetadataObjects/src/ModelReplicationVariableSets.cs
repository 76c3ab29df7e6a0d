using System;
using ZalneZa.Common;
using System.Collections;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of ModelReplicationVariableSet objects
    /// 
    /// Changes to the objects contained inside the collection
    /// will be cached locally until the changes are saved to the server
    /// by calling Update.
    /// </summary>
    /// <seealso cref="DataCollectionBase{T}"/>
    [PersistableObject("ModelReplicationVariableSet", CollectionName = "ModelReplicationVariableSets", ClassType = PersistableObjectAttribute.ModelReplicationVariableSetClasstype)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ModelReplicationVariableSets : DataCollectionBase<ModelReplicationVariableSet>
    {
        #region ObjectHelpers
        /// <summary>
        /// Gets the specified object from local cache,
        /// or selects it from the repository if it does not exist
        /// </summary>
        internal static ModelReplicationVariableSet GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or the server.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelReplicationVariableSet dataObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object visible to this user is returned without a server query.
                if (repository.Cache.GetObjectIfVisible<ModelReplicationVariableSet>(user, id, out dataObject, checkTypeConsistency))
                {
                    return dataObject;
                }
                // A temporary unparented collection runs the select by id and is then discarded.
                ModelReplicationVariableSets collection = repository.Factory.CreateModelReplicationVariableSets(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Internal to use default constructor
        /// </summary>
        protected internal ModelReplicationVariableSets(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Indexer

        /// <summary>
        /// Optimized call for a collection with unique members on the specified property
        /// If unique members are not guaranteed on that property there may be multiple results
        /// </summary>
        /// <param name="memberName">MemberName as argument to indexer</param>
        /// <returns>ModelReplicationVariableSets if exists , otherwise null</returns>
        public ModelReplicationVariableSet this[string memberName]
        {
            get
            {
                ModelReplicationVariableSet member = Name(memberName);
                // Returns null or throws depending on the repository's IndexerThrowsException
                // setting.
                if (member == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), ContentTypeDescriptor, memberName);
                }
                return member;
            }
        }
        /// <summary>
        /// Check if a member with this member name exists in this colleciton
        /// </summary>
        /// <param name="name">Name of the member to check</param>
        /// <returns>true if exists, false otherwise</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }
        /// <summary>
        /// Gets the member with the specified member name if exist, otherwise null
        /// </summary>
        /// <param name="name">Name of the member to get</param>
        /// <param name="item">Model Replication Variable Sets if exist, otherwise null</param>
        /// <returns>True if exists, otherwise false</returns>
        public bool TryGet(string name, out ModelReplicationVariableSet item)
        {
            item = Name(name);
            return (item != null);
        }
        /// <summary>
        /// Gets the member with the specific member name if exists, otherwise null
        /// </summary>
        /// <param name="name">Name of the member to get</param>
        /// <returns>Model Replication Variable Sets if exists, otherwise null</returns>
        public ModelReplicationVariableSet TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Case-insensitive linear search; the first match wins and members with a null Name are
        /// skipped.
        /// </summary>
        private ModelReplicationVariableSet Name(string membername)
        {
            if (membername == null) return null;

            foreach (ModelReplicationVariableSet member in this)
            {
                // ToUpper uses the current culture on both sides.
                if (member != null && member.Name != null && (member.Name.ToUpper()).Equals(membername.ToUpper()))
                {
                    return member;
                }
            }
            return null;
        }
        #endregion

        #region CollectionImplementationPrivate
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelReplicationVariableSet.ObjectType; }
        }

        internal override ModelReplicationVariableSet CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[IdProperty.Index].ToString());
            ModelReplicationVariableSet dataObject = Repository.Factory.CreateModelReplicationVariableSet(id);
            // Only an object that is not yet valid is filled from the row, so one already loaded
            // keeps its data.
            if (dataObject != null && !dataObject.IsValid)
            {
                dataObject.InitObjectData(data, loadingType);
            }
            return dataObject;
        }
        #endregion

        #region PublicCollectionMethods

        /// <summary>
        /// Adds a new Model Replication Variable Sets.
        /// This will throw an exception if the collection is marked as ReadOnly.
        /// The created member will be attached to the current collection.
        /// </summary>
        /// <returns>Created Model Replication Variable Sets</returns>
        public ModelReplicationVariableSet Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new Model Replication Variable Sets.
        /// This will throw an exception if the collection is marked as ReadOnly.
        /// The created member will be attached to the current collection.
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>Created Model Replication Variable Sets</returns>
        public ModelReplicationVariableSet Add(ObjectId id)
        {
            ModelReplicationVariableSet member = null;
            // A read-only collection throws before anything is created.
            if (!IsReadOnly)
            {
                ModelReplicationVariableSet newMember = Repository.Factory.CreateModelReplicationVariableSet(id);
                // When the factory returns null or an already valid object, null is returned and
                // nothing is added.
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();
                    // Links the new set to the owning model; this needs a collection with a parent
                    // object.
                    newMember.IDModel = ParentObject.Id;
                    AddMemberToCollection(newMember, true);
                    member = newMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return member;
        }
        #endregion

        #region ServerNotifications
        /// <summary>
        /// Called when an object is added to the collection on the server
        /// and the client received a notification about the change
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            //If collection is read only or already refreshing we don't want to add any new item
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
                ModelReplicationVariableSet member = Repository.Factory.CreateModelReplicationVariableSet(id);
                // Skipped when the object is already valid locally, so it is not added twice.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }
        #endregion

        #region ViewFactory
        /// <summary>
        /// Value of ViewFactory
        /// </summary>
        public ModelReplicationVariableSetsViewFactory ViewFactory
        {
            get
            {
                // A new factory is built on each access.
                return new ModelReplicationVariableSetsViewFactory(this);
            }
        }
        /// <summary>
        /// Factory for creating views on top of the ModelReplicationVariableSets collection
        /// </summary>
        public sealed class ModelReplicationVariableSetsViewFactory : CollectionViewFactory<ModelReplicationVariableSets, ModelReplicationVariableSet>
        {
            internal ModelReplicationVariableSetsViewFactory(ModelReplicationVariableSets collection) : base(collection)
            {
            }
            /// <summary>
            /// Creates a new filtered collection based on the custom filter and the filter developer has configured in Repository Tool.
            /// The new collection will be read only but will constantly query server and fetch new data based on the filters.
            /// </summary>
            /// <param name="filter">Custom Filter</param>
            public ModelReplicationVariableSets CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter, null);
                ModelReplicationVariableSets view = Collection.Repository.Factory.CreateModelReplicationVariableSets(null, true);
                if (view != null)
                {
                    // The view copies its settings from the source collection, then adds the
                    // filter as a string.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Read-only, so the view rejects Add and ignores server add notifications.
                    view.IsReadOnly = true;
                }
                return view;
            }
        }
        #endregion
    }
}
