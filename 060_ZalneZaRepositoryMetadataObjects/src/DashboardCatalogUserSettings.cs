/*
 * Manages the collection of dashboard catalog user settings that belong to one parent object.
 * GetOrSelect finds one setting by id, first in the repository cache and then through a
 * single-item query. CreateMember turns raw property rows into members, and OnObjectAdded does the
 * same for insert notifications. Add creates new members whose IDProjectOrModel is the parent's
 * Id. The nested view factory builds read-only filtered copies, and the bulk helpers insert many
 * rows at once or bulk-load members into this collection or into a fresh one. Add and AddMany
 * throw on a read-only collection, and OnObjectAdded ignores notifications then.
 */
using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk; 
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DashboardCatalogUserSettings : DataCollectionBase<DashboardCatalogUserSetting> // Collection
    {
		
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it checks the cache for an object visible
        /// to the current repository user and returns that on a hit. On a miss it builds a
        /// parentless collection, initialises it with the id and returns its single member.
        /// checkTypeConsistency is passed straight to the cache lookup.
        /// </summary>
        internal static DashboardCatalogUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id))
                return null;
            DashboardCatalogUserSetting dashboardCatalogUserSetting;
            // The user is resolved from this repository's registration Id, so the cache check is
            // made for that user.
            var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            if (repository.Cache.GetObjectIfVisible(user, id, out dashboardCatalogUserSetting, checkTypeConsistency))
                return dashboardCatalogUserSetting;
            // If the factory gives no collection, the lookup ends with null rather than an
            // exception.
            var dashboardCatalogUserSettings = repository.Factory.CreateDashboardCatalogUserSettings(null, true);
            if (dashboardCatalogUserSettings == null)
                return null;
            dashboardCatalogUserSettings.Init(id);
            return dashboardCatalogUserSettings.GetOnlyOne();
        }

		#region " Constructors "

        
		/// <summary />
		protected internal DashboardCatalogUserSettings(DataObjectBase parent) : base(parent)
        {
        }

		#endregion

		#region " Overrideable methods & properties "
		
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DashboardCatalogUserSetting;
        }

        /// <summary>
        /// Builds a member from one row of raw values. The Id column is turned into an ObjectId
        /// through its string form, and the factory supplies the object. The row is applied only
        /// when that object is not yet valid, so an object that already holds data keeps it. The
        /// result is null if the factory returns none.
        /// </summary>
        internal override DashboardCatalogUserSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var idDataObject = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var dataObject = Repository.Factory.CreateDashboardCatalogUserSetting(idDataObject);
        
            if (dataObject != null && !dataObject.IsValid)
                dataObject.InitObjectData(data, loadingType);
            return dataObject;
        }

        /// <summary>
        /// Adds a new member to the collection.
        /// </summary>
        /// <returns>New member.</returns>
	    public DashboardCatalogUserSetting Add()
	    {
	        // Each call generates a fresh ObjectId, so two calls give two distinct members.
	        return Add(ObjectId.NewId());
	    }

        /// <summary>
        /// Adds a new member with the given ID to the collection.
        /// </summary>
        /// <param name="id">ID of new object.</param>
        /// <returns>New member.</returns>
        public DashboardCatalogUserSetting Add(ObjectId id)
        {
            // Stays null when the factory returns nothing or returns an object that is already
            // valid, so callers must handle a null result.
            DashboardCatalogUserSetting freshMember = null;

            if (!IsReadOnly)
            {
                var dataObject = Repository.Factory.CreateDashboardCatalogUserSetting(id);

                // Only an object that is not yet valid is set up as new and added; a valid one
                // returned for this id is left untouched.
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitNewObject();
                    // Going through the IDProjectOrModel setter validates the parent's Id, stores
                    // it and then runs OnObjectParentChanged, which applies the new parent id from
                    // the raw data.
                    dataObject.IDProjectOrModel = ParentObject.Id;
AddMemberToCollection(dataObject, true);

                    freshMember = dataObject;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            
            return freshMember;
        }

        /// <summary>
        /// Does nothing while the collection is read-only or a refresh has been requested.
        /// Otherwise it fills a not-yet-valid object for the notified id from the notification and
        /// adds it. An object that is already valid is not added again.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Unlike CreateMember, this casts the Id directly, so the notification data must
                // already hold an ObjectId at the Id index; any other type throws
                // InvalidCastException.
                var idDataObject = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                
                var dataObject = Repository.Factory.CreateDashboardCatalogUserSetting(idDataObject);
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitObjectData(notification);

                    AddMemberToCollection(dataObject, true);
                }
            }
        }

        #endregion

		#region " Properties "

        /// <summary>
		/// ViewFactory provides access to collection views - collections with a prefilled filter.
		/// </summary>
		public DashboardCatalogUserSettingsViewFactory ViewFactory
		{
			// A new view factory is created on every access; each one refers back to this
			// collection.
			get { return new DashboardCatalogUserSettingsViewFactory(this); }
		}

        /// <summary>
        /// Creates bulk for inserting.
        /// </summary>
        /// <returns>Bulk for insert.</returns>
        public DashboardCatalogUserSettingBulk CreateBulk()
        {
            // The parent Id is wrapped in a lambda, so it is read when the bulk evaluates it, not
            // when CreateBulk runs.
            return new DashboardCatalogUserSettingBulk(1, () => this.ParentObject.Id);
        }

        /// <summary>
        /// Adds members to database in bulk.
        /// </summary>
        /// <param name="bulk">Bulk for collection insert.</param>
        public void AddMany(DashboardCatalogUserSettingBulk bulk)
        {
            if (IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            // The typed bulk is turned into a general bulk and run for this object type. Members
            // are then built, fully loaded, only from result rows that pass BelongsToCollection.
            var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

            var results = generalBulk.Execute(GetObjectType());
            CreateMembers(results.Where(BelongsToCollection), DataLoadingType.Full);
        }

        /// <summary>
        /// Creates instance of object which enables load of data with a bulk.
        /// </summary>
        /// <param name="loadingType">Specifies how to members will be constructed.</param>
        /// <param name="returnType">Specifies values to be returned.</param>
        /// <returns>Instance of load object for bulk loading.</returns>
        public IBulkGeneralLoad<DashboardCatalogUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.AllCollection)
        {
            // Both bulk-load creators return the same nested factory. Only the BulkLoadType
            // differs: General here and ForLoading in CreateBulkForCollectionLoading.
            return new DashboardCatalogUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates instance of object which enables loading of data with a bulk to a new collection.
        /// </summary>
        /// <param name="loadingType">Specifies how to members will be constructed.</param>
        /// <param name="returnType">Specifies values to be returned.</param>
        /// <returns>Instance of load object for bulk loading.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.AllCollection)
        {
            return new DashboardCatalogUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		#region " ViewFactory class "
		public sealed class DashboardCatalogUserSettingsViewFactory : CollectionViewFactory<DashboardCatalogUserSettings, DashboardCatalogUserSetting>
		{
			internal DashboardCatalogUserSettingsViewFactory(DashboardCatalogUserSettings collection) : base(collection)
            {
            }

			/// <summary>
			/// Requires a non-null filter. It builds a separate parentless collection and
			/// initialises it from the source collection. The filter's string form is added as a
			/// custom selection filter, and the view is marked read-only, so Add and AddMany on it
			/// throw. Returns null when the factory gives no collection.
			/// </summary>
			public DashboardCatalogUserSettings CreateFilteredView(SelectionFilter filter)
			{
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                
                var view = Collection.Repository.Factory.CreateDashboardCatalogUserSettings(null, true);
				if (view != null)
				{
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
				}
				return view;
			}
		}
		#endregion

		#region " BulkLoadFactory class "
        /// <summary>
        /// Bulk loader bound to one collection; the base constructor receives that collection's
        /// SelectionSettings as the selection to load.
        /// </summary>
        private sealed class DashboardCatalogUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardCatalogUserSettings>
		{
            private readonly DashboardCatalogUserSettings _collection;
            
            internal DashboardCatalogUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, DashboardCatalogUserSettings collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardCatalogUserSetting, collection.SelectionSettings, loadingType, returnType)
			{
                _collection = collection;
			}
			
			public override void Load()
			{
                // Fills the bound collection through its bulk-loading access.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardCatalogUserSetting.PropertiesOwner);
			}

            public DashboardCatalogUserSettings LoadToCollection()
        	{
                // The target is a fresh parentless collection, separate from _collection; true is
                // passed as the extra argument to LoadBulkData.
                DashboardCatalogUserSettings collection = Repository.Factory.CreateDashboardCatalogUserSettings(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardCatalogUserSetting.PropertiesOwner, true);
                return collection;
        	}

		}
		#endregion

		#endregion

    }
}
