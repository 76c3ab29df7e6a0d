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
	/// ModelStoredProcedureParameter collection.
	/// <para>Collection of parameter of procedure.</para>
	/// </summary>
    public class ModelStoredProcedureParameters : DataCollectionBase<ModelStoredProcedureParameter>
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
        /// <returns>The cached or loaded ModelStoredProcedureParameter element, or <c>null</c> if it could not be loaded.</returns>
        internal static ModelStoredProcedureParameter GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the service and returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelStoredProcedureParameter existingItem;
                // The cache lookup depends on the repository user, so an object that exists but is
                // not visible to that user falls through to a fresh selection.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out existingItem, checkTypeConsistency))
                    return existingItem;

                // A parentless collection is created only for the lookup; its single member is
                // returned and the collection is not kept.
                var coll = repository.Factory.CreateModelStoredProcedureParameters(null, true);
                if (coll != null)
                {
                    coll.Init(id);
                    // GetOnlyOne decides what happens when the selection matches no row.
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
        protected internal ModelStoredProcedureParameters(DataObjectBase parent) : base(parent)
        {            
        }

        #endregion

        #region Indexer
        
		/// <summary>
        /// Returns the ModelStoredProcedureParameter with matching name
        /// </summary>
        /// <param name="memberName">Name of ModelStoredProcedureParameter to locate.</param>
        /// <remarks><see cref="Repository.IndexerThrowsException"/></remarks>
        public ModelStoredProcedureParameter this[string memberName]
        {
            get
            {
                var item = Name(memberName);
                // A missing name throws only when the repository is set to do so; otherwise the
                // indexer returns null like TryGet.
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
        public bool TryGet(string name, out ModelStoredProcedureParameter item)
        {
            item = Name(name);
            return item != null;
        }

		/// <summary>
		/// Attempts to get the item by a specific name.
		/// </summary>
        /// <param name="name">The name of the item to look for.</param>
        /// <returns>The item found, otherwise null</returns>
        public ModelStoredProcedureParameter TryGet(string name)
        {
            return Name(name);
        }        
        /// <summary>
        /// Matching ignores case: "Amount" and "AMOUNT" are the same name. It is a linear scan that
        /// returns the first match, so duplicate names hide every later member.
        /// </summary>
        private ModelStoredProcedureParameter Name(string membername)
        {
            // A null name never matches, and members with a null name are skipped.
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
        internal override ObjectDescriptor ContentTypeDescriptor => ModelStoredProcedureParameter.ObjectType;

        /// <inheritdoc />
        /// <seealso cref="ModelStoredProcedureParameter"/>
        internal override ModelStoredProcedureParameter CreateMember(ArrayList data,
            DataLoadingType loadingType)
        {
            // The id is parsed from the text form of the Id column of the raw row.
            var memberId = new ObjectId(data[(int) IdProperty.Index].ToString());
            var member = Repository.Factory.CreateModelStoredProcedureParameter(memberId);
            // An instance that already holds valid data is reused as it is, so a loaded row does
            // not overwrite data already in memory.
            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);
            return member;
        }

		#region Add

        /// <summary>
        /// Creates a new ModelStoredProcedureParameter instance with new identifier.
		/// New element is automatically added to the collection.
        /// </summary>
        /// <returns>New ModelStoredProcedureParameter instance.</returns>
        /// <seealso cref="Add(ObjectId)"/>
        public ModelStoredProcedureParameter Add()
        {
            // Each call makes a fresh id, so repeated calls never return the same member.
            return Add(ObjectId.NewId());
        }

		/// <summary>
        /// Creates a new empty ModelStoredProcedureParameter instance.
		/// New element is automatically added to the collection.
        /// </summary>
        /// <param name="id">New instance identifier</param>
        /// <returns>New empty ModelStoredProcedureParameter instance.</returns>
        /// <exception cref="CollectionIsReadOnlyException">The collection is read-only.</exception>
        /// <seealso cref="Add()"/>
        public ModelStoredProcedureParameter Add(ObjectId id)
        {
            // Returns null when the factory gives no instance or one that is already valid, so
            // callers must check for null.
            ModelStoredProcedureParameter res = null;

            // Add only if read/write
            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateModelStoredProcedureParameter(id);
                if (member != null && !member.IsValid)
                {
                    // Defaults are applied first so that the parent assignment below is not
                    // overwritten.
                    member.InitNewObject();

                    // The parent id setter also fires the parent-change hook, so the member is
                    // linked before it is added to this collection.
                    member.IDModelStoredProcedure = ParentObject.Id;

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
            // Read-only views and collections waiting for a refresh ignore server inserts; the
            // refresh will bring the row in.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var memberId = (ObjectId)notification.Data[(int)IdProperty.Index];
                var member = Repository.Factory.CreateModelStoredProcedureParameter(memberId);
                // An object that is already valid is not added again, which keeps an insert made
                // in this process from being added twice.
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
        public ModelStoredProcedureParametersViewFactory ViewFactory => new ModelStoredProcedureParametersViewFactory(this);

        // ReSharper disable once RedundantNameQualifier
        // ReSharper disable once InheritdocConsiderUsage
        /// <inheritdoc />
        public sealed class ModelStoredProcedureParametersViewFactory : CollectionViewFactory<ModelStoredProcedureParameters, ModelStoredProcedureParameter> 
        {
            internal ModelStoredProcedureParametersViewFactory(ModelStoredProcedureParameters collection) : base(collection) {}

			/// <summary>
			/// Creates the view of collection
			/// </summary>
			/// <param name="filter">Criteria used for filtering the collection. Must not be <c>null</c>.</param>
            public ModelStoredProcedureParameters CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                
                // The view is a separate parentless collection; filling it does not change the
                // source collection.
                var coll = Collection.Repository.Factory.CreateModelStoredProcedureParameters(null, true);
                if (coll != null)
                {
                    coll.Init(Collection);
                    // The filter is stored in its text form and added to the selection settings
                    // copied from the source collection.
                    coll.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are always read-only, so Add throws on them and server inserts are
                    // ignored.
                    coll.IsReadOnly = true;
                }
                
                return coll;
            }
        }		
		#endregion
    }
}
