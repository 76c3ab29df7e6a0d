using System;
using System.Collections;
using System.Linq;

using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Serialization;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
    #region Collection data: ApplicationParticipationChanges

	/// <summary>
	/// Collection of ApplicationParticipationChange instances.
	/// </summary>
	public class ApplicationParticipationChanges : DataCollectionBase<ApplicationParticipationChange>
    {
        /// <summary>
        /// Get existing or select new instance.
        /// </summary>
        /// <param name="repository">Repository to work with</param>
        /// <param name="id">Identification of instance</param>
        /// <param name="checkTypeConsistency">Verify that information of provided id corresponds to class type.</param>
        /// <returns>Object instance or null.</returns>
        internal static ApplicationParticipationChange GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // Null or empty ids return null without touching the cache or the server.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationParticipationChange result;
                // Cache visibility depends on the repository user tied to this repository's
                // registration.
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cache hit skips the server round trip. checkTypeConsistency is passed through
                // so that an id of another type is not returned as this type.
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                // On a cache miss, a temporary parentless collection is built and initialised from
                // the id to fetch the single object.
                var factoryResult = repository.Factory.CreateApplicationParticipationChanges(null, true);

                // The factory may return null, and then the method returns null instead of
                // throwing.
                if (factoryResult != null)
                {
                    factoryResult.Init(id);
                    return factoryResult.GetOnlyOne();
                }
            }

            return null;
        }

        #region Object construction

		protected internal ApplicationParticipationChanges(DataObjectBase parent)
            : base(parent) {}

		#endregion

		#region Internal Data Collection functionalities
		
		/// <summary>
		/// Gets collection object type.
		/// </summary>
		/// <returns>Collection object type.</returns>
		internal override Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return Common.Metadata.ObjectDescriptors.ApplicationParticipationChange;
		}

        /// <summary>
        /// Create member from data.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="loadingType">Loading type.</param>
        /// <returns>Member object.</returns>
        internal override ApplicationParticipationChange CreateMember(ArrayList data, DataLoadingType loadingType)
        {
			// Row data is positional, so the id is read from the index of the shared Id property.
			var id = new ObjectId(data[Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var result =  this.Repository.Factory.CreateApplicationParticipationChange(id);
		    // InitObjectData runs only on an instance that is not yet valid. A factory instance
		    // that is already valid keeps its current data rather than being overwritten by this
		    // row.
		    if (result != null && !result.IsValid)
            {
                result.InitObjectData(data, loadingType);
            }

            return result;
        }

		/// <summary>
		/// Adds new member to collection.
		/// </summary>
		/// <returns>Reference to newly created member.</returns>
		public ApplicationParticipationChange Add()
        {
            // Convenience overload that creates the member under a freshly generated id.
            return this.Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds new member to collection.
        /// </summary>
        /// <returns>Reference to newly created member.</returns>
        /// <remarks>It doesn't check repository registration */
        /// to be used when you have to create objects out of repository context.</remarks>
		public ApplicationParticipationChange Add(ObjectId id)
        {
            ApplicationParticipationChange result = null;

            // A read-only collection throws instead of returning null, while a factory null or an
            // already-valid instance returns null.
            if (!this.IsReadOnly)
            {
                var newObject = this.Repository.Factory.CreateApplicationParticipationChange(id);
                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitNewObject();
                    // The new member is linked to this collection's parent. This must happen after
                    // InitNewObject so the initialisation does not reset the link.
                    newObject.IDParticipation = this.ParentObject.Id;

                    this.AddMemberToCollection(newObject, true);

                    result = newObject;
                }
            }
            else
            {
				throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return result;
        }

        /// <summary>
        /// Handle server notification that object has been dynamically
        /// created on the server and has to be added to collection.
        /// </summary>
        /// <param name="notification">Object inserted notifcation.</param>
		internal override void OnObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Server inserts are ignored while a refresh is pending, because the refresh will
            // reload the members anyway. They are also ignored on read-only views.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
				// create new instance
                var id = (ObjectId)notification.Data[Common.Metadata.ObjectProperties.IdProperty.Index];
                var result = this.Repository.Factory.CreateApplicationParticipationChange(id);

                // Skipping instances that are already valid avoids adding a member twice when the
                // local object already exists.
                if (result != null && !result.IsValid)
                {
                    result.InitObjectData(notification);

                    this.AddMemberToCollection(result, true);
                }
            }
        }

        #endregion

        #region DataCollection View factory

        /// <summary>
        /// Gets factory that prepares View versions of this DataCollection.
        /// </summary>
        public ApplicationParticipationChangesViewFactory ViewFactory
        {
            // Each read creates a new factory bound to this collection, so do not cache it
            // expecting shared state.
            get { return new ApplicationParticipationChangesViewFactory(this); }
        }

        /// <summary>
        /// Factory that prepares View versions of ApplicationParticipationChanges.
        /// </summary>
        public sealed class ApplicationParticipationChangesViewFactory : CollectionViewFactory<ApplicationParticipationChanges, ApplicationParticipationChange>
        {
            internal ApplicationParticipationChangesViewFactory(ApplicationParticipationChanges collection)
                : base(collection) {}

			/// <summary>
			/// Creates filtered view of data collection.
			/// </summary>
			/// <param name="filter">Filter to be applied to data.</param>
			/// <returns>New instance of DataCollection.</returns>
            public ApplicationParticipationChanges CreateFilteredView(SelectionFilter filter)
            {
				// Throws when filter is null, before any view is created.
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

				var collectionView = this.Collection.Repository.Factory.CreateApplicationParticipationChanges(null, true);

				if (collectionView != null)
				{   
					collectionView.Init(this.Collection);
					// The view keeps the source collection's context and adds the filter as a
					// custom selection string. It is marked read-only, so Add and AddMany on it
					// throw.
					collectionView.SelectionSettings.CustomFilters.Add(filter.ToString());
					collectionView.IsReadOnly = true;
				}
				return collectionView;
            }
        }
        #endregion

		#region DataCollection Bulk operations functionalities

        /// <summary>
        /// Create bulk instance used to insert multiple objects of same data collection type.
        /// </summary>
        /// <returns>Bulk instance for insert.</returns>
        public ApplicationParticipationChangeBulk CreateBulk()
        {
			// 24 is passed as the bulk's property count. The parent id is supplied lazily, so it
			// is read when the bulk needs it rather than when the bulk is created.
			return new ApplicationParticipationChangeBulk(24, () => this.ParentObject.Id);
        }

        /// <summary>
        /// Create objects specified by the bulk instance.
        /// </summary>
		/// <param name="bulk">Bulk instance that specifies objects to create.</param>
        public void AddMany(ApplicationParticipationChangeBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                // The bulk insert runs on the server first. Only then are local members created.
                var insert = this.Repository.BulkFactory.FromBulkCollection(bulk);
                var rows = insert.Execute(this.GetObjectType());

				// Inserted rows that do not belong to this collection are filtered out, so a bulk
				// can hold rows for other parents without polluting this one.
				this.CreateMembers(rows.Where(BelongsToCollection), DataLoadingType.SyncDefault);
            }
			else
			{
				throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}
        }

        #endregion

		#region DataCollection Bulk load functionalities

        /// <summary>
        /// Create load instance used to load multiple objects of same data collection type.
        /// </summary>
        /// <param name="loadingType">Type of loading in this context.</param>
        /// <param name="returnType">Type of result to gather from server.</param>
        /// <returns>Bulk load instance.</returns>
        public IBulkGeneralLoad<ApplicationParticipationChanges> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.SyncDefault, DataReturnType returnType = DataReturnType.Last)
        {
            // General loading produces a separate result via LoadToCollection or loads into this
            // collection via Load.
            return new ApplicationParticipationChangesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Create load instance used to prepare for collection load of multiple objects of same data collection type.
        /// </summary>
        /// <param name="loadingType">Type of loading in this context.</param>
        /// <param name="returnType">Type of result to gather from server.</param>
        /// <returns>Bulk load instance.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.SyncDefault, DataReturnType returnType = DataReturnType.Last)
        {
            // The ForLoading variant is meant to prepare this collection's own load.
            return new ApplicationParticipationChangesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        #region Bulk load factory
        /// <summary>
        /// Bulk loader that uses the collection's selection settings, so any custom filters on a
        /// view also apply to the load.
        /// </summary>
        private sealed class ApplicationParticipationChangesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationParticipationChanges>
        {
            private readonly ApplicationParticipationChanges _collection;

			internal ApplicationParticipationChangesBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationParticipationChanges collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, Common.Metadata.ObjectDescriptors.ApplicationParticipationChange, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            public override void Load()
            {
				// Fills this collection's own bulk-loading access. The final flag is false, which
				// is the only difference from LoadToCollection besides the target.
				LoadBulkData(this._collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.PropertiesOwner, false);
            }

            public ApplicationParticipationChanges LoadToCollection()
            {
				// Loads into a new parentless collection, which leaves this collection's members
				// unchanged.
				var collection = this.Repository.Factory.CreateApplicationParticipationChanges(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ApplicationParticipationChange.PropertiesOwner, true);
				return collection;
            }
        }
        #endregion
    }

    #endregion
}
