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
	/// Provides strongly typed access to information about Model elements of type <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> 
	/// in a <see cref='Repository'/>.
	/// </summary>
	/// <remarks>
	/// The container can be created with <see cref='RepositoryFactory.CreateModelingHierarchys(DataObjectBase, bool)'/> or
	/// it can be reached through the <c>.ModelingHierarchys</c> collection property.
	/// <para>
	/// The members of <see cref='ModelingHierarchys'/> should not be edited in VersionAudit and are only for displaying values.
	/// </para>
	/// </remarks>
	public class ModelingHierarchys : DataCollectionBase<ModelingHierarchy>
	{
		/// <summary>
		/// Resolves one hierarchy by id. The cache is tried first, then a fresh collection selected
		/// by that id. A null or empty id returns null.
		/// </summary>
		internal static ModelingHierarchy GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// An empty id is treated like null, so an unset foreign key can be passed straight in.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelingHierarchy obj;
				// The cache check runs under the repository user of this registration.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
					
				//
				// Check if the Member with Id exist in the cache. In this case there no need to initialize the collection and select the
				// Member because we have it already.
				//
				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				{
					// When checkTypeConsistency is true, the cache is not allowed to return an
					// object of another type for this id.
					return obj;
				}

				//
				// The Member with Id does not exist in the cache therefore we have to initialize the collection to get the member
				//
				ModelingHierarchys member = repository.Factory.CreateModelingHierarchys(null, true);
				// A null collection from the factory makes the method return null.
				if (member != null)
				{
					// The collection is parentless and selected for this single id.
					member.Init(id);
					// The GetOnlyOne result is passed through unchanged.
					return member.GetOnlyOne();
				}
			}

			// return default value if id is null or empty or no matching member exists.
			return null;
		}
	
		/// <summary>
		/// Constructor. Initializes an instance of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchys'/> collection. 
		/// </summary>
		/// <param name='parent'>the parent <see cref='DataObjectBase'/> of this collection</param>
		protected  internal ModelingHierarchys(DataObjectBase parent)
			: base(parent)
		{
		}

		#region Indexer
		/// <summary>
		/// Indexer to access a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance in the collection by name.
		/// </summary>
		/// <param name='memberName'>
		///    The name <see cref='string'/> of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance to access.
		/// </param>
		/// <returns>The requested <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance if it exists in the collection, null otherwise.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchy.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// <para>
		/// If the <see cref='Repository.IndexerThrowsException'/> property is set then the method throws an <see cref='ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException'/> if an unknown Model element
		/// is responded to this request. If not a null value is returned. 
		/// </para>
		/// </remarks>
		public ModelingHierarchy this[string memberName]
		{
			get
			{
				// Lookup ignores case; see Name below.
				ModelingHierarchy item = this.Name(memberName);
				
				// Throws only when the repository is configured for throwing indexers; otherwise a
				// miss returns null.
				if (item == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.ContentTypeDescriptor, memberName);
				}
				
				return item;
			}
		}

		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance to check.
		/// </param>
		/// <returns><see langword="true"/> if the requested Model element exists in the collection, <see langword="false"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchy.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public bool ContainsName(string name)
		{
			// Never throws for a missing name.
			return Name(name) != null;
		}
		
		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance to check.
		/// </param>
		/// <param name="item">
		///    The <see cref="ModelingHierarchy"/> instance with the requested name to return.
		/// </param>
		/// <returns><see langword="true"/> if the requested Model element exists in the collection, <see langword="false"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchy.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public bool TryGet(string name, out ModelingHierarchy item)
		{
			// item is always assigned; it is null exactly when false is returned.
			item = Name(name);
			return (item != null);
		}

		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance to check.
		/// </param>
		/// <returns>The <see cref="ModelingHierarchy"/> instance with the requested name if it exists in the collection, <see langword="null"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchy.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public ModelingHierarchy TryGet(string name)
		{
			return this.Name(name);
		}

		/// <summary>
		/// Returns the first member whose Name equals membername ignoring case. When names collide
		/// that way, the first member in enumeration order wins.
		/// </summary>
		ModelingHierarchy Name(string membername)
		{
			// A null name matches nothing.
			if (membername == null)
			{
				return null;
			}

			foreach (ModelingHierarchy item in this)
			{
				// Members that are null or have a null Name are skipped.
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return item;
				}
			}

			return null;
		}
		#endregion
	
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			// Element type reported to the base collection and used in exceptions.
			get { return ModelingHierarchy.ObjectType;  }
		}

		/// <summary>
		/// Initialize a new <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance.
		/// </summary>
		/// <param name='data'>The <see cref='ArrayList'/> data to initialize the new object.</param> 
		/// <param name='loadingType'>The <see cref="DataLoadingType"/> of the collection.</param>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance, null if the creation fails.</returns>
		internal override ModelingHierarchy CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The raw id column is read through ToString and parsed into a new ObjectId.
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			// The factory can return an existing instance for the same id.
			ModelingHierarchy member = this.Repository.Factory.CreateModelingHierarchy(id);
			
			// Only instances that are not yet valid are loaded from the row, so existing in-memory
			// state is kept.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}

			return member;
		}

		#region Add
		/// <summary>
		/// Method to create a new instance of a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> 
		/// and add it to the collection. The Model element will be automatically initialized with
		/// a new unused <see cref="ObjectId"/> .
		/// </summary>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance, null if the creation fails.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchy.Id'/> property.
		/// </remarks>
		public ModelingHierarchy Add()
		{
			// A fresh id is generated for each call.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Method to create a new instance of a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> 
		/// and add it to the collection. The Model element will be automatically initialized with the 
		/// requested identification <see cref="ObjectId"/> .
		/// </summary>
		/// <param name="id">
		///    The initialization <see cref="ObjectId"/> for the new Model element.
		/// </param>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchy'/> instance, null if the creation fails.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchy.Id'/> property.
		/// </remarks>
		public ModelingHierarchy Add(ObjectId id)
		{
			// Stays null if the factory yields nothing or an already valid instance.
			ModelingHierarchy item = null;

			// Check if new members are allowed to add to the collection
			if (!this.IsReadOnly)
			{
				// create a new Model element instance.
				ModelingHierarchy member = this.Repository.Factory.CreateModelingHierarchy(id);
				
				// check if new child instance is up to date
				if (member != null && !member.IsValid)
				{
					// initialize new object instance explicitly 
					member.InitNewObject();
					// The new hierarchy is bound to the collection's parent through
					// IDModelingModel, so Add needs a collection that has a parent object.
					member.IDModelingModel = this.ParentObject.Id;

					// add new object instance to the internal collection
					AddMemberToCollection(member, true);
					
					// Set only after the member has been initialised, linked and added.
					item = member;
				}
			}
			else
			{
				// Read-only collections, including filtered views, always throw here.
				throw new CollectionIsReadOnlyException(this.GetType(), ContentTypeDescriptor);
			}

			return item;
		}

		internal void OnObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Read-only views and collections awaiting a refresh ignore inserts.
			if (!this.IsReadOnly && !IsRefreshRequested)
			{
				// The id column of the notification is cast directly to ObjectId.
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
				ModelingHierarchy member = this.Repository.Factory.CreateModelingHierarchy(id);
				
				// Skipping already valid instances avoids adding the same member twice.
				if (member != null && !member.IsValid)
				{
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
		/// to create new view of <see cref="ModelingHierarchys"/> instances.
		/// </summary>
		public sealed class ModelingHierarchysViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelingHierarchys, ModelingHierarchy>
		{ 
			/// <summary>
			/// Constructor. Initializes an instance of the <see cref='ModelingHierarchysViewFactory'/> class. 
			/// </summary>
			/// <param name="collection">The main collection to create the view collections from.</param>
			/// <remarks>The initialized object is readonly.</remarks>
			internal ModelingHierarchysViewFactory(ModelingHierarchys collection)
				: base(collection)
			{ }

			/// <summary>
			/// Gets a new readonly <see cref="ModelingHierarchys"/> collection of the register instances filtered by the given selection filter.
			/// </summary>
			/// <param name="filter">The <see cref="SelectionFilter"/> to query the filtered collection.</param>
			/// <exception cref="ArgumentNullException"><paramref name="filter"/> is <see langword="null"/>.</exception>
			/// <returns>The requested <see cref="ModelingHierarchys"/> collection, null if the creation fails.</returns>
			/// <remarks>This method creates a filtered view of model elements independent of the currently
			/// attached repository filter.
			/// </remarks>
			public ModelingHierarchys CreateFilteredView(SelectionFilter filter)
			{
				// Rejects a null filter before anything is created.
				ArgumentValidator.IsNotNull("filter", filter);

				// The view is created without a parent, so it is not a child collection of any
				// element.
				ModelingHierarchys view = this.Collection.Repository.Factory.CreateModelingHierarchys(null, true);
				if (view != null)
				{
					// It is initialised from the source collection before the filter is added.
					view.Init(this.Collection);
					// The filter's string form goes into the view's own custom filters, separate
					// from the repository filter.
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Made read-only last, which blocks Add and insert notifications on the view.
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
		public ModelingHierarchysViewFactory ViewFactory { get { return new ModelingHierarchysViewFactory(this); } }
		#endregion
	}
}
