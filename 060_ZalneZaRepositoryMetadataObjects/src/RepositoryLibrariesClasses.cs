/*
 * Two collection classes load, create and bulk-handle role authorization objects and role
 * permissions, and two history collections expose earlier values of roles and permissions as
 * read-only records. Both collection classes follow the same path: a static lookup tries the
 * repository cache for the current repository user and, on a miss, falls back to a temporary
 * collection initialized with the id. Rows from loads become members through CreateMember, and
 * insert notifications become members through OnObjectAdded. New members are created through Add,
 * AddMany or bulk loads that fill either this collection or a fresh one. The IsReadOnly flag, set
 * on filtered views, makes Add and AddMany throw and makes OnObjectAdded ignore notifications.
 */
namespace ZalneZa.Repository.Metadata.Objects {
	using System;
	using System.Linq;
	using ZalneZa.Common;
using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using System.Collections;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common;
	using ZalneZa.Common.Application;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.View;
	using ZalneZa.Common.Resources;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Metadata.Cache;

	public class VisualFrameworkRoleAuthorizationObjects : DataCollectionBase<VisualFrameworkRoleAuthorizationObject> {
		
		/// <summary>
		/// Returns null without touching the cache when the id is null or empty. Otherwise the
		/// cache is asked first, scoped to the repository user registered for this repository and
		/// optionally checking the type. On a miss, the object is selected from storage through a
		/// one-off collection.
		/// </summary>
		internal static VisualFrameworkRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
			VisualFrameworkRoleAuthorizationObject requestedObject;

			if (!ObjectId.IsNullOrEmpty(id)) {
			  	UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			  	if (repository.Cache.GetObjectIfVisible(user, id, out requestedObject, checkTypeConsistency)) {
			  		return requestedObject;
			  	}
		
		        // The temporary collection has no parent; Init(id) restricts it to the requested
		        // id, and GetOnlyOne returns its single member. If the factory returns no
		        // collection, the method falls through to return null.
		        VisualFrameworkRoleAuthorizationObjects tempCollection = repository.Factory.CreateVisualFrameworkRoleAuthorizationObjects(null, true);
		        if (tempCollection != null) {
		            tempCollection.Init(id);
		            return tempCollection.GetOnlyOne();
		        }
			}

			return null;
		}

