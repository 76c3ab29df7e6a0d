using System.Collections;
using System.Linq;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of <see cref="Test" /> objects. It is a root of all collections of <see cref="Test" /> objects which could be unrelated to any parent object.
    /// </summary>
	public class Tests : DataCollectionBase<Test>
	{
		/// <summary>
		/// Same lookup as for attachments: cache first for the current repository user, then a
		/// parentless selection by id; null or empty ids yield null.
		/// </summary>
		internal static Test GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				Test result;
				var userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(userDescriptor, id, out result, checkTypeConsistency))
				{
					return result;
				}
				var items = repository.Factory.CreateTests(null, true);
				if (items != null)
				{
					items.Init(id);
					return items.GetOnlyOne();
				}
			}
			return null;
		}

        /// <summary>
        /// Initialises a new instance of <see cref="Tests"/>.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        protected internal Tests(DataObjectBase parent)
            : base(parent)
		{
		}

		/// <summary>
		/// Gets an object from a collection by its name.
		/// </summary>
		/// <value>The <see cref="Test"/>.</value>
		public Test this[string memberName]
		{
			get
			{
				// A missing name returns null unless the repository is configured to make the
				// indexer throw.
				var member = Name(memberName);
				if (member == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}
				return member;
			}
		}

		/// <summary>
		/// Checks whether this instance contains a <see cref="Test"/>  with the specified  name.
		/// </summary>
		/// <param name="name">The name of an object to check.</param>
		/// <returns>
		///   <c>true</c> if this instance contains an object with the specified name; otherwise, <c>false</c>.
		/// </returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Attempts to obtain <see cref="Test" /> object with the given name from the collection and returns a value indicating whether the object has been found.
		/// </summary>
		/// <param name="name">Name of the object to be obtained.</param>
		/// <param name="item">Found object.</param>
		/// <returns>True if the searched object is present in the collection, false otherwise.</returns>
		public bool TryGet(string name, out Test item)
		{
			item = Name(name);
			return item != null;
		}

		/// <summary>
		/// Attempts to obtain <see cref="Test" /> object with the given name from the collection and returns a value indicating whether the object has been found.
		/// </summary>
		/// <param name="name">Name of the object to be obtained.</param>
		/// <returns>Found object or null if the object is not in the collection.</returns>
		public Test TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// Linear, case-insensitive search by name that returns the first match; a null name, or
		/// items with null names, never match.
		/// </summary>
		private Test Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}
			foreach (var item in this)
			{
				// Compares upper-cased strings using the current culture, so matching can differ
				// between cultures.
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return item;
				}
			}
			return null;
		}

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.Test;
		}

		internal override Test CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var test = Repository.Factory.CreateTest(id);

			// Already valid objects are returned as they are, without being reinitialised from the
			// row.
			if (test != null && !test.IsValid)
			{
				test.InitObjectData(data, loadingType);
			}
			
			return test;
		}

		/// <summary>
		/// Adds a new model to the collection.
		/// </summary>
		/// <returns>Added model.</returns>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Is thrown when the collection is not editable.</exception>
		public Test Add()
		{
			return Add(ObjectId.NewId());
		}

        /// <summary>
        /// Adds a new model to the collection.
        /// </summary>
        /// <param name="id">Id of a new object.</param>
        /// <returns>Added model.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Is thrown when the collection is not editable.</exception>
        public Test Add(ObjectId id)
		{
			Test result = null;
			if (!IsReadOnly)
			{
				var test = Repository.Factory.CreateTest(id);
				// Returns null when the factory yields no object or one that is already valid;
				// Test has no parent link to set.
				if (test != null && !test.IsValid)
				{
					test.InitNewObject();
					AddMemberToCollection(test, true);
					result = test;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return result;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections awaiting a refresh ignore insert notifications.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				//// 1) get id of the new item from notification
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				//// 2) create new item
				var test = Repository.Factory.CreateTest(id);

				//// 3) call InitObjectData on created item
				if (test != null && !test.IsValid)
				{
					test.InitObjectData(notification);
					AddMemberToCollection(test, true);
				}
			}
		}

		/// <summary>
		/// Provides access to a set of factory methods for creating views on the collection.
		/// </summary>
		public TestsViewFactory ViewFactory
		{
			get { return new TestsViewFactory(this); }
		}

		/// <summary>
		/// Creates the instance of the <see cref="TestBulk" /> object purposed for descriptive way of bulk inserting of <see cref="Test" /> objects.
		/// </summary>
		/// <returns></returns>
		public TestBulk CreateBulk()
		{
			// Unlike attachments, no parent id supplier is given, because Test objects have no
			// parent.
			return new TestBulk(-1, null);
		}

		/// <summary>
		/// Adds new models to the collection in bulk manner.
		/// </summary>
		/// <param name="bulk">Bulk definition.</param>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Is thrown when the collection is not editable.</exception>
		public void AddMany(TestBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var createdValues = generalBulk.Execute(GetObjectType());

				// Only created rows that pass BelongsToCollection are turned into members.
				CreateMembers(createdValues.Where(BelongsToCollection), DataLoadingType.Eager);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}	
		}

		/// <summary>
		/// Initializes instance for general bulk loading.
		/// </summary>
		/// <param name="loadingType">Loading type.</param>
		/// <param name="returnType">Objects return type.</param>
		public IBulkGeneralLoad<Tests> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Eager, DataReturnType returnType = DataReturnType.OwnedObjectsBulk)
		{
			return new TestsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Initializes instance for bulk collection loading.
		/// </summary>
		/// <param name="loadingType">Loading type.</param>
		/// <param name="returnType">Objects return type.</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Eager, DataReturnType returnType = DataReturnType.OwnedObjectsBulk)
		{
			return new TestsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Factory of <see cref="Test"/> collection views.
		/// </summary>
		public sealed class TestsViewFactory : CollectionViewFactory<Tests, Test>
		{
			internal TestsViewFactory(Tests collection)
				: base(collection)
			{
			}

			/// <summary>
			/// Creates collection view based on a given filter.
			/// </summary>
			/// <param name="filter">Filter to be used.</param>
			/// <returns>A filtered view of the collection.</returns>
			/// <exception cref="System.ArgumentNullException">
			/// Is thrown when <paramref name="filter"/> is null.
			/// </exception>
			public Tests CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				var result = Collection.Repository.Factory.CreateTests(null,true);
				if (result != null)
				{
					result.Init(Collection);
					result.SelectionSettings.CustomFilters.Add(filter.ToString());
					// The filtered view is made read-only, so adding to it throws.
					result.IsReadOnly = true;
				}
				return result;
			}
		}

		private sealed class TestsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<Tests>
		{
			private readonly Tests _collection;

			internal TestsBulkLoadFactory(BulkLoadType bulkLoadType, Tests collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.Test, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.Test.PropertiesOwner, false);
			}

			public Tests LoadToCollection()
			{
				var result = Repository.Factory.CreateTests(null, true);
				LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.Test.PropertiesOwner, true);
				return result;
			}
		}
	}
}
