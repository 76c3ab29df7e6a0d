#region Using directives

using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a collection of VisualFrameworkTreeNode data objects. 
	/// </summary> 
	public class VisualFrameworkTreeNodes : DataCollectionBase<VisualFrameworkTreeNode>
	{
		#region Static methods

		/// <summary>
		/// A null or empty id returns null at once, without touching the cache or the store.
		/// </summary>
		internal static VisualFrameworkTreeNode GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!id.IsNullOrEmpty())
			{
				VisualFrameworkTreeNode data;
				// The cache lookup is tied to the user of this repository registration, so an
				// object that user cannot see is not returned from the cache and is selected again
				// instead.
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible<VisualFrameworkTreeNode>(user, id, out data, checkTypeConsistency))
				{
					return data;
				}

				// On a cache miss a fresh collection is built and narrowed to the one id;
				// GetOnlyOne then gives the single match from that selection.
				var collection = repository.Factory.CreateVisualFrameworkTreeNodes(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}

			// Null is also returned when the factory yields no collection.
			return null;
		}

		#endregion

		#region Constructors and Initializers

		/// <summary>
		/// This constructor is used to initialize a new instance of the <see cref="VisualFrameworkTreeNodes" /> class.
		/// </summary>
		/// <param name="parent"></param>
		protected internal VisualFrameworkTreeNodes(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region Overridden methods

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkTreeNode;
		}

		/// <summary>
		/// The id is read from the row by the Id property index and parsed through ToString, so the
		/// row may hold it in any form whose text is a valid id.
		/// </summary>
		internal override VisualFrameworkTreeNode CreateMember(ArrayList data, global::ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var obj = Repository.Factory.CreateVisualFrameworkTreeNode(id);

			// Only an object that is not yet valid gets filled from the row, so an instance the
			// factory hands back already loaded keeps its data.
			if (obj != null && !obj.IsValid)
				obj.InitObjectData(data, loadingType);

			return obj;
		}

		/// <summary>
		/// Adds a new member to the collection with a generated Id, and returns it. The new member is a type of VisualFrameworkTreeNode.
		/// </summary>
		/// <returns>Added member object.</returns>
		public VisualFrameworkTreeNode Add()
		{
			return Add(ObjectId.NewId());
		}
		/// <summary>
		/// Adds a new member to the collection with a specified Id, and returns it. The new member is a type of VisualFrameworkTreeNode.
		/// </summary>
		/// <param name="id">The id to use for the new member.</param>
		/// <returns>Added member object.</returns>
		public VisualFrameworkTreeNode Add(ObjectId id)
		{
			// Null is returned when the factory gives nothing or gives an object that is already
			// valid, and nothing is added in those cases.
			VisualFrameworkTreeNode obj = null;

			if (!IsReadOnly)
			{
				var newObj = Repository.Factory.CreateVisualFrameworkTreeNode(id);

				if (newObj != null && !newObj.IsValid)
				{
					newObj.InitNewObject();

					// When the parent is itself a tree node, the child inherits that node's visual
					// framework; otherwise the parent is taken to be the visual framework itself.
					if (newObj.GetType() == ParentObject.GetType())
						newObj.IDVisualFramework = ((VisualFrameworkTreeNode) ParentObject).IDVisualFramework;
					else
						newObj.IDVisualFramework = ParentObject.Id;

					// The parent-node link is set only for nested nodes, so nodes added under the
					// framework stay without a parent node.
					if (newObj.GetType() == ParentObject.GetType())
						newObj.IDParentTreeNode = ParentObject.Id;

					// Both foreign keys are set before the member joins the collection, so it is
					// never held there without its framework.
					AddMemberToCollection(newObj);
					obj = newObj;
				}
			}
			else
			{
				// A read-only collection, such as a filtered view, rejects Add with an exception
				// instead of returning null.
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return obj;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Insert notifications are ignored on read-only views and while a refresh is pending,
			// so a member is not added twice or added to a view.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
				var obj = Repository.Factory.CreateVisualFrameworkTreeNode(id);

				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj);
				}
			}
		}

		#endregion

		#region Addin ViewFactory and Bulk

		/// <summary>
		/// Gets the <see cref="VisualFrameworkTreeNodesViewFactory" /> object which allows you to create read-only views of a VisualFrameworkTreeNodes collection class.
		/// </summary>
		[IgnorePropertyHandles]
		public VisualFrameworkTreeNodesViewFactory ViewFactory
		{
			// A new factory is created on each access, and it holds no state beyond this
			// collection.
			get { return new VisualFrameworkTreeNodesViewFactory(this); }
		}

		/// <summary>
		/// Creates a new empty bulk collection object, which can be used to add data to the VisualFrameworkTreeNode members in batch.
		/// </summary>
		public VisualFrameworkTreeNodeBulk CreateBulk()
		{
			// The tree-node bulk is built with -1 and no parent-id provider, unlike the permission
			// bulk, so it does not fill a parent key from this collection.
			return new VisualFrameworkTreeNodeBulk(-1, null);
		}

		/// <summary>
		/// Adds more members to the VisualFrameworkTreeNodes collection by using the contents of the specified bulk collection since each member will be automatically created and added to the collection.
		/// </summary>
        public void AddMany(VisualFrameworkTreeNodeBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				// The batch runs as a whole first; afterwards only the result rows that belong to
				// this collection become members.
				var resultData = generalBulk.Execute(GetObjectType());
				
				var belongsToCollection = resultData.Where(BelongsToCollection);
				CreateMembers(belongsToCollection);
			}
			else
			{
				// Read-only collections refuse batch adds just like single adds.
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

		/// <summary>
        /// Creates a new BulkGeneralLoad instance that will be populated by VisualFrameworkTreeNode objects after it is executed.
        /// </summary>
        public IBulkGeneralLoad<VisualFrameworkTreeNodes> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.CollectionRepresentation)
		{
			return new VisualFrameworkTreeNodesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
        /// Creates a new BulkGeneralLoad instance that will be populated by VisualFrameworkTreeNode objects after it is executed.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.CollectionRepresentation)
		{
			return new VisualFrameworkTreeNodesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
        /// Provides read-only views of VisualFrameworkTreeNodes collections and allows you to create filtered collections.
        /// </summary>
		public sealed class VisualFrameworkTreeNodesViewFactory : CollectionViewFactory<VisualFrameworkTreeNodes, VisualFrameworkTreeNode>
		{
			internal VisualFrameworkTreeNodesViewFactory(VisualFrameworkTreeNodes collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates a read-only view of a VisualFrameworkTreeNodes collection, which is filtered using the specified filter.
			/// </summary>
			/// <param name="filter">The filter to use for the created filtered view collection.</param>
			/// <returns>A filtered view collection, which is read-only.</returns>
			public VisualFrameworkTreeNodes CreateFilteredView(SelectionFilter filter)
			{
				// A null filter is rejected before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);
				var collection = Collection.Repository.Factory.CreateVisualFrameworkTreeNodes(null, true);
				if (collection != null)
				{
					// The view starts from the source collection's selection, and the filter is
					// added as one more custom filter, so it narrows the view and does not replace
					// the selection.
					collection.Init(Collection);
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					// The view is marked read-only only after setup, so the earlier setup is not
					// blocked.
					collection.IsReadOnly = true;
				}

				return collection;
			}
		}

		private sealed class VisualFrameworkTreeNodesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkTreeNodes>
		{
			private readonly VisualFrameworkTreeNodes _collection;

			internal VisualFrameworkTreeNodesBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkTreeNodes collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkTreeNode, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

            /// <summary>
            /// Calling this method will execute the BulkLaodGeneral instance and loads all objects to their corresponding loaded collections.
            /// Loading operations that are executed this way are very fast in terms of performance while they are using an internal optimatized algorithm
            /// to load the selected object graph into loaded collections.
            /// </summary>
            public override void Load()
			{
				// Load fills the collection this factory was created for, while LoadToCollection
				// fills a new one.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkTreeNode.PropertiesOwner);
			}

			/// <summary>
            /// Calling this method will execute the BulkLaodGeneral instance and loads all objects to their corresponding loaded collections.
            /// Loading operations that are executed this way are very fast in terms of performance while they are using an internal optimatized algorithm
            /// to load the selected object graph into loaded collections.
			/// </summary>
			public VisualFrameworkTreeNodes LoadToCollection()
			{
                var collection = Repository.Factory.CreateVisualFrameworkTreeNodes(null, true);
				// The extra true argument is passed only when loading into the new detached
				// collection.
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkTreeNode.PropertiesOwner, true);

				return collection;
			}
		}

		#endregion
	}
}
