using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings" /> represents collection of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> objects.
	/// </summary>
	/// <remarks>
	/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings" /> represents collection of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> objects.
	/// </remarks>
	public class ApplicationBookingStoreUserSettings : DataCollectionBase<ApplicationBookingStoreUserSetting>
	{
		/// <summary>
/// Gets an instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> class from the cache if exists,
        /// otherwise selects and gets an instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> from repository.
/// </summary>
/// <param name="repository">Repository client object</param>
/// <param name="id">An identifier of the object.</param>
/// <param name="checkTypeConsistency">True to check consistency whether object has accurate type from the cache, otherwise false.</param>
/// <returns>
/// An instance of the object in the collection
/// </returns>
		internal static ApplicationBookingStoreUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id skips the cache and the repository and returns null.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationBookingStoreUserSetting applicationbookingstoreusersetting;
				// The cache is queried per repository user of this registration, so invisible
				// objects are not returned from it.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible<ApplicationBookingStoreUserSetting>(user, id, out applicationbookingstoreusersetting, checkTypeConsistency))
				{
					return applicationbookingstoreusersetting;
				}
				// On a miss a parentless temporary collection runs the selection by id and is then
				// discarded.
				ApplicationBookingStoreUserSettings applicationbookingstoreusersettings = repository.Factory.CreateApplicationBookingStoreUserSettings(null, true);
				if (applicationbookingstoreusersettings != null)
				{
					applicationbookingstoreusersettings.Init(id);
					return applicationbookingstoreusersettings.GetOnlyOne();
				}
			}
			return null;
		}

		/// <summary>
		/// Constructor of the <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings" /> class.
		/// </summary>
		protected internal ApplicationBookingStoreUserSettings(DataObjectBase parent)
			: base(parent)
		{
		}

		/// <summary>
/// Returns the type of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> the collection is of.
/// </summary>
/// <returns>
/// The type of the objects the collection is consisted of.
/// </returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationBookingStoreUserSetting;
		}

		/// <summary>
/// Creates a new instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> in the collection.
/// </summary>
/// <param name="data">Data to use when creating an instance.</param>
/// <param name="loadingType">Specifies whether data is from database or was created on client in this session.</param>
/// <returns>
/// A new instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" />.
/// </returns>
		internal override ApplicationBookingStoreUserSetting CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from its text form of the raw id column.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ApplicationBookingStoreUserSetting member = Repository.Factory.CreateApplicationBookingStoreUserSetting(id);
			// An instance that is already valid keeps its data; this row is not applied to it.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}
			return member;
		}

		/// <summary>
/// Adds the specified <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> in the collection.
/// </summary>
/// <returns>
/// An instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> that is added to the collection.
/// </returns>
/// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
/// Thrown when <see cref="P:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings.IsReadOnly" /> is true.
/// </exception>
		public ApplicationBookingStoreUserSetting Add()
		{
			// Each call gets a new id, so members never collide with each other.
			return Add(ObjectId.NewId());
		}

		/// <summary>