		protected internal VisualFrameworkRoleAuthorizationObjects(DataObjectBase parent) : base(parent) { }

		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
			return ObjectDescriptors.VisualFrameworkRoleAuthorizationObject;
		}

		/// <summary>
		/// Builds a member from one loaded row, whose id sits at the IdProperty index and is
		/// converted through its string form. Data is only applied when the factory object is not
		/// yet valid; an already valid object is returned unchanged, without taking this row's
		/// data.
		/// </summary>
		internal override VisualFrameworkRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType) {

			var objId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkRoleAuthorizationObject returnObject = Repository.Factory.CreateVisualFrameworkRoleAuthorizationObject(objId);
			
			if (returnObject != null && !returnObject.IsValid) {
				returnObject.InitObjectData(data, loadingType);
			}
					
			return returnObject;
		}

		
		/// <summary>
		/// Generates a fresh id and defers to Add(ObjectId), so the same read-only and
		/// parent-linking rules apply.
		/// </summary>
		public VisualFrameworkRoleAuthorizationObject Add() {
	    	return Add(ObjectId.NewId());
	    }

	    /// <summary>
	    /// Throws when the collection is read-only. If the factory returns null or an object that
	    /// is already valid, nothing is added and null is returned, so callers must check the
	    /// result.
	    /// </summary>
	    public VisualFrameworkRoleAuthorizationObject Add(ObjectId id) {
	    	VisualFrameworkRoleAuthorizationObject returnObject = null;

	    	if (!IsReadOnly) {
	        	var tempObject = Repository.Factory.CreateVisualFrameworkRoleAuthorizationObject(id);
	        	if (tempObject != null && !tempObject.IsValid) {
	        		tempObject.InitNewObject();
	    			
	        		// Links the new object to the owning role only when this collection's parent
	        		// is a VisualFrameworkRole; with any other parent, or none, the reference is
	        		// left as InitNewObject set it.
	        		if (ParentObject is VisualFrameworkRole) {
	                    tempObject.VisualFrameworkRole = ((VisualFrameworkRole)ParentObject);
	                }

	        		// The object joins this collection right after creation, before any save, so
	        		// it is visible to enumerations of this collection at once.
	        		AddMemberToCollection(tempObject, true);
	    			returnObject = tempObject;
	    		}
	    	}
	    	else {
	        	throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
	    	}

	    	return returnObject;
	    }

		/// <summary>
		/// Reacts to an insert notification. Read-only collections and collections awaiting a
		/// refresh ignore it, the latter presumably because the refresh reloads members anyway. The
		/// id is cast straight from the notification data rather than parsed from a string as in
		/// CreateMember.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification) {
			if (!IsReadOnly) {
				if (!IsRefreshRequested) {
					var objId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
					VisualFrameworkRoleAuthorizationObject tempObject = Repository.Factory.CreateVisualFrameworkRoleAuthorizationObject(objId);
					
					// An object that the factory already reports as valid is skipped, so a
					// notification for a known object does not add it a second time.
					if (tempObject != null && !tempObject.IsValid) {
						tempObject.InitObjectData(notification);
						AddMemberToCollection(tempObject, true);
					}
				}
			}
		}


		/// <summary>
		/// Produces filtered, read-only views that share the source collection's initialization;
		/// the factory is recreated on each ViewFactory access and holds only the collection
		/// reference.
		/// </summary>
		public sealed class VisualFrameworkRoleAuthorizationObjectsViewFactory : CollectionViewFactory<VisualFrameworkRoleAuthorizationObjects, VisualFrameworkRoleAuthorizationObject> {
			internal VisualFrameworkRoleAuthorizationObjectsViewFactory(VisualFrameworkRoleAuthorizationObjects collection) : base(collection) { }

			/// <summary>
			/// Creates a read-only collection, as a view of the current collection, to which a specific 
			/// filter is applied. It does not modify the current collection.
			/// </summary>
			/// <param name="filter">A restriction applied to this collection, so that it returns a subset of the current collection.</param>
			/// <returns>A read-only view of this collection that meets the specified filter</returns>
			/// <exception cref="System.ArgumentNullException">if the filter argument is null.</exception>
			public VisualFrameworkRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter) {

				ArgumentValidator.IsNotNull(nameof(filter), filter);

				// The view is a parentless collection initialized from the source collection, with
				// the filter appended in its string form to the custom selection filters. Marking
				// it read-only makes Add and AddMany throw and stops notifications from adding
				// members to it.
				var view = Collection.Repository.Factory.CreateVisualFrameworkRoleAuthorizationObjects(null, true);
				if (view != null) {
					view.Init(Collection);

					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		/// <summary>
		/// Gets a factory used to create a restricted view of the current collection
		/// </summary>
		public VisualFrameworkRoleAuthorizationObjectsViewFactory ViewFactory => new VisualFrameworkRoleAuthorizationObjectsViewFactory(this);

		
        /// <summary>
        /// The parent id is passed as a delegate, so ParentObject.Id is read only when the bulk
        /// invokes it, not when the bulk is created.
        /// </summary>
        public VisualFrameworkRoleAuthorizationObjectBulk CreateBulk() {
            return new VisualFrameworkRoleAuthorizationObjectBulk(1, () => ParentObject.Id);
        }
        /// <summary>
        /// Throws when read-only. Otherwise the bulk is converted by the repository's bulk factory
        /// and executed for this collection's object type.
        /// </summary>
        public void AddMany(VisualFrameworkRoleAuthorizationObjectBulk bulk) {
            if (!IsReadOnly) {
				var generatedBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var data = generatedBulk.Execute(GetObjectType());

                // Only returned rows that satisfy BelongsToCollection become members; the rest are
                // left out of this collection.
                CreateMembers((from item in data where BelongsToCollection(item) select item).ToList());                    
            }
            else {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
		}
		
		/// <summary>
		/// Bulk loader bound to this collection's repository and selection settings. Load fills the
		/// owning collection through its bulk-loading access, while LoadToCollection fills a new
		/// parentless collection and returns it, leaving the owner untouched; the two calls pass
		/// opposite values for the final argument.
		/// </summary>
		private sealed class VisualFrameworkRoleAuthorizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkRoleAuthorizationObjects> {
            private readonly VisualFrameworkRoleAuthorizationObjects _collection;

            internal VisualFrameworkRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkRoleAuthorizationObjects collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkRoleAuthorizationObject, collection.SelectionSettings, loadingType, returnType) {
                _collection = collection;
            }

            public override void Load() {
			  LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.PropertiesOwner, false);
            }

			public VisualFrameworkRoleAuthorizationObjects LoadToCollection() {
				var backingCollection = Repository.Factory.CreateVisualFrameworkRoleAuthorizationObjects(null, true);
				LoadBulkData(backingCollection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.PropertiesOwner, true);
				return backingCollection;
            }
        }

		/// <summary>
		/// Returns a loader of type General; CreateBulkForCollectionLoading builds the same class
		/// with ForLoading instead. Both default to full loading and waiting for the data.
		/// </summary>
		public IBulkGeneralLoad<VisualFrameworkRoleAuthorizationObjects> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Wait) {
            return new VisualFrameworkRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Wait) {
            return new VisualFrameworkRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

	}



	/// <summary>
	/// Creates history entries through the repository factory, passing the repository and the
	/// parent object.
	/// </summary>
	public class VisualFrameworkRoleHistories : HistoryCollectionBase<VisualFrameworkRoleHistory> {
		protected override VisualFrameworkRoleHistory CreateHistory() {
			return Repository.Factory.CreateVisualFrameworkRoleHistory(Repository, Parent);
		}
	}

	/// <summary>
	/// A read-only snapshot of a role's values. Every getter calls OnAccess before reading its
	/// value from the raw data, keyed by the role descriptor's properties.
	/// </summary>
	public class VisualFrameworkRoleHistory : HistoryBase {
		internal VisualFrameworkRoleHistory(DataObjectBase parent) : base(parent) { }
		
		public ObjectId IDProjectOrModel {
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRole.Properties.IDProjectOrModel);
			}
		}

		public string Name {
			get {
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.VisualFrameworkRole.Properties.Name);
			}
		}

		public string Description {
			get {
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.VisualFrameworkRole.Properties.Description);
			}
		}

		/// <summary>
		/// Nullable, so a missing child order reads as null rather than zero.
		/// </summary>
		public double? ChildOrder {
			get {
				OnAccess();
				return RawData.GetValue<double?>(ObjectDescriptors.VisualFrameworkRole.Properties.ChildOrder);
			}
		}

		public ObjectId IDProjectContent {
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRole.Properties.IDProjectContent);
			}
		}

		public int ProjectContentState {
			get {
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.VisualFrameworkRole.Properties.ProjectContentState);
			}
		}

		public bool IsProjectContentProtected {
			get {
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.VisualFrameworkRole.Properties.IsProjectContentProtected);
			}
		}

	}



	/// <summary>
	/// Permission counterpart of the role histories; entries are created through the repository
	/// factory with the repository and parent.
	/// </summary>
	public class VisualFrameworkRolePermissionHistories : HistoryCollectionBase<VisualFrameworkRolePermissionHistory> {
		protected override VisualFrameworkRolePermissionHistory CreateHistory() {
			return Repository.Factory.CreateVisualFrameworkRolePermissionHistory(Repository, Parent);
		}
	}

	/// <summary>
	/// A read-only snapshot of a role permission. Every getter calls OnAccess first and reads from
	/// the raw data by the permission descriptor's properties.
	/// </summary>
	public class VisualFrameworkRolePermissionHistory : HistoryBase {
		internal VisualFrameworkRolePermissionHistory(DataObjectBase parent) : base(parent) { }
		
		public ObjectId IDRole {
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDRole);
			}
		}

		public ObjectId IDPermission {
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDPermission);
			}
		}

		public ObjectId IDProjectContent {
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDProjectContent);
			}
		}

		public int ProjectContentState {
			get {
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.VisualFrameworkRolePermission.Properties.ProjectContentState);
			}
		}

		public bool IsProjectContentProtected {
			get {
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.VisualFrameworkRolePermission.Properties.IsProjectContentProtected);
			}
		}

	}


	/// <summary>
	/// Mirrors the authorization object collection step for step, using the permission descriptor
	/// and the permission factory methods; new members are likewise linked to the parent only when
	/// it is a VisualFrameworkRole.
	/// </summary>
	public class VisualFrameworkRolePermissions : DataCollectionBase<VisualFrameworkRolePermission> {
		
		/// <summary>
		/// Null or empty ids yield null. Otherwise the user-scoped cache lookup comes first, and a
		/// miss falls back to a temporary collection initialized with the id that returns its
		/// single member.
		/// </summary>
		internal static VisualFrameworkRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
			VisualFrameworkRolePermission requestedObject;

			if (!ObjectId.IsNullOrEmpty(id)) {
			  	UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			  	if (repository.Cache.GetObjectIfVisible(user, id, out requestedObject, checkTypeConsistency)) {
			  		return requestedObject;
			  	}
		
		        VisualFrameworkRolePermissions tempCollection = repository.Factory.CreateVisualFrameworkRolePermissions(null, true);
		        if (tempCollection != null) {
		            tempCollection.Init(id);
		            return tempCollection.GetOnlyOne();
		        }
			}

			return null;
		}

		protected internal VisualFrameworkRolePermissions(DataObjectBase parent) : base(parent) { }

		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
			return ObjectDescriptors.VisualFrameworkRolePermission;
		}

		/// <summary>
		/// Converts one loaded row into a member. The id is parsed from the string form of the
		/// value at the IdProperty index, and row data is applied only to objects the factory
		/// reports as not yet valid.
		/// </summary>
		internal override VisualFrameworkRolePermission CreateMember(ArrayList data, DataLoadingType loadingType) {

			var objId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkRolePermission returnObject = Repository.Factory.CreateVisualFrameworkRolePermission(objId);
			
			if (returnObject != null && !returnObject.IsValid) {
				returnObject.InitObjectData(data, loadingType);
			}
					
			return returnObject;
		}

		
		public VisualFrameworkRolePermission Add() {
	    	return Add(ObjectId.NewId());
	    }

	    /// <summary>
	    /// Throws on a read-only collection and returns null when the factory yields nothing or an
	    /// already valid object. Otherwise the object is initialized as new, linked to a parent
	    /// role if there is one, and added at once.
	    /// </summary>
	    public VisualFrameworkRolePermission Add(ObjectId id) {
	    	VisualFrameworkRolePermission returnObject = null;

	    	if (!IsReadOnly) {
	        	var tempObject = Repository.Factory.CreateVisualFrameworkRolePermission(id);
	        	if (tempObject != null && !tempObject.IsValid) {
	        		tempObject.InitNewObject();
	    			
	        		if (ParentObject is VisualFrameworkRole) {
	                    tempObject.VisualFrameworkRole = ((VisualFrameworkRole)ParentObject);
	                }

	        		AddMemberToCollection(tempObject, true);
	    			returnObject = tempObject;
	    		}
	    	}
	    	else {
	        	throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
	    	}

	    	return returnObject;
	    }

		/// <summary>
		/// Ignored while read-only or while a refresh is pending; otherwise a not yet valid object
		/// is filled from the notification and added.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification) {
			if (!IsReadOnly) {
				if (!IsRefreshRequested) {
					var objId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
					VisualFrameworkRolePermission tempObject = Repository.Factory.CreateVisualFrameworkRolePermission(objId);
					
					if (tempObject != null && !tempObject.IsValid) {
						tempObject.InitObjectData(notification);
						AddMemberToCollection(tempObject, true);
					}
				}
			}
		}


		public sealed class VisualFrameworkRolePermissionsViewFactory : CollectionViewFactory<VisualFrameworkRolePermissions, VisualFrameworkRolePermission> {
			internal VisualFrameworkRolePermissionsViewFactory(VisualFrameworkRolePermissions collection) : base(collection) { }

			/// <summary>
			/// Creates a read-only collection, as a view of the current collection, to which a specific 
			/// filter is applied. It does not modify the current collection.
			/// </summary>
			/// <param name="filter">A restriction applied to this collection, so that it returns a subset of the current collection.</param>
			/// <returns>A read-only view of this collection that meets the specified filter</returns>
			/// <exception cref="System.ArgumentNullException">if the filter argument is null.</exception>
			public VisualFrameworkRolePermissions CreateFilteredView(SelectionFilter filter) {

				ArgumentValidator.IsNotNull(nameof(filter), filter);

				// Same view construction as for authorization objects: a parentless collection
				// initialized from the source, given the filter string as a custom filter, then
				// made read-only.
				var view = Collection.Repository.Factory.CreateVisualFrameworkRolePermissions(null, true);
				if (view != null) {
					view.Init(Collection);

					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		/// <summary>
		/// Gets a factory used to create a restricted view of the current collection
		/// </summary>
		public VisualFrameworkRolePermissionsViewFactory ViewFactory => new VisualFrameworkRolePermissionsViewFactory(this);

		
        /// <summary>
        /// The parent id is read lazily through the delegate when the bulk needs it.
        /// </summary>
        public VisualFrameworkRolePermissionBulk CreateBulk() {
            return new VisualFrameworkRolePermissionBulk(1, () => ParentObject.Id);
        }
        public void AddMany(VisualFrameworkRolePermissionBulk bulk) {
            if (!IsReadOnly) {
				var generatedBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var data = generatedBulk.Execute(GetObjectType());

                // Rows that fail BelongsToCollection are dropped before members are created.
                CreateMembers((from item in data where BelongsToCollection(item) select item).ToList());                    
            }
            else {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
		}
		
		/// <summary>
		/// Load fills the owning collection, while LoadToCollection fills and returns a new
		/// parentless collection, leaving the owner as it was.
		/// </summary>
		private sealed class VisualFrameworkRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkRolePermissions> {
            private readonly VisualFrameworkRolePermissions _collection;

            internal VisualFrameworkRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkRolePermission, collection.SelectionSettings, loadingType, returnType) {
                _collection = collection;
            }

            public override void Load() {
			  LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRolePermission.PropertiesOwner, false);
            }

			public VisualFrameworkRolePermissions LoadToCollection() {
				var backingCollection = Repository.Factory.CreateVisualFrameworkRolePermissions(null, true);
				LoadBulkData(backingCollection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRolePermission.PropertiesOwner, true);
				return backingCollection;
            }
        }

		/// <summary>
		/// General loader; CreateBulkForCollectionLoading differs only in passing ForLoading and in
		/// returning the collection-loading interface.
		/// </summary>
		public IBulkGeneralLoad<VisualFrameworkRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Wait) {
            return new VisualFrameworkRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Wait) {
            return new VisualFrameworkRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

	}

}	
