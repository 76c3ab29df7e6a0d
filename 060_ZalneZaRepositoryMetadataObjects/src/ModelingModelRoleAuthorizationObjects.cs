using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
		
	#region ModelingModelRoleAuthorizationObjects class

	/// <summary>
	/// There are no comments for ModelingModelRoleAuthorizationObject in the schema.
	/// </summary>
	public class ModelingModelRoleAuthorizationObjects : DataCollectionBase<ModelingModelRoleAuthorizationObject>
	{
		/// <summary>
		/// Returns null for a null or empty id; otherwise tries the cache first, then selects by
		/// id.
		/// </summary>
		internal static ModelingModelRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{ 
				ModelingModelRoleAuthorizationObject existingObject;
				var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// Only objects visible to the repository user are taken from the cache; if it
				// misses, the object is selected from storage.
				if (repository.Cache.GetObjectIfVisible<ModelingModelRoleAuthorizationObject>(repositoryUser, id, out existingObject, checkTypeConsistency))
				{
					return existingObject;
				}
				else
				{
					// A parentless collection is built just to select the single row with this id.
					var childCollection = repository.Factory.CreateModelingModelRoleAuthorizationObjects(null, true);
					if (childCollection != null)
					{ 
						childCollection.Init(id);
						// GetOnlyOne decides what happens when the select finds no rows.
						return childCollection.GetOnlyOne();
					}
				}
			}
            return null;
		}

		/// <summary>
		/// Initialization constructor for ModelingModelRoleAuthorizationObjects.
		/// </summary>
		/// <param name="parent">Parent object of the collection.</param>
		protected internal ModelingModelRoleAuthorizationObjects(DataObjectBase parent) : base(parent)
		{
		}

		/// <summary>
		/// Gets meta information for the collection member type.
		/// </summary>
		/// <returns>Member object type.</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ModelingModelRoleAuthorizationObject;
		}

		/// <summary>
		/// Creates a collection member from provider data.
		/// </summary>
		/// <param name="data">List of data from the provider.</param>
		/// <param name="loadingType">Data loading type.</param>
		/// <returns>Created member.</returns>
		internal override ModelingModelRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from its text form in the provider row, so any value type in the
			// id column is accepted.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var member = this.Repository.Factory.CreateModelingModelRoleAuthorizationObject(id);
			// Skips initialization when the factory returns an already valid, shared instance, so
			// that live data is not overwritten with the row.
			if (member != null && !member.IsValid)
			{
				member.InitObjectData(data, loadingType);
			}
			return member;
		}

		/// <summary>
		/// Adds a new object with a new id to the collection.
		/// </summary>
		/// <returns>Added object.</returns>
		public ModelingModelRoleAuthorizationObject Add()
		{
			// Always a freshly generated id, so repeated calls never collide.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new object with the given id to the collection.
		/// </summary>
		/// <param name="id">Id of the new object.</param>
		/// <returns>Added object.</returns>
		public ModelingModelRoleAuthorizationObject Add(ObjectId id)
		{
			ModelingModelRoleAuthorizationObject addedObject = null;
			// A read-only collection, such as a filtered view, throws here instead of returning
			// null.
			if (!IsReadOnly)
			{
				var newObject = this.Repository.Factory.CreateModelingModelRoleAuthorizationObject(id);
				// An id that already maps to a valid object adds nothing, and null is returned.
				if (newObject != null && !newObject.IsValid)
				{
					newObject.InitNewObject();
					// The new object is tied to its owner only when the collection belongs to a
					// role; otherwise the link stays unset.
					var parent = ParentObject as ModelingModelRole;
					if (parent != null)
					{
						newObject.ModelingModelRole = parent;
					}
					// The parent link is set before the object joins the collection, so it is
					// already complete when added.
					AddMemberToCollection(newObject, true);
					addedObject = newObject;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return addedObject;
		}

		/// <summary>
		/// Raised when an object of the member type was inserted.
		/// </summary>
		/// <param name="notification">Object insertion notification data.</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections waiting for a refresh ignore inserts; a refresh will
			// pick them up.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// In notifications the id slot already holds an ObjectId, unlike the text form in
				// provider rows.
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var member = this.Repository.Factory.CreateModelingModelRoleAuthorizationObject(id);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}

		/// <summary>
		/// Factory for views on this collection.
		/// </summary>
		public ModelingModelRoleAuthorizationObjectsViewFactory ViewFactory { get { return new ModelingModelRoleAuthorizationObjectsViewFactory(this); } }

		/// <summary>
		/// Creates a bulk for adding many objects at once.
		/// </summary>
		/// <returns>New bulk.</returns>
		public ModelingModelRoleAuthorizationObjectBulk CreateBulk()
		{
			// The parent id is read lazily, when the bulk asks for it, and not when the bulk is
			// created.
			return new ModelingModelRoleAuthorizationObjectBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Adds all objects of the bulk to the collection.
		/// </summary>
		/// <param name="bulk">Bulk of objects to add.</param>
		public void AddMany(ModelingModelRoleAuthorizationObjectBulk bulk)
		{
			if (IsReadOnly)
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

			var generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
			var rows = generalBulk.Execute(GetObjectType());
			// Only inserted rows that pass BelongsToCollection become members, so rows for other
			// parents are not added here.
			CreateMembers(rows.Where(BelongsToCollection), DataLoadingType.Full);
		}

		/// <summary>
		/// Creates a general bulk load for this collection.
		/// </summary>
		/// <param name="loadingType">Data loading type.</param>
		/// <param name="returnType">Data return type.</param>
		/// <returns>Bulk load.</returns>
		public IBulkGeneralLoad<ModelingModelRoleAuthorizationObjects> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Objects)
		{
			return new ModelingModelRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates a bulk load for loading this collection.
		/// </summary>
		/// <param name="loadingType">Data loading type.</param>
		/// <param name="returnType">Data return type.</param>
		/// <returns>Bulk load.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Objects)
		{
			return new ModelingModelRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates views on a ModelingModelRoleAuthorizationObjects collection.
		/// </summary>
		public sealed class ModelingModelRoleAuthorizationObjectsViewFactory : CollectionViewFactory<ModelingModelRoleAuthorizationObjects, ModelingModelRoleAuthorizationObject>
		{
			internal ModelingModelRoleAuthorizationObjectsViewFactory(ModelingModelRoleAuthorizationObjects collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates a read-only view filtered by the given filter.
			/// </summary>
			/// <param name="filter">Selection filter.</param>
			/// <returns>Filtered view.</returns>
			public ModelingModelRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter, null);
				// The view is a new parentless collection, so changes to it never touch the source
				// collection.
				var view = Collection.Repository.Factory.CreateModelingModelRoleAuthorizationObjects(null, true);
				if (view != null)
				{
					view.Init(Collection);
					// The filter is added to the source selection in its string form; the view is
					// then made read-only, so Add and AddMany on it throw.
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}

		private sealed class ModelingModelRoleAuthorizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ModelingModelRoleAuthorizationObjects>, IBulkGeneralLoad
		{
			private readonly ModelingModelRoleAuthorizationObjects _collection;

			internal ModelingModelRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, ModelingModelRoleAuthorizationObjects collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ModelingModelRoleAuthorizationObject, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// The false flag is passed when this collection is loaded, where LoadToCollection
				// passes true.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelRoleAuthorizationObject.PropertiesOwner, false);
			}

			public ModelingModelRoleAuthorizationObjects LoadToCollection()
			{
				// Loads into a new parentless collection and leaves this one untouched.
				var collection = this.Repository.Factory.CreateModelingModelRoleAuthorizationObjects(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelRoleAuthorizationObject.PropertiesOwner, true);
				return collection;
			}
		}
	}
	#endregion
}
