/*
 * Defines the collection of AleaRolePermission objects and how its members come into being: looked
 * up by id, built from loaded rows, added by the caller, pushed in by insert notifications, or
 * created and loaded in bulk. Every member goes through the repository factory, and a member is
 * initialised only while it is not yet valid. Members added through this collection take the
 * owning AleaRole as their role when the parent is one. Filtered views and bulk loaders keep a
 * reference to this collection and reuse its repository and selection settings. Read-only
 * collections reject Add and AddMany with an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region Class AleaRolePermissions
    public class AleaRolePermissions : DataCollectionBase<AleaRolePermission>
    {

        #region Static methods

        /// <summary>
        /// Looks in the repository cache first, as seen by the repository user of this
        /// registration. On a miss it queries a detached collection built for just this id. A null
        /// or empty id, or a factory that returns no collection, yields null.
        /// </summary>
        internal static AleaRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                AleaRolePermission aleaRolePermission;
                UserDescriptor ud = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<AleaRolePermission>(ud, id, out aleaRolePermission, checkTypeConsistency)) { return aleaRolePermission; }

                AleaRolePermissions aleaRolePermissions = repository.Factory.CreateAleaRolePermissions(null, true);
                if (aleaRolePermissions != null)
                {
                    // Restricting the new collection to this id means GetOnlyOne returns the
                    // single matching permission.
                    aleaRolePermissions.Init(id);
                    return aleaRolePermissions.GetOnlyOne();
                }
            }
            return null;
        }

        #endregion Static methods

        #region Constructor

        protected internal AleaRolePermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion Constructor
		
        #region Internal methods

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.AleaRolePermission;
        }
		
        /// <summary>
        /// Builds a member from a loaded row, reading the id from the row's id column as text. A
        /// member that is already valid is returned as it is and keeps its current data.
        /// </summary>
        internal override AleaRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            AleaRolePermission member = Repository.Factory.CreateAleaRolePermission(id);
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }
		
		#endregion Internal methods

        #region Public methods

        public AleaRolePermission Add()
        {
            // A fresh id is generated, so each call without an id creates a distinct new member.
            return Add(ObjectId.NewId());
        }
		
        public AleaRolePermission Add(ObjectId id)
        {
            AleaRolePermission newMember = null;

            if (!IsReadOnly)
            {
                AleaRolePermission member = Repository.Factory.CreateAleaRolePermission(id);
                // When the factory returns an object that is already valid, nothing is added and
                // the method returns null instead of a member.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // Only an AleaRole parent is assigned. A collection with no parent or another
                    // parent type leaves AleaRole unset on the new member.
                    if (ParentObject is AleaRole)
                    {
                        member.AleaRole = (AleaRole)ParentObject;
                    }
                    AddMemberToCollection(member);
                    newMember = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
            return newMember;
        }

        /// <summary>
        /// Takes an inserted-object notification into the collection. It is ignored while the
        /// collection is read-only or a refresh is pending.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && (!IsRefreshRequested))
            {
                // Unlike CreateMember, the id here is cast directly from the notification data
                // rather than parsed from text.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                AleaRolePermission member = Repository.Factory.CreateAleaRolePermission(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member);
                }
            }
        }

        #endregion Public methods


        #region View Factory

        public sealed class AleaRolePermissionsViewFactory : CollectionViewFactory<AleaRolePermissions, AleaRolePermission>
        {
            internal AleaRolePermissionsViewFactory(AleaRolePermissions collection) : base(collection)
            {
            }
            /// <summary>
            /// Returns a new collection initialised from this one, with the filter's string form
            /// appended to its custom selection filters. The view is read-only, so Add and AddMany
            /// on it throw CollectionIsReadOnlyException.
            /// </summary>
            public AleaRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                AleaRolePermissions filteredView = this.Collection.Repository.Factory.CreateAleaRolePermissions(null, true);
                if (filteredView != null)
                {
                    filteredView.Init(this.Collection);
                    filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredView.IsReadOnly = true;
                }
                return filteredView;
            }
        }

        /// <summary>
        /// Each access builds a new factory bound to this collection. Nothing is cached.
        /// </summary>
        public AleaRolePermissionsViewFactory ViewFactory { get { return new AleaRolePermissionsViewFactory(this); } }
        #endregion

        #region Bulk operations

        /// <summary>
        /// Creates a bulk operation instance that can by used for creating many new dependent objects at once.
        /// </summary>
        public AleaRolePermissionBulk CreateBulk()
        {
            // The lambda reads ParentObject.Id only when the bulk calls it, not when the bulk is
            // created, so the parent's id at that later moment is the one used.
            return new AleaRolePermissionBulk(1, () => { return this.ParentObject.Id; });
        }
        /// <summary>
        /// Creates list of new dependent objects based on the specified bulk.
        /// </summary>
        public void AddMany(AleaRolePermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk genericBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> newObjects = genericBulk.Execute(GetObjectType());
                // Rows returned by the bulk that do not belong to this collection are dropped;
                // only the rest become members.
                this.CreateMembers(from data in newObjects where BelongsToCollection(data) select data, DataLoadingType.None);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
        }
        /// <summary>
        /// Creates a bulk operation instance that can by used for bulk loading of the dependent objects.
        /// </summary>
        public IBulkGeneralLoad<AleaRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.ExceptNotUnique)
        {
            return new AleaRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        /// <summary>
        /// Creates a bulk operation instance that can by used for bulk loading object of type other than the parent object.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.ExceptNotUnique)
        {
            return new AleaRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        /// <summary>
        /// Serves both general bulk loads and loads for other collections, depending on the
        /// BulkLoadType it was given. It reuses the collection's repository and selection settings.
        /// </summary>
        sealed private class AleaRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AleaRolePermissions>
        {
            private readonly AleaRolePermissions _collection;
            internal AleaRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, AleaRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.AleaRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            public override void Load()
            {
                // Loads the matching rows into the collection this factory was created from.
                this.LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaRolePermission.PropertiesOwner);
            }
            public AleaRolePermissions LoadToCollection()
            {
                // LoadToCollection loads into a fresh detached collection instead, leaving the
                // originating collection unchanged.
                AleaRolePermissions collection = this.Repository.Factory.CreateAleaRolePermissions(null, true);
                this.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaRolePermission.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion
    }
    #endregion Class AleaRolePermissions

}
