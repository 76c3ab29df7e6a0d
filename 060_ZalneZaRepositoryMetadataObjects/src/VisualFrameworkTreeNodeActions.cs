/*
 * A collection of tree node actions, either owned by a node or standalone (no parent). It creates
 * members from loaded rows or notifications, adds new ones, builds read-only filtered views, and
 * runs bulk inserts and bulk loads. Members come from Repository.Factory and are only initialized
 * when the returned instance is not yet valid. A read-only collection throws
 * CollectionIsReadOnlyException from Add and AddMany, and ignores insert notifications.
 */
using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using DataCollectionType = ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType;
using DataReturnCollectionType = ZalneZa.Repository.Common.Metadata.Selection.DataReturnType;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkTreeNodeActions : DataCollectionBase<VisualFrameworkTreeNodeAction>
	{
		/// <summary>
		/// Null or empty IDs return null. The cache is checked first for an object visible to the
		/// repository user. Otherwise a standalone collection is initialized by ID and GetOnlyOne
		/// returns the result; null is returned when the factory yields no collection.
		/// </summary>
		internal static VisualFrameworkTreeNodeAction GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{ 
			if (!ObjectId.IsNullOrEmpty(id))
			{
				VisualFrameworkTreeNodeAction item;
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if(repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
					return item;

				VisualFrameworkTreeNodeActions collection = repository.Factory.CreateVisualFrameworkTreeNodeActions(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		
		protected internal VisualFrameworkTreeNodeActions(DataObjectBase parent) : base(parent)
		{
		}

		internal  override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkTreeNodeAction;
		}

		/// <summary>
		/// The ID is parsed from the string form of the row's Id slot. An instance the factory
		/// returns already valid keeps its current data and is not reinitialized.
		/// </summary>
		internal override VisualFrameworkTreeNodeAction CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId oid = new ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());			
			VisualFrameworkTreeNodeAction item = Repository.Factory.CreateVisualFrameworkTreeNodeAction(oid);
			if (item != null && !item.IsValid)
			{
				item.InitObjectData(data, loadingType);
			}
		return item;
		}


		/// <summary>
		/// Generates a fresh ID and delegates to Add(ObjectId).
		/// </summary>
		public VisualFrameworkTreeNodeAction Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Returns null without adding anything when the factory yields null or an already valid
		/// object. The node link is set only when the parent is a tree node, and that setter also
		/// reparents the new item.
		/// </summary>
		public VisualFrameworkTreeNodeAction Add(ObjectId id)
		{
			VisualFrameworkTreeNodeAction item = null;
			if (!IsReadOnly)
			{
				VisualFrameworkTreeNodeAction newItem = Repository.Factory.CreateVisualFrameworkTreeNodeAction(id);
				if (newItem != null && !newItem.IsValid)
				{
					newItem.InitNewObject();
					if (ParentObject is VisualFrameworkTreeNode)
						newItem.VisualFrameworkTreeNode = (VisualFrameworkTreeNode)ParentObject;
					AddMemberToCollection(newItem, true);
					item = newItem;
				}
			}
			else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			return item;
		}

		/// <summary>
		/// Notifications are dropped for read-only collections or while a refresh is requested. The
		/// Id slot is cast directly to ObjectId here, unlike the string parse in CreateMember.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId oid = (ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];
				VisualFrameworkTreeNodeAction item = Repository.Factory.CreateVisualFrameworkTreeNodeAction(oid);
				if (item != null && !item.IsValid)
				{
					item.InitObjectData(notification);
					AddMemberToCollection(item, true);
				}
			}
		}

		#region View
		
		/// <summary>
		/// Builds standalone views derived from a source collection.
		/// </summary>
		public sealed class VisualFrameworkTreeNodeActionsViewFactory : CollectionViewFactory<VisualFrameworkTreeNodeActions, VisualFrameworkTreeNodeAction>
		{
			internal VisualFrameworkTreeNodeActionsViewFactory(VisualFrameworkTreeNodeActions collection) : base(collection)
			{				
			}
			/// <summary>
			/// A null filter is rejected. The view is initialized from the source collection, gets
			/// the filter's string added to its custom filters, and is made read-only, so Add and
			/// AddMany on it throw.
			/// </summary>
			public VisualFrameworkTreeNodeActions CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				VisualFrameworkTreeNodeActions view = Collection.Repository.Factory.CreateVisualFrameworkTreeNodeActions(null, true);
				if (view != null)
				{
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		/// <summary>
		/// Returns a new factory bound to this collection on each read.
		/// </summary>
		public VisualFrameworkTreeNodeActionsViewFactory ViewFactory
		{
			get { return new VisualFrameworkTreeNodeActionsViewFactory(this); }
		}
		#endregion

		#region Bulk
		/// <summary>
		/// The lambda reads the parent's Id only when the bulk invokes it, not when the bulk is
		/// created.
		/// </summary>
		public VisualFrameworkTreeNodeActionBulk CreateBulk()
		{
			return new VisualFrameworkTreeNodeActionBulk(2, () => ParentObject.Id);
		}

		/// <summary>
		/// The bulk runs as a general bulk for this object type. Only the returned rows accepted by
		/// BelongsToCollection become members, and they are fully loaded.
		/// </summary>
		public void AddMany(VisualFrameworkTreeNodeActionBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var added = generalBulk.Execute(GetObjectType());
				
				CreateMembers(added.Where(BelongsToCollection), DataLoadingType.FullyLoadData);
			}
			else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
		}
		#endregion

		#region BulkLoad
		/// <summary>
		/// Load fills the collection this factory was created with, while LoadToCollection fills
		/// and returns a new standalone collection; the two calls differ in the final flag passed
		/// to LoadBulkData.
		/// </summary>
		private sealed class VisualFrameworkTreeNodeActionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkTreeNodeActions>
		{
			private readonly VisualFrameworkTreeNodeActions _collection;

			internal VisualFrameworkTreeNodeActionsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkTreeNodeActions collection, DataCollectionType loadingType, DataReturnCollectionType returnType) :
				base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkTreeNodeAction, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkTreeNodeAction.PropertiesOwner, false);
			}

			public VisualFrameworkTreeNodeActions LoadToCollection()
			{
				VisualFrameworkTreeNodeActions childCollection = Repository.Factory.CreateVisualFrameworkTreeNodeActions(null, true);
				LoadBulkData(childCollection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkTreeNodeAction.PropertiesOwner, true);
				return childCollection;
			}
		}
		/// <summary>
		/// Uses BulkLoadType.General, with the same selection settings as this collection.
		/// </summary>
		public IBulkGeneralLoad<VisualFrameworkTreeNodeActions> CreateBulkLoad(DataCollectionType loadingType = DataCollectionType.Default, DataReturnCollectionType returnType = DataReturnCollectionType.Default)
		{
			return new VisualFrameworkTreeNodeActionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}
		/// <summary>
		/// Same factory as CreateBulkLoad, but with BulkLoadType.ForLoading.
		/// </summary>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataCollectionType loadingType = DataCollectionType.Default, DataReturnCollectionType returnType = DataReturnCollectionType.Default)
		{
			return new VisualFrameworkTreeNodeActionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		#endregion
	}
}
