using System.Linq;
using ZalneZa.Repository.Common.Metadata;
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <remarks/>
	[System.Diagnostics.DebuggerStepThrough()]
	[System.ComponentModel.DesignerCategory("code")]
	[ZalneZa.Repository.Common.Metadata.MetadataCollectionImplementation()]
	[System.SerializableAttribute()]
	public class ProjectAliass : DataCollectionBase<ProjectAlias>
	{
		#region Access Mechanisms

		/// <summary>
		/// This method is for internal use only
		/// </summary>
		/// <param name="repository">The repository to use to create the project alias</param>
		/// <param name="id">The id for the project alias to get or select</param>
		/// <param name="checkTypeConsistency">Flag as to whether the type and compatible type setting should be checked (only useful for caching)</param>
		internal static ProjectAlias GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without touching the cache or the store.
			if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				ProjectAlias myObject;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// A cached object visible to the repository user is returned before any selection
				// is made.
				if (repository.Cache.GetObjectIfVisible(user, id, out myObject, checkTypeConsistency))
				{
					return myObject;
				}
				// Otherwise a parentless collection is selected by this id and its single member
				// returned.
				var members = repository.Factory.CreateProjectAliass(null, true);
				if (members != null)
				{
					members.Init(id);
					return members.GetOnlyOne();
				}
			}
			return null;
		}
		#endregion
		#region Constructors and Initialization
		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="parent">The parent data object for this new collection.</param>
		protected internal ProjectAliass( DataObjectBase parent )
		:
			base(parent)
		{
		}
		#endregion
		#region Collection Functionality
		/// <summary>
		/// Index by Object Name (Super slow)
		/// If multiple objects with the same name are in the collection only the first is returned
		/// </summary>
		/// <param name="memberName">The name to search for</param>
		/// <returns>The object with the name if found else null</returns>
		public new ProjectAlias this[string memberName]
		{
			get
			{
				// A miss returns null unless the repository is set to throw from indexers.
				var found = Name(memberName);
				if( found == null && Repository.IndexerThrowsException ) 
				{
					throw new ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(this.GetType(),this.GetObjectType(),memberName);
				}
				return found;
			}
		}
		/// <summary>
		/// Search for a member with given name  (Super slow)
		/// If multiple objects with the same name are in the collection only true is returned for contains but the first object for retrieval
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <returns>Whether the object is contained within the collection or not</returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		/// <summary>
		/// Retrieve a member with given name  (Super slow) variant
		/// If multiple objects with the same name are in the collection only true is returned for contains but the first object for retrieval
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <param name="item">The object with the name if found else null</param>
		/// <returns>Whether the object is contained within the collection or not</returns>
		public bool TryGet(string name, out ProjectAlias item)
		{
			item = Name(name); 
			return item != null;
		}
		/// <summary>
		/// Retrieve a member with given name  (Super slow) variant
		/// If multiple objects with the same name are in the collection only true is returned for contains but the first object for retrieval
		/// </summary>
		/// <param name="name">The name to search for</param>
		public ProjectAlias TryGet(string name)
		{
			return Name(name);
		}

		ProjectAlias Name(string membername)
		{
			// A null name never matches.
			if (membername == null) return null;
			// Linear scan that compares upper-cased names and returns the first match; for example
			// "Sales" and "SALES" are the same name.
			foreach (var item in this)
			{
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper())) return item;
			}
			return null;
		}

		#endregion
		#region IDataCollection Members
		/// <summary>
		/// Method for retrieving the ObjectDescriptor type for this collection
		/// </summary>
		/// <returns>The ObjectDescriptor</returns>
		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectAlias;
		}
		/// <summary>
		/// Creates a ProjectAlias member for this collection
		/// </summary>
		/// <param name="data">The data structure for creation ;)</param>
		/// <param name="loadingType">the loading type for newly created objects</param>
		/// <returns>Returns the newly created object or null</returns>
		internal override ProjectAlias CreateMember(System.Collections.ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
		{
			// The id is read from the fixed id slot of the data array.
			var id = new ZalneZa.Common.ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var myObject = Repository.Factory.CreateProjectAlias(id);
			// Data is only written into an object not yet valid, so a valid instance is returned
			// as it is.
			if(myObject != null && !myObject.IsValid)
			{
				myObject.InitObjectData(data, loadingType);
			}
			return myObject;
		}
		#endregion
		#region Collection Query and Manipulation
		/// <summary>
		/// Adds an empty new object and initializes it, so it is new for the collection
		/// </summary>
		/// <returns>The newly created ProjectAlias</returns>
		public ProjectAlias Add()
		{
			// A fresh id is generated for every call.
			return Add(ZalneZa.Common.ObjectId.NewId());
		}
		/// <summary>
		/// Adds an empty new object by id and initializes it, so it is new for the collection
		/// </summary>
		/// <returns>The newly created ProjectAlias</returns>
		public ProjectAlias Add(ZalneZa.Common.ObjectId id)
		{
			ProjectAlias result = null;
			// Read-only collections, such as filtered views, throw rather than add.
			if(!IsReadOnly)
			{
				var myObject = Repository.Factory.CreateProjectAlias(id);
				if(myObject != null && !myObject.IsValid)
				{
					myObject.InitNewObject();
					
					// The parent must be a ProjectDataSource; its id and its Project are copied
					// into the new alias before it joins the collection.
					myObject.IDProjectDataSource = ParentObject.Id;
					myObject.Project = ((ProjectDataSource)ParentObject).Project;
					AddMemberToCollection(myObject, true);
					result = myObject;
				}
			}
			else { throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(this.GetType(),this.GetObjectType()); }
			return result;
		}
		/// <summary>
		/// Processing an object added notification
		/// </summary>
		/// <param name="notification">The object inserted notification containing the object data.</param>
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Read-only views and collections awaiting a refresh ignore notifications.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ZalneZa.Common.ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];
                var myObject = Repository.Factory.CreateProjectAlias(id);
				// An object that is already valid is not re-initialized or added again.
				if(myObject != null && !myObject.IsValid)
				{
					myObject.InitObjectData(notification);
					AddMemberToCollection(myObject, true);
				}
			}
		}
		#endregion
		#region View to Collection

		#region View Object

		/// <summary>
		/// Returns an object for viewing specific parts of a collection
		/// </summary>
		public ProjectAliassViewFactory ViewFactory
		{
			get
			{
				// A new factory is returned on each read.
				return new ProjectAliassViewFactory(this);
			}
		}
		/// <summary>
		/// Factory class used for views of collections
		/// </summary>
		public sealed class ProjectAliassViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ProjectAliass, ProjectAlias>
		{
			internal ProjectAliassViewFactory(ProjectAliass collection)
				: base(collection) { }

			/// <summary>
			/// Creates a filtered view of the collection, only readonly
			/// </summary>
			/// <param name="filter">The string representing the filter criterion, needs to be in URL (OData) format.</param>
			/// <returns>A new ProjectAliass instance</returns>
			/// <example><code>.CreateFilteredView("ContentType eq '03' and ContentState ne '02'")</code></example>
			/// <example><code>.CreateFilteredView("$filter=ContentType lt 'FF01' and ContentState ne 'FF02'%26?$select=ContentType,ContentState,IsUnderReview")</code></example>
			public ProjectAliass CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
			{
				// The filter must not be null.
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

				ProjectAliass view = Collection.Repository.Factory.CreateProjectAliass(null, true);
				if (view != null)
				{
					// The view starts from this collection's settings plus the filter and is
					// marked read-only, so Add and AddMany on it throw.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		#endregion
		#endregion
		#region Bulk Operations

		/// <summary>
		/// Creates a new Bulk object (this is not bulk insert)
		/// </summary>
		/// <returns>The created bulk to fill</returns>
		public ProjectAliasBulk CreateBulk()
		{
			// The bulk reads the parent id lazily through the delegate, at execution time.
			return new ProjectAliasBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Add in bulk ...
		/// </summary>
		/// <param name="bulk">The bulk to add</param>
		public void AddMany(ProjectAliasBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk  = this.Repository.BulkFactory.FromBulkCollection(bulk);
				var result = generalBulk.Execute(GetObjectType());
				// Only results that belong to this collection become members, loaded partially.
				CreateMembers(result.Where(BelongsToCollection),ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.Partial);
			}
			else { throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(this.GetType(),this.GetObjectType()); }
		}

		/// <summary>
		/// Creates a Bulk Load object for the collection
		/// </summary>
		/// <param name="loadingType">The loading type for this loader</param>
		/// <param name="returnType">The return type for loadeded objects</param>
		/// <returns>The Bulk Loader Object</returns>
		public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<ProjectAliass> CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.Partial, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.ManagementSetExcept)
		{
			return new ProjectAliassBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, this, loadingType, returnType);
		}
		/// <summary>
		/// Creates a Bulk Load object for the collection
		/// </summary>
		/// <param name="loadingType">The loading type for this loader</param>
		/// <param name="returnType">The return type for loadeded objects</param>
		/// <returns>The Bulk Loader Object</returns>
		public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.Partial, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.ManagementSetExcept)
		{
			return new ProjectAliassBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		sealed class ProjectAliassBulkLoadFactory : ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory,
			  ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<ProjectAliass>,
	          ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad
		{
			private readonly ProjectAliass _collection;

			internal ProjectAliassBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType bulkLoadType, ProjectAliass collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType) 
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectAlias, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}
			public override void Load()
			{
				// Load fills this collection.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectAlias.PropertiesOwner, false);
			}
			public ProjectAliass LoadToCollection()
			{
				// LoadToCollection fills a new parentless collection and leaves this one as it is.
				var result = this.Repository.Factory.CreateProjectAliass(null, true);
				LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectAlias.PropertiesOwner, true);
				return result;
			}
		}
		#endregion
	}
}
