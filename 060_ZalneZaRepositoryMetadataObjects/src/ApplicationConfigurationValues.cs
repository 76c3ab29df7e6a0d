namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using System.Linq;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using Bulk;
    using View;

    /// <summary>
    /// Composite object of type ApplicationConfigurationValue, that represent all its members as a collection
    /// </summary>
	public class ApplicationConfigurationValues : DataCollectionBase<ApplicationConfigurationValue>
	{
		/// <summary>
		/// Gets or selects the ApplicationConfigurationValue with the specified id.
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="id">The id.</param>
		/// <param name="checkTypeConsistency">if set to <c>true</c> [check type consistency].</param>
		/// <returns>Fully loaded ApplicationConfigurationValue, if exists, otherwise <c>null</c></returns>
		internal static ApplicationConfigurationValue GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
			// An empty or null id never reaches the cache or the store, so the method returns null
			// without any lookup.
			if(ZalneZa.Common.ObjectId.IsNullOrEmpty(id) == false)
			{
                // Cache visibility is decided per repository user, so the user is resolved from
                // the registration before the lookup.
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                ApplicationConfigurationValue existingObject;
                // A cached object visible to this user is returned directly, which avoids a round
                // trip to build and load a collection.
                if(repository.Cache.GetObjectIfVisible(user, id, out existingObject, checkTypeConsistency) == true)
				{
					return existingObject;
				}

				var collection = repository.Factory.CreateApplicationConfigurationValues(null, true);
				if(collection != null)
				{
					// The new collection is initialized to select only the object with this id, so
					// at most one member is expected.
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}

			return null;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationConfigurationValues" /> class.
		/// </summary>
		/// <param name="parent">Parent data object.</param>
		protected internal ApplicationConfigurationValues(DataObjectBase parent) : base(parent)
		{}

		/// <summary>
		/// Optimized indexer for direct member access, which throws an exception when the member does not exist
		/// </summary>
		/// <param name="memberName">The name of the object that is member of the collection.</param>
		/// <exception cref="ZalneZa.Repository.Common.Exceptions.RepositoryException">
		/// Occurs when collection does not contain an object with the specified name.
		/// </exception>
        public ApplicationConfigurationValue this[string memberName]
        {
            get
            {
                var member = Name(memberName);
                // A missing name yields null unless the repository is configured to make the
                // indexer throw; callers must handle both outcomes.
                if (member == null && Repository.IndexerThrowsException == true)
                {
                    throw new Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }

                return member;
            }
        }
        
		/// <summary>
		/// Check if the collection has an object with the specified name
		/// </summary>
		/// <param name="name">The name of the object that is member of the collection.</param>
		/// <returns><c>true</c> if the object is a member of the collection.</returns>
        public bool ContainsName(string name)
        {
            // This uses the same case-insensitive match as the indexer, so "abc" and "ABC" count
            // as the same name.
            return Name(name) != null;
        }
        
		/// <summary>
		/// Trying to get a member of collection with the specified name
		/// </summary>
		/// <param name="name">The name of the object that is member of the collection.</param>
		/// <param name="item">The out parameter that contains the result if the item is found.</param>
		/// <returns><c>true</c> if the object is a member of the collection, otherwise <c>false</c>.</returns>
        public bool TryGet(string name, out ApplicationConfigurationValue item)
        {
            // The out value is null whenever this returns false, because it holds the lookup
            // result in both cases.
            item = Name(name);
            return item != null;
        }

		/// <summary>
		/// Trying to get a member of collection with the specified name
		/// </summary>
		/// <param name="name">The name of the object that is member of the collection.</param>
		/// <returns>The ApplicationConfigurationValue member of the collection or <c>null</c> ,if the object is not found.</returns>
        public ApplicationConfigurationValue TryGet(string name)
        {
            return this.Name(name);
        }

		/// <summary>
		/// Gets the ApplicationConfigurationValue member with the before mentioned public key.
		/// </summary>
		/// <param name="membername">The public key of the object that is member of the collection.</param>
		/// <returns></returns>
		private ApplicationConfigurationValue Name(string membername)
		{
			// A null name matches nothing and is never compared, which avoids calling ToUpper on
			// null.
			if(membername == null)
			{
				return null;
			}

			// This is a linear scan that returns the first match, so if two members differ only in
			// letter case, only the earlier one is ever found by name.
			foreach(ApplicationConfigurationValue t in this)
			{
				// Both sides are upper-cased with the current culture before comparison; null
				// members and members without a name are skipped.
				if(t != null && t.Name != null && t.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the static object type of the ApplicationConfigurationValue data object.
		/// </summary>
		/// <returns></returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationConfigurationValue;
		}
		
		/// <summary>
		/// Create new ApplicationConfigurationValue and add it to the collection
		/// </summary>
		/// <param name="data">The object data</param>
		/// <param name="loadingType">The loading type.</param>
		/// <returns></returns>
		internal override ApplicationConfigurationValue CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is read from the id property slot of the raw row and rebuilt from its string
			// form, so that slot must be present and non-null.
			ZalneZa.Common.ObjectId objectID = new ZalneZa.Common.ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var item = Repository.Factory.CreateApplicationConfigurationValue(objectID);

			// The row data is applied only when the factory returns an object that is not yet
			// valid; an already valid instance keeps its state and is returned unchanged.
			if(item != null && item.IsValid == false)
			{
				item.InitObjectData(data, loadingType);
			}

			return item;
		}

		/// <summary>
		/// Creates and adds a new ApplicationConfigurationValue object to the collection.
		/// </summary>
		/// <returns>New ApplicationConfigurationValue object</returns>
		/// <exception cref="ZalneZa.Repository.Common.Exceptions.RepositoryException">
		/// Occurs when collection is read-only or persistent.
		/// </exception>	
        public ApplicationConfigurationValue Add()
		{
			// A fresh id is generated here, so each call creates a distinct new member.
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary>
		/// Creates and adds a new ApplicationConfigurationValue object to the collection.
		/// </summary>
		/// <param name="id">The data object's GUID</param>
		/// <returns>New ApplicationConfigurationValue object</returns>
		/// <exception cref="ZalneZa.Repository.Common.Exceptions.RepositoryException">
		/// Occurs when collection is read-only or persistent.
		/// </exception>	
        public ApplicationConfigurationValue Add(ZalneZa.Common.ObjectId id)
		{
			// This stays null when the factory returns nothing or an already valid object, so the
			// method can return null without throwing.
			ApplicationConfigurationValue newObject = null;

			if(IsReadOnly == false)
			{
				ApplicationConfigurationValue item = Repository.Factory.CreateApplicationConfigurationValue(id);
				// Only an object that is not yet valid is initialized as new, which prevents
				// resetting an existing object that has the same id.
				if(item != null && item.IsValid == false)
				{
					item.InitNewObject();
                    // The new value is bound to the project that owns this collection through the
                    // parent object's id.
                    item.IDProject = ParentObject.Id;
					AddMemberToCollection(item, true);
					newObject = item;
				}
			}
			else
			{
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return newObject;
		}

		/// <summary>
		/// Handler which creates new ApplicationConfigurationValue when notified about object addition to the cache
		/// </summary>
		/// <param name="notification">The notification describing the newly added child object.</param>
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Notifications are ignored for read-only views and while a refresh is pending, so
			// that members are not added twice or added to a filtered view.
			if(IsReadOnly == false && IsRefreshRequested == false)
			{
				// Here the id slot is cast directly to ObjectId, unlike CreateMember, which parses
				// it from a string.
				var objectId = (ZalneZa.Common.ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];

				var item = Repository.Factory.CreateApplicationConfigurationValue(objectId);
				// An object that is already valid, for example one this collection has just added
				// itself, is not initialized again from the notification.
				if(item != null && item.IsValid == false)
				{
					item.InitObjectData(notification);
					AddMemberToCollection(item, true);
				}
			}
		}

        #region Views
        /// <summary>
        /// ApplicationConfigurationValue View Factory
        /// </summary>
        public sealed class ApplicationConfigurationValuesViewFactory : CollectionViewFactory<ApplicationConfigurationValues, ApplicationConfigurationValue>
        {
            internal ApplicationConfigurationValuesViewFactory(ApplicationConfigurationValues collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a filtered readonly ApplicationConfigurationValues collection.
            /// </summary>
            /// <param name="filter">The selection filter.</param>
            /// <returns></returns>
            public ApplicationConfigurationValues CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
            {
                // A null filter throws here, before any collection is created.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                var collection = Collection.Repository.Factory.CreateApplicationConfigurationValues(null, true);
                if (collection != null)
                {
                    // The view is initialized from the source collection, gets the filter appended
                    // as a custom filter string, and is then locked read-only so that Add and
                    // AddMany throw on it.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }

        /// <summary>
        /// Gets a new factory for building different views of the collection members.
        /// <para/>
        /// Not allowed for newly created collections.
        /// </summary>
        /// <exception cref="ZalneZa.Repository.Common.Exceptions.RepositoryException">
        /// Occurs when collection is not loaded completelly.
        /// </exception>	
        public ApplicationConfigurationValuesViewFactory ViewFactory
        {
            get
            {
                // A new factory is created on each access and it keeps no state of its own.
                return new ApplicationConfigurationValuesViewFactory(this);
            }
        }
        #endregion

        #region Bulk
        /// <summary>
        /// Creates the bulk data container optimized for collection insert operation.
        /// </summary>
        /// <returns>BulkCollection object</returns>
        public ApplicationConfigurationValueBulk CreateBulk()
        {
            // The parent id is read lazily through the delegate when the bulk runs, so a parent
            // whose id changes before execution is still captured correctly; 1 is the parent slot
            // index passed to the bulk.
            return new ApplicationConfigurationValueBulk(1, () => { return ParentObject.Id; });
        }

		/// <summary>
		/// Creates all bulk objects in the single bulk operation.
		/// </summary>
		/// <param name="bulk">The bulk.</param>
		/// <exception cref="ZalneZa.Repository.Common.Metadata.Exceptions.CollectionIsReadOnlyException">
		/// ApplicationConfigurationValues collection is read-only.
		/// </exception>
        public void AddMany(ApplicationConfigurationValueBulk bulk)
        {
            if (this.IsReadOnly == false)
            {
                // All queued bulk items are executed in one operation for this object type.
                var bulkData = Repository.BulkFactory.FromBulkCollection(bulk);
                var returnedObjects = bulkData.Execute(GetObjectType());
                // Only returned objects that belong to this collection become members; other
                // objects created by the same bulk are not added here.
                CreateMembers(returnedObjects.Where(p => BelongsToCollection(p)));
            }
            else
            {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
		#endregion

		#region Bulk Load
        /// <summary>
        /// Creates the general bulk load for loading more instances and/or properties on all object in the collection OR for loading the collection with preselected instances and properties.
        /// <para />
        /// If the loadingType is not specified, the default behavior is ReplaceAll
        /// </summary>
        /// <param name="loadingType">The loading type to override existing members (ReplaceAll) or to ignore existing and load only new members (IgnoreExisting).</param>
        /// <returns>ApplicationConfigurationValues collection.</returns>
        /// <exception cref="ZalneZa.Repository.Common.Metadata.Exceptions.CollectionIsReadOnlyException">
        /// ApplicationConfigurationValues collection is read-only.
        /// </exception>
        /// <exception cref="ZalneZa.Repository.Common.Metadata.Exceptions.RepositoryDataRetrievalExecutionException">
        /// Unable to execute specified data retrieval command.
        /// </exception>
        public IBulkGeneralLoad<ApplicationConfigurationValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.ReplaceAll, DataReturnType returnType = DataReturnType.Ignore)
        {
            // The General load type leaves the current collection untouched when loading through
            // LoadToCollection and fills a new collection instead.
            return new ApplicationConfigurationValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the bulk loading interface for specifying load commands that apply to the current collection only.
        /// <para />
        /// The state of the collection is set to <see cref="ZalneZa.Repository.Common.Metadata.DataObjectState.Loaded"/> to indicate that the collection content has been (at least partially) loaded.
        /// <para />
        /// If the loadingType is not specified, the default behavior is ReplaceAll
        /// </summary>
        /// <param name="loadingType">The loading type to override existing members (ReplaceAll) or to ignore existing and load only new members (IgnoreExisting).</param>
        /// <returns>
        /// Bulk interface for building load commands
        /// </returns>
        /// <exception cref="ZalneZa.Repository.Common.Metadata.Exceptions.CollectionIsReadOnlyException">
        /// ApplicationConfigurationValues collection is read-only.
        /// </exception>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.ReplaceAll, DataReturnType returnType = DataReturnType.Ignore)
        {
            // The ForLoading type fills this collection itself through Load.
            return new ApplicationConfigurationValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// ApplicationConfigurationValue Bulk Load Factory
        /// </summary>
        private sealed class ApplicationConfigurationValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationConfigurationValues>
        {
            private readonly ApplicationConfigurationValues _collection;

            internal ApplicationConfigurationValuesBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationConfigurationValues collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationConfigurationValue, collection.SelectionSettings, loadingType, returnType)
            {
                 _collection = collection;
            }

            public override void Load()
            {
                // The final false argument loads into the existing collection, whereas
                // LoadToCollection passes true for a freshly created one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationConfigurationValue.PropertiesOwner, false);
            }

            public ApplicationConfigurationValues LoadToCollection()
            {
                ApplicationConfigurationValues collection = this.Repository.Factory.CreateApplicationConfigurationValues(null, true);
                // The target here is a new collection from the factory, so the source collection's
                // members are not replaced.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationConfigurationValue.PropertiesOwner, true);

                return collection;
            }
        }

        #endregion
	}
}
