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

using PostSharp.Aspects;

#endregion
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of <see cref="AuthorizationObject"/> objects in the repository
    /// </summary>
    public class AuthorizationObjects : DataCollectionBase<AuthorizationObject>
    {
        #region Declarations, Constructor

        /// <summary>
        /// Returns null for a null or empty id; a visible cached object is returned before any load
        /// is attempted.
        /// </summary>
        internal static AuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) 
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                AuthorizationObject l_obj;

                UserDescriptor l_user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<AuthorizationObject>(l_user, id, out l_obj, checkTypeConsistency))
                {
                    return l_obj;
                }

                AuthorizationObjects l_coll = repository.Factory.CreateAuthorizationObjects(null, true);
                if (l_coll != null)
                {
                    l_coll.Init(id);
                    return l_coll.GetOnlyOne();
                }

            }

            return null;
        }


        /// <summary>
        /// Protected constructor of AuthorizationObjects.
        /// Do not use this constructor.
        /// </summary>
        protected internal AuthorizationObjects(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Data Access Properties

        public AuthorizationObject this[String memberName]
        {
            get
            {
                AuthorizationObject l_object = Name(memberName);

                if (l_object == null && Repository.IndexerThrowsException)
                {
                   throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(),GetObjectType(),memberName);
                }

                return l_object;
            }
        }

        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        public bool TryGet(string name, out AuthorizationObject item)
        {
            item = Name(name);
            return (item != null);
        }

        public AuthorizationObject TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Matching ignores case; among objects with the same name an active one is preferred,
        /// otherwise the first inactive match is kept.
        /// </summary>
        private AuthorizationObject Name(string membername)
        {
                  if (membername == null)
                  {
                      return null;
                  }

            AuthorizationObject l_found = null;
            foreach(var l_object in this)
                    {
                        if (l_object != null && l_object.Name != null && l_object.Name.ToUpper().Equals(membername.ToUpper()))
                        {
                          if(l_found == null || l_object.Active == true)
                            {
                                l_found = l_object;
                            }
                                                // Stops at the first active match; if none is
                                                // active, the scan runs to the end and returns the
                                                // first match.
                                                if(l_found.Active == true){ break; }

                        }
    }
                return l_found;
                }

        #endregion


    


        #region Generated





        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.AuthorizationObject;
        }

        internal override AuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The row's id column gives the identity; an object that is already valid is not
            // reinitialised.
            ObjectId l_oid = new ObjectId(data[(int)ObjectProperties.IdProperty.Index].ToString());
            AuthorizationObject l_member =  Repository.Factory.CreateAuthorizationObject(l_oid);
            if (l_member != null)
            {             
                if (!l_member.IsValid)
                {
                    l_member.InitObjectData(data, loadingType);
                }
            }
            return l_member;
        }


        #endregion
        #region Adding new object(s)

        /// <summary>
        /// Adds a new <see cref="AuthorizationObject"/> object. Id will be generated automatically by the system.
        /// </summary>
        /// <returns>Newly created <see cref="AuthorizationObject"/> object</returns>
        public AuthorizationObject Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new <see cref="AuthorizationObject"/> object with specified id.
        /// </summary>
        /// <param name="id">A value that will be used as an identification of new object.</param>
        /// <returns>Newly created <see cref="AuthorizationObject"/> object</returns>
        public AuthorizationObject Add(ObjectId id)
        {
            AuthorizationObject l_object = null;

            if (!IsReadOnly)
            {
                AuthorizationObject l_newObject = Repository.Factory.CreateAuthorizationObject(id);
                if (l_newObject != null && !l_newObject.IsValid)
                {
                    l_newObject.InitNewObject();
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

            // Notified inserts are skipped by read-only views and while a refresh is requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId l_oid = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                AuthorizationObject l_object = Repository.Factory.CreateAuthorizationObject(l_oid);
                if (l_object != null && !l_object.IsValid)
                {
                    l_object.InitObjectData(notification);
                    AddMemberToCollection(l_object, true);
                }
            }
        }

        #region View factory

        public AuthorizationObjectsViewFactory ViewFactory
        {
            get
            {
                return new AuthorizationObjectsViewFactory(this);
            }
        }

        public sealed class AuthorizationObjectsViewFactory : CollectionViewFactory<AuthorizationObjects, AuthorizationObject>
        {
            internal AuthorizationObjectsViewFactory(AuthorizationObjects collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates new filtered view of the <see cref="AuthorizationObject"/> objects collection. This filtered view contains only objects which satisfy the given filter.
            /// </summary>
            /// <param name="filter">The object that encapsulates the filtering rules.</param>
            /// <returns>A collection with the filtered <see cref="AuthorizationObject"/> objects.</returns>
            public AuthorizationObjects CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // Builds a read-only top-level collection seeded from this one, with the filter
                // stored as text.
                AuthorizationObjects l_collection = Collection.Repository.Factory.CreateAuthorizationObjects(null, true);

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

        public AuthorizationObjectBulk CreateBulk()
        {
            // Unlike the role bulk, this bulk is given no parent id provider.
            return new AuthorizationObjectBulk(-1, null);
        }

        /// <summary>
        /// Executes given bulk and adds loaded objects to this collection.
        /// </summary>
        public void AddMany(AuthorizationObjectBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk l_data = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> l_results = l_data.Execute(GetObjectType());
                // Rows outside this collection are dropped before members are created with ids
                // only.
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
        public IBulkGeneralLoad<AuthorizationObjects> CreateBulkLoad( DataLoadingType loadingType = DataLoadingType.IdOnly, DataReturnType returnType = DataReturnType.Identifier)
        {
            return new AuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        ///  Returns bulk load of AUTHORIZATIONOBJECT object related to object of the same class as is this collection (prescribes collection of such objects to be loaded) and adds objects given by the bulk load to this collection.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.IdOnly, DataReturnType returnType = DataReturnType.Identifier)
        {
            return new AuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

                /// <summary>
        /// Represents class for loading bulk of object of type <see cref="AuthorizationObjects"/>
        /// </summary>
        private sealed class AuthorizationObjectsBulkLoadFactory
          : BulkLoadFactory, IBulkGeneralLoad<AuthorizationObjects>
        {
            private readonly AuthorizationObjects _collection;

            /// <summary>
            /// Initializes a new instance of <see cref="AuthorizationObjectsBulkLoadFactory"/> class
            /// </summary>
            internal AuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType,AuthorizationObjects collection, DataLoadingType loadingType, DataReturnType returnType)
                :base(bulkLoadType, collection.Repository, ObjectDescriptors.AuthorizationObject, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <inheritdoc />
            public override void Load()
            {
                // Fills this collection, whereas LoadToCollection loads into a new top-level
                // collection with addToParent set.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AuthorizationObject.PropertiesOwner, false);
            }

            /// <summary>
            /// Returns new collection of <see cref="AuthorizationObjects"/> objects.
            /// </summary>
            /// <returns>Collection of objects which were loaded</returns>
            public AuthorizationObjects LoadToCollection()
            {
                var collection = Repository.Factory.CreateAuthorizationObjects(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.AuthorizationObject.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion
    }
}
