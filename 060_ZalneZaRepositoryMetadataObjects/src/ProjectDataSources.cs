namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Metadata.Objects;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.View;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Collection class for ProjectDataSource objects.
	/// </summary>
	/// <remarks>
	/// Actions of interest:
	/// - Add
	/// 
	/// Relevant associations:
	/// - ProjectDataSources (Many - *)
	/// </remarks>
	public class ProjectDataSources : DataCollectionBase<ProjectDataSource> 
	{
		#region Public methods

		/// <summary>
		/// Finds an element with the given ID - without DB communication - or loads it with DB retrieval.
		/// </summary>
		/// <param name="repository">Repository instance.</param>
		/// <param name="id">Object ID.</param>
		/// <param name="checkTypeConsistency">Should check type consistency.</param>
		/// <returns>Requested ProjectDataSource object.</returns>
		internal static ProjectDataSource GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without a cache or repository call.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ProjectDataSource result;
				// Cache visibility is checked per user, resolved from the repository registration.
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
				{
					return result;
				}

				// On a cache miss, a collection is initialised with the single id and GetOnlyOne
				// loads it.
				var collection = repository.Factory.CreateProjectDataSources(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}

			return null;
		}

		#endregion Public methods

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectDataSources"/> class.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		protected internal ProjectDataSources(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion Constructors

		#region Internal - Overrides from base class DataCollectionBase

		#region Public - Exceptions Report

		#region Indexer

		/// <summary>
		/// Gets a ProjectDataSource by its member name.
		/// </summary>
		public ProjectDataSource this[string memberName]
		{
			get
			{ 
				// Lookup is by name, case-insensitive; a null or unknown name returns null unless
				// the repository is set to throw.
				ProjectDataSource item = this.Name(memberName);
				// When IndexerThrowsException is set, a missing member raises an exception instead
				// of returning null.
				if (item == null && this.Repository.IndexerThrowsException)
				{
					throw new ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
				}
				return item;
			}
		}

		#endregion Indexer

		#region ContainsName

		/// <summary>
		/// Determines whether [contains name] [the specified name].
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>
		///   <c>true</c> if [contains name] [the specified name]; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
		/// Finds the element in the collection by its member name.
		/// </remarks>
		public bool ContainsName(string name)
		{ 
			// The search shares Name's case-insensitive rules, so a null name yields false.
			return this.Name(name) != null; 
		}

		#endregion ContainsName

		#region Name

		/// <summary>
		/// Finds an element with the given member name - without DB communication.
		/// </summary>
		/// <param name="membername">Object member name.</param>
		/// <returns>Requested ProjectDataSource object.</returns>
		/// <remarks>Filtering on the retrieved collection is case insensitive.</remarks>
		private ProjectDataSource Name(string membername)
		{
			// A null name matches nothing instead of throwing.
			if (membername == null) 
			{
				return null;
			}

			// This is a linear scan of the loaded members with no database call, so members not
			// yet loaded are never found.
			foreach (var member in this) 
			{
				// Both sides are upper-cased with the current culture, so "abc" matches "ABC", and
				// null names are skipped. The first match wins if names repeat.
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) 
				{
					return member;
				}
			}

			return null;
		}

		#endregion Name

		#region TryGet

		/// <summary>
		/// Try to get the requested item.
		/// </summary>
		/// <param name="name">Member name of the requested item.</param>
		/// <param name="item">Item to hold ProjectDataSource by name.</param>
		/// <returns>Returns false if there is no element with given index, true otherwise.</returns>
		public bool TryGet(string name, out ProjectDataSource item)
		{
			// An absent name leaves item null and returns false.
			item = this.Name(name);
			return item != null;
		}

		/// <summary>
		/// Gets the specified ProjectDataSource by name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>
		///   <c>null</c> if there is no element with given index, ProjectDataSource otherwise.
		/// </returns>
		public ProjectDataSource TryGet(string name)
		{
			return this.Name(name);
		}

		#endregion TryGet

		#endregion Public - Exceptions Report

		#region Public - Create member

		#region Public - Abstract member creation method

		/// <summary>
		/// Creates a member representing the passed data row.
		/// </summary>
		/// <param name="data">Object data retrieved from the Repository.</param>
		/// <param name="loadingType"><see cref="ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType"/>.</param>
		/// <returns>If created, member, otherwise, null.</returns>
		/// <remarks>
		/// Creates a member with the given data
		/// </remarks>
		internal override ProjectDataSource CreateMember(ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			// The factory needs the database provider id as well as the object id, so both are
			// parsed as text from their columns in the row.
			var member = this.Repository.Factory.CreateProjectDataSource(id, new ObjectId(data[ProjectDataSource.ObjectType.Properties.IDDatabaseProvider.Index].ToString()));
			// Row data is applied only to a fresh, not-yet-valid instance.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}

			return member;
		}

		#endregion Public - Abstract member creation method

		#endregion Public - Create member

		#region Internal - Abstract methods

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectDataSource;
		}

		#endregion Internal - Abstract methods

		#endregion Internal - Overrides from base class DataCollectionBase

		#region Public - Factory Operations

		#region Add

		/// <summary>
		/// Adds a new member to the collection.
		/// </summary>
		///	<param name="idIDDatabaseProvider">Member property of type objectId.</param>
		/// <returns>The added member.</returns>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.RepositoryException">If process execution fails.</exception>
		/// <remarks>	
		/// Triggers creation of the object with default property values.  
		/// If the object creation fails a RepositoryException is raised.
		/// </remarks>
		public ProjectDataSource Add(ObjectId idIDDatabaseProvider)
		{
			// The short overload generates a new object id; the provider id must still be
			// supplied.
			return Add(ObjectId.NewId(), idIDDatabaseProvider);
		}

		/// <summary>
		/// Adds a new member to the collection.
		/// </summary>
		/// <param name="id">Identifier of type ObjectId.</param>
		/// <param name="idIDDatabaseProvider">Member property of type objectId.</param>
		/// <returns>The added member.</returns>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.RepositoryException">If process execution fails.</exception>
		/// <remarks>		
		/// Triggers creation of the object with default property values. 
		/// If the object creation fails a RepositoryException is raised.
		/// </remarks>
		public ProjectDataSource Add(ObjectId id, ObjectId idIDDatabaseProvider)
		{
			ProjectDataSource result = null;

			// Read-only collections throw instead of adding.
			if (!IsReadOnly) 
			{
				var member = this.Repository.Factory.CreateProjectDataSource(id, idIDDatabaseProvider);
				if (member != null && !member.IsValid)
				{
					member.InitNewObject();
					// Both the provider id and the owning project id are set after InitNewObject,
					// so these values are the ones kept.
					member.DatabaseProviderID = idIDDatabaseProvider;
					// The parent object's id makes the new data source belong to this project.
					member.IDProject = this.ParentObject.Id;
					this.AddMemberToCollection(member);
					result = member;
				}
			}
			else
			{
				throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}

			return result;
		}
		#endregion Add

		#endregion Public - Factory Operations

		#region Public - Events Handling

		/// <summary>
		/// Event for object added notification.
		/// </summary>
		/// <param name="notification">Object inserted notification.</param>
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Read-only views and collections awaiting refresh ignore insert notifications.
			if (!this.IsReadOnly && !this.IsRefreshRequested) 
			{
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				// The provider id is cast straight from the notification, just like the object id,
				// so both slots must already hold ObjectId values.
				var idIDDatabaseProvider = (ObjectId)notification.Data[ProjectDataSource.ObjectType.Properties.IDDatabaseProvider.Index];
				var member = this.Repository.Factory.CreateProjectDataSource(id, idIDDatabaseProvider);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					this.AddMemberToCollection(member);
				}
			}
		}

		#endregion Public - Events Handling

		#region Public - Factory Views

		/// <summary>
		/// Gets access to the factory creating derived views.
		/// </summary>
		public ProjectDataSourcesViewFactory ViewFactory
		{
			get
			{
				return new ProjectDataSourcesViewFactory(this);
			}
		}

		/// <summary>
		/// Factory class for ProjectDataSources views creation.
		/// </summary>
		public sealed class ProjectDataSourcesViewFactory : CollectionViewFactory<ProjectDataSources, ProjectDataSource>
		{
			#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="ProjectDataSourcesViewFactory"/> class.
			/// </summary>
			/// <param name="collection">Object collection.</param>
			internal ProjectDataSourcesViewFactory(ProjectDataSources collection)
				: base(collection)
			{
			}

			#endregion Constructors

			#region Public methods

		#region FilteredView

		public ProjectDataSources CreateFilteredView(SelectionFilter filter)
		{
			#region Contract

			ArgumentValidator.IsNotNull("filter", filter);

			#endregion Contract

			var result = this.Collection.Repository.Factory.CreateProjectDataSources(null, true);
			if (result != null)
			{
				// The view is built from the source collection, takes the filter as text, and is
				// marked read-only last.
				result.Init(this.Collection);
				result.SelectionSettings.CustomFilters.Add(filter.ToString());
				result.IsReadOnly = true;
			}
			return result;
		}

		#endregion FilteredView

			#endregion Public methods
		}

		#endregion Public - Factory Views

		#region Public - Factory bulk objects

		/// <summary>
		/// Creates BulkCollection with only one bulk default item <see cref="ProjectDataSourceBulk"/>.
		/// </summary>
		/// <returns>New instance of bulk holder.</returns>
		/// <remarks>
		/// ### BULK DESCRIPTION ###  
		/// ### Entity: ProjectDataSource  
		/// ### Association: ProjectDataSources  
		/// ### Reference id:  
		/// ### Ref description:  
		/// 
		/// ### POST: DatabaseProviderID =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: IDProject = parent's ObjectId  
		/// ###  
		/// ### Reference id:  
		/// ### POST: IDXMLDefinition =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: IDDatabaseAuthenticationType =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: IDDatabaseProviderType =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: Name =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: Description =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: ConnectionString =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: ConnectionTimeout =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: DatabasePath =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: ClusteringSlag =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: SchemaTSRequest =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: UseLanguageOfUser =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: WebLocalTrans =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: WinLocalTrans =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: PlatoPlaceHolder =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: PlatoUIDGeneration =  
		/// </remarks>
		public ProjectDataSourceBulk CreateBulk()
		{
			// The parent id is supplied lazily through a delegate.
			return new ProjectDataSourceBulk(14, () => { return this.ParentObject.Id; });
		}

		/// <summary>
		/// Adds many members.
		/// </summary>
		/// <param name="bulk">Instance of a bulk class.</param>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.RepositoryException">If request execution fails.</exception>
		/// <remarks>
		/// Adding members to the local object automatically triggers creating the same objects in the Repository with single round-trip.
		/// If object creation fails RepositoryException is raised.
		/// </remarks>
		public void AddMany(ProjectDataSourceBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
				// The execution result is cast to one ArrayList per created row.
				var execution = generalBulk.Execute(this.GetObjectType());

				// Only rows that belong to this collection become members, created with non-lazy
				// loading.
				this.CreateMembers(
					execution.Where(this.BelongsToCollection), ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.NonLazy);
			}
			else
			{
				throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}
		}

		#endregion Public - Factory bulk objects

		#region Public - Bulk Loading

		/// <summary>
		/// Creates Bulk loader for collection load.
		/// </summary>
		/// <param name="loadingType">Loading type - see <see cref="ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType" />.</param>
		/// <returns>Instance for bulk loading.</returns>
		/// <remarks>
		/// Creates Bulk loader for collection load where instances of objects come back as return argument from Load* call to Repository.
		/// </remarks>
		public IBulkGeneralLoad<ProjectDataSources> CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.NonLazy, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.UpdatedObjects)
		{
			// The General loader returns its objects through LoadToCollection.
			return new ProjectDataSourcesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates Bulk loader for collection load.
		/// </summary>
		/// <param name="loadingType">Loading type - see <see cref="ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType" />.</param>
		/// <returns>Instance for bulk loading.</returns>
		/// <remarks>
		/// Creates Bulk loader for collection load where processing data is loaded to the collection after bulk request execution.
		/// </remarks>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.NonLazy, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.UpdatedObjects)
		{
			// The ForLoading loader fills this collection through Load.
			return new ProjectDataSourcesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		#endregion Public - Bulk Loading

		#region Bulk Load Factory

		#region Private - Loaders

		/// <summary>
		/// Class factory which creates builders for bulk loading read operation.
		/// </summary>
		private sealed class ProjectDataSourcesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectDataSources>
		{
			#region Private Fields

			/// <summary>
			///  Referenced instance of the ProjectDataSources collection.
			/// </summary>
			private readonly ProjectDataSources _collection;

			#endregion Private Fields

			#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="ProjectDataSourcesBulkLoadFactory" /> class.
			/// </summary>
			/// <param name="bulkLoadType">General or for loading.</param>
			/// <param name="collection">Instance of a collection to be bulk loaded (On return value for loading).</param>
			/// <param name="loadingType">Loading type for the query.</param>
			/// <param name="returnType">Returning data type from the query.</param>
			internal ProjectDataSourcesBulkLoadFactory(BulkLoadType bulkLoadType, ProjectDataSources collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectDataSource, collection.SelectionSettings, loadingType, returnType)
			{
				this._collection = collection;
			}

			#endregion

			#region IBulkGeneralLoad Members and its Overrides

			/// <summary>
			/// Loads data into the collection from the given Bulk object with bulk load.
			/// </summary>
			public override void Load()
			{
				// Load fills the collection that created this factory.
				this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectDataSource.PropertiesOwner);
			}

			/// <summary>
			/// Loads data into the collection from Repository and returns ProjectDataSources.
			/// </summary>
			/// <returns>Loaded ProjectDataSources.</returns>
			public ProjectDataSources LoadToCollection()
			{
				// LoadToCollection fills and returns a new collection, leaving the source
				// untouched.
				var collection = this.Repository.Factory.CreateProjectDataSources(null, true);
				this.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectDataSource.PropertiesOwner, true);
				return collection;
			}
			#endregion IBulkGeneralLoad Members and its Overrides
		}
		#endregion Private - Loaders

		#endregion Bulk Load Factory
	} 
} 
