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
	/// Provides strongly typed access to information about Model elements of type <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> 
	/// in a <see cref='Repository'/>.
	/// </summary>
	/// <remarks>
	/// The container can be created with <see cref='RepositoryFactory.CreateModelingHierarchyTypes(DataObjectBase, bool)'/> or
	/// it can be reached through the <c>.ModelingHierarchyTypes</c> collection property.
	/// <para>
	/// Do not use this collection for VersionAudit    
	/// </para>
	/// </remarks>
	public class ModelingHierarchyTypes : DataCollectionBase<ModelingHierarchyType>
	{
		internal static ModelingHierarchyType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelingHierarchyType obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
					
				//
				// Check if the Member with Id exist in the cache. In this case there no need to initialize the collection and select the
				// Member because we have it already.
				//
				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				{
					return obj;
				}

				//
				// The Member with Id does not exist in the cache therefore we have to initialize the collection to get the member
				//
				ModelingHierarchyTypes member = repository.Factory.CreateModelingHierarchyTypes(null, true);
				if (member != null)
				{
					member.Init(id);
					return member.GetOnlyOne();
				}
			}

			// return default value if id is null or empty or no matching member exists.
			return null;
		}
	
		/// <summary>
		/// Constructor. Initializes an instance of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyTypes'/> collection. 
		/// </summary>
		/// <param name='parent'>the parent <see cref='DataObjectBase'/> of this collection</param>
		protected  internal ModelingHierarchyTypes(DataObjectBase parent)
			: base(parent)
		{
		}

		#region Indexer
		/// <summary>
		/// Indexer to access a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance in the collection by name.
		/// </summary>
		/// <param name='memberName'>
		///    The name <see cref='string'/> of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance to access.
		/// </param>
		/// <returns>The requested <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance if it exists in the collection, null otherwise.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyType.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// <para>
		/// If the <see cref='Repository.IndexerThrowsException'/> property is set then the method throws an <see cref='ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException'/> if an unknown Model element
		/// is responded to this request. If not a null value is returned. 
		/// </para>
		/// </remarks>
		public ModelingHierarchyType this[string memberName]
		{
			get
			{
				ModelingHierarchyType item = this.Name(memberName);
				
				if (item == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.ContentTypeDescriptor, memberName);
				}
				
				return item;
			}
		}

		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance to check.
		/// </param>
		/// <returns><see langword="true"/> if the requested Model element exists in the collection, <see langword="false"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyType.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		
		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance to check.
		/// </param>
		/// <param name="item">
		///    The <see cref="ModelingHierarchyType"/> instance with the requested name to return.
		/// </param>
		/// <returns><see langword="true"/> if the requested Model element exists in the collection, <see langword="false"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyType.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public bool TryGet(string name, out ModelingHierarchyType item)
		{
			item = Name(name);
			return (item != null);
		}

		/// <summary>
		/// Indexer to check if a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance in the collection does exist or not.
		/// </summary>
		/// <param name='name'>
		///    The <see cref='string'/> name of the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance to check.
		/// </param>
		/// <returns>The <see cref="ModelingHierarchyType"/> instance with the requested name if it exists in the collection, <see langword="null"/> otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyType.Name'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType.Name'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public ModelingHierarchyType TryGet(string name)
		{
			return this.Name(name);
		}

		ModelingHierarchyType Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}

			foreach (ModelingHierarchyType item in this)
			{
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
		/// Indexer to access a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance in the collection by enumeration.
		/// </summary>
		/// <param name='enumKey'>
		///    The <see cref='EModelingHierarchyType'/> instance of the Model element to access.
		/// </param>
		/// <returns>The requested <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance if it exists in the collection, null otherwise.</returns>
		/// <remarks>
		/// This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyType.Id'/> property.
		/// <para>
		/// If the collection has previously been set to export lazy properties then the <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType.Id'/>
		/// is guaranteed to be loaded. 
		/// </para>
		/// </remarks>
		public ModelingHierarchyType this[EModelingHierarchyType enumKey]
		{
			get
			{
				return this[ExtenderEModelingHierarchyType.Id(enumKey)];
			}

		}
		#endregion
	
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelingHierarchyType.ObjectType;  }
		}

		/// <summary>
		/// Initialize a new <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance.
		/// </summary>
		/// <param name='data'>The <see cref='ArrayList'/> data to initialize the new object.</param> 
		/// <param name='loadingType'>The <see cref="DataLoadingType"/> of the collection.</param>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance, null if the creation fails.</returns>
		internal override ModelingHierarchyType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			// Holds the three stored properties of this element, and each index must match the
			// slot in the raw data.
			ModelingHierarchyType member = this.Repository.Factory.CreateModelingHierarchyType(id);
			
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}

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
		/// Method to create a new instance of a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> 
		/// and add it to the collection. The Model element will be automatically initialized with
		/// a new unused <see cref="ObjectId"/> .
		/// </summary>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance, null if the creation fails.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyType.Id'/> property.
		/// </remarks>
		public ModelingHierarchyType Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Method to create a new instance of a <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> 
		/// and add it to the collection. The Model element will be automatically initialized with the 
		/// requested identification <see cref="ObjectId"/> .
		/// </summary>
		/// <param name="id">
		///    The initialization <see cref="ObjectId"/> for the new Model element.
		/// </param>
		/// <returns>A new but already initialized <see cref='ZalneZa.Repository.Metadata.ModelingHierarchyType'/> instance, null if the creation fails.</returns>
		/// <remarks>
		//  This method accesses the <see cref='ZalneZa.Repository.Metadata.Objects.ModelingHierarchyType.Id'/> property.
		/// </remarks>
		public ModelingHierarchyType Add(ObjectId id)
		{
			ModelingHierarchyType item = null;

			// Check if new members are allowed to add to the collection
			if (!this.IsReadOnly)
			{
				// create a new Model element instance.
				ModelingHierarchyType member = this.Repository.Factory.CreateModelingHierarchyType(id);
				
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
				throw new CollectionIsReadOnlyException(this.GetType(), ContentTypeDescriptor);
			}

			return item;
		}

		internal void OnObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			if (!this.IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
				ModelingHierarchyType member = this.Repository.Factory.CreateModelingHierarchyType(id);
				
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
		/// to create new view of <see cref="ModelingHierarchyTypes"/> instances.
		/// </summary>
		public sealed class ModelingHierarchyTypesViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelingHierarchyTypes, ModelingHierarchyType>
		{ 
			/// <summary>
			/// Constructor. Initializes an instance of the <see cref='ModelingHierarchyTypesViewFactory'/> class. 
			/// </summary>
			/// <param name="collection">The main collection to create the view collections from.</param>
			/// <remarks>The initialized object is readonly.</remarks>
			internal ModelingHierarchyTypesViewFactory(ModelingHierarchyTypes collection)
				: base(collection)
			{ }

			/// <summary>
			/// Gets a new readonly <see cref="ModelingHierarchyTypes"/> collection of the register instances filtered by the given selection filter.
			/// </summary>
			/// <param name="filter">The <see cref="SelectionFilter"/> to query the filtered collection.</param>
			/// <exception cref="ArgumentNullException"><paramref name="filter"/> is <see langword="null"/>.</exception>
			/// <returns>The requested <see cref="ModelingHierarchyTypes"/> collection, null if the creation fails.</returns>
			/// <remarks>This method creates a filtered view of model elements independent of the currently
			/// attached repository filter.
			/// </remarks>
			public ModelingHierarchyTypes CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				ModelingHierarchyTypes view = this.Collection.Repository.Factory.CreateModelingHierarchyTypes(null, true);
				if (view != null)
				{
					view.Init(this.Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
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
		public ModelingHierarchyTypesViewFactory ViewFactory { get { return new ModelingHierarchyTypesViewFactory(this); } }
		#endregion
	}
}
