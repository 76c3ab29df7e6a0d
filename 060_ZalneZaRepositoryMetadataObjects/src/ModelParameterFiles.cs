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
	/// Container for each <see cref="ModelParameterFile"/>
	/// </summary>
	public class ModelParameterFiles : DataCollectionBase<ModelParameterFile>
	{
		/// <summary>
		/// Gets an existing ModelParameterFile from the cache if currently loaded.
		/// If not, creates a new collection and returns a single object. This method is for internal use.
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="id">The identifier.</param>
		/// <returns>ModelParameterFile</returns>
		internal static ModelParameterFile GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null at once.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelParameterFile obj;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The cache is tried first, for the library's repository user, and the store is
				// read only on a miss.
				if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency)) return obj;

				ModelParameterFiles instance = repository.Factory.CreateModelParameterFiles(null, true);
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
		/// Used when we need a collection that contains ModelParameterFile objects as direct result
		/// </summary>
		protected internal ModelParameterFiles(DataObjectBase parent)
			: base(parent)
		{
		}
		#endregion
		#region .. Indexing ..

		/// <summary>
		/// Indexer to allow element access by the Name
		/// </summary>
		/// 
		public ModelParameterFile this[string memberName]
		{
			get
			{
				ModelParameterFile item = Name(memberName);
				// A missing name gives null unless indexers are configured to throw.
				if (item == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
				}
				return item;
			}
		}

		/// <summary>
		/// Returns if single ModelParameterFile object exists.
		/// </summary>
		/// <param name="name">name of the searched ModelParameterFile</param>
		/// <returns>True if exists an element with this name; false otherwise.</returns>
		/// 
		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

		/// <summary>
		/// Returns specified ModelParameterFile object by Name.
		/// </summary>
		/// <param name="name">name of the searched ModelParameterFile</param>
		/// <param name="item">item provided if the seleced item exists, otherwise is null</param>
		/// <returns>true if exists an element with this name; false otherwise.</returns>
		/// 
		public bool TryGet(string name, out ModelParameterFile item)
		{
			item = Name(name);
			return (item != null);
		}

		/// <summary>
		/// Returns specified ModelParameterFile object by Name.
		/// </summary>
		/// <param name="name">Name of the searched element</param>
		/// <returns>Seleced item if exists, otherwise is null</returns>
		///
		public ModelParameterFile TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Returns specified ModelParameterFile object by Name.
		/// </summary>
		/// <param name="name">Name of the searched element</param>
		/// <returns>Element with provided Name</returns>
		private ModelParameterFile Name(string membername)
		{
			// A null name never matches, and files with a null Name are skipped.
			if (membername == null) return null;
			foreach (ModelParameterFile obj in this)
			{
				// Case-insensitive match through upper-casing in the current culture, where the
				// first match wins. For example "params" finds "PARAMS". Duplicate names are not
				// prevented, so only the first is reachable by name.
				if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return obj;
				}
			}
			return null;
		}


		#endregion
		#region .. Base Overrides ..

		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelParameterFile.ObjectType; } }

		#region .. CreateMember ..

		internal override ModelParameterFile CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			// Create object with this identity
			ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateModelParameterFile( id);
			// An object the factory already has as valid keeps its in-memory data.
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
		/// Returns a new ModelParameterFile added to the collection.
		/// </summary>
		public ModelParameterFile Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Returns a new ModelParameterFile added to the collection.
		/// </summary>
		/// <param name="id">The id of the client.</param>
		public ModelParameterFile Add(ObjectId id)
		{
			ModelParameterFile newobj = null;

			if (!IsReadOnly)
			{
				var obj = Repository.Factory.CreateModelParameterFile(id);
				// A null or already valid object from the factory gives a null result, not an
				// exception.
				if (obj != null && !obj.IsValid)
				{
					obj.InitNewObject();
					// The owner's id becomes IDModel, which also raises the parent change.
					// ParentObject must not be null.
					obj.IDModel = ParentObject.Id;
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
			// Read-only views and collections waiting for a refresh skip inserted objects.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

				ModelParameterFile obj = Repository.Factory.CreateModelParameterFile(id);
				if (obj != null && !obj.IsValid)
				{
					// local copy from db is always saved
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
			}
		}
		#endregion

		public ModelParameterFilesViewFactory ViewFactory { get { return new ModelParameterFilesViewFactory(this); } }

		/// <summary>
		/// The view manager for the collection
		/// </summary>
		public sealed class ModelParameterFilesViewFactory : CollectionViewFactory<ModelParameterFiles, ModelParameterFile>
		{
			internal ModelParameterFilesViewFactory(ModelParameterFiles collection) : base(collection) { }
			
			/// <summary>
			/// Creates the filtered view.
			/// </summary>
			/// <param name="filter">The filter.</param>
			/// <returns></returns>
			public ModelParameterFiles CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				// The filtered view is a separate read-only collection that starts from the source
				// collection, with the filter added as text.
				ModelParameterFiles filteredcol = Collection.Repository.Factory.CreateModelParameterFiles(null,true);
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
