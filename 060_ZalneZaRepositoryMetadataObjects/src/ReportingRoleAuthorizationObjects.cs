using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Collections;
using System.Linq;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common.Validation;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{   
	#region LegacyCode
    /*
     * Legacy Code Section
     * The following code is written as legacy code to be backward compatible with 
     * Models SDK and should not be removed or modified.
     */
	/// <summary>
	/// Holds the information about the  plugin's current state of <see cref="ReportingRoleAuthorizationObject" />.
	/// </summary>
	/// <remarks>
	/// In case of a plugin action it is possible to obtain the information about the plugin's current state of an Connection. This method provides a way to find out, what object is previously saved by comparation with the next saving operation.
    /// In case of a model, this instance is <c>null</c>.
    /// </remarks>
	public class ReportingRoleAuthorizationObjectHistory : HistoryBase
	{
		internal ReportingRoleAuthorizationObjectHistory(DataObjectBase parent) : base(parent) 
		{ }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ReportingRoleAuthorizationObject"/>.
		/// </summary>
		/// <value>
		/// The ID of the <see cref="ReportingRole"/>.
		/// </value>
		public ZalneZa.Common.ObjectId IDRole { get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRoleAuthorizationObject.Properties.IDRole); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ReportingRoleAuthorizationObject"/>.
		/// </summary>
		/// <value>
		/// The <see cref="ReportingRoleAuthorizationObject"/> that defines the authorization.
		/// </value>
		public ZalneZa.Common.ObjectId IDAuthorizationObject { get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRoleAuthorizationObject.Properties.IDAuthorizationObject); } }
	}
	#endregion
	/// <summary>
	/// Represents the collection of <see cref="ReportingRoleAuthorizationObject" />s and allows for their manipulation.
	/// </summary>
	/// <remarks>
	/// In case of the plugin, this collection is loaded or relative to a connection's collections. The collection is a part of a <see cref="ReportingRole"/>. In case of the model, this collection is loaded relative to a specific <see cref="ReportingRole"/> instance. It can't be loaded independently, but can be a entry or exit point of a selection.
	/// </remarks>
	public class ReportingRoleAuthorizationObjects : DataCollectionBase<ReportingRoleAuthorizationObject>
	{
		#region AssociationEndGetOrSelectHandler  
		/// <summary>
		/// Returns a ReportingRoleAuthorizationObject for the id, preferring the repository cache
		/// and falling back to a single-item selection. A null or empty id yields null without
		/// touching the cache or the user context.
		/// </summary>
		internal static ReportingRoleAuthorizationObject GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
			if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				return null;
			}
			else 
			{
				ReportingRoleAuthorizationObject cachedObject;
				// The cache lookup is per user, so an object cached for one registration is only
				// returned if it is visible to the current repository user.
				ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				// When checkTypeConsistency is false the cache is asked to skip its type check;
				// callers that pass false accept an entry of a different type under this id.
				if (repository.Cache.GetObjectIfVisible<ReportingRoleAuthorizationObject>(user, id, out cachedObject, checkTypeConsistency))
				{
					return cachedObject;
				}
				else
				{
					// The factory may return null, in which case the lookup ends with null rather
					// than an exception.
					var collection = repository.Factory.CreateReportingRoleAuthorizationObjects(null, true);
					if (collection != null)
					{
						// Init with an id narrows the selection to that one object, so GetOnlyOne
						// loads at most the requested item.
						collection.Init(id);
						return collection.GetOnlyOne();
					}
					else
					{
						return null;
					}
				}
			}			
		}
		#endregion
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ReportingRoleAuthorizationObjects" /> class from the specified parent object.
		/// </summary>
		/// <param name="parent">The parent <see cref="DataObjectBase" /> for the collection.</param>
		protected internal ReportingRoleAuthorizationObjects(DataObjectBase parent) : base(parent)
		{
		}

		internal override Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingRoleAuthorizationObject;
		}

		/// <summary>
		/// Builds a member from one row of loaded data. The id is read from the IdProperty column,
		/// so every row must carry that column.
		/// </summary>
		internal override ReportingRoleAuthorizationObject CreateMember(ArrayList data, Common.Metadata.Selection.DataLoadingType loadingType)
		{
			ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateReportingRoleAuthorizationObject(id);

			// The factory can return an already valid instance for this id; only an instance that
			// is not yet valid is filled from the row, so a loaded object keeps its current data.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
					
			return obj;
		}		
		/// <summary>
		/// Creates a new instance of <see cref="ReportingRoleAuthorizationObject" />.
		/// </summary>
		/// <returns>The newly created <see cref="ReportingRoleAuthorizationObject" />.</returns>
		public ReportingRoleAuthorizationObject Add()
		{
			// A fresh id is generated, so each call without an id creates a distinct object.
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary>
		/// Creates a new instance of a <see cref="ReportingRoleAuthorizationObject" /> for the specified id.
		/// </summary>
		/// <param name="id">The id of the object to create a new item for.</param>
		/// <returns>The newly created <see cref="ReportingRoleAuthorizationObject" />.</returns>
		public ReportingRoleAuthorizationObject Add(ZalneZa.Common.ObjectId id)
		{
			ReportingRoleAuthorizationObject returnValue = null;

			// A read-only collection, such as one built by CreateFilteredView, throws instead of
			// silently ignoring the add.
			if (!IsReadOnly)
			{				
				var obj = Repository.Factory.CreateReportingRoleAuthorizationObject(id);

				// Null is returned when the factory gives no object or the object for this id is
				// already valid, so adding an existing id does not add a duplicate.
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();

					// The new object is linked to the owning role only when the collection's
					// parent is a ReportingRole; with any other parent the role link is left
					// unset.
					if (ParentObject is ReportingRole)
					{
					   obj.ReportingRole = (ReportingRole)ParentObject;
					}	
					AddMemberToCollection(obj);
					returnValue = obj;
				}
			}
			else
			{
				throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}	

			return returnValue;
		}

		/// <summary>
		/// Reacts to an insert notification by adding the inserted object. Read-only views and
		/// collections awaiting a refresh ignore it, since a refresh reloads the members anyway.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{			
			// continue only if the collection is in read/write state
			// and the refresh is not in progress
			if (!IsReadOnly && !IsRefreshRequested)
			{
			   	ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[Common.Metadata.ObjectProperties.IdProperty.Index];
			   	var obj = Repository.Factory.CreateReportingRoleAuthorizationObject(id);

				// An object already valid for this id is not re-added, so a notification for an
				// object this collection created itself does not duplicate it.
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj);
				}
			}		
		}

		#region View  
		
		/// <summary>
        /// Gets the corresponding <see cref="ReportingRoleAuthorizationObject" /> view factory.
        /// </summary>
        public ReportingRoleAuthorizationObjectsViewFactory ViewFactory { get { return new ReportingRoleAuthorizationObjectsViewFactory(this); } }
		
		/// <summary>
        /// Provides the factory for <see cref="ReportingRoleAuthorizationObjects">ReportingRoleAuthorizationObjects</see> view creation.
        /// </summary>
        public sealed class ReportingRoleAuthorizationObjectsViewFactory : CollectionViewFactory<ReportingRoleAuthorizationObjects, ReportingRoleAuthorizationObject>
        {
            internal ReportingRoleAuthorizationObjectsViewFactory(ReportingRoleAuthorizationObjects collection) : base(collection)
            {
            }

            /// <summary>
            /// This overload creates <see cref="ReportingRoleAuthorizationObjects">ReportingRoleAuthorizationObjects</see> collection of type <see cref="ReportingRoleAuthorizationObject" /> with the specified <see cref="ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter">SelectionFilter</see>.
            /// </summary>            
			/// <returns>The <see cref="ReportingRoleAuthorizationObjects">ReportingRoleAuthorizationObjects</see> collection that can only be read.</returns>
            public ReportingRoleAuthorizationObjects CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
            {
				// The filter is validated first because its string form is stored as a custom
				// filter on the new collection.
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
				ReportingRoleAuthorizationObjects collection = Collection.Repository.Factory.CreateReportingRoleAuthorizationObjects(null, true);
				if (collection != null)
				{
					// The view is initialised from the source collection and then narrowed, so it
					// keeps the source's selection plus this filter; setting IsReadOnly makes Add
					// and AddMany on the view throw.
					collection.Init(Collection);
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					collection.IsReadOnly = true;
				}
				return collection;
            }
        }
		#endregion
		#region Bulk  
		
		/// <summary>
		/// Creates the set of <see cref="ZalneZa.Repository.Common.Metadata.BusinessLogic.CreateObject" /> objects with the default operation for a <see cref="ReportingRoleAuthorizationObject" />, which are further used for the bulk creation of the multiple objects.
		/// </summary>
		/// <returns>The <see cref="ReportingRoleAuthorizationObjectBulk"/> object.</returns>
		public ReportingRoleAuthorizationObjectBulk CreateBulk()
		{
			// The parent id is passed as a delegate and read only when the bulk is executed, not
			// when CreateBulk is called.
			return new ReportingRoleAuthorizationObjectBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Creates the multiple objects with one request to repository.
		/// </summary>
		/// <param name="bulk"><see cref="ReportingRoleAuthorizationObjectBulk" /> object that contains all the needed information about the objects that are to be created.</param>
		public void AddMany(ReportingRoleAuthorizationObjectBulk bulk)
		{
			// Read-only collections throw before any request is sent to the repository.
			if (!IsReadOnly)
			{
				GeneralBulk bulkObject = Repository.BulkFactory.FromBulkCollection(bulk); 
				var dataList = bulkObject.Execute(GetObjectType());
				// The bulk may return rows that belong elsewhere; only rows that pass
				// BelongsToCollection become members here.
				CreateMembers(dataList.Where(BelongsToCollection));
			}
			else
			{
				throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}	
		}

		/// <summary>
        /// Creates the factory for creation of the multiple objects with one request to repository and stores it inside the memory.
        /// </summary>
        /// <param name="loadingType">The flag that determines, if all data is to be loaded or just element's IDs and marked properties.</param>
        /// <param name="returnType">The type of load.</param>
        /// <returns>The factory object for bulk loading.</returns>
        public IBulkGeneralLoad<ReportingRoleAuthorizationObjects> CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.FullLoad, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.Objects)
        {
			return new ReportingRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the factory for creation of the multiple objects with one request to repository and stores it inside the memory.
        /// </summary>
        /// <param name="loadingType">The flag that determines, if all data is to be loaded or just element's IDs and marked properties.</param>
        /// <param name="returnType">The type of load.</param>
        /// <returns>The factory object for bulk loading.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.FullLoad, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.Objects)
        {
			return new ReportingRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		/// <summary>
		/// Bulk loader bound to one collection. Load fills that collection, while LoadToCollection
		/// fills a new collection from the factory and leaves the source untouched.
		/// </summary>
		private sealed class ReportingRoleAuthorizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingRoleAuthorizationObjects>
        {
			private readonly ReportingRoleAuthorizationObjects _collection;
            internal ReportingRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingRoleAuthorizationObjects collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingRoleAuthorizationObject, collection.SelectionSettings, loadingType, returnType)
            {
				_collection = collection;
            }
			
			/// <summary>
            /// Loads the object bulk.
            /// </summary>
            public override void Load()
            {
				LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ReportingRoleAuthorizationObject.PropertiesOwner);
            }
			
			/// <summary>
            /// Loads the object bulk.
            /// </summary>
            /// <returns>
            /// The collection containing the bulk loaded objects.
            /// </returns>
            public ReportingRoleAuthorizationObjects LoadToCollection()
            {
				ReportingRoleAuthorizationObjects collection = this.Repository.Factory.CreateReportingRoleAuthorizationObjects(null, true);
				// The extra true argument is passed only when loading into the new collection.
				LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ReportingRoleAuthorizationObject.PropertiesOwner, true);
				return collection;
            }
		}
		#endregion
			
	}
}
