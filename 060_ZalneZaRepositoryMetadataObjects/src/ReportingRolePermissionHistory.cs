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
	#region HistoryMethods  

	/// <summary>
	/// History collection for ReportingRolePermission whose items are created through the
	/// repository factory for the owning parent.
	/// </summary>
	public class ReportingRolePermissionHistories : HistoryCollectionBase<ReportingRolePermissionHistory>
	{
		protected override ReportingRolePermissionHistory CreateHistory()
		{
			// Each history item is created for the current Parent, so it reflects that parent's
			// last saved state.
			return Repository.Factory.CreateReportingRolePermissionHistory(Repository, Parent);
		}
	}
	#endregion
	#region LegacyCode
    /*
     * Legacy Code Section
     * The following code is written as legacy code to be backward compatible with 
     * Models SDK and should not be removed or modified.
     */
	/// <summary>
	/// Holds the information about the  plugin's current state of <see cref="ReportingRolePermission" />.
	/// </summary>
	/// <remarks>
	/// In case of a plugin action it is possible to obtain the information about the plugin's current state of an Connection. This method provides a way to find out, what object is previously saved by comparation with the next saving operation.
    /// In case of a model, this instance is <c>null</c>.
    /// </remarks>
	public class ReportingRolePermissionHistory : HistoryBase
	{
		internal ReportingRolePermissionHistory(DataObjectBase parent) : base(parent) 
		{ }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ReportingRolePermission"/>.
		/// </summary>
		/// <value>
		/// The ID of the <see cref="ReportingRole"/>.
		/// </value>
		public ZalneZa.Common.ObjectId IDRole { get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRolePermission.Properties.IDRole); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ReportingRolePermission"/>.
		/// </summary>
		/// <value>
		/// The reference to the <see cref="ZalneZa.Common.Security.Permission"/> that is connected with current <see cref="ReportingRole"/>.
		/// </value>
		public ZalneZa.Common.ObjectId IDPermission { get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRolePermission.Properties.IDPermission); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ProjectContentObject"/>.
		/// </summary>
		/// <value>
		/// The unique identifier of the project content from repository.
		/// </value>
		public ZalneZa.Common.ObjectId IDProjectContent { get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRolePermission.Properties.IDProjectContent); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ProjectContentObject"/>.
		/// </summary>
		/// <value>
		/// The state of project content: its origin and how it behaves in some scenarios.
		/// </value>
		public int ProjectContentState { get { OnAccess(); return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRolePermission.Properties.ProjectContentState); } }

		/// <summary>
		/// Gets the value that corresponds to the  property of <see cref="ProjectContentObject"/>.
		/// </summary>
		/// <value>
		/// <c>true</c> if the protection should be enabled on the repository level and <c>false</c> otherwise.
		/// </value>
		public bool IsProjectContentProtected { get { OnAccess(); return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingRolePermission.Properties.IsProjectContentProtected); } }
	}
	#endregion
	/// <summary>
	/// Represents the collection of <see cref="ReportingRolePermission" />s and allows for their manipulation.
	/// </summary>
	/// <remarks>
	/// In case of the plugin, this collection is loaded or relative to a connection's collections. The collection is a part of a <see cref="ReportingRole"/>. In case of the model, this collection is loaded relative to a specific <see cref="ReportingRole"/> instance. It can't be loaded independently, but can be a entry or exit point of a selection.
	/// </remarks>
	public class ReportingRolePermissions : DataCollectionBase<ReportingRolePermission>
	{
		#region AssociationEndGetOrSelectHandler  
		/// <summary>
		/// Returns a ReportingRolePermission for the id, preferring the repository cache and
		/// falling back to a single-item selection. A null or empty id yields null without touching
		/// the cache or the user context.
		/// </summary>
		internal static ReportingRolePermission GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
			if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				return null;
			}
			else 
			{
				ReportingRolePermission cachedObject;
				// The cache lookup is per user, so a cached permission is only returned if it is
				// visible to the current repository user.
				ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible<ReportingRolePermission>(user, id, out cachedObject, checkTypeConsistency))
				{
					return cachedObject;
				}
				else
				{
					// The factory may return null, in which case the lookup ends with null rather
					// than an exception.
					var collection = repository.Factory.CreateReportingRolePermissions(null, true);
					if (collection != null)
					{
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
		/// Initializes a new instance of the <see cref="ReportingRolePermissions" /> class from the specified parent object.
		/// </summary>
		/// <param name="parent">The parent <see cref="DataObjectBase" /> for the collection.</param>
		protected internal ReportingRolePermissions(DataObjectBase parent) : base(parent)
		{
		}

		internal override Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingRolePermission;
		}

		/// <summary>
		/// Builds a member from one row of loaded data; the id comes from the IdProperty column,
		/// which every row must carry.
		/// </summary>
		internal override ReportingRolePermission CreateMember(ArrayList data, Common.Metadata.Selection.DataLoadingType loadingType)
		{
			ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateReportingRolePermission(id);

			// Only an instance that is not yet valid is filled from the row, so an object already
			// loaded for this id keeps its current data.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
					
			return obj;
		}		
		/// <summary>
		/// Creates a new instance of <see cref="ReportingRolePermission" />.
		/// </summary>
		/// <returns>The newly created <see cref="ReportingRolePermission" />.</returns>
		public ReportingRolePermission Add()
		{
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary>
		/// Creates a new instance of a <see cref="ReportingRolePermission" /> for the specified id.
		/// </summary>
		/// <param name="id">The id of the object to create a new item for.</param>
		/// <returns>The newly created <see cref="ReportingRolePermission" />.</returns>
		public ReportingRolePermission Add(ZalneZa.Common.ObjectId id)
		{
			ReportingRolePermission returnValue = null;

			// A read-only collection throws instead of ignoring the add.
			if (!IsReadOnly)
			{				
				var obj = Repository.Factory.CreateReportingRolePermission(id);

				// Null is returned when the factory gives no object or the object for this id is
				// already valid, so an existing id is not added twice.
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();

					// The role link is set only when the collection's parent is a ReportingRole.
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
		/// Read-only views and collections awaiting a refresh ignore insert notifications, since a
		/// refresh reloads the members.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{			
			// continue only if the collection is in read/write state
			// and the refresh is not in progress
			if (!IsReadOnly && !IsRefreshRequested)
			{
			   	ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[Common.Metadata.ObjectProperties.IdProperty.Index];
			   	var obj = Repository.Factory.CreateReportingRolePermission(id);

				// An already valid object for this id is skipped, which prevents a duplicate when
				// this collection created the object itself.
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj);
				}
			}		
		}

		#region View  
		
		/// <summary>
        /// Gets the corresponding <see cref="ReportingRolePermission" /> view factory.
        /// </summary>
        public ReportingRolePermissionsViewFactory ViewFactory { get { return new ReportingRolePermissionsViewFactory(this); } }
		
		/// <summary>
        /// Provides the factory for <see cref="ReportingRolePermissions">ReportingRolePermissions</see> view creation.
        /// </summary>
        public sealed class ReportingRolePermissionsViewFactory : CollectionViewFactory<ReportingRolePermissions, ReportingRolePermission>
        {
            internal ReportingRolePermissionsViewFactory(ReportingRolePermissions collection) : base(collection)
            {
            }

            /// <summary>
            /// This overload creates <see cref="ReportingRolePermissions">ReportingRolePermissions</see> collection of type <see cref="ReportingRolePermission" /> with the specified <see cref="ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter">SelectionFilter</see>.
            /// </summary>            
			/// <returns>The <see cref="ReportingRolePermissions">ReportingRolePermissions</see> collection that can only be read.</returns>
            public ReportingRolePermissions CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
            {
				// The filter's string form becomes a custom filter on the view, so it is checked
				// for null first.
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
				ReportingRolePermissions collection = Collection.Repository.Factory.CreateReportingRolePermissions(null, true);
				if (collection != null)
				{
					// The view keeps the source collection's selection, adds this filter, and is
					// made read-only so Add and AddMany throw on it.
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
		/// Creates the set of <see cref="ZalneZa.Repository.Common.Metadata.BusinessLogic.CreateObject" /> objects with the default operation for a <see cref="ReportingRolePermission" />, which are further used for the bulk creation of the multiple objects.
		/// </summary>
		/// <returns>The <see cref="ReportingRolePermissionBulk"/> object.</returns>
		public ReportingRolePermissionBulk CreateBulk()
		{
			// The parent id is supplied lazily and read only when the bulk executes.
			return new ReportingRolePermissionBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Creates the multiple objects with one request to repository.
		/// </summary>
		/// <param name="bulk"><see cref="ReportingRolePermissionBulk" /> object that contains all the needed information about the objects that are to be created.</param>
		public void AddMany(ReportingRolePermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk bulkObject = Repository.BulkFactory.FromBulkCollection(bulk); 
				var dataList = bulkObject.Execute(GetObjectType());
				// Only returned rows that pass BelongsToCollection are turned into members of this
				// collection.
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
        public IBulkGeneralLoad<ReportingRolePermissions> CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.FullLoad, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.Objects)
        {
			return new ReportingRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the factory for creation of the multiple objects with one request to repository and stores it inside the memory.
        /// </summary>
        /// <param name="loadingType">The flag that determines, if all data is to be loaded or just element's IDs and marked properties.</param>
        /// <param name="returnType">The type of load.</param>
        /// <returns>The factory object for bulk loading.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.FullLoad, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.Objects)
        {
			return new ReportingRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		/// <summary>
		/// Load fills the bound collection; LoadToCollection fills a new collection and leaves the
		/// source untouched.
		/// </summary>
		private sealed class ReportingRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingRolePermissions>
        {
			private readonly ReportingRolePermissions _collection;
            internal ReportingRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingRolePermissions collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
				_collection = collection;
            }
			
			/// <summary>
            /// Loads the object bulk.
            /// </summary>
            public override void Load()
            {
				LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ReportingRolePermission.PropertiesOwner);
            }
			
			/// <summary>
            /// Loads the object bulk.
            /// </summary>
            /// <returns>
            /// The collection containing the bulk loaded objects.
            /// </returns>
            public ReportingRolePermissions LoadToCollection()
            {
				ReportingRolePermissions collection = this.Repository.Factory.CreateReportingRolePermissions(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ReportingRolePermission.PropertiesOwner, true);
				return collection;
            }
		}
		#endregion
			
	}
}
