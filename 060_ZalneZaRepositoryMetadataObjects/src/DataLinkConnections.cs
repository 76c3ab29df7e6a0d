/*
 * Manages a collection of DataLinkConnection objects: single lookup by id, creation of new
 * members, handling of insert notifications, and bulk creation and loading. The repository factory
 * produces the members. CreateMember, Add and OnObjectAdded initialize an instance only when it is
 * not yet valid, then add it. Read-only collections, such as the filtered views made by the nested
 * view factory, reject Add and AddMany with CollectionIsReadOnlyException and ignore insert
 * notifications.
 */
using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DataLinkConnections : DataCollectionBase<DataLinkConnection>
	{
		internal static DataLinkConnection GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null at once without consulting the cache.
			if (ObjectId.IsNullOrEmpty(id) == false)
			{
				DataLinkConnection dataObject;
				UserDescriptor ud = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				// The cache is checked per repository user, so an object not visible to that user
				// falls through to a fresh selection.
				if (repository.Cache.GetObjectIfVisible<DataLinkConnection>(ud, id, out dataObject, checkTypeConsistency))
				{
					return dataObject;
				}
				else
				{
					// On a cache miss a collection with no parent is created and initialized with
					// the id, and GetOnlyOne returns its single member; if the factory yields no
					// collection, null is returned.
					DataLinkConnections collection = repository.Factory.CreateDataLinkConnections(null, true);

					if (collection != null)
					{
						collection.Init(id);

						return collection.GetOnlyOne();
					}
				}
			}

			return null;
		}

		protected internal DataLinkConnections(DataObjectBase parent) : base(parent)
		{
		}

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.DataLinkConnection;
		}

		internal override DataLinkConnection CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the value at the Id property index. The
			// factory may return an instance that is already valid, and its data is then left as
			// it is.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			DataLinkConnection element = this.Repository.Factory.CreateDataLinkConnection(id);

			if ((element != null) && (element.IsValid == false))
			{
				element.InitObjectData(data, loadingType);
			}

			return element;
		}

		// Creates a new object and returns its reference.
		public DataLinkConnection Add()
		{
			return Add(ObjectId.NewId());
		}

		// Creates a new object and returns its reference.
		public DataLinkConnection Add(ObjectId id)
		{
			DataLinkConnection element = null;

			if (IsReadOnly == false)
			{
				DataLinkConnection newElement = this.Repository.Factory.CreateDataLinkConnection(id);

				if ((newElement != null) && (newElement.IsValid == false))
				{
					newElement.InitNewObject();

					// Only a DataLinkModel parent is linked to the new element; any other parent
					// leaves DataLinkModel unset.
					if ((this.ParentObject is DataLinkModel))
					{
						newElement.DataLinkModel = (DataLinkModel)this.ParentObject;
					}

					AddMemberToCollection(newElement, true);

					element = newElement;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			// Null comes back when the factory gives no instance or gives one that is already
			// valid, so callers must check the result.
			return element;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are dropped quietly while the collection is read-only or a refresh is
			// pending, whereas Add throws.
			if ((IsReadOnly == false) && (IsRefreshRequested == false))
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				DataLinkConnection element = this.Repository.Factory.CreateDataLinkConnection(id);

				if ((element != null) && (element.IsValid == false))
				{
					element.InitObjectData(notification);

					AddMemberToCollection(element, true);
				}
			}
		}

		public DataLinkConnectionsViewFactory ViewFactory
		{
			get { return new DataLinkConnectionsViewFactory(this); }
		}

		public DataLinkConnectionBulk CreateBulk()
		{
			// The parent id is read through the lambda only when the bulk asks for it, so it
			// reflects ParentObject's id at that later time.
			return new DataLinkConnectionBulk(1,()=> ParentObject.Id);
		}

		public void AddMany(DataLinkConnectionBulk bulk)
		{
			if (!this.IsReadOnly)
			{
				var reader = this.Repository.BulkFactory.FromBulkCollection(bulk);
				var listOfObjects = reader.Execute(GetObjectType());
				// Only the objects from executing the bulk that BelongsToCollection accepts are
				// kept, and they are added as members from raw data.
				this.CreateMembers(listOfObjects.Where(this.BelongsToCollection), DataLoadingType.RawData);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		// For safety reasons view is intended to load content without modification options. It cannot fill collection. Loaded view can be saved and/or application can create new in-memory collection using loaded view and extra code (similar to LoadToCollection) because loaded collection have own factory then.
		public IBulkGeneralLoad<DataLinkConnections> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.RawData, DataReturnType returnType = DataReturnType.DataView)
		{
			return new DataLinkConnectionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.RawData, DataReturnType returnType = DataReturnType.DataView)
		{
			return new DataLinkConnectionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		public sealed class DataLinkConnectionsViewFactory : CollectionViewFactory<DataLinkConnections, DataLinkConnection>
		{
			internal DataLinkConnectionsViewFactory(DataLinkConnections collection) : base(collection)
			{
			}

			public DataLinkConnections CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				DataLinkConnections view = Collection.Repository.Factory.CreateDataLinkConnections(null, true);

				if (view != null)
				{
					// The view copies this collection's setup through Init, adds the filter's
					// string form as a custom filter and is marked read-only, so Add and AddMany
					// on it throw.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}

				return view;
			}
		}

		private sealed class DataLinkConnectionsBulkLoadFactory : Bulk.BulkLoadFactory, IBulkGeneralLoad<DataLinkConnections>
		{
			private readonly DataLinkConnections _collection;

			internal DataLinkConnectionsBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkConnections collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkConnection, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Load fills the collection that created this factory, while LoadToCollection
				// fills a new collection with no parent; the two calls differ in the last
				// LoadBulkData argument.
				LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkConnection.PropertiesOwner, false);
			}

			public DataLinkConnections LoadToCollection()
			{
				DataLinkConnections collection = this.Repository.Factory.CreateDataLinkConnections(null, true);

				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkConnection.PropertiesOwner, true);

				return collection;
			}
		}
	}
}
