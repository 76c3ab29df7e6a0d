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
	/// Collection class for ProjectCubeAttribute objects.
	/// </summary>
	/// <remarks>
	/// Actions of interest:
	/// - Add
	/// 
	/// Relevant associations:
	/// - ProjectCubeAttributes (Many - *)
	/// </remarks>
	public class ProjectCubeAttributes : DataCollectionBase<ProjectCubeAttribute> 
	{
		#region Public methods

		/// <summary>
		/// Finds an element with the given ID - without DB communication - or loads it with DB retrieval.
		/// </summary>
		/// <param name="repository">Repository instance.</param>
		/// <param name="id">Object ID.</param>
		/// <param name="checkTypeConsistency">Should check type consistency.</param>
		/// <returns>Requested ProjectCubeAttribute object.</returns>
		internal static ProjectCubeAttribute GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id short-circuits to null without touching the cache or the
			// repository.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ProjectCubeAttribute result;
				// Cache visibility is checked per repository user, so the user is resolved from
				// this repository's registration before the lookup.
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// A cache hit returns at once, with no database round-trip.
				if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
				{
					return result;
				}

				// On a cache miss a throwaway collection is built and initialised with the single
				// id, so GetOnlyOne performs the retrieval.
				var collection = repository.Factory.CreateProjectCubeAttributes(null, true);
				// If the factory returns no collection, the method falls through and returns null.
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
		/// Initializes a new instance of the <see cref="ProjectCubeAttributes"/> class.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		protected internal ProjectCubeAttributes(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion Constructors

		#region Internal - Overrides from base class DataCollectionBase

		#region Internal - Abstract methods

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectCubeAttribute;
		}

		internal override ProjectCubeAttribute CreateMember(ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
		{
			// The id is read from the row's Id column as text and parsed back into an ObjectId,
			// whatever type the column arrived as.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var member = this.Repository.Factory.CreateProjectCubeAttribute(id);
			// Data is applied only when the factory hands back an instance that is not yet valid;
			// an instance that is already valid is returned as it is, without being overwritten by
			// this row.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}

			return member;
		}

		#endregion Internal - Abstract methods
		#endregion Internal - Overrides from base class DataCollectionBase

		#region Public - Factory Operations

		/// <summary>
		/// Adds a new member.
		/// </summary>
		/// <returns>New instance of ProjectCubeAttribute.</returns>
		/// <remarks>
		/// Adding a member to the local object automatically triggers creating the same object in the Repository.
		/// If the object creation fails a RepositoryException is raised.
		/// </remarks>
		public ProjectCubeAttribute Add()
		{
			// The parameterless overload always supplies a freshly generated id.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new member.
		/// </summary>
		/// <param name="id">Identifier of type ObjectId.</param>
		/// <returns>New instance of ProjectCubeAttribute.</returns>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.RepositoryException">If process execution fails.</exception>
		/// <remarks>
		/// Adding a member to the local object automatically triggers creating the same object in the Repository.
		/// If the object creation fails a RepositoryException is raised.
		/// </remarks>
		public ProjectCubeAttribute Add(ObjectId id)
		{
			ProjectCubeAttribute result = null;

			// Read-only collections, such as filtered views, reject Add with an exception rather
			// than returning null.
			if (!IsReadOnly) 
			{
				var member = this.Repository.Factory.CreateProjectCubeAttribute(id);
				// If the factory yields null or an already-valid instance, nothing is added and
				// null is returned.
				if (member != null && !member.IsValid)
				{
					member.InitNewObject();
					// The new attribute is tied to the owning project by copying the parent
					// object's id into IDProjectAlias.
					member.IDProjectAlias = this.ParentObject.Id;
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

		#endregion Public - Factory Operations

		#region Public - Events Handling

		/// <summary>
		/// Event for object added notification.
		/// </summary>
		/// <param name="notification">Object inserted notification.</param>
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Insert notifications are ignored by read-only views and while a refresh is pending,
			// so a refresh cannot end up with members added twice.
			if (!this.IsReadOnly && !this.IsRefreshRequested) 
			{
				// Unlike CreateMember, the id here is cast straight from the notification data, so
				// that slot must already hold an ObjectId.
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var member = this.Repository.Factory.CreateProjectCubeAttribute(id);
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
		public ProjectCubeAttributesViewFactory ViewFactory
		{
			get
			{
				// A new factory is built on every access; it holds no state beyond the source
				// collection.
				return new ProjectCubeAttributesViewFactory(this);
			}
		}

		/// <summary>
		/// Factory class for ProjectCubeAttributes views creation.
		/// </summary>
		public sealed class ProjectCubeAttributesViewFactory : CollectionViewFactory<ProjectCubeAttributes, ProjectCubeAttribute>
		{
			#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="ProjectCubeAttributesViewFactory"/> class.
			/// </summary>
			/// <param name="collection">Object collection.</param>
			internal ProjectCubeAttributesViewFactory(ProjectCubeAttributes collection)
				: base(collection)
			{
			}

			#endregion Constructors

			#region Public methods

		#region FilteredView

		public ProjectCubeAttributes CreateFilteredView(SelectionFilter filter)
		{
			#region Contract

			// A null filter is rejected before any collection is created.
			ArgumentValidator.IsNotNull("filter", filter);

			#endregion Contract

			var result = this.Collection.Repository.Factory.CreateProjectCubeAttributes(null, true);
			if (result != null)
			{
				// The view is initialised from the source collection, its filter text is appended
				// to the selection settings, and it is then locked read-only so Add and AddMany
				// throw on it.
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
		/// Creates BulkCollection with only one bulk default item <see cref="ProjectCubeAttributeBulk"/>.
		/// </summary>
		/// <returns>New instance of bulk holder.</returns>
		/// <remarks>
		/// ### BULK DESCRIPTION ###  
		/// ### Entity: ProjectCubeAttribute  
		/// ### Association: ProjectCubeAttributes  
		/// ### Reference id:  
		/// ### Ref description:  
		/// 
		/// ### POST: IDProjectAlias = parent's ObjectId  
		/// ###  
		/// ### Reference id:  
		/// ### POST: DeclaringType =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: Name =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: IDDatabaseColumn =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: IDProjectMapping =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: AutoFilterType =  
		/// ###  
		/// ### Reference id:  
		/// ### POST: AutoFilterExpression =  
		/// </remarks>
		public ProjectCubeAttributeBulk CreateBulk()
		{
			// The parent id is passed as a delegate, so it is read when the bulk needs it rather
			// than captured now.
			return new ProjectCubeAttributeBulk(8, () => { return this.ParentObject.Id; });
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
		public void AddMany(ProjectCubeAttributeBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
				// Execute returns one ArrayList per created row, and the result is cast to
				// List<ArrayList>.
				var execution = generalBulk.Execute(this.GetObjectType());

				// Only rows that pass BelongsToCollection become members, and they are created
				// with non-lazy loading.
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
		public IBulkGeneralLoad<ProjectCubeAttributes> CreateBulkLoad(ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.NonLazy, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType.UpdatedObjects)
		{
			// The General loader hands its objects back through LoadToCollection, while ForLoading
			// fills this collection through Load.
			return new ProjectCubeAttributesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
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
			return new ProjectCubeAttributesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		#endregion Public - Bulk Loading

		#region Bulk Load Factory

		#region Private - Loaders

		/// <summary>
		/// Class factory which creates builders for bulk loading read operation.
		/// </summary>
		private sealed class ProjectCubeAttributesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectCubeAttributes>
		{
			#region Private Fields

			/// <summary>
			///  Referenced instance of the ProjectCubeAttributes collection.
			/// </summary>
			private readonly ProjectCubeAttributes _collection;

			#endregion Private Fields

			#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="ProjectCubeAttributesBulkLoadFactory" /> class.
			/// </summary>
			/// <param name="bulkLoadType">General or for loading.</param>
			/// <param name="collection">Instance of a collection to be bulk loaded (On return value for loading).</param>
			/// <param name="loadingType">Loading type for the query.</param>
			/// <param name="returnType">Returning data type from the query.</param>
			internal ProjectCubeAttributesBulkLoadFactory(BulkLoadType bulkLoadType, ProjectCubeAttributes collection, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType, ZalneZa.Repository.Common.Metadata.Selection.DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectCubeAttribute, collection.SelectionSettings, loadingType, returnType)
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
				this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectCubeAttribute.PropertiesOwner);
			}

			/// <summary>
			/// Loads data into the collection from Repository and returns ProjectCubeAttributes.
			/// </summary>
			/// <returns>Loaded ProjectCubeAttributes.</returns>
			public ProjectCubeAttributes LoadToCollection()
			{
				// LoadToCollection fills a fresh collection, leaving the source collection
				// untouched.
				var collection = this.Repository.Factory.CreateProjectCubeAttributes(null, true);
				this.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectCubeAttribute.PropertiesOwner, true);
				return collection;
			}
			#endregion IBulkGeneralLoad Members and its Overrides
		}

		#endregion Private - Loaders

		#endregion Bulk Load Factory
    } 
} 