/// Adds the specified <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> in the collection.
/// </summary>
/// <param name="id">ID or instance that should be added to the collection.</param>
/// <returns>
/// An instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> that is added to the collection.
/// </returns>
/// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
/// Thrown when <see cref="P:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings.IsReadOnly" /> is true.
/// </exception>
		public ApplicationBookingStoreUserSetting Add(ObjectId id)
		{
			ApplicationBookingStoreUserSetting member = null;
			if (!IsReadOnly)
			{
				ApplicationBookingStoreUserSetting newmember = Repository.Factory.CreateApplicationBookingStoreUserSetting(id);
				// A null or already valid instance adds nothing and returns null without an
				// exception.
				if (newmember != null && !newmember.IsValid)
				{
					newmember.InitNewObject();
					// The parent id is written unconditionally, so this collection must have a
					// parent object; the setter also applies the parent change before the member
					// joins.
					newmember.IDProjectOrModel = this.ParentObject.Id;

					AddMemberToCollection(newmember, true);

					member = newmember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return member;
		}

		/// <summary>
/// Handles the <see cref="E:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting.ObjectAddedNotification" /> event of the single member of the collection.
/// </summary>
/// <param name="notification">Notification data containing information about added object.</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections pending refresh ignore insert notifications to avoid
			// duplicates after reload.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// The id must already be an ObjectId in the notification data; it is cast, not
				// parsed.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ApplicationBookingStoreUserSetting member = Repository.Factory.CreateApplicationBookingStoreUserSetting(id);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}

		/// <summary>
/// Gets the factory usable for building child collection views.
/// </summary>
/// <value>
/// An instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings.ApplicationBookingStoreUserSettingsViewFactory" /> initialized for this collection.
/// </value>
		public ApplicationBookingStoreUserSettings.ApplicationBookingStoreUserSettingsViewFactory ViewFactory
		{
			get
			{
				return new ApplicationBookingStoreUserSettings.ApplicationBookingStoreUserSettingsViewFactory(this);
			}
		}

		/// <summary>
/// Creates new bulk appending data to this collection.
/// </summary>
/// <returns>
/// An instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettingBulk" /> bulk.
/// </returns>
		public ApplicationBookingStoreUserSettingBulk CreateBulk()
		{
			// The parent id is fetched through the delegate when the bulk needs it.
			return new ApplicationBookingStoreUserSettingBulk(1, () => this.ParentObject.Id);
		}

		/// <summary>
/// Adds bulk of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSetting" /> data to this collection.
/// </summary>
/// <param name="bulk">Collection as a bulk containing various amount of data.</param>
/// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
/// Thrown when <see cref="P:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings.IsReadOnly" /> is true.
/// </exception>
		public void AddMany(ApplicationBookingStoreUserSettingBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk b = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> executedResult = b.Execute(GetObjectType());
				// Rows not belonging to this collection are skipped when members are created from
				// the executed bulk.
				CreateMembers(executedResult.Where(BelongsToCollection), DataLoadingType.FromDB);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		/// <summary>
/// Creates a new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad`1" /> implementation suitable for loading the collection.
/// </summary>
/// <param name="loadingType">
/// Specifies the type of data being loaded into collection.
/// </param>
/// <param name="returnType">
/// Specifies the type of data being returned from the operation.
/// </param>
/// <returns>New instance of appropriate bulk factory.</returns>
		public IBulkGeneralLoad<ApplicationBookingStoreUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FromDB, DataReturnType returnType = DataReturnType.NoReturn)
		{
			return new ApplicationBookingStoreUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
/// Creates a new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad" /> implementation suitable for loading the collection.
/// </summary>
/// <param name="loadingType">
/// Specifies the type of data being loaded into collection.
/// </param>
/// <param name="returnType">
/// Specifies the type of data being returned from the operation.
/// </param>
/// <returns>New instance of appropriate bulk factory.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.FromDB, DataReturnType returnType = DataReturnType.NoReturn)
		{
			return new ApplicationBookingStoreUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
/// Provides the factory for creating views of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings" />.
		/// </summary>
		public sealed class ApplicationBookingStoreUserSettingsViewFactory : CollectionViewFactory<ApplicationBookingStoreUserSettings, ApplicationBookingStoreUserSetting>
		{
			internal ApplicationBookingStoreUserSettingsViewFactory(ApplicationBookingStoreUserSettings collection)
				: base(collection)
			{
			}

			/// <summary>
/// Creates a new view of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings" /> with the specified filter.
/// </summary>
/// <param name="filter">Filter for specified collection type, its members or properties.</param>
/// <returns>The new instance of collection view of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings" /> or null if errors occurs.</returns>
			public ApplicationBookingStoreUserSettings CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected before any view is built.
				ArgumentValidator.IsNotNull("filter", filter);

				ApplicationBookingStoreUserSettings view = Collection.Repository.Factory.CreateApplicationBookingStoreUserSettings(null, true);
				if (view != null)
				{
					// The view copies the source collection's setup first, then the filter narrows
					// it.
					view.Init(this.Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Views are read-only, so adds throw and notifications are ignored.
					view.IsReadOnly = true;
				}
				return view;
			}
		}

		/// <summary>
		/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings.ApplicationBookingStoreUserSettingsBulkLoadFactory" /> class represents a bulk factory for loading entities into <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings" /> collection.
		/// </summary>
		/// <remarks>
		/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings.ApplicationBookingStoreUserSettingsBulkLoadFactory" /> class represents a bulk factory for loading entities into <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettings" /> collection.
		/// </remarks>
		private sealed class ApplicationBookingStoreUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStoreUserSettings>
		{
			private readonly ApplicationBookingStoreUserSettings _collection;
			
			internal ApplicationBookingStoreUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStoreUserSettings collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingStoreUserSetting, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Load fills this collection in place, while LoadToCollection fills and returns a
				// new parentless one; the boolean tells LoadBulkData which case it is.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreUserSetting.PropertiesOwner, false);
			}

			public ApplicationBookingStoreUserSettings LoadToCollection()
			{
				ApplicationBookingStoreUserSettings c = Repository.Factory.CreateApplicationBookingStoreUserSettings(null, true);
				LoadBulkData(c.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreUserSetting.PropertiesOwner, true);
				return c;
			}
		}
	}
}
