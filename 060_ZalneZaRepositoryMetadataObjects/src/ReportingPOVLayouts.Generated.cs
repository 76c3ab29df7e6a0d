using ZalneZa.Common;
using ZalneZa.Common.Annotations;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System;
using System.Collections;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection of ReportingPOVLayout instances.
	/// </summary>
	[PublicApi]
	public class ReportingPOVLayouts : DataCollectionBase<ReportingPOVLayout>
	{
		/// <summary>
		/// Gets ReportingPOVLayout by id.
		/// </summary>
		/// <param name="repository">Repository</param>
		/// <param name="id">Id of object</param>
		/// <param name="checkTypeConsistency">Whether to check type consistency</param>
		internal static ReportingPOVLayout GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
		    // Null or empty ids return null without touching the cache or the repository.
		    if (!ObjectId.IsNullOrEmpty(id))
		    {
			    ReportingPOVLayout fromCache;
		        var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// A cached object is returned only when it is visible to the current repository
				// user, and also passes the type check unless checkTypeConsistency is false.
				if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out fromCache, checkTypeConsistency))
			        return fromCache;

				// On a cache miss, a temporary collection with no parent is filled with just this
				// id and yields its single member.
				var collection = repository.Factory.CreateReportingPOVLayouts(null, true);
		        if (collection != null)
		        {
                    collection.Init(id);
                    return collection.GetOnlyOne();
		        }
		    }
			
            return null;
		}

		#region Construction

		/// <summary>
		/// Inits instance.
		/// </summary>
		protected internal ReportingPOVLayouts(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region Indexer

		/// <summary>
		/// Gets ReportingPOVLayout by its name.
		/// </summary>
		/// <param name="memberName">Name of the ReportingPOVLayout</param>
		/// <returns>ReportingPOVLayout with specified Name</returns>
		public ReportingPOVLayout this[string memberName]
		{
			get
			{
		        // Names are compared case-insensitively, and the first match in enumeration order
		        // wins if several members share a name.
		        var member = Name(memberName);

			    // Whether a missing name throws or returns null depends on the repository setting,
			    // so callers must handle both.
			    if (member == null && Repository.IndexerThrowsException)
			        throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);

                return member;
			}
		}

	    /// <summary>
		/// Checks whether ReportingPOVLayouts contains ReportingPOVLayout with specified name
		/// </summary>
		/// <param name="name">Name of the member</param>
		/// <returns>True when member was found, otherwise false</returns>
		public bool ContainsName(string name)
		{
		    return Name(name) != null;
		}

	    /// <summary>
        /// Tries to get ReportingPOVLayout with specified name.
		/// </summary>
		/// <param name="name">Name of the member</param>
		/// <param name="item">Found member, otherwise null</param>
		public bool TryGet(string name, out ReportingPOVLayout item)
		{
		    item = Name(name);
		    return item != null;
		}

	    /// <summary>
        /// Tries to get ReportingPOVLayout with specified name.
        /// </summary>
        /// <param name="name">Name of the member</param>
        /// <returns>Member with specified Name otherwise null</returns>
        public ReportingPOVLayout TryGet(string name)
        {
            return Name(name);
        }

#region Private
	    /// <summary>
	    /// Returns null for a null name and skips members whose name is null. Each call is a linear
	    /// scan that upper-cases both strings under the current culture.
	    /// </summary>
	    private ReportingPOVLayout Name(string membername)
		{
		    if (membername == null)
		        return null;

		    foreach (var item in this)
		    {
		        if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
		            return item;
		    }
		    
            return null;
		}

#endregion

