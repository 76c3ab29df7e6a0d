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
	/// <summary>
	/// Represents the collection of <see cref="ReportingRole" />s and allows for their manipulation.
	/// </summary>
	/// <remarks>
	/// In case of the plugin, this collection is loaded or relative to a connection's collections. The collection is a part of a <see cref="Reporting"/>. In case of the model, this collection is loaded relative to a specific <see cref="Reporting"/> instance. It can't be loaded independently, but can be a entry or exit point of a selection.
	/// </remarks>
	public class ReportingRoles : DataCollectionBase<ReportingRole>
	{
		#region AssociationEndGetOrSelectHandler  
		/// <summary>
		/// Returns a ReportingRole for the id from the per-user cache, or loads it through a
		/// single-item selection. A null or empty id yields null, as does a null collection from
		/// the factory.
		/// </summary>
		internal static ReportingRole GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
			if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				return null;
			}
			else 
			{
				ReportingRole cachedObject;
				ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible<ReportingRole>(user, id, out cachedObject, checkTypeConsistency))
				{
					return cachedObject;
				}
				else
				{
					var collection = repository.Factory.CreateReportingRoles(null, true);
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
		/// Initializes a new instance of the <see cref="ReportingRoles" /> class from the specified parent object.
		/// </summary>
		/// <param name="parent">The parent <see cref="DataObjectBase" /> for the collection.</param>
		protected internal ReportingRoles(DataObjectBase parent) : base(parent)
		{
		}
		#region GetMemberByName  

		/// <summary>
		/// Gets the element with the specified name.
		/// </summary>
		/// <param name="memberName">Name of the element.</param>
		/// <returns>The corresponding element if exists in the collection, else null or exception.</returns>
		public ReportingRole this[string memberName]
		{
			// Whether a missing name gives null or throws depends on the repository's
			// IndexerThrowsException setting.
			get
			{
				ReportingRole obj = Name(memberName);

				if ((obj == null) && (Repository.IndexerThrowsException))
				{
					throw new ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}

				return obj;
			}
		}

		/// <summary>
		/// Determines whether the collection contains an element with the specified name.
		/// </summary>
		/// <param name="name">The name of the element inside named hash.</param>
		/// <returns>Returns <c>true</c> if there is an element with such a name, <c>false</c> otherwise.</returns>
		public bool ContainsName(string name)
		{
			return (Name(name)  != null);
		}

		/// <summary>
		/// Gets the element with the specified name.
		/// </summary>
		/// <param name="name">The name of the element.</param>
		/// <param name="item">The element.</param>
		/// <returns>Returns <c>true</c> if the element with such a name exists, <c>false</c> otherwise.</returns>
		public bool TryGet(string name, out ReportingRole item)
		{
			item = Name(name);
			return item != null;
		}

		/// <summary>
		/// Tries to get the specified element.
		/// </summary>
		/// <param name="name">The name of the element inside named hash.</param>
		/// <returns>If the element exists, it returns the element, if not, returns <c>null</c>.</returns>
		public ReportingRole TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Matches names case-insensitively by upper-casing both sides with the current culture,
		/// returning the first match in enumeration order. A null name, null items and items with a
		/// null Name never match.
		/// </summary>
		private ReportingRole Name(string membername)
		{
			if (membername == null)
			{ 
				return null;
			}

			// The search is linear over the members, so each name lookup costs one pass through
			// the collection.
			foreach (var item in this)
			{
				if ((item != null) && (item.Name != null) && (item.Name.ToUpper().Equals(membername.ToUpper())))
				{
					return item;
				}
			}

			return null; // no element is found
		}
		#endregion
		internal override Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ReportingRole;
		}

		/// <summary>
		/// Only an instance that is not yet valid is filled from the row, so an already loaded role
		/// keeps its data.
		/// </summary>
		internal override ReportingRole CreateMember(ArrayList data, Common.Metadata.Selection.DataLoadingType loadingType)
		{
			ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateReportingRole(id);

			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
					
			return obj;
		}		
		/// <summary>
		/// Creates a new instance of <see cref="ReportingRole" />.
		/// </summary>
		/// <returns>The newly created <see cref="ReportingRole" />.</returns>
		public ReportingRole Add()
		{
			return Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary>
		/// Creates a new instance of a <see cref="ReportingRole" /> for the specified id.
		/// </summary>
		/// <param name="id">The id of the object to create a new item for.</param>
		/// <returns>The newly created <see cref="ReportingRole" />.</returns>
		public ReportingRole Add(ZalneZa.Common.ObjectId id)
		{
			ReportingRole returnValue = null;

			// A read-only collection, such as a filtered view, throws instead of ignoring the add.
			if (!IsReadOnly)
			{				
				var obj = Repository.Factory.CreateReportingRole(id);

				// Null is returned when the factory gives no object or the role for this id is
				// already valid; nothing is added twice.
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();

					// The new role is linked to its Reporting parent only when the collection's
					// parent is a Reporting.
					if (ParentObject is Reporting)
					{
					   obj.Reporting = (Reporting)ParentObject;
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
		/// Read-only views and collections awaiting a refresh ignore insert notifications;
		/// otherwise only roles not yet valid are added, avoiding duplicates.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{			
			// continue only if the collection is in read/write state
			// and the refresh is not in progress
			if (!IsReadOnly && !IsRefreshRequested)
			{
			   	ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[Common.Metadata.ObjectProperties.IdProperty.Index];
			   	var obj = Repository.Factory.CreateReportingRole(id);

				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj);
				}
			}		
		}

		#region View  
		
		/// <summary>
        /// Gets the corresponding <see cref="ReportingRole" /> view factory.
        /// </summary>
        public ReportingRolesViewFactory ViewFactory { get { return new ReportingRolesViewFactory(this); } }
		
		/// <summary>
        /// Provides the factory for <see cref="ReportingRoles">ReportingRoles</see> view creation.
        /// </summary>
        public sealed class ReportingRolesViewFactory : CollectionViewFactory<ReportingRoles, ReportingRole>
        {
            internal ReportingRolesViewFactory(ReportingRoles collection) : base(collection)
            {
            }

            /// <summary>
            /// This overload creates <see cref="ReportingRoles">ReportingRoles</see> collection of type <see cref="ReportingRole" /> with the specified <see cref="ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter">SelectionFilter</see>.
            /// </summary>            
			/// <returns>The <see cref="ReportingRoles">ReportingRoles</see> collection that can only be read.</returns>
            public ReportingRoles CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
            {
				// The filter is checked for null before its string form is stored as a custom
				// filter.
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
				ReportingRoles collection = Collection.Repository.Factory.CreateReportingRoles(null, true);
				if (collection != null)
				{
					// The view keeps the source's selection plus this filter and is made
					// read-only, so Add and AddMany on it throw.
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
		/// Creates the set of <see cref="ZalneZa.Repository.Common.Metadata.BusinessLogic.CreateObject" /> objects with the default operation for a <see cref="ReportingRole" />, which are further used for the bulk creation of the multiple objects.
		/// </summary>
		/// <returns>The <see cref="ReportingRoleBulk"/> object.</returns>
		public ReportingRoleBulk CreateBulk()
		{
			// The parent id is supplied lazily and read only when the bulk executes.
			return new ReportingRoleBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Creates the multiple objects with one request to repository.
		/// </summary>
		/// <param name="bulk"><see cref="ReportingRoleBulk" /> object that contains all the needed information about the objects that are to be created.</param>
		public void AddMany(ReportingRoleBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk bulkObject = Repository.BulkFactory.FromBulkCollection(bulk); 
				var dataList = bulkObject.Execute(GetObjectType());
				// Only rows that pass BelongsToCollection become members; other returned rows are
				// skipped.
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
        public IBulkGeneralLoad<ReportingRoles> CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.FullLoad, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.Objects)
        {
			return new ReportingRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the factory for creation of the multiple objects with one request to repository and stores it inside the memory.
        /// </summary>
        /// <param name="loadingType">The flag that determines, if all data is to be loaded or just element's IDs and marked properties.</param>
        /// <param name="returnType">The type of load.</param>
        /// <returns>The factory object for bulk loading.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.FullLoad, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.Objects)
        {
			return new ReportingRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

		/// <summary>
		/// Load fills the bound collection, while LoadToCollection fills a new collection from the
		/// factory and leaves the source untouched.
		/// </summary>
		private sealed class ReportingRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingRoles>
        {
			private readonly ReportingRoles _collection;
            internal ReportingRolesBulkLoadFactory(BulkLoadType bulkLoadType, ReportingRoles collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingRole, collection.SelectionSettings, loadingType, returnType)
            {
				_collection = collection;
            }
			
			/// <summary>
            /// Loads the object bulk.
            /// </summary>
            public override void Load()
            {
				LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ReportingRole.PropertiesOwner);
            }
			
			/// <summary>
            /// Loads the object bulk.
            /// </summary>
            /// <returns>
            /// The collection containing the bulk loaded objects.
            /// </returns>
            public ReportingRoles LoadToCollection()
            {
				ReportingRoles collection = this.Repository.Factory.CreateReportingRoles(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ReportingRole.PropertiesOwner, true);
				return collection;
            }
		}
		#endregion
			
	}
}
