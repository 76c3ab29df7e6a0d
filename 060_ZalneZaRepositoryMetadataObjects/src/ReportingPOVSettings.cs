using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents collection of ReportingPOVSetting objects.
	/// </summary>
	public class ReportingPOVSettings : DataCollectionBase<ReportingPOVSetting>
	{
		/// <summary>
		/// For internal use.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="id"></param>
		/// <param name="checkTypeConsistency"></param>
		/// <returns></returns>

		internal static ReportingPOVSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id short-circuits to null before any cache or store access.
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			ReportingPOVSetting result;
			// Visibility is checked against the repository user of this registration, not the
			// calling user.
			UserDescriptor repUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
      
			// Cache hit returns without a store round trip; checkTypeConsistency is passed through
			// so a cached object of another type can be rejected.
			if (repository.Cache.GetObjectIfVisible(repUser, id, out result, checkTypeConsistency))
			{
				return result;
			}
       
			// On a cache miss a detached collection is built and initialised by id, so the object
			// is selected from the store.
			ReportingPOVSettings coll = repository.Factory.CreateReportingPOVSettings(null,true);
			if (coll != null)
			{
				coll.Init(id);
				// GetOnlyOne yields the single member selected by the id.
				return coll.GetOnlyOne();
			}
			return null;
		}
		//***********************************************************************************/

		/// <summary>
        /// For internal use only.
		/// </summary>
		/// <param name="parent"></param>
		protected internal ReportingPOVSettings(DataObjectBase parent)
			: base(parent)
		{
			
		}
		//***********************************************************************************/


		/// <summary>
		/// Searches for the member with specified name.
		/// </summary>
		/// <param name="memberName"></param>
		/// <returns></returns>
		public ReportingPOVSetting this[string memberName]
		{
			get
			{
				ReportingPOVSetting member = Name (memberName);				
				// A missing or inaccessible name yields null unless the repository is set to throw
				// from indexers.
				if (member == null && Repository.IndexerThrowsException)
				{
					throw new Exceptions.MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
				}				
				return member;
			}
		}
		//***********************************************************************************/


		/// <summary>
		/// Determines whether the list contains an object with the specified name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool ContainsName(string name)
		{
			return Name (name) != null;
		}
		//***********************************************************************************/

		/// <summary>
		/// Tries to get an object with specified name.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool TryGet(string name, out ReportingPOVSetting item)
		{			
			item = Name(name);
			return item != null;
		}
		//***********************************************************************************/

		/// <summary>
		/// Tries to get an object with specified name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public ReportingPOVSetting TryGet(string name)
		{			
			return Name(name);
		}
		//***********************************************************************************/

		private ReportingPOVSetting Name(string membername)
		{
			// A null name never matches, so a member whose Name is null is never returned.
			if (membername == null)
				return null;
			
			foreach(ReportingPOVSetting item in this)
			{
        // Comparison is case-insensitive through ToUpper with the current culture; the first match
        // wins when several members share a name, and each call scans the whole collection.
        if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
        {
					return item;
				}
			}
			
			return null;
		}


		//***********************************************************************************/

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingPOVSetting;
		}
		//***********************************************************************************/

		internal override ReportingPOVSetting CreateMember(ArrayList data,DataLoadingType loadingType)
		{
			// The id column is read through ToString, so any value whose text form parses as an
			// ObjectId is accepted.
			var id =  new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ReportingPOVSetting member = Repository.Factory.CreateReportingPOVSetting(id);
			// Data is applied only to a member the factory returned as not yet valid; an already
			// valid instance keeps its current data.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}
			return member;
		}
		//***********************************************************************************/
		/// <summary>
		/// Adds new object to the collection.
		/// </summary>
		/// <returns></returns>
		public ReportingPOVSetting Add()
		{
			return Add(ObjectId.NewId());
		}
		//***********************************************************************************/
		/// <summary>
		/// Adds new object to the collection.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ReportingPOVSetting Add (ObjectId id)
		{
			ReportingPOVSetting newObject = null;
			// Read-only collections, such as filtered views, reject adds with an exception instead
			// of returning null.
			if (IsReadOnly == false)
			{
				ReportingPOVSetting member = Repository.Factory.CreateReportingPOVSetting(id);
				// When the factory returns null or an already valid object, nothing is added and
				// the method returns null.
				if (member != null && !member.IsValid)
				{
					member.InitNewObject();
					// The new setting is tied to the owning point-of-view object through the
					// parent id.
					member.IDReportingPOV = ParentObject.Id;
					
					AddMemberToCollection(member, true);
					newObject = member;
				}
			}
			else
			{
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return newObject;
		}
		//***********************************************************************************/


		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{			
			// Notifications are ignored by read-only views and while a refresh is pending, so the
			// refresh does not receive duplicate members.
			if (IsReadOnly == false && IsRefreshRequested == false)
			{
				// Unlike CreateMember, the notification id is cast directly, so the payload must
				// already hold an ObjectId.
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

			    ReportingPOVSetting member = Repository.Factory.CreateReportingPOVSetting(id);
			    if (member != null && !member.IsValid)
			    {
			        member.InitObjectData(notification);

			        AddMemberToCollection(member, true);
			    }
			}
		}
		//***********************************************************************************/
		/// <summary>
		/// Allows the creation of filtered views on top of the collection.
		/// </summary>
		public ReportingPOVSettingsViewFactory ViewFactory
		{
			get { return new ReportingPOVSettingsViewFactory(this); }
		}

		
		//***********************************************************************************/
		/// <summary>
		/// Creates bulk object for adding many objects to collection by single repository operation.
		/// </summary>
		public ReportingPOVSettingBulk CreateBulk()
		{
			// The parent id is supplied lazily, so it is read when the bulk runs, not when it is
			// created.
			return new ReportingPOVSettingBulk(3, () => ParentObject.Id);
		}
		//***********************************************************************************/

		/// <summary>
		/// Adds objects to collection from the specified bulk object.
		/// </summary>
		/// <param name="bulk"></param>
		public void AddMany(ReportingPOVSettingBulk bulk)
		{
			if (IsReadOnly)
			{
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}


			// All bulk rows are written by one repository operation before any member is created
			// locally.
			var genBulk = Repository.BulkFactory.FromBulkCollection(bulk);
			var coll = genBulk.Execute(GetObjectType());

			// Only returned objects that belong to this collection become members; the rest stay
			// out of it.
			var filteredColl = from elem in coll
												 where BelongsToCollection(elem)
												 select elem;

			CreateMembers (filteredColl, DataLoadingType.NoRefreshing);
		}
	
		//***********************************************************************************/
		/// <summary>
		/// Allows bulk load of data.
		/// </summary>
		public IBulkGeneralLoad<ReportingPOVSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NoRefreshing, DataReturnType returnType = DataReturnType.TransferReturnedDataToCache)
		{
			return new ReportingPOVSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		
		//***********************************************************************************/
		/// <summary>
		/// Allows bulk load of data.
		/// </summary>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NoRefreshing, DataReturnType returnType = DataReturnType.TransferReturnedDataToCache)
		{
			return new ReportingPOVSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		
		//***********************************************************************************/
		/// <summary>
		/// Represents entry point for creating filtered view on top of the collection.
		/// </summary>
		public sealed class ReportingPOVSettingsViewFactory : CollectionViewFactory<ReportingPOVSettings,ReportingPOVSetting>
		{
			internal ReportingPOVSettingsViewFactory(ReportingPOVSettings collection) : base(collection)
			{}

			/// <summary>
			/// Creates filtered view on top of the collection using the specified filter. 
			/// </summary>
			/// <param name="filter"></param>
			/// <returns></returns>
			public ReportingPOVSettings CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected before any view is created.
				ArgumentValidator.IsNotNull("filter", filter, null);

				ReportingPOVSettings view = Collection.Repository.Factory.CreateReportingPOVSettings(null,true);
				if (view != null)
				{
					// The view is initialised from the source collection, narrowed by the filter
					// text and made read-only, so Add and AddMany on it throw.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}



		private sealed class ReportingPOVSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingPOVSettings>
		{
      private readonly ReportingPOVSettings _collection;

			internal ReportingPOVSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingPOVSettings collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingPOVSetting, collection.SelectionSettings, loadingType, returnType)
			{
        _collection = collection;
			}

      public override void Load()
			{
				// Load fills this collection itself through its bulk-loading access.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPOVSetting.PropertiesOwner);
			}

      public ReportingPOVSettings LoadToCollection()
      {
          // LoadToCollection fills a new detached collection and leaves the source collection
          // unchanged.
          var coll = Repository.Factory.CreateReportingPOVSettings(null,true);
          LoadBulkData(coll.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPOVSetting.PropertiesOwner, true);
          return coll;
      }
		}
	}
	
}
