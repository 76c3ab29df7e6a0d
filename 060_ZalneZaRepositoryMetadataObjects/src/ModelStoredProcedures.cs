using System;
using System.Collections;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ModelStoredProcedure collection.
	/// <para>Metadata for data selection from eXStream</para>
	/// </summary>
    public class ModelStoredProcedures : DataCollectionBase<ModelStoredProcedure>
    {
        #region Static methods

        /// <summary>
        /// Returns the element with matching id. The selection is executed against the data already loaded.
        /// If the element was not found locally, a new request is sent to the selection service
        /// to retrieve the associated information. 
		/// If no object with the specified id could be located, <c>null</c> is returned.
        /// </summary>
        /// <param name="repository">Repository instance</param>
        /// <param name="id">Identifier of the object to load</param>
        /// <param name="checkTypeConsistency"><c>true</c> to check if the actual object type matches the expected type</param>
        /// <returns>The cached or loaded ModelStoredProcedure element, or <c>null</c> if it could not be loaded.</returns>
        internal static ModelStoredProcedure GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the service and returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelStoredProcedure existingItem;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // Visibility depends on the repository user; an object hidden from that user is
                // selected again from the service.
                if (repository.Cache.GetObjectIfVisible(user, id, out existingItem, checkTypeConsistency))
                    return existingItem;

                // A parentless collection is created only for this lookup and is not kept.
                var coll = repository.Factory.CreateModelStoredProcedures(null, true);
                if (coll != null)
                {
                    coll.Init(id);
                    return coll.GetOnlyOne();
                }
            }
            
            return null;
        }

        #endregion

        #region ctor
        
		/// <summary>
        /// Use it for creation of collection
        /// </summary>
		/// <param name="parent">Parent data object of this collection</param>
        protected internal ModelStoredProcedures(DataObjectBase parent) : base(parent)
        {            
        }

        #endregion

        #region Indexer
        
		/// <summary>
        /// Returns the ModelStoredProcedure with matching name
        /// </summary>
        /// <param name="memberName">Name of ModelStoredProcedure to locate.</param>
        /// <remarks><see cref="Repository.IndexerThrowsException"/></remarks>
        public ModelStoredProcedure this[string memberName]
        {
            get
            {
                var item = Name(memberName);
                // A missing name throws only when the repository is set to do so; otherwise the
                // indexer returns null.
                if (item == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                return item;
            }
        }

		/// <summary>
		/// Determines whether the item member exists in the collection.
		/// </summary>
        /// <param name="name">The item name to find.</param>
        /// <returns>true if the item name was found, otherwise false.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

		/// <summary>
		/// Attempts to get the item by a specific name.
		/// </summary>
        /// <param name="name">The name of the item to look for.</param>
        /// <param name="item">The item value to be filled when the item is found.</param>
        /// <returns>true if the item was found, otherwise false.</returns>
        public bool TryGet(string name, out ModelStoredProcedure item)
        {
            item = Name(name);
            return item != null;
        }

		/// <summary>
		/// Attempts to get the item by a specific name.
		/// </summary>
        /// <param name="name">The name of the item to look for.</param>
        /// <returns>The item found, otherwise null</returns>
        public ModelStoredProcedure TryGet(string name)
        {
            return Name(name);
        }        
        /// <summary>
        /// Matching ignores case and returns the first hit, so among duplicate names only the first
        /// can be reached by name.
        /// </summary>
        private ModelStoredProcedure Name(string membername)
        {
            // A null name never matches anything.
            if (membername == null)
                return null;

	        foreach (var member in this)
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;

            return null;
        }
        #endregion

        /// <inheritdoc />
        /// <seealso cref="ObjectDescriptor"/>
        internal override ObjectDescriptor ContentTypeDescriptor => ModelStoredProcedure.ObjectType;

        /// <inheritdoc />
        /// <seealso cref="ModelStoredProcedure"/>
        internal override ModelStoredProcedure CreateMember(ArrayList data,
            DataLoadingType loadingType)
        {
            // The id is taken from the text form of the Id column of the raw row.
            var memberId = new ObjectId(data[(int) IdProperty.Index].ToString());
            var member = Repository.Factory.CreateModelStoredProcedure(memberId);
            // An instance that already holds valid data keeps it; the loaded row is not applied
            // over it.
            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);
            return member;
        }

		#region Add

        /// <summary>
        /// Creates a new ModelStoredProcedure instance with new identifier.
		/// New element is automatically added to the collection.
        /// </summary>
        /// <returns>New ModelStoredProcedure instance.</returns>
        /// <seealso cref="Add(ObjectId)"/>
        public ModelStoredProcedure Add()
        {
            return Add(ObjectId.NewId());
        }

		/// <summary>
        /// Creates a new empty ModelStoredProcedure instance.
		/// New element is automatically added to the collection.
        /// </summary>
        /// <param name="id">New instance identifier</param>
        /// <returns>New empty ModelStoredProcedure instance.</returns>
        /// <exception cref="CollectionIsReadOnlyException">The collection is read-only.</exception>
        /// <seealso cref="Add()"/>
        public ModelStoredProcedure Add(ObjectId id)
        {
            // Returns null when the factory yields nothing or an already valid instance.
            ModelStoredProcedure res = null;

            // Add only if read/write
            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateModelStoredProcedure(id);
                if (member != null && !member.IsValid)
                {
                    // Defaults come first so the parent id set next is kept.
                    member.InitNewObject();

                    // Links the new stored procedure to the model that owns this collection before
                    // it is added.
                    member.IDModel = ParentObject.Id;

                    AddMemberToCollection(member, true);

                    res = member;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);

            return res;
        }

		#endregion

        #region Notifications

        /// <summary>
        /// Callback method that gets invoked when object is added to the data collection.
		/// This method is called after current thread receives server notification for the insert operation.
        /// </summary>
        /// <param name="notification">Notification containing the added object information</param>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh skip server inserts.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var memberId = (ObjectId)notification.Data[(int)IdProperty.Index];
                var member = Repository.Factory.CreateModelStoredProcedure(memberId);
                // Already valid instances are not added twice.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }
		
		#endregion
		
		#region View
		
		/// <summary>
		/// Creates a view of collection by applying different filtering criteria at run-time.
		/// Since each view is evaluated independently from the collection, 
		/// you can have multiple views for different criteria at the same time.
		/// </summary>
        public ModelStoredProceduresViewFactory ViewFactory => new ModelStoredProceduresViewFactory(this);

        // ReSharper disable once RedundantNameQualifier
        // ReSharper disable once InheritdocConsiderUsage
        /// <inheritdoc />
        public sealed class ModelStoredProceduresViewFactory : CollectionViewFactory<ModelStoredProcedures, ModelStoredProcedure> 
        {
            internal ModelStoredProceduresViewFactory(ModelStoredProcedures collection) : base(collection) {}

			/// <summary>
			/// Creates the view of collection
			/// </summary>
			/// <param name="filter">Criteria used for filtering the collection. Must not be <c>null</c>.</param>
            public ModelStoredProcedures CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                
                // The view is its own parentless collection; the source collection stays
                // unchanged.
                var coll = Collection.Repository.Factory.CreateModelStoredProcedures(null, true);
                if (coll != null)
                {
                    coll.Init(Collection);
                    coll.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are always read-only, so Add on a view throws.
                    coll.IsReadOnly = true;
                }
                
                return coll;
            }
        }		
		#endregion
    }
}
