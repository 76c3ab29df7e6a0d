using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System;
using System.Collections;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects {/// <summary>
/// Collection of no identity type ZalneZa.Repository.Metadata.Objects.SsoRolePermission objects
///
/// Code Completion helper:
/// - CreateBulk()
/// - Add()
///
/// Referenced by Properties:
/// </summary>
public class SsoRolePermissions : DataCollectionBase<SsoRolePermission> {
    #region Static access
    /// <summary>
    /// Creates a collection by its id or select it if it doesn't exist
    ///
    /// The particular member will be selected too
    /// </summary>
    ///
    /// <exception cref="ObjectIsNotAccessibleException">Requested object is not accessible with respect to current user</exception>
    /// <exception cref="ObjectIsSecondTypeException">Requested member instance is of type not compatible with logic type</exception>
    internal static SsoRolePermission GetOrSelect(
        Repository repository,
        ObjectId id,
        bool checkTypeConsistency = true) {
        // A null or empty id never reaches the cache or the store; the method returns null for it.
        if (!ObjectId.IsNullOrEmpty(id)) {
            var userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            SsoRolePermission member;
            // The cache is tried first and only yields an object the current repository user may
            // see, so a hit avoids a round trip to the store.
            if (repository.Cache.GetObjectIfVisible(userDescriptor, id, out member, checkTypeConsistency)) {
                return member;
            }

            // On a cache miss a fresh collection is built and initialised with the single id;
            // GetOnlyOne then returns the member.
            var collection = repository.Factory.CreateSsoRolePermissions(null, true);
            if (collection != null) {
                collection.Init(id);
                return collection.GetOnlyOne();
            }
        }
        // Reached for an empty id or when the factory returns no collection.
        return null;
    }
    #endregion

    #region Constructors and initialization
    /// <summary>
    /// Internal constructor
    /// </summary>
    protected internal SsoRolePermissions(
        DataObjectBase parent)
        : base(parent) {
    }
    #endregion

    #region Type specific methods

    /// <summary>
    /// Gets type of logic object represented by this collection
    /// </summary>
    /// <returns>Type descriptor</returns>
    internal override ObjectDescriptor GetObjectType() {
        return ObjectDescriptors.SsoRolePermission;
    }

    /// <summary>
    /// Actual type specific object instances creation
    /// </summary>
    /// <param name="data">A data</param>
    /// <param name="loadingType">A loading type</param>
    /// <returns>Just created type's instance</returns>
    internal override SsoRolePermission CreateMember(
        ArrayList data,
        DataLoadingType loadingType) {
        // The id is read as text from the id slot of the raw row and parsed.
        var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
        var member = Repository.Factory.CreateSsoRolePermission(id);
        // Data is copied in only when the factory hands back an instance that is not yet valid; an
        // already valid instance is returned unchanged.
        if (member != null && !member.IsValid) {
            member.InitObjectData(data, loadingType);
        }

        return member;
    }
    #endregion

    #region No identity specific collection methods

    /// <summary>
    /// Adds new collection member
    /// </summary>
    /// <returns>Just created member</returns>
    public SsoRolePermission Add() {
        // Each call makes a new id, so two calls never share an id.
        return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds new collection member
    /// </summary>
    /// <param name="id">Id of new member</param>
    /// <returns>Just created member or null in case of identity specific types</returns>
    public SsoRolePermission Add(
        ObjectId id) {
        SsoRolePermission member = null;

        if (!IsReadOnly) {
            var newMember = Repository.Factory.CreateSsoRolePermission(id);
            // When the factory returns null or an already valid instance, nothing is added and the
            // method returns null.
            if (newMember != null && !newMember.IsValid) {
                newMember.InitNewObject();
                // Role permissions link a role to a permission: when the collection hangs under
                // either end, that link is filled in from the parent, so a new member under a role
                // already points at it.
                if (ParentObject is SsoPermission) {
                    newMember.SsoPermission = (SsoPermission)ParentObject;
                }
                // Both checks run independently; the other link is left for the caller to set.
                if (ParentObject is SsoRole) {
                    newMember.SsoRole = (SsoRole)ParentObject;
                }

                // Added only after the parent links are set, so the member enters the collection
                // already linked.
                AddMemberToCollection(newMember, true);

                member = newMember;
            }
        } else {
            // Read-only collections, such as filtered views, refuse additions.
            throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        return member;
    }

    /// <summary>
    /// On member added
    /// </summary>
    internal override void OnObjectAdded(ObjectInsertedNotification notification) {
        // Insert notifications are ignored by read-only views and while a refresh is pending.
        // Unlike Add, members built from a notification get no parent links here; their data comes
        // from the notification.
        if (!IsReadOnly && !IsRefreshRequested) {
            // The id slot is cast straight to ObjectId, so the notification must carry a real
            // ObjectId there.
            var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
            var newMember = Repository.Factory.CreateSsoRolePermission(id);
            if (newMember != null && !newMember.IsValid) {
                newMember.InitObjectData(notification);

                AddMemberToCollection(newMember, true);
            }
        }
    }
    #endregion

    #region View Factory
    /// <summary>
    /// Gets a view factory. 
    /// </summary>
        /// <remarks>
        /// The operation must be handled according to specific semantic of collection's metadata type. 
        /// </remarks>
    public SsoRolePermissionsViewFactory ViewFactory {
        get { return new SsoRolePermissionsViewFactory(this); }
    }

    /// <summary>
    /// Internal view factory for collection
    /// </summary>
    public sealed class SsoRolePermissionsViewFactory : CollectionViewFactory<SsoRolePermissions, SsoRolePermission> {
        internal SsoRolePermissionsViewFactory(SsoRolePermissions collection)
            : base(collection) {
        }
        /// <summary>
        /// Creates a view of the collection that is based on an actual repository contents.
        /// </summary>
        /// <returns>Created view</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when operations is not supported by a collection type.</exception>
        public SsoRolePermissions CreateFilteredView(SelectionFilter filter) {
            ArgumentValidator.IsNotNull("filter", filter);
            // The view is a separate collection, not a subset of this instance's members.
            var view = Collection.Repository.Factory.CreateSsoRolePermissions(null, true);
            if (view != null) {
                view.Init(Collection);
                // The filter is stored as a string and added to the source collection's selection.
                view.SelectionSettings.CustomFilters.Add(filter.ToString());
                // Set last, after Init, so the view cannot be added to and ignores insert
                // notifications.
                view.IsReadOnly = true;
            }
            return view;
        }
    }
    #endregion

    #region Bulk API
    /// <summary>
    /// Creates a new bulk operation for add operation which can be repeatedly invoked to create a bunch of objects
    /// </summary>
    /// <returns>Bulk instance</returns>
    public SsoRolePermissionBulk CreateBulk() {
        // The bulk is created with -1 and no parent; AddMany binds it to this collection.
        return new SsoRolePermissionBulk(-1, null);
    }
    /// <summary>
    /// Executes an add operation
    /// </summary>
    /// <param name="bulk">Operation that describes a way how to create objects</param>
    /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when operations is not supported by a collection type.</exception>
    public void AddMany(SsoRolePermissionBulk bulk) {
        if (!IsReadOnly) {
            var executor = Repository.BulkFactory.FromBulkCollection<SsoRolePermissionBulk>(bulk);
            var result = executor.Execute(GetObjectType());
            // Only created rows that pass BelongsToCollection become members; other rows exist in
            // the store but are not added here.
            CreateMembers(result.Where(BelongsToCollection), DataLoadingType.PartialWithDistinction);
        } else {
            throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }
    }
    
    
    
    /// <summary>
    /// Load fills this collection; LoadToCollection fills a new one and leaves this one untouched.
    /// </summary>
    public IBulkGeneralLoad<SsoRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.PartialWithDistinction, DataReturnType returnType = DataReturnType.Version) {
        return new SsoRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }
    
    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.PartialWithDistinction, DataReturnType returnType = DataReturnType.Version) {
        return new SsoRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }
    
    sealed class SsoRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoRolePermissions> {
        private readonly SsoRolePermissions _collection;
        internal SsoRolePermissionsBulkLoadFactory(
            BulkLoadType bulkLoadType,
            SsoRolePermissions collection,
            DataLoadingType loadingType,
            DataReturnType returnType)
            : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoRolePermission, collection.SelectionSettings, loadingType, returnType) {
            _collection = collection;
        }
        public override void Load() {
            // false here and true in LoadToCollection is the only difference between loading into
            // this collection and into a fresh one.
            LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoRolePermission.PropertiesOwner, false);
        }
        public SsoRolePermissions LoadToCollection() {
            // The fresh collection has no parent, but the selection settings still come from the
            // source collection.
            var collection = Repository.Factory.CreateSsoRolePermissions(null, true);
            LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoRolePermission.PropertiesOwner, true);
            return collection;
        }
    }
    #endregion
}
}
