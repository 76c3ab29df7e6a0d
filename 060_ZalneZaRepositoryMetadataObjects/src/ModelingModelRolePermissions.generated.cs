/*
 * Manages collections of role-permission objects. The static GetOrSelect looks for a single object
 * in the repository cache first, and if it is not there, loads it through a new parentless
 * collection. Members are created by the factory and initialized only when the returned instance
 * is not yet valid; this applies to loaded rows, to Add and to insert notifications. The nested
 * factories add read-only filtered views and bulk loading, and CreateBulk/AddMany add bulk
 * creation. Only records that BelongsToCollection accepts become members.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingModelRolePermissions: DataCollectionBase<ModelingModelRolePermission>
	{
		internal static ModelingModelRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null without touching the cache.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ModelingModelRolePermission result;
				UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The cache is checked for the repository user of this registration. On a hit, the
				// cached object is returned as it is.
				if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out result, checkTypeConsistency))
				{
					return result;
				}
				// On a cache miss, a parentless collection is initialized with just this id, and
				// its single member is returned. If the factory returns no collection, the result
				// is null.
				ModelingModelRolePermissions collection = repository.Factory.CreateModelingModelRolePermissions(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		protected internal ModelingModelRolePermissions(DataObjectBase parent)
			: base(parent)
		{
		}
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ModelingModelRolePermission;
		}
		internal override ModelingModelRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the row's Id column.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ModelingModelRolePermission member = Repository.Factory.CreateModelingModelRolePermission(id);
			if (member != null)
			{
				// If the factory returns an instance that is already valid, its current data is
				// kept and the row is not applied to it.
				if (!member.IsValid)
				{
					member.InitObjectData(data, loadingType);
				}
			}
			return member;
		}
		public ModelingModelRolePermission Add() 
		{
			return Add(ObjectId.NewId()); 
		}
		public ModelingModelRolePermission Add(ObjectId id) 
		{ 
			ModelingModelRolePermission createdObject = null;
			if (!IsReadOnly)
			{
				ModelingModelRolePermission newObject = Repository.Factory.CreateModelingModelRolePermission(id);
				if (newObject != null)
				{ 
					// If the factory returns an already valid object for this id, nothing is added
					// and the method returns null.
					if (!newObject.IsValid)
					{
						newObject.InitNewObject();
						// The role is set only when the collection's parent is a role. That setter
						// also runs the parent-change handling.
						if (this.ParentObject is ModelingModelRole)
						{
							newObject.ModelingModelRole = (ModelingModelRole)ParentObject;
						}
						AddMemberToCollection(newObject, true);
						createdObject = newObject;
					} 
				} 
				return createdObject; 
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}
		}
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{ 
			// Notifications are ignored when the collection is read-only or a refresh has been
			// requested. Instances that are already valid are not added a second time.
			if (!IsReadOnly && !IsRefreshRequested)
			{	
				ObjectId newObjectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ModelingModelRolePermission newObject = Repository.Factory.CreateModelingModelRolePermission(newObjectId); 
				if (newObject != null)
				{
					if (!newObject.IsValid)
					{
						newObject.InitObjectData(notification);
						AddMemberToCollection(newObject, true);
					}
				}
			}
		} 
		public ModelingModelRolePermissions.ModelingModelRolePermissionsViewFactory ViewFactory
		{
			get
			{
				return new ModelingModelRolePermissions.ModelingModelRolePermissionsViewFactory(this);
			}
		}
		public sealed class ModelingModelRolePermissionsViewFactory: CollectionViewFactory<ModelingModelRolePermissions, ModelingModelRolePermission>
		{ 
			internal ModelingModelRolePermissionsViewFactory(ModelingModelRolePermissions collection) 
				: base(collection)
			{ 
			} 
			/// <summary>
			/// The view is a new parentless collection initialized from this collection. The
			/// filter's string form is added to its custom filters, and the view is marked
			/// read-only, so Add and AddMany on it throw.
			/// </summary>
			public ModelingModelRolePermissions CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				ModelingModelRolePermissions filteredCollection = Collection.Repository.Factory.CreateModelingModelRolePermissions(null, true);
				if (filteredCollection != null)
				{
					filteredCollection.Init(Collection);
					filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString()); 
					filteredCollection.IsReadOnly = true;
				}
				return filteredCollection;
			}
		}
		public ModelingModelRolePermissionBulk CreateBulk() 
		{
			// The parent id is read only when the bulk invokes the lambda, not when CreateBulk is
			// called.
			return new ModelingModelRolePermissionBulk(
				1,
				() =>
				{
					return this.ParentObject.Id;
				});
		}
		public void AddMany(ModelingModelRolePermissionBulk bulk)
		{
			if (!IsReadOnly)
			{
				// The bulk is run for this object type. Only the returned records that
				// BelongsToCollection accepts are turned into members, so records created for
				// other parents are left out.
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var objects = generalBulk.Execute(GetObjectType());
				var createdObjectsData = objects.Where(BelongsToCollection);
				CreateMembers(createdObjectsData);
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}
		}
		private sealed class ModelingModelRolePermissionsBulkLoadFactory: BulkLoadFactory, IBulkGeneralLoad<ModelingModelRolePermissions>
		{
			private readonly ModelingModelRolePermissions _collection;
			internal ModelingModelRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ModelingModelRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
				:base(bulkLoadType,collection.Repository,ModelingModelRolePermission.ObjectType,collection.SelectionSettings,loadingType, returnType)
			{
				_collection = collection;
			}
			/// <summary>
			/// Load fills this collection through its BulkLoadingCollectionAccess. LoadToCollection
			/// instead fills and returns a new parentless collection.
			/// </summary>
			public override void Load()
			{
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ModelingModelRolePermission.ObjectType.PropertiesOwner, false);
			}
			public ModelingModelRolePermissions LoadToCollection()
			{
				ModelingModelRolePermissions collection = Repository.Factory.CreateModelingModelRolePermissions(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ModelingModelRolePermission.ObjectType.PropertiesOwner, true);
				return collection;
			}
		}
		/// <summary>
		/// Both entry points build the same factory for this collection and differ only in
		/// BulkLoadType. loadingType defaults to the enum value 0, and returnType defaults to
		/// OnlyDataRecords.
		/// </summary>
		public IBulkGeneralLoad<ModelingModelRolePermissions> CreateBulkLoad(DataLoadingType loadingType = 0, DataReturnType returnType = DataReturnType.OnlyDataRecords)
		{
			return new ModelingModelRolePermissionsBulkLoadFactory(BulkLoadType.General,this, loadingType, returnType);
		}
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = 0, DataReturnType returnType = DataReturnType.OnlyDataRecords)
		{
			return new ModelingModelRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
	}
}
