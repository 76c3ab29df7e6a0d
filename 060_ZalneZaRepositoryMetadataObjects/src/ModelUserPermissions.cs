using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of model user permissions
    /// </summary>
    public class ModelUserPermissions : DataCollectionBase<ModelUserPermission>
    {
        /// <summary>
        ///     Method used for lazy properties initialization.
        ///     Checks weather this object is object visible by current user
        ///     and initializes only one object of this type with given id
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <param name="id">Id of an object</param>
        /// <param name="checkTypeConsistency">check type consistency including of the derived types</param>
        /// <returns>ModelUserPermission class value</returns>
        internal static ModelUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // An empty or null id yields null without touching cache or database.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelUserPermission objectValue;
                UserDescriptor currentUser =
                    RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached, visible permission is returned without a query.
                if (repository.Cache.GetObjectIfVisible(currentUser, id, out objectValue, checkTypeConsistency))
                {
                    return objectValue;
                }
                // On a cache miss a collection limited to this id is loaded; null if the factory
                // returns none.
                ModelUserPermissions collection = repository.Factory.CreateModelUserPermissions();
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        protected internal ModelUserPermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Implementation of abstract members in DataCollectionBase

        /// <summary>
        ///     Content type descriptor
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelUserPermission.ObjectType; }
        }

        /// <summary>
        ///     Method used by InitData(List of ArrayLists) to create actual collection member - ObjectDataBase instance.
        /// </summary>
        /// <param name="data">Data value</param>
        /// <param name="loadingType">Initial data</param>
        /// <returns>ObjectDataBase</returns>
        internal override ModelUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The row id is rebuilt from its text form.
            var objectId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            var model = Repository.Factory.CreateModelUserPermission(objectId);

            // Only a fresh, not yet valid instance is filled from the row.
            if (model != null && !model.IsValid)
            {
                model.InitObjectData(data, loadingType);
            }
            return model;
        }

        #endregion
        /// <summary>
        ///     New ObjectData member to current collection
        /// </summary>
        public ModelUserPermission Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        ///     New ObjectData member to current collection (client id of persistent id)
        /// </summary>
        /// <param name="id">Custom Id of the new user permissions</param>
        public ModelUserPermission Add(ObjectId id)
        {
            ModelUserPermission result = null;
            // Read-only collections, such as filtered views, throw on Add.
            if (!IsReadOnly)
            {
                // check that model object does not exist yet
                ModelUserPermission orphan = Repository.Factory.CreateModelUserPermission(id);

                // if orphan is not valid due to insert will be allowed, common objects preferred to avoid this limitation.
                if (orphan != null && !orphan.IsValid)
                {
                    // new object is appended to the parent collection. During save parent collection is handled.
                    orphan.InitNewObject();

                    // Only a model parent is linked here; under any other parent the model link
                    // stays empty until it is set.
                    if (ParentObject is Model)
                    {
                        // Going through the Model setter also updates the parent link.
                        orphan.Model = (Model) ParentObject;
                    }
                    
                    AddMemberToCollection(orphan);
                    result = orphan;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return result;
        }

        /// <summary>
        /// Method called when new insert notification is triggered
        /// </summary>
        /// <param name="notification">Object inserted notification value</param>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are skipped while a refresh is pending, as the reload covers them.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                var orphan = Repository.Factory.CreateModelUserPermission(id);
                // An already valid instance is not added again, so repeated notifications add no
                // duplicates.
                if (orphan != null && !orphan.IsValid)
                {
                    orphan.InitObjectData(notification);
                    AddMemberToCollection(orphan);
                }
            }
        }

        #region"View Factories"

        /// <summary>
        ///     Gets the view factory of this collection
        /// </summary>
        public ModelUserPermissionsViewFactory ViewFactory
        {
            get { return new ModelUserPermissionsViewFactory(this); }
        }

        /// <summary>
        ///     ModelUserPermissionsViewFactory Class
        /// </summary>
        public sealed class ModelUserPermissionsViewFactory : CollectionViewFactory<ModelUserPermissions, ModelUserPermission>
        {
            #region"Constructors"

            internal ModelUserPermissionsViewFactory(ModelUserPermissions collection) : base(collection)
            {
            }

            #endregion

            #region"Create Filtered View Methods"

            /// <summary>
            ///     Method called by CreateFilteredView to Create ModelUserPermissions as per CreateFilteredView
            /// </summary>
            /// <param name="filter">Sql filter</param>
            /// <returns>ModelUserPermissions</returns>
            public ModelUserPermissions CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ModelUserPermissions models = Collection.Repository.Factory.CreateModelUserPermissions();
                if (models != null)
                {
                    // The view copies this collection's selection, adds the filter text and is
                    // read-only.
                    models.Init(Collection);
                    models.SelectionSettings.CustomFilters.Add(filter.ToString());
                    models.IsReadOnly = true;
                }
                return models;
            }

            #endregion
        }
        #endregion
        
    }
}
