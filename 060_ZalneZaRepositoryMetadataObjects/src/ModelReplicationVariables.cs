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
    /// Represents a collection of ModelReplicationVariable objects
    ///
    /// Changes to the objects contained inside the collection
    /// will be cached locally until the changes are saved to the server
    /// by calling Update.
    /// </summary>
    /// <seealso cref="DataCollectionBase{T}"/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ModelReplicationVariables : DataCollectionBase<ModelReplicationVariable>
    {
        #region ObjectHelpers
        /// <summary>
        /// Gets the specified object from local cache,
        /// or selects it from the repository if it does not exist
        /// </summary>
        internal static ModelReplicationVariable GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id never reaches the cache or the server; the method returns null
            // instead.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelReplicationVariable dataObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is checked first so an object already loaded for this user is returned
                // as the same instance and no query is sent.
                if (repository.Cache.GetObjectIfVisible<ModelReplicationVariable>(user, id, out dataObject, checkTypeConsistency))
                {
                    return dataObject;
                }
                // A fresh unparented collection is used only to run a select by id; it is not
                // kept, and the object is reached through GetOnlyOne.
                ModelReplicationVariables collection = repository.Factory.CreateModelReplicationVariables(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    // Returns null when the collection factory yields nothing.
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
        protected internal ModelReplicationVariables(DataObjectBase parent)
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
        /// <returns>ModelReplicationVariables if exists , otherwise null</returns>
        public ModelReplicationVariable this[string memberName]
        {
            get
            {
                ModelReplicationVariable member = Name(memberName);
                // A missing name returns null unless the repository is set to throw, so callers
                // must handle both outcomes depending on that setting.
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
        /// <param name="item">Model Replication Variables if exist, otherwise null</param>
        /// <returns>True if exists, otherwise false</returns>
        public bool TryGet(string name, out ModelReplicationVariable item)
        {
            item = Name(name);
            return (item != null);
        }
        /// <summary>
        /// Gets the member with the specific member name if exists, otherwise null
        /// </summary>
        /// <param name="name">Name of the member to get</param>
        /// <returns>Model Replication Variables if exists, otherwise null</returns>
        public ModelReplicationVariable TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Linear scan with a case-insensitive match on Name; the first match wins, so duplicate
        /// names after upper-casing hide all but the first. A null name never matches, and neither
        /// do members whose Name is null.
        /// </summary>
        private ModelReplicationVariable Name(string membername)
        {
            if (membername == null) return null;

            foreach (ModelReplicationVariable member in this)
            {
                // Both sides go through ToUpper with the current culture, so matching follows that
                // culture's casing rules.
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
            get { return ModelReplicationVariable.ObjectType; }
        }

        internal override ModelReplicationVariable CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column is read through ToString, so any value whose text form parses as an
            // ObjectId is accepted.
            ObjectId id = new ObjectId(data[IdProperty.Index].ToString());
            ModelReplicationVariable dataObject = Repository.Factory.CreateModelReplicationVariable(id);
            // Only an object that is not yet valid is filled from the row; an instance the factory
            // returns already valid keeps its current data and is not overwritten.
            if (dataObject != null && !dataObject.IsValid)
            {
                dataObject.InitObjectData(data, loadingType);
            }
            return dataObject;
        }
        #endregion

        #region PublicCollectionMethods

        /// <summary>
        /// Adds a new Model Replication Variables.
        /// This will throw an exception if the collection is marked as ReadOnly.
        /// The created member will be attached to the current collection.
        /// </summary>
        /// <returns>Created Model Replication Variables</returns>
        public ModelReplicationVariable Add()
        {
            // A new id is generated for every call, so each call creates a distinct member.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new Model Replication Variables.
        /// This will throw an exception if the collection is marked as ReadOnly.
        /// The created member will be attached to the current collection.
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>Created Model Replication Variables</returns>
        public ModelReplicationVariable Add(ObjectId id)
        {
            ModelReplicationVariable member = null;
            // The read-only check comes first, so a read-only collection throws before any member
            // is created.
            if (!IsReadOnly)
            {
                ModelReplicationVariable newMember = Repository.Factory.CreateModelReplicationVariable(id);
                // When the factory returns null or an already valid object, nothing is added and
                // null is returned without an exception.
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();
                    // The parent link is set after InitNewObject so that it is not reset to a
                    // default by initialisation; this needs a collection that has a parent object.
                    newMember.IDReplicationVariableSet = ParentObject.Id;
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
                // The id is taken from the notification data at the id column, with a direct cast
                // to ObjectId.
                ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
                ModelReplicationVariable member = Repository.Factory.CreateModelReplicationVariable(id);
                // Skipped if the object is already valid locally, so a notification for an object
                // this client already holds does not add it twice.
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
        public ModelReplicationVariablesViewFactory ViewFactory
        {
            get
            {
                // Each access builds a new factory bound to this collection.
                return new ModelReplicationVariablesViewFactory(this);
            }
        }
        /// <summary>
        /// Factory for creating views on top of the ModelReplicationVariables collection
        /// </summary>
        public sealed class ModelReplicationVariablesViewFactory : CollectionViewFactory<ModelReplicationVariables, ModelReplicationVariable>
        {
            internal ModelReplicationVariablesViewFactory(ModelReplicationVariables collection) : base(collection)
            {
            }
            /// <summary>
            /// Creates a new filtered collection based on the custom filter and the filter developer has configured in Repository Tool.
            /// The new collection will be read only but will constantly query server and fetch new data based on the filters.
            /// </summary>
            /// <param name="filter">Custom Filter</param>
            public ModelReplicationVariables CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter, null);
                ModelReplicationVariables view = Collection.Repository.Factory.CreateModelReplicationVariables(null, true);
                if (view != null)
                {
                    // The view is initialised from the source collection, then narrowed by the
                    // custom filter, which is stored as its string form.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Marked read-only last, so Add on the view throws and server add
                    // notifications are ignored.
                    view.IsReadOnly = true;
                }
                return view;
            }
        }
        #endregion
    }
}
