using System;
using System.Collections;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection class for type ProjectContentConnectionSetting.
	/// </summary>
    public class ProjectContentConnectionSettings : DataCollectionBase<ProjectContentConnectionSetting>
    {
        #region General members

        /// <summary>
        /// Returns a member with a specific id if the visibility check was successful or the member is in the cache;
        /// if the member is neither in the cache nor is visible to the current user then null is returned. 
        /// This static function also checks the consistency when obtaining a member from the cache; it will return null 
        /// if the member has a different type then expected. The exception to this behavior is the case 
        /// when the parameter "checkTypeConsistency" is set to be false explicitly.
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <param name="id">The ID of the wanted member.</param>
        /// <param name="checkTypeConsistency">Check the type consistency of the object when the object is obtained from the cache.</param>
        /// <returns>The member with the given id.</returns>
        internal static ProjectContentConnectionSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // An empty or null id returns null before any cache or database access.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectContentConnectionSetting item;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // A cached instance visible to the current user is returned directly; a type
                // mismatch yields null unless the check is turned off.
                if (repository.Cache.GetObjectIfVisible<ProjectContentConnectionSetting>(user, id, out item, checkTypeConsistency))
                    return item;

                // On a cache miss a detached collection is filled with just this id; GetOnlyOne
                // gives null if nothing visible is found.
                var items = repository.Factory.CreateProjectContentConnectionSettings(null, true);
                if (items != null)
                {
                    items.Init(id);
                    return items.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectContentConnectionSettings"/> class.
		/// </summary>
		/// <param name="parent">The parent object of this collection.</param>
		protected internal ProjectContentConnectionSettings(DataObjectBase parent) : base(parent) { }
		

        /// <summary>
        /// Gets the object type of this collection's members.
        /// </summary>
        /// <returns>ObjectType of this collection's members.</returns>
		internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectContentConnectionSetting;
        }

        /// <summary>
        /// Creates a new data object.
        /// </summary>
        /// <param name="data">The raw data from which a new data object should be created.</param>
        /// <param name="loadingType">Indicates how the member is loaded.</param>
        /// <returns>The newly created ProjectContentConnectionSetting object.</returns>
		internal override ProjectContentConnectionSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
        	// The id is taken from the raw row's id column and rebuilt from its string form.
        	var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
        	var dataObject = Repository.Factory.CreateProjectContentConnectionSetting(id);
			// An object the factory already holds as valid keeps its existing data.
			if (dataObject != null && !dataObject.IsValid)
			{
				dataObject.InitObjectData(data, loadingType);
			}
			return dataObject;
        }

        /// <summary>
        /// Adds a new ProjectContentConnectionSetting object to this collection. 
		/// A new unique id is used as the ID of the member.
        /// </summary>
        /// <returns>The new added option.</returns>
        public ProjectContentConnectionSetting Add()
        {
            var id = ObjectId.NewId();
        	return Add(id);
        }

        /// <summary>
        /// Adds a new ProjectContentConnectionSetting object to this collection. 
		/// The specified id (which should be unique and not already used) is used as ID of the member.
        /// </summary>
        /// <param name="id">The ID of the new member</param>
        /// <returns>The new added option.</returns>
        public ProjectContentConnectionSetting Add(ObjectId id)
        {
			ProjectContentConnectionSetting newMember = null;
			
			// Adding to a read-only collection throws instead of returning null.
			if (!IsReadOnly)
			{
				// create and initialize a new object
				var dataObject = Repository.Factory.CreateProjectContentConnectionSetting(id);
				// An id that already maps to a valid object adds nothing and returns null.
				if (dataObject != null && !dataObject.IsValid)
				{
					dataObject.InitNewObject();
					// set the reverse navigation property for the connected parent object
					if (ParentObject is ProjectContentConnection)
						dataObject.ProjectContentConnection = ParentObject as ProjectContentConnection;
					
					AddMemberToCollection(dataObject, true);
					newMember = dataObject;
				}
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			
			return newMember;
        }

		/// <summary>
        /// This methods handles insertion of new member's id coming from the server. This member was created by someone else 
		/// and should be added to the view of this collection on a client who is bound to this collection.
        /// </summary>
        /// <param name="notification">The notification which has the data for the new member.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
        	// Server inserts are skipped for read-only views and while a refresh is pending.
        	if (!IsReadOnly && !IsRefreshRequested)
			{
 				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var dataObject = Repository.Factory.CreateProjectContentConnectionSetting(id);
        		if (dataObject != null && !dataObject.IsValid)
        		{
          			dataObject.InitObjectData(notification);
        			AddMemberToCollection(dataObject, true);
        		}
			}
        }

		/// <summary>
		/// Creates a new instance of <see cref="ProjectContentConnectionSettingsViewFactory"/> for this collection.
		/// </summary>
		public ProjectContentConnectionSettingsViewFactory ViewFactory
		{
			get { return new ProjectContentConnectionSettingsViewFactory(this); }
		}

		/// <summary>
		/// Creates a new bulk for adding many members to this collection.
		/// </summary>
		/// <returns>The new bulk whose members get this collection's parent as their parent.</returns>
		public ProjectContentConnectionSettingBulk CreateBulk()
		{
			// The parent id is read lazily when the bulk assigns parents to its members.
			return new ProjectContentConnectionSettingBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Adds all members of the given bulk to this collection.
		/// </summary>
		/// <param name="bulk">The bulk with the new members.</param>
		public void AddMany(ProjectContentConnectionSettingBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var rows = generalBulk.Execute(GetObjectType());
				// Bulk rows that do not belong to this collection's parent are dropped.
				CreateMembers(rows.Where(BelongsToCollection), default(DataLoadingType));
				return;
			}
			throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
		}

		/// <summary>
		/// Creates a bulk load for this collection.
		/// </summary>
		/// <param name="loadingType">Indicates how the members are loaded.</param>
		/// <param name="returnType">Indicates which data is returned.</param>
		/// <returns>The new bulk load.</returns>
		public IBulkGeneralLoad<ProjectContentConnectionSettings> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.All)
		{
			return new ProjectContentConnectionSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates a bulk load which loads the members into this collection.
		/// </summary>
		/// <param name="loadingType">Indicates how the members are loaded.</param>
		/// <param name="returnType">Indicates which data is returned.</param>
		/// <returns>The new bulk load.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.All)
		{
			return new ProjectContentConnectionSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Factory for views on a ProjectContentConnectionSettings collection.
		/// </summary>
		public sealed class ProjectContentConnectionSettingsViewFactory : CollectionViewFactory<ProjectContentConnectionSettings, ProjectContentConnectionSetting>
		{
			internal ProjectContentConnectionSettingsViewFactory(ProjectContentConnectionSettings collection) : base(collection) { }

			/// <summary>
			/// Creates a read-only view of the collection restricted by the given filter.
			/// </summary>
			/// <param name="filter">The selection filter.</param>
			/// <returns>The filtered view.</returns>
			public ProjectContentConnectionSettings CreateFilteredView(SelectionFilter filter)
			{
				// The filter is turned into text, so null is rejected before the view is built.
				ArgumentValidator.IsNotNull("filter", filter, null);
				var view = Collection.Repository.Factory.CreateProjectContentConnectionSettings(null, true);
				if (view != null)
				{
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// The view becomes read-only after setup, blocking all later additions.
					view.IsReadOnly = true;
				}
				return view;
			}
		}

		private sealed class ProjectContentConnectionSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectContentConnectionSettings>, IBulkGeneralLoad
		{
			private readonly ProjectContentConnectionSettings _collection;

			internal ProjectContentConnectionSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectContentConnectionSettings collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectContentConnectionSetting, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				ObjectDescriptor descriptor = ObjectDescriptors.ProjectContentConnectionSetting;
				// Data goes into this collection; LoadToCollection instead fills a new one.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, descriptor.PropertiesOwner, false);
			}

			public ProjectContentConnectionSettings LoadToCollection()
			{
				var collection = Repository.Factory.CreateProjectContentConnectionSettings(null, true);
				ObjectDescriptor descriptor = ObjectDescriptors.ProjectContentConnectionSetting;
				LoadBulkData(collection.BulkLoadingCollectionAccess, descriptor.PropertiesOwner, true);
				return collection;
			}
		}
	}
}
