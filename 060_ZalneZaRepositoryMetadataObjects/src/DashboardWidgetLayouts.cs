/*
 * The collection of DashboardWidgetLayout objects, covering lookup by id, building members from
 * data rows, adding members, filtered views, bulk insert and bulk load. GetOrSelect first asks the
 * repository cache for a visible object. If none is found, it builds a parentless collection
 * initialised with the id and returns its single member. A new member added to a collection owned
 * by a DashboardLayout or DashboardWidget gets that owner as its reference. Add and AddMany throw
 * on read-only collections, while OnObjectAdded quietly ignores notifications for them.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Linq;
	using System.ServiceModel;
	using System.Collections;
	using System.Collections.ObjectModel;
	using System.Collections.Generic;

	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common.Application;

	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	

	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;	
	
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.ContentPackages;
	using ZalneZa.Repository.Metadata.Objects.View;
	
	[ObjectCollectionModifyInterceptor, ObjectCollectionAccessInterceptor, ObjectCollectionViewInterceptor]
	public class DashboardWidgetLayouts : DataCollectionBase<DashboardWidgetLayout>
	{
		#region Static helpers methods
		internal static DashboardWidgetLayout GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id skips both the cache and the query and returns null.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				DashboardWidgetLayout dashboardWidgetLayout;
				// The cache visibility check uses the repository user bound to this repository's
				// registration id.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible<DashboardWidgetLayout>(user, id, out dashboardWidgetLayout, checkTypeConsistency))
				{
					return dashboardWidgetLayout;
				}
				// If the factory returns no collection, the method falls through and returns null.
				DashboardWidgetLayouts dashboardwidgetlayouts = repository.Factory.CreateDashboardWidgetLayouts(null, true); 
				if(dashboardwidgetlayouts != null)
				{
					dashboardwidgetlayouts.Init(id);
					return dashboardwidgetlayouts.GetOnlyOne();
				}
			}
			return null;
		}
		#endregion

		#region Constructors
		protected internal DashboardWidgetLayouts(DataObjectBase parent)
			: base(parent)
		{
		}
		#endregion

		#region Item Type
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.DashboardWidgetLayout;
		}
		#endregion

		#region Member Creation
		internal override DashboardWidgetLayout CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the row's Id slot.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			DashboardWidgetLayout member = Repository.Factory.CreateDashboardWidgetLayout(id);
			
			// Row data is loaded only into an instance that is not yet valid. An instance the
			// factory returns already valid is returned as is, without the row overwriting it.
			if (member != null && !member.IsValid) { member.InitObjectData(data, loadingType); }
			return member;
		}
		#endregion

		#region Member Addition
		/// <summary>
		/// Adds a new instance of DashboardWidgetLayout class.
		/// </summary>
		public DashboardWidgetLayout Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new instance of DashboardWidgetLayout class with a specified ID.
		/// </summary>
		public DashboardWidgetLayout Add(ObjectId id)
		{
			DashboardWidgetLayout member = null;
			// The read-only check comes first, so no object is created for a read-only collection.
			if (!IsReadOnly)
			{
				DashboardWidgetLayout newMember = Repository.Factory.CreateDashboardWidgetLayout(id);
				
				// If the factory returns null or an already valid object, nothing is added and the
				// method returns null.
				if (newMember != null && !newMember.IsValid) 
				{ 
					newMember.InitNewObject();
					// The owner is assigned after InitNewObject and goes through the validating
					// setter, which also triggers parent-change handling. If the owner is neither
					// type, both references stay empty, and their getters throw until they are
					// set.
					if(ParentObject is DashboardLayout) { newMember.DashboardLayout = (DashboardLayout)ParentObject; }
					if(ParentObject is DashboardWidget) { newMember.DashboardWidget = (DashboardWidget)ParentObject; }
					AddMemberToCollection(newMember, true);
					member = newMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return member;
		}
		#endregion

		#region Collection modification
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Notifications are ignored for read-only collections and while a refresh is
			// requested.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// Here the Id slot is cast straight to ObjectId, whereas CreateMember parses its
				// string form.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index]; 
				DashboardWidgetLayout member = Repository.Factory.CreateDashboardWidgetLayout(id);
				
				if (member != null && !member.IsValid) 
				{ 
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}
		#endregion
		
		#region Views and filtering
		public DashboardWidgetLayoutsViewFactory ViewFactory
		{
			// A new view factory is created on every read.
			get { return new DashboardWidgetLayoutsViewFactory(this); }
		}
		
		public sealed class DashboardWidgetLayoutsViewFactory : CollectionViewFactory<DashboardWidgetLayouts, DashboardWidgetLayout>
		{
			internal DashboardWidgetLayoutsViewFactory(DashboardWidgetLayouts collection)
				:base(collection)
			{}

			public DashboardWidgetLayouts CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);

				DashboardWidgetLayouts collection = Collection.Repository.Factory.CreateDashboardWidgetLayouts(null, true);
				if (collection != null)
				{
					// The view starts from this collection's initialisation, adds the filter in
					// its string form, and is marked read-only, so Add and AddMany throw on it.
					collection.Init(Collection);
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					collection.IsReadOnly = true;
				}
				return collection;
			}
		}
		#endregion

		#region Objects addition
		public DashboardWidgetLayoutBulk CreateBulk()
		{
			// The bulk is not tied to this collection. Its rows become members only when the bulk
			// is passed to AddMany.
			return new DashboardWidgetLayoutBulk(-1, null);
		}

		public void AddMany(DashboardWidgetLayoutBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				List<ArrayList> bulkResponse  = generalBulk.Execute(GetObjectType());
				// Only response rows for which BelongsToCollection is true become members of this
				// collection.
				CreateMembers(bulkResponse.Where(BelongsToCollection));
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}
		#endregion

		#region Bulk load
		public IBulkGeneralLoad<DashboardWidgetLayouts> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Load, DataReturnType returnType = DataReturnType.Collection)
		{
			// Both bulk-load methods use the same factory, differing only in the BulkLoadType
			// passed.
			return new DashboardWidgetLayoutsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Load, DataReturnType returnType = DataReturnType.Collection)
		{
			return new DashboardWidgetLayoutsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		#endregion

		#region Bulk load factory class
		sealed class DashboardWidgetLayoutsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardWidgetLayouts>
		{
			#region Private data
			/// <summary>
			/// Load fills this collection, while LoadToCollection ignores it and fills a new
			/// parentless collection.
			/// </summary>
			readonly DashboardWidgetLayouts _collection;
			#endregion
			
			#region Constructor(s)
			internal DashboardWidgetLayoutsBulkLoadFactory(BulkLoadType bulkLoadType, DashboardWidgetLayouts collection, DataLoadingType loadingType, DataReturnType returnType)
				:base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardWidgetLayout, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}
			#endregion
			
			#region Public methods
			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardWidgetLayout.PropertiesOwner, false);
			
			}

			public DashboardWidgetLayouts LoadToCollection()
			{
				DashboardWidgetLayouts collection = Repository.Factory.CreateDashboardWidgetLayouts(null, true);
				// The returned collection is created here and filled by LoadBulkData before it is
				// handed back.
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardWidgetLayout.PropertiesOwner, true);
				return collection;
			}
			#endregion
		}
		#endregion
	}
}
