/*
 * Manages a set of ReportingPreferredRole records loaded from or added to the repository, usually
 * under a Reporting parent. Members enter in three ways: CreateMember builds them from loaded
 * rows, Add creates fresh ones, and OnObjectAdded picks up insert notifications; all three go
 * through the repository factory and initialize only an instance that is not yet valid.
 * GetOrSelect resolves a single record by id, trying the visible cache before selecting through a
 * parentless collection. AddMany and the nested bulk load factory move many records in one
 * repository operation, and the nested view factory builds read-only filtered copies.
 */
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
	/// Represents collection of ReportingPreferredRole objects.
	/// </summary>
	public class ReportingPreferredRoles : DataCollectionBase<ReportingPreferredRole>
	{

		/// <summary>
		/// For internal use.
		/// </summary>
		/// <param name="repository"></param>
		/// <param name="id"></param>
		/// <param name="checkTypeConsistency"></param>
		/// <returns></returns>

		internal static ReportingPreferredRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id short-circuits to null without touching the cache or the
			// repository.
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			ReportingPreferredRole result;
			// Visibility is checked for the repository user looked up by the registration id.
			UserDescriptor repUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
      
			// A visible cached object is returned at once, with checkTypeConsistency passed
			// straight through to the cache.
			if (repository.Cache.GetObjectIfVisible(repUser, id, out result, checkTypeConsistency))
			{
				return result;
			}
       
			// On a cache miss a parentless collection is created, initialized with just this id
			// and asked for its only member; a null collection from the factory yields null.
			ReportingPreferredRoles coll = repository.Factory.CreateReportingPreferredRoles(null,true);
			if (coll != null)
			{
				coll.Init(id);
				return coll.GetOnlyOne();
			}
			return null;
		}
		//***********************************************************************************/
		/// <summary>
        /// For internal use only.
		/// </summary>
		/// <param name="parent"></param>
		protected internal ReportingPreferredRoles(DataObjectBase parent)
			: base(parent)
		{
			
		}
		//***********************************************************************************/
		
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingPreferredRole;
		}
		//***********************************************************************************/

		internal override ReportingPreferredRole CreateMember(ArrayList data,DataLoadingType loadingType)
		{
			// The id is rebuilt from the row value at the Id property index by way of its string
			// form.
			var id =  new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ReportingPreferredRole member = Repository.Factory.CreateReportingPreferredRole(id);
			// An instance the factory hands back already valid keeps its current data; only an
			// invalid one is filled from the row.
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
		public ReportingPreferredRole Add()
		{
			// A fresh id is generated on every call.
			return Add(ObjectId.NewId());
		}
		//***********************************************************************************/
		/// <summary>
		/// Adds new object to the collection.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ReportingPreferredRole Add (ObjectId id)
		{
			ReportingPreferredRole newObject = null;
			// Read-only collections, such as filtered views, throw here instead of returning null.
			if (IsReadOnly == false)
			{
				ReportingPreferredRole member = Repository.Factory.CreateReportingPreferredRole(id);
				// A null or already valid instance is not added, and the method then returns null.
				if (member != null && !member.IsValid)
				{
					member.InitNewObject();
					// Only a Reporting parent is wired up; going through the Reporting setter also
					// runs OnObjectParentChanged. Under any other parent type no Reporting link is
					// set here.
					if (ParentObject is Reporting)
					{
						member.Reporting =(Reporting)ParentObject;
					}
					
					// The member is added only after its parent link has been set.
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
			// Notifications are ignored by read-only views and while a refresh is requested.
			if (IsReadOnly == false && IsRefreshRequested == false)
			{
				// Here the id is cast directly from the notification data, whereas CreateMember
				// rebuilds it from a string.
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

			    ReportingPreferredRole member = Repository.Factory.CreateReportingPreferredRole(id);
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
		public ReportingPreferredRolesViewFactory ViewFactory
		{
			// A new factory wrapping this collection is created on every read.
			get { return new ReportingPreferredRolesViewFactory(this); }
		}

		
		//***********************************************************************************/
		/// <summary>
		/// Creates bulk object for adding many objects to collection by single repository operation.
		/// </summary>
		public ReportingPreferredRoleBulk CreateBulk()
		{
			// The parent id is supplied as a delegate, so it is read when the bulk invokes it, not
			// when the bulk is created.
			return new ReportingPreferredRoleBulk(3, () => ParentObject.Id);
		}
		//***********************************************************************************/

		/// <summary>
		/// Adds objects to collection from the specified bulk object.
		/// </summary>
		/// <param name="bulk"></param>
		public void AddMany(ReportingPreferredRoleBulk bulk)
		{
			// The read-only check comes first, so nothing is sent to the repository for a
			// read-only collection.
			if (IsReadOnly)
			{
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}


			var genBulk = Repository.BulkFactory.FromBulkCollection(bulk);
			var coll = genBulk.Execute(GetObjectType());

			// Only returned records that BelongsToCollection accepts become members; the query is
			// deferred and runs inside CreateMembers.
			var filteredColl = from elem in coll
												 where BelongsToCollection(elem)
												 select elem;

			CreateMembers (filteredColl, DataLoadingType.NoRefreshing);
		}
	
		//***********************************************************************************/
		/// <summary>
		/// Allows bulk load of data.
		/// </summary>
		public IBulkGeneralLoad<ReportingPreferredRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NoRefreshing, DataReturnType returnType = DataReturnType.TransferReturnedDataToCache)
		{
			// General and for-loading bulk loads share one factory class and differ only in the
			// BulkLoadType passed.
			return new ReportingPreferredRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		
		//***********************************************************************************/
		/// <summary>
		/// Allows bulk load of data.
		/// </summary>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NoRefreshing, DataReturnType returnType = DataReturnType.TransferReturnedDataToCache)
		{
			// The same factory is returned, exposed only through IBulkCollectionLoad.
			return new ReportingPreferredRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		
		//***********************************************************************************/
		/// <summary>
		/// Represents entry point for creating filtered view on top of the collection.
		/// </summary>
		public sealed class ReportingPreferredRolesViewFactory : CollectionViewFactory<ReportingPreferredRoles,ReportingPreferredRole>
		{
			internal ReportingPreferredRolesViewFactory(ReportingPreferredRoles collection) : base(collection)
			{}

			/// <summary>
			/// Creates filtered view on top of the collection using the specified filter. 
			/// </summary>
			/// <param name="filter"></param>
			/// <returns></returns>
			public ReportingPreferredRoles CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected before any view is built.
				ArgumentValidator.IsNotNull("filter", filter, null);

				// The view is a new parentless collection initialized from the source collection,
				// not the source itself.
				ReportingPreferredRoles view = Collection.Repository.Factory.CreateReportingPreferredRoles(null,true);
				if (view != null)
				{
					view.Init(Collection);
					// The filter is carried as its string form in the view's custom filters.
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Marking the view read-only makes Add and AddMany throw and makes
					// OnObjectAdded ignore notifications.
					view.IsReadOnly = true;
				}
				return view;
			}
		}



		private sealed class ReportingPreferredRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingPreferredRoles>
		{
      /// <summary>
      /// Kept so Load can fill the collection that created this factory.
      /// </summary>
      private readonly ReportingPreferredRoles _collection;

			internal ReportingPreferredRolesBulkLoadFactory(BulkLoadType bulkLoadType, ReportingPreferredRoles collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingPreferredRole, collection.SelectionSettings, loadingType, returnType)
			{
        _collection = collection;
			}

      public override void Load()
			{
				// Load writes into the originating collection through its bulk loading access.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPreferredRole.PropertiesOwner);
			}

      public ReportingPreferredRoles LoadToCollection()
      {
          // LoadToCollection fills a new parentless collection instead and passes an extra true
          // flag to LoadBulkData.
          var coll = Repository.Factory.CreateReportingPreferredRoles(null,true);
          LoadBulkData(coll.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPreferredRole.PropertiesOwner, true);
          return coll;
      }
		}
	}
	
}