#endregion
		#region Object creation

		/// <summary>
		/// Gets object type.
		/// </summary>
		internal override ObjectDescriptor GetObjectType() => ObjectDescriptors.ReportingPOVLayout;

		/// <summary>
		/// Creates ReportingPOVLayout.
		/// </summary>
		internal override ReportingPOVLayout CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the raw id column, so any value type
			// stored there works.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ReportingPOVLayout memberObject = Repository.Factory.CreateReportingPOVLayout(id);

			// Only an uninitialized instance gets the row data, so an instance the factory already
			// holds keeps its loaded state.
			if (memberObject != null && !memberObject.IsValid)
				memberObject.InitObjectData(data, loadingType);

			return memberObject;
		}

		/// <summary>
		/// Creates and adds new ReportingPOVLayouts to collection.
		/// </summary>
		public ReportingPOVLayout Add()
		{
			// Each call generates a fresh id, so repeated calls always create distinct members.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates and adds new ReportingPOVLayout to collection with specified id.
		/// </summary>
		/// <param name="id">Object id to add</param>
		public ReportingPOVLayout Add(ObjectId id)
		{
			ReportingPOVLayout memberObject = null;

            // A read-only collection, such as a filtered view, rejects additions with an exception
            // rather than returning null.
            if (!IsReadOnly)
            {
				ReportingPOVLayout created = Repository.Factory.CreateReportingPOVLayout(id);

				// If the factory returns null or an already valid object, nothing is added and
				// null is returned.
				if (created != null && !created.IsValid)
				{
					created.InitNewObject();
					// The parent link must be set before the member is added, so the new layout
					// belongs to this collection's owner.
					created.IDReporting = ParentObject.Id;
					AddMemberToCollection(created, true);
					memberObject = created;
				}
			}
            else
			    throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return memberObject;
		}

		/// <summary>
		/// Adds new object to collection.
		/// </summary>
		/// <param name="notification">Object inserted notification</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
            // Insert notifications are ignored while a refresh is pending, because the reload will
            // bring the object in. Read-only views ignore them as well.
            if (!IsReadOnly && !IsRefreshRequested)
            {
				// Unlike CreateMember, the id here is cast directly, so the notification must
				// carry an ObjectId in the id column.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ReportingPOVLayout memberObject = Repository.Factory.CreateReportingPOVLayout(id);

				if (memberObject != null && !memberObject.IsValid)
				{
					memberObject.InitObjectData(notification);
					AddMemberToCollection(memberObject, true);
				}
			}
		}

		#endregion

		#region Views

		/// <summary>
		/// Factory for creation views of collection.
		/// </summary>
		[PublicApi]
		public sealed class ReportingPOVLayoutsViewFactory 
			: CollectionViewFactory<ReportingPOVLayouts, ReportingPOVLayout>
		{
			internal ReportingPOVLayoutsViewFactory(ReportingPOVLayouts collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates filtered view of collection.
			/// </summary>
			/// <param name="filter">Filter used for creating view</param>
			public ReportingPOVLayouts CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull(nameof(filter), filter);

				// The view is a separate parentless collection. It gets its data from the source
				// collection plus the filter text, and is marked read-only so Add and AddMany
				// throw.
				var view = Collection.Repository.Factory.CreateReportingPOVLayouts(null, true);

				if (view != null)
				{
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}

				return view;
			}
		}

		/// <summary>
		/// Gets view factory for collection of ReportingPOVLayouts.
		/// </summary>
		public ReportingPOVLayoutsViewFactory ViewFactory => new ReportingPOVLayoutsViewFactory(this);

		#endregion

		#region Bulk operations for ReportingPOVLayout

		/// <summary>
		/// Creates bulk object for collection of ReportingPOVLayout which enables adding multiple items from collection of
		/// BulkObject.
		/// </summary>
		/// <returns>Instance of bulk object</returns>
		public ReportingPOVLayoutBulk CreateBulk()
		{
			// The parent id is read lazily through the delegate, so it is taken from the parent as
			// it stands when the bulk runs.
			return new ReportingPOVLayoutBulk(3, () => this.ParentObject.Id);
		}

		/// <summary>
		/// Adds multiple items to collection of ReportingPOVLayout.
		/// </summary>
    	/// <param name="bulk">Instance of bulk object with data for collection of ReportingPOVLayout</param>
        public void AddMany(ReportingPOVLayoutBulk bulk)
		{
			if (!IsReadOnly)
            {
				var action = Repository.BulkFactory.FromBulkCollection(bulk);
				var result = action.Execute(GetObjectType());

				// Only executed rows that belong to this collection become members, and they are
				// loaded in collection-only mode.
				CreateMembers(result.Where(BelongsToCollection), DataLoadingType.LoadOnlyCollection);
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
		}

		#endregion

		#region Bulk loading

        /// <summary>
        /// Creates bulk load instance for requesting load of multiple DataObjects. 
        /// </summary>
        /// <param name="loadingType">Type of loaded data</param>
        /// <param name="returnType">Type of returned data</param>
        /// <returns>Bulk load instance for loading DataObjects</returns>
        public IBulkGeneralLoad<ReportingPOVLayouts> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.Default)
        {
            return new ReportingPOVLayoutsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load instance for requesting load of multiple DataObjects with optimization for loading members. 
        /// </summary>
        /// <param name="loadingType">Type of loaded data</param>
        /// <param name="returnType">Type of returned data</param>
        /// <returns>Bulk load instance for loading members of DataObject</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.Default)
        {
            return new ReportingPOVLayoutsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ReportingPOVLayoutsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingPOVLayouts>
        {
            private readonly ReportingPOVLayouts _collection;

            internal ReportingPOVLayoutsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingPOVLayouts collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingPOVLayout, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills this collection in place, while LoadToCollection fills a new
                // parentless collection; the last argument differs between the two.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPOVLayout.PropertiesOwner, false);
            }

            public ReportingPOVLayouts LoadToCollection()
            {
				var collection = Repository.Factory.CreateReportingPOVLayouts(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPOVLayout.PropertiesOwner, true);
                return collection;
            }
        }

        #endregion
	}
}
