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
	/// Collection of ReportingPOV instances.
	/// </summary>
	[PublicApi]
	public class ReportingPOVs : DataCollectionBase<ReportingPOV>
	{
		/// <summary>
		/// Gets ReportingPOV by id.
		/// </summary>
		/// <param name="repository">Repository</param>
		/// <param name="id">Id of object</param>
		/// <param name="checkTypeConsistency">Whether to check type consistency</param>
		internal static ReportingPOV GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
		    // Null or empty ids return null without touching the cache or the repository.
		    if (!ObjectId.IsNullOrEmpty(id))
		    {
			    ReportingPOV fromCache;
		        var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// A cached object is returned only when it is visible to the current repository
				// user, and also passes the type check unless checkTypeConsistency is false.
				if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out fromCache, checkTypeConsistency))
			        return fromCache;

				// On a cache miss, a temporary collection with no parent is filled with just this
				// id and yields its single member.
				var collection = repository.Factory.CreateReportingPOVs(null, true);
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
		protected internal ReportingPOVs(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region Indexer

		/// <summary>
		/// Gets ReportingPOV by its name.
		/// </summary>
		/// <param name="memberName">Name of the ReportingPOV</param>
		/// <returns>ReportingPOV with specified Name</returns>
		public ReportingPOV this[string memberName]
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
		/// Checks whether ReportingPOVs contains ReportingPOV with specified name
		/// </summary>
		/// <param name="name">Name of the member</param>
		/// <returns>True when member was found, otherwise false</returns>
		public bool ContainsName(string name)
		{
		    return Name(name) != null;
		}

	    /// <summary>
        /// Tries to get ReportingPOV with specified name.
		/// </summary>
		/// <param name="name">Name of the member</param>
		/// <param name="item">Found member, otherwise null</param>
		public bool TryGet(string name, out ReportingPOV item)
		{
		    item = Name(name);
		    return item != null;
		}

	    /// <summary>
        /// Tries to get ReportingPOV with specified name.
        /// </summary>
        /// <param name="name">Name of the member</param>
        /// <returns>Member with specified Name otherwise null</returns>
        public ReportingPOV TryGet(string name)
        {
            return Name(name);
        }

#region Private
	    /// <summary>
	    /// Returns null for a null name and skips members whose name is null. Each call is a linear
	    /// scan that upper-cases both strings under the current culture.
	    /// </summary>
	    private ReportingPOV Name(string membername)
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
		internal override ObjectDescriptor GetObjectType() => ObjectDescriptors.ReportingPOV;

		/// <summary>
		/// Creates ReportingPOV.
		/// </summary>
		internal override ReportingPOV CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the raw id column, so any value type
			// stored there works.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ReportingPOV memberObject = Repository.Factory.CreateReportingPOV(id);

			// Only an uninitialized instance gets the row data, so an instance the factory already
			// holds keeps its loaded state.
			if (memberObject != null && !memberObject.IsValid)
				memberObject.InitObjectData(data, loadingType);

			return memberObject;
		}

		/// <summary>
		/// Creates and adds new ReportingPOVs to collection.
		/// </summary>
		public ReportingPOV Add()
		{
			// Each call generates a fresh id, so repeated calls always create distinct members.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates and adds new ReportingPOV to collection with specified id.
		/// </summary>
		/// <param name="id">Object id to add</param>
		public ReportingPOV Add(ObjectId id)
		{
			ReportingPOV memberObject = null;

            // A read-only collection, such as a filtered view, rejects additions with an exception
            // rather than returning null.
            if (!IsReadOnly)
            {
				ReportingPOV created = Repository.Factory.CreateReportingPOV(id);

				// If the factory returns null or an already valid object, nothing is added and
				// null is returned.
				if (created != null && !created.IsValid)
				{
					created.InitNewObject();
					// The owning folder link must be set before the member is added, so the new
					// item belongs to this collection's parent.
					created.IDReportingFolder = ParentObject.Id;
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
				ReportingPOV memberObject = Repository.Factory.CreateReportingPOV(id);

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
		public sealed class ReportingPOVsViewFactory 
			: CollectionViewFactory<ReportingPOVs, ReportingPOV>
		{
			internal ReportingPOVsViewFactory(ReportingPOVs collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates filtered view of collection.
			/// </summary>
			/// <param name="filter">Filter used for creating view</param>
			public ReportingPOVs CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull(nameof(filter), filter);

				// The view is a separate parentless collection. It gets its data from the source
				// collection plus the filter text, and is marked read-only so Add and AddMany
				// throw.
				var view = Collection.Repository.Factory.CreateReportingPOVs(null, true);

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
		/// Gets view factory for collection of ReportingPOVs.
		/// </summary>
		public ReportingPOVsViewFactory ViewFactory => new ReportingPOVsViewFactory(this);

		#endregion

		#region Bulk operations for ReportingPOV

		/// <summary>
		/// Creates bulk object for collection of ReportingPOV which enables adding multiple items from collection of
		/// BulkObject.
		/// </summary>
		/// <returns>Instance of bulk object</returns>
		public ReportingPOVBulk CreateBulk()
		{
			// The parent id is read lazily through the delegate, so it is taken from the parent as
			// it stands when the bulk runs.
			return new ReportingPOVBulk(4, () => this.ParentObject.Id);
		}

		/// <summary>
		/// Adds multiple items to collection of ReportingPOV.
		/// </summary>
    	/// <param name="bulk">Instance of bulk object with data for collection of ReportingPOV</param>
        public void AddMany(ReportingPOVBulk bulk)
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
        public IBulkGeneralLoad<ReportingPOVs> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.Default)
        {
            return new ReportingPOVsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load instance for requesting load of multiple DataObjects with optimization for loading members. 
        /// </summary>
        /// <param name="loadingType">Type of loaded data</param>
        /// <param name="returnType">Type of returned data</param>
        /// <returns>Bulk load instance for loading members of DataObject</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.Default)
        {
            return new ReportingPOVsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ReportingPOVsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingPOVs>
        {
            private readonly ReportingPOVs _collection;

            internal ReportingPOVsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingPOVs collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingPOV, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills this collection in place, while LoadToCollection fills a new
                // parentless collection; the last argument differs between the two.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPOV.PropertiesOwner, false);
            }

            public ReportingPOVs LoadToCollection()
            {
				var collection = Repository.Factory.CreateReportingPOVs(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPOV.PropertiesOwner, true);
                return collection;
            }
        }

        #endregion
	}
}
