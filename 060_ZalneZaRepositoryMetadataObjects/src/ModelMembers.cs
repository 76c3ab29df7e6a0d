using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Container for each <see cref="ModelMember"/>
	/// </summary>
	public class ModelMembers : DataCollectionBase<ModelMember>
	{
		/// <summary>
		/// Gets an existing ModelMember from the cache if currently loaded.
		/// If not, creates a new collection and returns a single object. This method is for internal use.
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="id">The identifier.</param>
		/// <returns>ModelMember</returns>
		internal static ModelMember GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without touching the cache or the store.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelMember obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The cache is tried first, for the library's repository user. Only on a miss does
				// a one-object collection get loaded for this id.
				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency)) return obj;

				ModelMembers instance = repository.Factory.CreateModelMembers(null, true);
				if (instance != null)
				{
					instance.Init(id);
					return instance.GetOnlyOne();
				}
			}
			return null;
		}

		#region .. Constructors ..

		/// <summary>
		/// Used when we need a collection that contains ModelMember objects as direct result
		/// </summary>
		protected internal ModelMembers(DataObjectBase parent)
			: base(parent)
		{
		}
		#endregion
		#region .. Indexing ..

		/// <summary>
		/// Indexer to allow element access by the Name
		/// </summary>
		/// 
		public ModelMember this[string memberName]
		{
			get
			{
				ModelMember item = Name(memberName);
				// A missing name returns null unless the repository is set to make indexers throw.
				if (item == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
				}
				return item;
			}
		}

		/// <summary>
		/// Returns if single ModelMember object exists.
		/// </summary>
		/// <param name="name">name of the searched ModelMember</param>
		/// <returns>True if exists an element with this name; false otherwise.</returns>
		/// 
		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

		/// <summary>
		/// Returns specified ModelMember object by Name.
		/// </summary>
		/// <param name="name">name of the searched ModelMember</param>
		/// <param name="item">item provided if the seleced item exists, otherwise is null</param>
		/// <returns>true if exists an element with this name; false otherwise.</returns>
		/// 
		public bool TryGet(string name, out ModelMember item)
		{
			item = Name(name);
			return (item != null);
		}

		/// <summary>
		/// Returns specified ModelMember object by Name.
		/// </summary>
		/// <param name="name">Name of the searched element</param>
		/// <returns>Seleced item if exists, otherwise is null</returns>
		///
		public ModelMember TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Returns specified ModelMember object by Name.
		/// </summary>
		/// <param name="name">Name of the searched element</param>
		/// <returns>Element with provided Name</returns>
		private ModelMember Name(string membername)
		{
			// A null name never matches, and members with a null Name are skipped.
			if (membername == null) return null;
			foreach (ModelMember obj in this)
			{
				// Names are compared without regard to case using upper-casing in the current
				// culture, and the first match in enumeration order wins. For example "Sales"
				// matches "SALES". Duplicate names are not rejected, so later duplicates cannot be
				// reached by name.
				if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return obj;
				}
			}
			return null;
		}


		#endregion
		#region .. Base Overrides ..

		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelMember.ObjectType; } }

		#region .. CreateMember ..

		internal override ModelMember CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			// Create object with this identity
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateModelMember( id);
			// A valid object returned by the factory keeps its current data.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
			return obj;
		}
		#endregion
		#endregion
		#region .. Public methods ..
		/// <summary>
		/// Returns a new ModelMember added to the collection.
		/// </summary>
		public ModelMember Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Returns a new ModelMember added to the collection.
		/// </summary>
		/// <param name="id">The id of the client.</param>
		public ModelMember Add(ObjectId id)
		{
			ModelMember newobj = null;

			if (!IsReadOnly)
			{
				var obj = Repository.Factory.CreateModelMember(id);
				// A null or already valid object from the factory means nothing is added and the
				// method returns null.
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();
					// ParentObject is dereferenced without a check, so calling Add on a collection
					// with no parent throws.
					obj.IDModelDimension = ParentObject.Id;
					AddMemberToCollection(obj, true);
					newobj = obj;
				}
			}
			else
				throw (new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor));

			return newobj;
		}
		#endregion
		#region .. OnObject ..

		/// <summary>
		/// Posts the object notification.
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections waiting for a refresh skip insert notifications.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

				ModelMember obj = Repository.Factory.CreateModelMember(id);
				if (obj != null && !obj.IsValid)
				{
					// local copy from db is always saved
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}
		#endregion

		public ModelMembersViewFactory ViewFactory { get { return new ModelMembersViewFactory(this); } }

		/// <summary>
		/// The view manager for the collection
		/// </summary>
		public sealed class ModelMembersViewFactory : CollectionViewFactory<ModelMembers, ModelMember>
		{
			internal ModelMembersViewFactory(ModelMembers collection) : base(collection) { }
			
			/// <summary>
			/// Creates the filtered view.
			/// </summary>
			/// <param name="filter">The filter.</param>
			/// <returns></returns>
			public ModelMembers CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				// The view starts from the source collection, adds the filter as text and is set
				// read-only, so its Add throws.
				ModelMembers filteredcol = Collection.Repository.Factory.CreateModelMembers(null,true);
				if (filteredcol != null)
				{
					filteredcol.Init(Collection);
					filteredcol.SelectionSettings.CustomFilters.Add(filter.ToString());
					filteredcol.IsReadOnly = true;
				}
				return filteredcol;
			}
		}
	}
}
