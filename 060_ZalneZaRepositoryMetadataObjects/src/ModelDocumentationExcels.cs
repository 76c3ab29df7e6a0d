namespace ZalneZa.Repository.Metadata.Objects
{
	#region Using Directives

	using System;
	using System.Collections;
    using System.Collections.ObjectModel;

    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.View;
	
	#endregion
	
	/// <summary>
	/// Class definition.
	/// </summary>
	public class ModelDocumentationExcels : DataCollectionBase<ModelDocumentationExcel>
	{
        /// <summary>
        /// This mehtod will return the strong typed object from 
        /// collection which matches the incoming object ID.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="id"></param>
        /// <param name="checkTypeConsistency"></param>
        /// <returns></returns>
        internal static ModelDocumentationExcel GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both lookups and returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelDocumentationExcel result;
                // Cache visibility depends on the repository user, so an object the user cannot
                // see is looked up through a query instead.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ModelDocumentationExcel>(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                //Single object will be retrieved from cache/DB directly, so there is no
                //no need to apply/check parent filters, hence second argument will be null.
                ModelDocumentationExcels collModelDocumentationExcels = repository.Factory.CreateModelDocumentationExcels(null, true);
                if (collModelDocumentationExcels != null)
                {
                    // The collection is filtered to this one id, so GetOnlyOne returns the single
                    // match.
                    collModelDocumentationExcels.Init(id);
                    return collModelDocumentationExcels.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="ModelDocumentationExcels"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		protected internal ModelDocumentationExcels (DataObjectBase parent) : base(parent)
		{			
		}		
		
		/// <summary>
		/// Gets the specific member by providing the name of a member.
		/// </summary>
		public ModelDocumentationExcel this[String memberName] 
		{ 
            get 
            { 
                // A missing name returns null unless the repository is set to throw on indexer
                // misses.
                var member = Name(memberName);
                if (member == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), ContentTypeDescriptor, memberName);
                }
                return member;
            }
		}

        /// <summary>
		/// Indicates if a member with the provided name is associated with this collection.
		/// </summary>
		/// <param name="name">The name of the member to look for.</param>
		/// <returns>True if this collection contains a member with the provided name, false otherwise.</returns>
		public Boolean ContainsName(String name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Try to get the member in this collection which name matches the provided name.
		/// </summary>
		/// <param name="name">The name of the member to look for.</param>
        /// <param name="item">Item out parameter.</param>
		/// <returns>True if member is found, false if not.</returns>
        public Boolean TryGet(String name, out ModelDocumentationExcel item)
        {
            item = Name(name);
			return item != null;
        }

        /// <summary>
        /// Try to get the member in this collection which name matches the provided name. Returns null if it cannot be found.
        /// </summary>
        /// <param name="name">The name of the member to look for.</param>
        /// <returns>Member if found, null if not.</returns>
        public ModelDocumentationExcel TryGet(String name)
        {
            return Name(name);
        }
		
        /// <summary>
        /// Gets specific member from collection.
        /// </summary>
        /// <param name="membername">Field name of member to look for.</param>
        /// <returns>Member if found, null if not.</returns>
		private ModelDocumentationExcel Name(String membername)
        {
            // A null name never matches, even an item whose Name is null.
            if (membername == null)
            {
                return null;
            }
            foreach (ModelDocumentationExcel item in this)
            {
                // The match ignores case through ToUpper on both sides. If two definitions differ
                // only in case, the first one in the enumeration wins. Items with a null Name are
                // skipped.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }
            return null; 
            
        }

		#region Overrides

        /// <summary>
        /// Get the Object type descripton for each data object.
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor 
		{
			get
			{
				return ModelDocumentationExcel.ObjectType; 
			}
		}
		
		/// <summary>
		/// Create a new object instance that corresponds to the provided id.
		/// </summary>
		/// <param name="data">The data object from where the object must be instantiated.</param>
		/// <param name="loadingType">Loading type for the object that needs to be created.</param>
		/// <returns>New object instance that corresponds to the provided id. Null if no instance can be created.</returns>
		internal override ModelDocumentationExcel CreateMember(ArrayList data, DataLoadingType loadingType) 
		{
			// The id is rebuilt from the text at the Id slot of the raw row.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			ModelDocumentationExcel newMember = this.Repository.Factory.CreateModelDocumentationExcel(id); 
			// Data is loaded only when the factory returns an object that is not yet valid; an
			// object that is already valid keeps its state.
			if (newMember != null && !newMember.IsValid)
			{
				newMember.InitObjectData(data, loadingType);
			}
			return newMember;
		}
		
		#endregion Overrides
		
        /// <summary>
		/// Create and initialize a new instance of a data object.
        /// A uniqueId will be generated for this new object.
        /// </summary>
        /// <returns>New <see cref="ModelDocumentationExcel"/> object.</returns>		
		public ModelDocumentationExcel Add()
		{
			// Makes a fresh id for each call.
			return this.Add(ObjectId.NewId()); 
		}
		
		/// <summary>
		/// Create and initialize a new instance of a new data object.
		/// </summary>
		/// <param name="id">The unique ID of the object to be created.</param>
        /// <returns>New <see cref="ModelDocumentationExcel"/> object instance.</returns>
		public ModelDocumentationExcel Add(ObjectId id)
		{
			ModelDocumentationExcel result = null;
			
			// A read-only collection, such as one made by CreateFilteredView, throws instead of
			// adding.
			if (!IsReadOnly)
			{
				ModelDocumentationExcel newMember = this.Repository.Factory.CreateModelDocumentationExcel(id); 
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitNewObject();
                    // The new definition is tied to the collection's parent, so ParentObject must
                    // not be null here; the collection built in GetOrSelect has no parent.
                    newMember.IDModel = this.ParentObject.Id;
					AddMemberToCollection(newMember);
					result = newMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.GetType(), ContentTypeDescriptor);
			}
			return result; 			
		}

		/// <summary>
		/// Handles the 'ObjectInserted' notification for this collection.
		/// </summary>
		/// <param name="notification">The data notification object.</param>
		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// While a refresh is pending the notification is ignored, since the reload will bring
			// in the new object.
			if (!IsReadOnly
					&& !IsRefreshRequested
			)
			{
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
	        	ModelDocumentationExcel newMember = this.Repository.Factory.CreateModelDocumentationExcel(id); 
	        	// An object that is already valid is not loaded again or added twice.
	        	if (newMember != null && !newMember.IsValid)
	        	{
	        		newMember.InitObjectData(notification);
					AddMemberToCollection(newMember);
	        	}
			}
		}

		#region View Factory

        /// <summary>
		/// Gets the ViewFactory to Create Filtered View of Current Collection.
        /// </summary>
        public ModelDocumentationExcelsViewFactory ViewFactory
        {
            get { return new ModelDocumentationExcelsViewFactory(this); }
        }

        /// <summary>
        /// Custom view factory class which creates the Filtered View.
        /// </summary>
        public sealed class ModelDocumentationExcelsViewFactory : CollectionViewFactory<ModelDocumentationExcels, ModelDocumentationExcel>
        {
            #region Constructor Declaration

            /// <summary>
            /// Initializes a new instance of the <see cref="ModelDocumentationExcelsViewFactory"/> class.
            /// </summary>
            /// <param name="collection">The collection.</param>
            internal ModelDocumentationExcelsViewFactory(ModelDocumentationExcels collection)
                : base(collection)
            {
            }

            #endregion
            
            /// <summary>
            /// Creates a filtered view of the models based on given predicate.
            /// </summary>
            /// <param name="filter">Selection filter for the new view.</param>
            /// <returns>The ModelDocumentationExcels object as the result of the filter.</returns>
            public ModelDocumentationExcels CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                // The view is created without a parent. It takes its source from
                // Init(this.Collection), adds the filter text as a custom filter and becomes
                // read-only, so Add on it throws.
                ModelDocumentationExcels filteredView = this.Collection.Repository.Factory.CreateModelDocumentationExcels(null, true);
                if (filteredView != null)
                {
                    filteredView.Init(this.Collection);
                    filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredView.IsReadOnly = true;
                }
                return filteredView;
            }            
        }

		#endregion
    }
}
