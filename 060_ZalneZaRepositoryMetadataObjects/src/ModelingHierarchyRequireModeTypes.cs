using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using System.Collections;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Provides strongly typed access to information about Model elements of type <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> 
	/// in a <see cref='Repository'/>.
	/// </summary>
	/// <remarks>
	/// The container can be created with <see cref='RepositoryFactory.CreateModelingHierarchyRequireModeTypes(DataObjectBase, bool)'/> or
	/// it can be reached through the <c>.ModelingHierarchyRequireModeTypes</c> collection property.
	/// <para>
	/// The members of <see cref='ModelingHierarchyRequireModeTypes'/> should not be edited in VersionAudit and are only for displaying values.
	/// </para>
	/// </remarks>
	public class ModelingHierarchyRequireModeTypes : DataCollectionBase<ModelingHierarchyRequireModeType>
	{
		/// <summary>
		/// Resolves one require-mode type by id. The cache is tried first, then a fresh collection
		/// selected by that id. A null or empty id returns null without touching the cache or the
		/// factory.
		/// </summary>
		internal static ModelingHierarchyRequireModeType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// An empty id is treated like null, so callers can pass an unset foreign key directly.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelingHierarchyRequireModeType obj;
				// The cache lookup is scoped to the repository user of this registration, so
				// visibility rules apply per user.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
					
				//
				// Check if the Member with Id exist in the cache. In this case there no need to initialize the collection and select the
				// Member because we have it already.
				//
				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				{
					// checkTypeConsistency is passed to the cache, so a cached object of another
					// type is not returned as a hit when the flag is true.
					return obj;
				}

				//
				// The Member with Id does not exist in the cache therefore we have to initialize the collection to get the member
				//
				ModelingHierarchyRequireModeTypes member = repository.Factory.CreateModelingHierarchyRequireModeTypes(null, true);
				// The factory can return null, and then the method falls through to null instead
				// of throwing.
				if (member != null)
				{
					// The collection is created without a parent and initialised for this single
					// id only, not for a whole parent's children.
					member.Init(id);
					// The result of GetOnlyOne is returned unchanged, so a miss in the store
					// reaches the caller as that call's result.
					return member.GetOnlyOne();
				}
			}

			// return default value if id is null or empty or no matching member exists.
			return null;
		}
	
		/// <summary>
		/// Constructor. Initializes an instance of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeTypes'/> collection. 
		/// </summary>
		/// <param name='parent'>the parent <see cref='DataObjectBase'/> of this collection</param>
		protected  internal ModelingHierarchyRequireModeTypes(DataObjectBase parent)
			: base(parent)
		{
		}

		#region Indexer
		/// <summary>
		/// Indexer to access a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance in the collection by name.
		/// </summary>
		/// <param name='memberName'>
		///    The name <see cref='string'/> of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance to access.
		/// </param>
		/// <returns>The requested <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance if it exists in the collection, null otherwise.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyRequireModeType.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// <para>
		/// If the <see cref='Repository.IndexerThrowsException'/> property is set then the method throws an <see cref='ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException'/> if an unknown Model element
		/// is responded to this request. If not a null value is returned. 
		/// </para>
		/// </remarks>
		public ModelingHierarchyRequireModeType this[string memberName]
		{
			get
			{
				// Name lookup is case-insensitive, so "Abc" and "ABC" find the same member.
				ModelingHierarchyRequireModeType item = this.Name(memberName);
				
				// A missing member throws only when the repository is set to make indexers throw;
				// otherwise the indexer returns null like TryGet.
				if (item == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.ContentTypeDescriptor, memberName);
				}
				
				return item;
			}
		}

		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance to check.
		/// </param>
		/// <returns><see langword="true"/> if the requested Model element exists in the collection, <see langword="false"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyRequireModeType.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public bool ContainsName(string name)
		{
			// Never throws for a missing name, whatever IndexerThrowsException is set to.
			return Name(name) != null;
		}
		
		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance to check.
		/// </param>
		/// <param name="item">
		///    The <see cref="ModelingHierarchyRequireModeType"/> instance with the requested name to return.
		/// </param>
		/// <returns><see langword="true"/> if the requested Model element exists in the collection, <see langword="false"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyRequireModeType.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public bool TryGet(string name, out ModelingHierarchyRequireModeType item)
		{
			// item is always assigned, and is null when the result is false.
			item = Name(name);
			return (item != null);
		}

		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance to check.
		/// </param>
		/// <returns>The <see cref="ModelingHierarchyRequireModeType"/> instance with the requested name if it exists in the collection, <see langword="null"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyRequireModeType.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public ModelingHierarchyRequireModeType TryGet(string name)
		{
			return this.Name(name);
		}

		/// <summary>
		/// Linear scan that returns the first member whose name matches ignoring case. With
		/// duplicate names differing only in case, the earlier member in enumeration order wins.
		/// </summary>
		ModelingHierarchyRequireModeType Name(string membername)
		{
			// A null name matches nothing and is not passed to ToUpper.
			if (membername == null)
			{
				return null;
			}

			// Enumerating the collection can load it, so the first name lookup may trigger a
			// select.
			foreach (ModelingHierarchyRequireModeType item in this)
			{
				// Null members and members with a null Name are skipped, so they can never match.
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return item;
				}
			}

			return null;
		}
		#endregion

		#region Indexer with enum
		/// <summary>
		/// Indexer to access a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance in the collection by enumeration.
		/// </summary>
		/// <param name='enumKey'>
		///    The <see cref='EModelingHierarchyRequireModeType'/> instance of the Model element to access.
		/// </param>
		/// <returns>The requested <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance if it exists in the collection, null otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyRequireModeType.Id'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType.Id'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public ModelingHierarchyRequireModeType this[EModelingHierarchyRequireModeType enumKey]
		{
			get
			{
				// The enum key is mapped to an id through the extender, and the lookup then goes
				// through the ObjectId indexer of the base collection, not the name indexer above.
				return this[ExtenderEModelingHierarchyRequireModeType.Id(enumKey)];
			}

		}
		#endregion
	
		/// <summary>
		/// Tells the base collection which element type it holds. It is used in exceptions and as
		/// the type of members it creates.
		/// </summary>
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelingHierarchyRequireModeType.ObjectType;  }
		}

		/// <summary>
		/// Initialize a new <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance.
		/// </summary>
		/// <param name='data'>The <see cref='ArrayList'/> data to initialize the new object.</param> 
		/// <param name='loadingType'>The <see cref="DataLoadingType"/> of the collection.</param>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance, null if the creation fails.</returns>
		internal override ModelingHierarchyRequireModeType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the raw id column, so the column only
			// needs a usable ToString.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			// The factory may hand back an instance that already exists for this id.
			ModelingHierarchyRequireModeType member = this.Repository.Factory.CreateModelingHierarchyRequireModeType(id);
			
			// Only an instance that is not yet valid is filled from the row, so a live instance
			// keeps its current, possibly edited, data.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}

			// Returned even when it was not re-initialised. Null is returned only when the factory
			// returned null.
			return member;
		}

		internal override bool IsStandardRefresh
		{
			get
			{
				return false;   // For RevertToDb that all references are synchronized like in a standard Refresh
			}
		}
		#region Add
		/// <summary>
		/// Method to create a new instance of a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> 
		/// and add it to the collection. The Model element will be automatically initialized with
		/// a new unused <see cref="ObjectId"/> .
		/// </summary>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance, null if the creation fails.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyRequireModeType.Id'/> property.
		/// </remarks>
		public ModelingHierarchyRequireModeType Add()
		{
			// Each call draws a fresh id through ObjectId.NewId.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Method to create a new instance of a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> 
		/// and add it to the collection. The Model element will be automatically initialized with the 
		/// requested identification <see cref="ObjectId"/> .
		/// </summary>
		/// <param name="id">
		///    The initialization <see cref="ObjectId"/> for the new Model element.
		/// </param>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyRequireModeType'/> instance, null if the creation fails.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyRequireModeType.Id'/> property.
		/// </remarks>
		public ModelingHierarchyRequireModeType Add(ObjectId id)
		{
			// Stays null when the factory fails or returns an already valid instance for this id;
			// then nothing is added.
			ModelingHierarchyRequireModeType item = null;

			// Check if new members are allowed to add to the collection
			if (!this.IsReadOnly)
			{
				// create a new Model element instance.
				ModelingHierarchyRequireModeType member = this.Repository.Factory.CreateModelingHierarchyRequireModeType(id);
				
				// check if new child instance is up to date
				if (member != null && !member.IsValid)
				{
					// initialize new object instance explicitly 
					member.InitNewObject();

					// add new object instance to the internal collection
					AddMemberToCollection(member, true);
					
					item = member;
				}
			}
			else
			{
				// A read-only collection, such as a filtered view, always rejects Add with an
				// exception rather than returning null.
				throw new CollectionIsReadOnlyException(this.GetType(), ContentTypeDescriptor);
			}

			return item;
		}

		/// <summary>
		/// Applies an insert notification to this collection.
		/// </summary>
		internal void OnObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Notifications are ignored on read-only views and while a refresh is pending; the
			// refresh is expected to bring the row in.
			if (!this.IsReadOnly && !IsRefreshRequested)
			{
				// Here the id column already holds an ObjectId and is cast, unlike CreateMember,
				// which parses a string.
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
				ModelingHierarchyRequireModeType member = this.Repository.Factory.CreateModelingHierarchyRequireModeType(id);
				
				// An instance that is already valid for this id is not added again, which prevents
				// a duplicate member.
				if (member != null && !member.IsValid)
				{
					// Filled from the notification payload, not from a database row.
					member.InitObjectData(notification);

					// add new object instance to the internal collection
					AddMemberToCollection(member, true);
				}
			}
		}

		#endregion

		#region ViewFactory
		/// <summary>
		/// Provides the default implementation of the <see cref="IDataCollectionViewFactory"/> interface
		/// to create new view of <see cref="ModelingHierarchyRequireModeTypes"/> instances.
		/// </summary>
		public sealed class ModelingHierarchyRequireModeTypesViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelingHierarchyRequireModeTypes, ModelingHierarchyRequireModeType>
		{ 
			/// <summary>
			/// Constructor. Initializes an instance of the <see cref='ModelingHierarchyRequireModeTypesViewFactory'/> class. 
			/// </summary>
			/// <param name="collection">The main collection to create the view collections from.</param>
			/// <remarks>The initialized object is readonly.</remarks>
			internal ModelingHierarchyRequireModeTypesViewFactory(ModelingHierarchyRequireModeTypes collection)
				: base(collection)
			{ }

			/// <summary>
			/// Gets a new readonly <see cref="ModelingHierarchyRequireModeTypes"/> collection of the register instances filtered by the given selection filter.
			/// </summary>
			/// <param name="filter">The <see cref="SelectionFilter"/> to query the filtered collection.</param>
			/// <exception cref="ArgumentNullException"><paramref name="filter"/> is <see langword="null"/>.</exception>
			/// <returns>The requested <see cref="ModelingHierarchyRequireModeTypes"/> collection, null if the creation fails.</returns>
			/// <remarks>This method creates a filtered view of model elements independent of the currently
			/// attached repository filter.
			/// </remarks>
			public ModelingHierarchyRequireModeTypes CreateFilteredView(SelectionFilter filter)
			{
				// Throws before any view is created, so a null filter never yields a half-built
				// view.
				ArgumentValidator.IsNotNull("filter", filter);

				// A parentless collection is created, so the view is not attached as a child of
				// any element.
				ModelingHierarchyRequireModeTypes view = this.Collection.Repository.Factory.CreateModelingHierarchyRequireModeTypes(null, true);
				if (view != null)
				{
					// The view is initialised from the source collection before the filter is
					// added.
					view.Init(this.Collection);
					// The filter is stored in its string form among the custom filters of the
					// view's own selection settings, independent of the repository-wide filter.
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Marked read-only last, so Add on the view throws and insert notifications
					// skip it.
					view.IsReadOnly = true;
				}

				return view;
			}
		}
		#endregion
		
		#region ViewFactories
		/// <summary>
		/// An accessor to a collection view factory that provides the instance methods to create
		/// new views of the collection.
		/// </summary>
		public ModelingHierarchyRequireModeTypesViewFactory ViewFactory { get { return new ModelingHierarchyRequireModeTypesViewFactory(this); } }
		#endregion
	}
}
