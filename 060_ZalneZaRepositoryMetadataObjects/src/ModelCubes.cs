namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Log;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.View;

	/// <summary>
	/// Represents a typed collection of type ModelCube that is used to construct a <see cref="Repository"/> query.
	/// </summary>
	public class ModelCubes : DataCollectionBase<ModelCube>
	{
		#region Internal members

		/// <summary>
		/// Gets the specified data object from the internal cache or teh server.
		/// </summary>
		/// <param name="repository">The repository object.</param>
		/// <param name="id">The object identifier.</param>
		/// <param name="checkTypeConsistency">True to check type consistency between the specified identifier and the corresponding content type.</param>
		/// <returns></returns>
		internal static ModelCube GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id never reaches the cache or the server, so callers get null rather
			// than an exception.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelCube obj;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The cache is tried first and answers only with objects visible to the current
				// repository user; a miss falls through to a server query.
				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				{
					return obj;
				}
				// A parentless collection is used here, so the lookup is not limited to one
				// parent's members.
				var objCollection = repository.Factory.CreateModelCubes(null,true);
				if (objCollection != null)
				{
					objCollection.Init(id);
					// The collection is initialised from a single id, so at most one member is
					// expected back.
					return objCollection.GetOnlyOne();
				}
			}
			return null;
		}

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelCubes" /> collection.
		/// </summary>
		/// <param name="parent">The parent object where this collection belongs. <remark>Must be null if you do not pass null for parameter repository.</remark></param>
		protected internal ModelCubes(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#endregion

		#region Public members

		/// <summary>
		/// Gets the metadata object that has the specified name.
		/// </summary>
		/// <param name="memberName">The metadata object name.</param>
		/// <returns>The found metadata object or null.</returns>
		public ModelCube this[string memberName]
		{
			get
			{
				// Lookup is by name, case-insensitively; a miss gives null unless the repository
				// is set to make the indexer throw.
				var member = Name(memberName);
				if (member == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
				}
				return member;
			}
		}

		/// <summary>
		/// Determines whether the collection contains a instance with the specified property <see cref="ModelCube.Name">Name</see>.
		/// </summary>
		/// <param name="name">The name of the object <see cref="ModelCube.Name">Name</see>.</param>
		/// <returns>
		///   true if the collection contains an instance with the specified value; otherwise, false.
		/// </returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Looks up an instance of this type in the current collection by name. 
		/// This method returns true if item was found, and false otherwise. 
		/// If item is not found, the value found in the item parameter must not be used. 
		/// </summary>
		/// <param name="name">The name of the subject <see cref="ModelCube.Name">Name</see>.</param>
		/// <param name="item">The instance if found, otherwise null.</param>
		/// <returns><b>true</b> if found, otherwise <b>false</b>.</returns>
		public bool TryGet(string name, out ModelCube item)
		{
			item = Name(name);
			return item != null;
		}

		/// <summary>
		/// Looks up an instance of this type in the current collection by name. 
		/// </summary>
		/// <param name="name">The name of the subject <see cref="ModelCube.Name">Name</see>.</param>
		/// <returns>The instance if found, otherwise null.</returns>
		public ModelCube TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Searches the collection for a object that has the specified name.
		/// </summary>
		/// <param name="membername">The metadata object name.</param>
		/// <returns>The found metadata object or null.</returns>
		ModelCube Name(string membername)
		{
			// A null name never matches, even a member whose own name is null.
			if (membername == null) 
			{ 
				return null; 
			}
			foreach (var member in this) 
			{ 
				// Both sides are upper-cased with the current culture, so "cube" and "CUBE" match;
				// the first match in enumeration order wins when names repeat.
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) 
				{ 
					return (member); 
				} 
			}
			return (null);
		}

		/// <summary>
		/// Gets the <see cref="ObjectDescriptor"/> which describes the metadata object wrapped by the current collection.
		/// </summary>
		/// <value>The content type descriptor.</value>
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return (ModelCube.ObjectType); }
		}

		/// <summary>
		/// Creates a strongly-typed object and initilize its data with the specified collection of values.
		/// </summary>
		/// <param name="data">The object property values.</param>
		/// <param name="loadingType">The data loading type.</param>
		/// <returns>The created object.</returns>
		internal override ModelCube CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the raw value at the Id index, so that
			// slot must hold something whose ToString parses as an ObjectId.
			var id = new ObjectId(data[IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateModelCube(id);
			// Data is loaded only into an object the factory returns as not yet valid; an already
			// valid instance keeps its current data.
			if (obj != null && !obj.IsValid)
			{
                obj.InitObjectData(data, loadingType);
			}
			return obj;
		}

		#region Add

		/// <summary>
		/// Adds a new <see cref="ModelCube"/> object to the collection.
		/// </summary>
		/// <returns>The added <see cref="ModelCube"/> object.</returns>
		public ModelCube Add()
		{
			return (Add(ObjectId.NewId()));
		}

		/// <summary>
		/// Adds a new <see cref="ModelCube"/> object to the collection using the specified identifier.
		/// </summary>
		/// <param name="id">The <see cref="ModelCube"/> unique identifier.</param>
		/// <returns>The added <see cref="ModelCube"/> object.</returns>
		/// <exception cref="AlreadyPresentInParentCollectionException">An identical object is already present in this collection.</exception>
		public ModelCube Add(ObjectId id)
		{
			ModelCube obj = null;
			// Adding to a read-only collection, such as a filtered view, throws instead of
			// returning null.
			if (!IsReadOnly)
			{
				var newObj = Repository.Factory.CreateModelCube(id);
				// When the factory returns null or an already valid object, nothing is added and
				// null is returned.
				if (newObj != null && !newObj.IsValid)
				{
					// Initial objet
					newObj.InitNewObject();
					// The new cube is tied to this collection's parent through IDModel, so
					// ParentObject must not be null here.
					newObj.IDModel = ParentObject.Id;
					// Add to collection
					AddMemberToCollection(newObj, true);
					obj = newObj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			}
			return obj;
		}

		#endregion

		#region OnObjectAdded

		/// <summary>
		/// Handles the creation of a new object to update the cache and the collections. This method is internal because it should not be used
		/// by code outside the <see cref="Repository"/> object.
		/// </summary>
		/// <param name="notification">The notification includes all the data related to the object creation.</param>
		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored by read-only views and while a refresh is pending, since
			// the refresh reloads the members anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// The id slot of the notification data is cast directly to ObjectId, unlike
				// CreateMember, which parses a string.
				var id = (ObjectId)notification.Data[IdProperty.Index];
				var obj = Repository.Factory.CreateModelCube(id);
				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}

		#endregion

		#endregion

		#region ViewFactory

		/// <summary>
		/// Gets the object responsible to create new instance of this collection as filtered view.
		/// </summary>
		public ModelCubesViewFactory ViewFactory
		{
			// A new factory is made on each access; it holds no state beyond the collection.
			get { return new ModelCubesViewFactory(this); }
		}

		/// <summary>
		/// Represents the view factory for the <see cref="ModelCubes"/>.
		/// </summary>
		/// <seealso cref="ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory&lt;ZalneZa.Repository.Metadata.Objects.ModelCubes,ZalneZa.Repository.Metadata.Objects.ModelCube&gt;" />
		public sealed class ModelCubesViewFactory : CollectionViewFactory<ModelCubes, ModelCube>
		{
			#region Internal members

			/// <summary>
			/// Initializes a new instance of the <see cref="ModelCubesViewFactory"/> class.
			/// </summary>
			/// <param name="collection">The collection.</param>
			internal ModelCubesViewFactory(ModelCubes collection)
				: base(collection)
			{
			}

			#endregion

			#region Public members

			/// <summary>
			/// Creates and initializes a new instance of the <see cref="ModelCubes">collection</see> that is a filtered view of the specified collection.
			/// <remarks>It does not result in any communication with the Repository Service.</remarks>
			/// </summary>
			/// <param name="filter">The selection filter used to create the filtered view.</param>
			/// <returns>The retrieved filtered collection.</returns>
			public ModelCubes CreateFilteredView(SelectionFilter filter)
			{
				// A null filter throws before any view is built.
				ArgumentValidator.IsNotNull("filter", filter);
				var view = Collection.Repository.Factory.CreateModelCubes(null,true);
				if (view != null)
				{
					// The view is filled from the source collection's members, then narrowed by
					// the filter text and locked against Add.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}

			#endregion
		}

		#endregion
	}
}
