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
/// Collection of no identity type ZalneZa.Repository.Metadata.Objects.SsoRole objects
///
/// Code Completion helper:
/// - CreateBulk()
/// - Add()
///
/// Referenced by Properties:
/// </summary>
public class SsoRoles : DataCollectionBase<SsoRole> {
    #region Static access
    /// <summary>
    /// Creates a collection by its id or select it if it doesn't exist
    ///
    /// The particular member will be selected too
    /// </summary>
    ///
    /// <exception cref="ObjectIsNotAccessibleException">Requested object is not accessible with respect to current user</exception>
    /// <exception cref="ObjectIsSecondTypeException">Requested member instance is of type not compatible with logic type</exception>
    internal static SsoRole GetOrSelect(
        Repository repository,
        ObjectId id,
        bool checkTypeConsistency = true) {
        // A null or empty id never reaches the cache or the store; the method returns null for it.
        if (!ObjectId.IsNullOrEmpty(id)) {
            var userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            SsoRole member;
            // The cache is tried first and only yields an object the current repository user may
            // see.
            if (repository.Cache.GetObjectIfVisible(userDescriptor, id, out member, checkTypeConsistency)) {
                return member;
            }

            // On a cache miss a fresh collection is built and initialised with the single id;
            // GetOnlyOne then returns the member.
            var collection = repository.Factory.CreateSsoRoles(null, true);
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
    protected internal SsoRoles(
        DataObjectBase parent)
        : base(parent) {
    }
    #endregion

    #region Name indexers for unique data property : Name

    /// <summary>
    /// Gets collection member by Name property value
    /// </summary>
    public SsoRole this[string memberName] {
        get {
            // A null name or no match gives null; the repository setting decides whether that is
            // returned or raised as an error.
            SsoRole member = Name(memberName);
            if (member == null && Repository.IndexerThrowsException) {
                // The one exception covers both a missing member and one the user may not see,
                // since the search runs over visible members only.
                throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
            }
            return member;
        }
    }

    /// <summary>
    /// Checks whether there is a member with defined data property value
    /// </summary>
    /// <param name="name">An item's Name property value</param>
    /// <returns>True when item is found; otherwise false</returns>
    public bool ContainsName(string name) {
        // Unlike the indexer, this never throws for a missing name.
        return (Name(name) != null);
    }

    /// <summary>
    /// Searches for the specific object in collection 
    /// </summary>
    ///
    /// <param name="name">An item's Name property value</param>
    /// <param name="item">Required item or null item if not found</param>
    /// <returns>True when item is found; otherwise false</returns>
    public bool TryGet(string name, out SsoRole item) {
        // Unlike the indexer, TryGet never throws; a miss gives false and a null item.
        item = Name(name);
        return (item != null);
    }

    /// <summary>
    /// Searches for the specific object in collection 
    /// </summary>
    ///
    /// <param name="name">An item's Name property value</param>
    /// <returns>Required item or null item if not found</returns>
    public SsoRole TryGet(string name) {
        return Name(name);
    }

    /// <summary>
    /// Internal method that searches for specific item by a unique data property value
    /// </summary>
    /// <param name="membername">Property value that is used as search criteria</param>
    /// <returns>Required member/item</returns>
    private SsoRole Name(string membername) {
        // A null name matches nothing, even a member whose Name is null.
        if (membername == null) {
            return null;
        }

         // A linear scan over the members in this collection, so lookup cost grows with the
         // collection size.
         foreach (var member in this) {
            // Members with a null Name are skipped, so they can never be found by name.
            if (member != null && member.Name != null) {
                // Matching ignores case by upper-casing both sides with the current culture, so
                // "admin" and "ADMIN" find the same role; the first match in enumeration order
                // wins.
                if (member.Name.ToUpper().Equals(membername.ToUpper())) {
                    return member;
                }
            }
        }
        return null;
    }
    #endregion
    #region Type specific methods

    /// <summary>
    /// Gets type of logic object represented by this collection
    /// </summary>
    /// <returns>Type descriptor</returns>
    internal override ObjectDescriptor GetObjectType() {
        return ObjectDescriptors.SsoRole;
    }

    /// <summary>
    /// Actual type specific object instances creation
    /// </summary>
    /// <param name="data">A data</param>
    /// <param name="loadingType">A loading type</param>
    /// <returns>Just created type's instance</returns>
    internal override SsoRole CreateMember(
        ArrayList data,
        DataLoadingType loadingType) {
        // The id is read as text from the id slot of the raw row and parsed.
        var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
        var member = Repository.Factory.CreateSsoRole(id);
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
    public SsoRole Add() {
        // Each call makes a new id, so two calls never share an id.
        return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds new collection member
    /// </summary>
    /// <param name="id">Id of new member</param>
    /// <returns>Just created member or null in case of identity specific types</returns>
    public SsoRole Add(
        ObjectId id) {
        SsoRole member = null;

        if (!IsReadOnly) {
            var newMember = Repository.Factory.CreateSsoRole(id);
            // Nothing here checks the Name against existing members, so Add can create a second
            // role with the same name; lookups then return the first one.
            if (newMember != null && !newMember.IsValid) {
                newMember.InitNewObject();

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
        if (!IsReadOnly && !IsRefreshRequested) {
            // The id slot is cast straight to ObjectId, so the notification must carry a real
            // ObjectId there.
            var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
            var newMember = Repository.Factory.CreateSsoRole(id);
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
    public SsoRolesViewFactory ViewFactory {
        get { return new SsoRolesViewFactory(this); }
    }

    /// <summary>
    /// Internal view factory for collection
    /// </summary>
    public sealed class SsoRolesViewFactory : CollectionViewFactory<SsoRoles, SsoRole> {
        internal SsoRolesViewFactory(SsoRoles collection)
            : base(collection) {
        }
        /// <summary>
        /// Creates a view of the collection that is based on an actual repository contents.
        /// </summary>
        /// <returns>Created view</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when operations is not supported by a collection type.</exception>
        public SsoRoles CreateFilteredView(SelectionFilter filter) {
            ArgumentValidator.IsNotNull("filter", filter);
            // The view is a separate collection, not a subset of this instance's members.
            var view = Collection.Repository.Factory.CreateSsoRoles(null, true);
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
    public SsoRoleBulk CreateBulk() {
        // The bulk is created with -1 and no parent; AddMany binds it to this collection.
        return new SsoRoleBulk(-1, null);
    }
    /// <summary>
    /// Executes an add operation
    /// </summary>
    /// <param name="bulk">Operation that describes a way how to create objects</param>
    /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when operations is not supported by a collection type.</exception>
    public void AddMany(SsoRoleBulk bulk) {
        if (!IsReadOnly) {
            var executor = Repository.BulkFactory.FromBulkCollection<SsoRoleBulk>(bulk);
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
    public IBulkGeneralLoad<SsoRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.PartialWithDistinction, DataReturnType returnType = DataReturnType.Version) {
        return new SsoRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
    }
    
    public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.PartialWithDistinction, DataReturnType returnType = DataReturnType.Version) {
        return new SsoRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
    }
    
    sealed class SsoRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoRoles> {
        private readonly SsoRoles _collection;
        internal SsoRolesBulkLoadFactory(
            BulkLoadType bulkLoadType,
            SsoRoles collection,
            DataLoadingType loadingType,
            DataReturnType returnType)
            : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoRole, collection.SelectionSettings, loadingType, returnType) {
            _collection = collection;
        }
        public override void Load() {
            // false here and true in LoadToCollection is the only difference between loading into
            // this collection and into a fresh one.
            LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoRole.PropertiesOwner, false);
        }
        public SsoRoles LoadToCollection() {
            // The fresh collection has no parent, but the selection settings still come from the
            // source collection.
            var collection = Repository.Factory.CreateSsoRoles(null, true);
            LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoRole.PropertiesOwner, true);
            return collection;
        }
    }
    #endregion
}
}
