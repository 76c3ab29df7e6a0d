/*
 * This collection holds ModelRoleAuthorizationObject instances. GetOrSelect resolves a single
 * object by id, first from the cache and otherwise through a new selection restricted to that id.
 * Add creates a new object through the factory, initializes it as new, links it to the parent
 * ModelRole when there is one, and adds it. OnObjectAdded does the same for objects reported by
 * insert notifications. The view factory builds read-only copies of the collection with an extra
 * custom filter.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.ContentPackages;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.View;
    using System;
    using System.Collections;
    using System.Linq;

    public class ModelRoleAuthorizationObjects : DataCollectionBase<ModelRoleAuthorizationObject>
    {
        #region Public members

        /// <summary>
        /// Gets object identified by id from database.
        /// </summary>
        /// <param name="repository">The repository from where the object is returned.</param>
        /// <param name="id">The id of the object to return.</param>
        /// <param name="checkTypeConsistency">Specifies if a type consistency should be checked.</param>
        /// <returns>The requested object or null, if no object is found.</returns>
        internal static ModelRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelRoleAuthorizationObject obj;
                // The repository user comes from the registration id, and the cache only returns
                // the object if it is visible to that user. checkTypeConsistency is passed through
                // unchanged.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ModelRoleAuthorizationObject>(user, id, out obj, checkTypeConsistency))
                {
                    return obj;
                }
                else
                {
                    // On a cache miss, a selection with no parent is created (second argument
                    // true) and restricted to the one id, and its single result is returned. If
                    // the factory returns null, the method falls through to null.
                    ModelRoleAuthorizationObjects selection = repository.Factory.CreateModelRoleAuthorizationObjects(null, true);
                    if (selection != null)
                    {
                        selection.Init(id);
                        return selection.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        #endregion

        #region Internal members

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelRoleAuthorizationObjects"/> class.
        /// </summary>
        protected internal ModelRoleAuthorizationObjects(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <inheritdoc/>
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get
            {
                return ModelRoleAuthorizationObject.ObjectType;
            }
        }

        /// <inheritdoc/>
        internal override ModelRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the IdProperty slot through ToString. If the factory returns an
            // instance that is already valid, its data is not overwritten and that existing
            // instance is returned as it is.
            ObjectId objectId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelRoleAuthorizationObject result = this.Repository.Factory.CreateModelRoleAuthorizationObject(objectId);
            if (result != null && !result.IsValid)
            {
                result.InitObjectData(data, loadingType);
            }
            return result;
        }

        /// <summary>
        /// Adds a new instance of ModelRoleAuthorizationObject
        /// </summary>
        /// <returns>The added instance.</returns>
        /// <exception cref="CollectionIsReadOnlyException">The collection is set to read-only.</exception>
        public ModelRoleAuthorizationObject Add()
        {
            // A fresh id is generated, so each call adds a distinct object.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new instance of ModelRoleAuthorizationObject
        /// </summary>
        /// <param name="id">The id to assign to the object.</param>
        /// <returns>The added instance.</returns>
        /// <exception cref="CollectionIsReadOnlyException">The collection is set to read-only.</exception>
        public ModelRoleAuthorizationObject Add(ObjectId id)
        {
            ModelRoleAuthorizationObject result = null;
            // A read-only collection throws. If the factory returns null or an already valid
            // object, nothing is added and null is returned.
            if (!IsReadOnly)
            {
                ModelRoleAuthorizationObject objectToAdd = this.Repository.Factory.CreateModelRoleAuthorizationObject(id);
                if (objectToAdd != null && !objectToAdd.IsValid)
                {
                    objectToAdd.InitNewObject();

                    // The ModelRole setter writes IDRole and calls OnObjectParentChanged. In a
                    // selection whose parent is not a ModelRole, IDRole is left unset.
                    if (ParentObject is ModelRole)
                    {
                        objectToAdd.ModelRole = ParentObject as ModelRole;
                    }
                    AddMemberToCollection(objectToAdd, true);
                    result = objectToAdd;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.ContentTypeDescriptor);
            }
            return result;
        }

        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only collections and collections awaiting a refresh ignore the notification.
            // The id is cast directly from the notification data, not parsed as in CreateMember.
            // An instance that is already valid is not added again.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ModelRoleAuthorizationObject objectToAdd = Repository.Factory.CreateModelRoleAuthorizationObject(id);
                if (objectToAdd != null && !objectToAdd.IsValid)
                {
                    objectToAdd.InitObjectData(notification);
                    AddMemberToCollection(objectToAdd, true);
                }
            }
        }


        #endregion

        #region ViewsFactory
        
        /// <summary>
        /// Each read returns a new factory that wraps this collection.
        /// </summary>
        public ModelRoleAuthorizationObjectsViewFactory ViewFactory
        {
            get
            {
                return new ModelRoleAuthorizationObjectsViewFactory(this);
            }
        }
        
        
        public sealed class ModelRoleAuthorizationObjectsViewFactory : CollectionViewFactory<ModelRoleAuthorizationObjects, ModelRoleAuthorizationObject>
        {
            internal ModelRoleAuthorizationObjectsViewFactory(ModelRoleAuthorizationObjects collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a new ModelRoleAuthorizationObjects
            /// </summary>
            /// <param name="filter">The filter to apply.</param>
            /// <returns>The created ModelRoleAuthorizationObjects.</returns>
            public ModelRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected. The new selection is initialized from this
                // collection, and then the filter's string form is added as a custom filter.
                // Marking it read-only makes Add throw CollectionIsReadOnlyException and makes
                // OnObjectAdded ignore notifications for it.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                ModelRoleAuthorizationObjects selection = Collection.Repository.Factory.CreateModelRoleAuthorizationObjects(null, true);
                if (selection != null)
                {
                    selection.Init(Collection);
                    selection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    selection.IsReadOnly = true;
                }
                return selection;
            }
        }
        
        #endregion
    }
}
