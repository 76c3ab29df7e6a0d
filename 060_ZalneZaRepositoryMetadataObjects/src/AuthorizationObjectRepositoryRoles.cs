#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts;

#endregion
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of <see cref="AuthorizationObjectRepositoryRole"/> objects in the repository
    /// </summary>
    public class AuthorizationObjectRepositoryRoles : DataCollectionBase<AuthorizationObjectRepositoryRole>
    {
        #region Declarations, Constructor

        /// <summary>
        /// Returns null for a null or empty id; a cached object visible to the current repository
        /// user is preferred over a load from the repository.
        /// </summary>
        internal static AuthorizationObjectRepositoryRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) 
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                AuthorizationObjectRepositoryRole l_obj;

                UserDescriptor l_user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<AuthorizationObjectRepositoryRole>(l_user, id, out l_obj, checkTypeConsistency))
                {
                    return l_obj;
                }

                AuthorizationObjectRepositoryRoles l_coll = repository.Factory.CreateAuthorizationObjectRepositoryRoles(null, true);
                if (l_coll != null)
                {
                    l_coll.Init(id);
                    return l_coll.GetOnlyOne();
                }

            }

            return null;
        }


        /// <summary>
        /// Protected constructor of AuthorizationObjectRepositoryRoles.
        /// Do not use this constructor.
        /// </summary>
        protected internal AuthorizationObjectRepositoryRoles(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion





        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.AuthorizationObjectRepositoryRole;
        }

        internal override AuthorizationObjectRepositoryRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id comes from the row's id column; an already valid cached object is returned
            // without reinitialisation.
            ObjectId l_oid = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            AuthorizationObjectRepositoryRole l_member =  Repository.Factory.CreateAuthorizationObjectRepositoryRole(l_oid);
            if (l_member != null)
            {             
                if (!l_member.IsValid)
                {
                    l_member.InitObjectData(data, loadingType);
                }
            }
            return l_member;
        }

        #region Adding new object(s)

        /// <summary>
        /// Adds a new <see cref="AuthorizationObjectRepositoryRole"/> object. Id will be generated automatically by the system.
        /// </summary>
        /// <returns>Newly created <see cref="AuthorizationObjectRepositoryRole"/> object</returns>
        public AuthorizationObjectRepositoryRole Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new <see cref="AuthorizationObjectRepositoryRole"/> object with specified id.
        /// </summary>
        /// <param name="id">A value that will be used as an identification of new object.</param>
        /// <returns>Newly created <see cref="AuthorizationObjectRepositoryRole"/> object</returns>
        public AuthorizationObjectRepositoryRole Add(ObjectId id)
        {
            AuthorizationObjectRepositoryRole l_object = null;

            if (!IsReadOnly)
            {
                AuthorizationObjectRepositoryRole l_newObject = Repository.Factory.CreateAuthorizationObjectRepositoryRole(id);
                if (l_newObject != null && !l_newObject.IsValid)
                {
                    l_newObject.InitNewObject();
                    // Inside a role's collection, a new assignment is linked to that role; in a
                    // top-level collection the role is left unset.
                    if (ParentObject is RepositoryRole)
                    {
                        l_newObject.RepositoryRole = (RepositoryRole)ParentObject;
                    }
                    AddMemberToCollection(l_newObject, true);
                    l_object = l_newObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return l_object;
        }


        #endregion

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {

            // Read-only views and collections waiting for a refresh ignore inserted-object
            // notifications.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId l_oid = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                AuthorizationObjectRepositoryRole l_object = Repository.Factory.CreateAuthorizationObjectRepositoryRole(l_oid);
                if (l_object != null && !l_object.IsValid)
                {
                    l_object.InitObjectData(notification);
                    AddMemberToCollection(l_object, true);
                }
            }
        }

        #region View factory

        public AuthorizationObjectRepositoryRolesViewFactory ViewFactory
        {
            get
            {
                return new AuthorizationObjectRepositoryRolesViewFactory(this);
            }
        }

        public sealed class AuthorizationObjectRepositoryRolesViewFactory : CollectionViewFactory<AuthorizationObjectRepositoryRoles, AuthorizationObjectRepositoryRole>
        {
            internal AuthorizationObjectRepositoryRolesViewFactory(AuthorizationObjectRepositoryRoles collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates new filtered view of the <see cref="AuthorizationObjectRepositoryRole"/> objects collection. This filtered view contains only objects which satisfy the given filter.
            /// </summary>
            /// <param name="filter">The object that encapsulates the filtering rules.</param>
            /// <returns>A collection with the filtered <see cref="AuthorizationObjectRepositoryRole"/> objects.</returns>
            public AuthorizationObjectRepositoryRoles CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // The filtered view is a new read-only top-level collection; the filter is added
                // to its selection settings as text.
                AuthorizationObjectRepositoryRoles l_collection = Collection.Repository.Factory.CreateAuthorizationObjectRepositoryRoles(null, true);

                if (l_collection != null)
                {
                    l_collection.Init(Collection);
                    l_collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    l_collection.IsReadOnly = true;
                }

                return l_collection;
            }
        }

        #endregion

        public AuthorizationObjectRepositoryRoleBulk CreateBulk()
        {
            // The bulk is tied to the parent's id, read when the delegate is invoked, so the
            // collection must have a parent object.
            return new AuthorizationObjectRepositoryRoleBulk(1, () => { return ParentObject.Id; });
        }

        /// <summary>
        /// Executes given bulk and adds loaded objects to this collection.
        /// </summary>
        public void AddMany(AuthorizationObjectRepositoryRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk l_data = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> l_results = l_data.Execute(GetObjectType());
                // Only result rows that belong to this collection become members; they are loaded
                // with ids only.
                CreateMembers(l_results.Where(BelongsToCollection), DataLoadingType.IdOnly);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #region Bulk loading
        /// <summary>
        /// Returns bulk load of objects of the same class as is this collection and adds objects given by the bulk load to this collection.
        /// </summary>
        public IBulkGeneralLoad<AuthorizationObjectRepositoryRoles> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.IdOnly, DataReturnType returnType = DataReturnType.Identifier)
        {
            return new AuthorizationObjectRepositoryRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        ///  Returns bulk load of AUTHORIZATIONOBJECTREPOSITORYROLE object related to object of the same class as is this collection (prescribes collection of such objects to be loaded) and adds objects given by the bulk load to this collection.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.IdOnly, DataReturnType returnType = DataReturnType.Identifier)
        {
            return new AuthorizationObjectRepositoryRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

                /// <summary>
        /// Represents class for loading bulk of object of type <see cref="AuthorizationObjectRepositoryRoles"/>
        /// </summary>
        private sealed class AuthorizationObjectRepositoryRolesBulkLoadFactory
          : BulkLoadFactory, IBulkGeneralLoad<AuthorizationObjectRepositoryRoles>
        {
            private readonly AuthorizationObjectRepositoryRoles _collection;

            /// <summary>
            /// Initializes a new instance of <see cref="AuthorizationObjectRepositoryRolesBulkLoadFactory"/> class
            /// </summary>
            internal AuthorizationObjectRepositoryRolesBulkLoadFactory(BulkLoadType bulkLoadType,AuthorizationObjectRepositoryRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                :base(bulkLoadType, collection.Repository, ObjectDescriptors.AuthorizationObjectRepositoryRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <inheritdoc />
            public override void Load()
            {
                // Load fills this collection itself, while LoadToCollection fills a new top-level
                // collection with addToParent set.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AuthorizationObjectRepositoryRole.PropertiesOwner, false);
            }

            /// <summary>
            /// Returns new collection of <see cref="AuthorizationObjectRepositoryRoles"/> objects.
            /// </summary>
            /// <returns>Collection of objects which were loaded</returns>
            public AuthorizationObjectRepositoryRoles LoadToCollection()
            {
                var collection = Repository.Factory.CreateAuthorizationObjectRepositoryRoles(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.AuthorizationObjectRepositoryRole.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion
    }
}
