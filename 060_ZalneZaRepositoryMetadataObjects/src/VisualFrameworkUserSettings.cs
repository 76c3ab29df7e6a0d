using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using C = ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of VisualFrameworkUserSetting records belonging to one parent object.
    /// </summary>
    public class VisualFrameworkUserSettings : DataCollectionBase<VisualFrameworkUserSetting>
    {
		// To avoid object tree instantiation.
		internal static VisualFrameworkUserSetting GetOrSelect(Repository repository, C.ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without touching the cache.
			if (!C.ObjectId.IsNullOrEmpty(id))
			{
				VisualFrameworkUserSetting current;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// A cached, visible object is returned first so no query is issued.
				if (repository.Cache.GetObjectIfVisible(user, id, out current, checkTypeConsistency))
					return current;

				var datacol = repository.Factory.CreateVisualFrameworkUserSettings(null, true);
				if (datacol != null)
				{
					// Loads a parentless collection restricted to this id and returns its single
					// member.
					datacol.Init(id);

					return datacol.GetOnlyOne();
				}
			}
			return null;
		}
        protected internal VisualFrameworkUserSettings(DataObjectBase parent)
			: base(parent)
        {
        }

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkUserSetting;
		}

		internal override VisualFrameworkUserSetting CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column is parsed from its string form, so it must be present in the row.
			var objId = new C.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

			var member = Repository.Factory.CreateVisualFrameworkUserSetting(objId);
			// An instance that is already valid is returned as is and not overwritten with the row
			// data.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}
			return member;
		}

		public VisualFrameworkUserSetting Add()
		{
			// Gives the record a freshly generated id.
			return Add(C.ObjectId.NewId());
		}
		public VisualFrameworkUserSetting Add(ZalneZa.Common.ObjectId id)
		{
			VisualFrameworkUserSetting added = null;

			if (!IsReadOnly)
			{
				var member = Repository.Factory.CreateVisualFrameworkUserSetting(id);				
				// When the factory returns an instance that is already valid, nothing is added and
				// the method returns null.
				if (member != null && !member.IsValid)
				{
					member.InitNewObject();
					// Sets the owner to this collection's parent, which also applies ownership
					// through the property setter.
					member.IDProjectOrModel = ParentObject.Id;
					AddMemberToCollection(member, true);
					added = member;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return added;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored for read-only views and while a refresh is pending, since
			// the refresh reloads the members.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// Assumes the id slot of the notification data already holds an ObjectId.
				var newId = (C.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var member = Repository.Factory.CreateVisualFrameworkUserSetting(newId);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}

		/// <summary>
		/// Gets a factory to create views of this collection.
		/// </summary>
		public VisualFrameworkUserSettingsViewFactory ViewFactory
		{
			get
			{
				return new VisualFrameworkUserSettingsViewFactory(this);
			}
		}

		/// <summary>
		/// Class to create views for the view VisualFrameworkUserSettings
		/// </summary>
		#region VISUALFRAMEWORKUSERSETTINGS VIEW FACTORY
		public sealed class VisualFrameworkUserSettingsViewFactory : CollectionViewFactory<VisualFrameworkUserSettings, VisualFrameworkUserSetting>
		{
			internal VisualFrameworkUserSettingsViewFactory(VisualFrameworkUserSettings collection) : base (collection)
			{
			}
			public VisualFrameworkUserSettings CreateFilteredView(SelectionFilter filter)
			{
				// A null filter throws here.
				ArgumentValidator.IsNotNull("filter", filter);

				VisualFrameworkUserSettings view = null;

				view = Collection.Repository.Factory.CreateVisualFrameworkUserSettings(null, true);

				if (view != null)
				{
					// The view copies this collection's selection, adds the filter on top of it
					// and is read-only, so Add on it throws.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}

				return view;
			}
		}
		#endregion VISUALFRAMEWORKUSERSETTINGS VIEW FACTORY

		public VisualFrameworkUserSettingBulk CreateBulk()
		{
			// Every row in the bulk gets this collection's parent id when that id is read.
			return new VisualFrameworkUserSettingBulk(1, () => ParentObject.Id);
		}

		public void AddMany(VisualFrameworkUserSettingBulk bulk)
		{
			if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk); 
                var objectData = generalBulk.Execute(GetObjectType());

                // Only rows that belong to this collection become members; all others are dropped.
                CreateMembers(objectData.Where(BelongsToCollection), DataLoadingType.Local);
            }
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		#region VISUALFRAMEWORKUSERSETTINGS BULK LOAD FACTORY
		private sealed class VisualFrameworkUserSettingsBulkLoadFactory :
			BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkUserSettings>
		{
			private readonly VisualFrameworkUserSettings _collection;

			internal VisualFrameworkUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkUserSettings collection, 
				DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkUserSetting,
				       collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
                // Loads into this collection; the final false is the opposite of the flag
                // LoadToCollection passes.
                LoadBulkData(_collection.BulkLoadingCollectionAccess,
				             ObjectDescriptors.VisualFrameworkUserSetting.PropertiesOwner,
				             false); 
			}

			public VisualFrameworkUserSettings LoadToCollection()
			{
				// Fills a new parentless collection and leaves this one unchanged.
				var result = Repository.Factory.CreateVisualFrameworkUserSettings(null, true); 
                LoadBulkData(result.BulkLoadingCollectionAccess,
				             ObjectDescriptors.VisualFrameworkUserSetting.PropertiesOwner,
				             true); 
				return result;
			}
		}
		#endregion VISUALFRAMEWORKUSERSETTINGS BULK LOAD FACTORY


		#region Bulk Load
        /// <summary>
        /// Creates a bulk factory. The created bulk factory is a proper one for general usage.
        /// </summary>
        /// <param name="loadingType">Loading depth.</param>
        /// <param name="returnType">Data view or complete or secure.</param>
		/// <returns>A <see cref="IBulkGeneralLoad{TCollection}"/> object.</returns>
		public IBulkGeneralLoad<VisualFrameworkUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Local, DataReturnType returnType = DataReturnType.View)
		{
			return new VisualFrameworkUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

        /// <summary>
        /// Creates a simple bulk factory to be used in special conditions and scenarios. 
        /// This function also suppress the track-the-object mechanism inherent to Content-Management-Objects or CMO.
        /// CAUTION: the resulting objects are NOT to be used in ANY change operation against database. This new feature 
        /// is intended to improve performance ONLY when the data is queried for none other purpose than presentation/visualization.
        /// </summary>
        /// <param name="loadingType">Loading depth.</param>
        /// <param name="returnType">Data view or complete or secure.</param>
		/// <returns>A <see cref="IBulkCollectionLoad"/> object.</returns>
		/// <remarks>This function also suppress the track-the-object mechanism inherent to Content-Management-Objects or CMO.
        /// CAUTION: the resulting objects are NOT to be used in ANY change operation against database. This new feature 
        /// is intended to improve performance ONLY when the data is queried for none other purpose than 
        /// presentation/visualization.</remarks>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Local, DataReturnType returnType = DataReturnType.View)
		{
			return new VisualFrameworkUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		#endregion
    }
}
