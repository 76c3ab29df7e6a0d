using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of user permission records. The parent can be any object; only a ModelingModel
    /// parent is copied onto new members.
    /// </summary>
    public class ModelingModelUserPermissions : DataCollectionBase<ModelingModelUserPermission>
    {
        internal static ModelingModelUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // Same lookup order as ModelingModels.GetOrSelect: a visible cached object first, then
            // a select by id, and null for an empty id.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelingModelUserPermission instance;
                if (repository.Cache.GetObjectIfVisible(RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id), id, out instance, checkTypeConsistency))
                    return instance;

                var modelingModelUserPermissions = repository.Factory.CreateModelingModelUserPermissions(null, true);
                if (modelingModelUserPermissions != null)
                {
                    modelingModelUserPermissions.Init(id);
                    return modelingModelUserPermissions.GetOnlyOne();
                }
            }
            return null;
        }


        /// <summary>
        /// Only internal constructor.
        /// </summary>
        protected internal ModelingModelUserPermissions(DataObjectBase parent)
            : base(parent)
        {

        }


        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ModelingModelUserPermission;
        }


        internal override ModelingModelUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ModelingModelUserPermission member = Repository.Factory.CreateModelingModelUserPermission(id);

            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);

            return member;
        }


        /// <summary>
        /// Creates single instance of <see cref="ModelingModelUserPermission" /> attached to this collection.
        /// The instance is automatically initialized with unique new identifier.
        /// </summary>
        ///
        /// <returns>
        /// The object of type <see cref="ModelingModelUserPermission" />.
        /// </returns>
        ///
        /// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
        ///     Occurs when collection is read-only.
        /// </exception>
        public ModelingModelUserPermission Add()
        {
            // A fresh identifier on each call.
            return Add(ObjectId.NewId());
        }


        /// <summary>
        /// Creates single instance of <see cref="ModelingModelUserPermission" /> attached to this collection.
        /// </summary>
        ///
        /// <param name="id">
        /// The ID of object that will be used as identifier for new object.
        /// </param>
        ///
        /// <returns>
        /// The object of type <see cref="ModelingModelUserPermission" />.
        /// </returns>
        ///
        /// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
        ///     Occurs when collection is read-only.
        /// </exception>
        public ModelingModelUserPermission Add(ObjectId id)
        {
            // Stays null when the factory returns nothing or an already valid instance.
            ModelingModelUserPermission insertedMember = null;
            if (!IsReadOnly)
            {

                var member = Repository.Factory.CreateModelingModelUserPermission(id);

                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // With any other parent type, the model link stays unset and the ModelingModel
                    // getter will throw until it is assigned.
                    if (ParentObject is ModelingModel)
                        member.ModelingModel = (ModelingModel)ParentObject;
                    AddMemberToCollection(member, true);
                    insertedMember = member;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return insertedMember;
        }


        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Ignored on read-only views and while a refresh is pending.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ModelingModelUserPermission child = Repository.Factory.CreateModelingModelUserPermission(id);

                if (child != null && !child.IsValid)
                {
                    child.InitObjectData(notification);
                    AddMemberToCollection(child, true);
                }
            }
        }


        /// <summary>
        /// Returns factory object that simplifies work with different views of this collection.
        /// </summary>
        ///
        /// <returns>
        /// The factory object owned and maintained by this collection instance.
        /// </returns>
        public ModelingModelUserPermissionsViewFactory ViewFactory
        {
            get { return new ModelingModelUserPermissionsViewFactory(this); }
        }


        /// <summary>
        /// Creates a Bulk object for creation of multiple objects of specified input.
        /// </summary>
        ///
        /// <returns>
        /// The bulk object.
        /// </returns>
        public ModelingModelUserPermissionBulk CreateBulk()
        {
            return new ModelingModelUserPermissionBulk(1, () =>
            {
                // Evaluated when the bulk runs, so ParentObject must be set by then.
                return ParentObject.Id;
            });
        }


        /// <summary>
        /// Creates collection of new instances of objects in this collection. Created objects are in default
        /// condition without any modifications.
        /// </summary>
        ///
        /// <param name="bulk">
        /// The Bulk object that specified all required data.
        /// </param>
        public void AddMany(ModelingModelUserPermissionBulk bulk)
        {

            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = generalBulk.Execute(GetObjectType());

                // Created rows that do not belong to this collection are not added as members.
                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.Full);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }


        /// <summary>
        /// Returns bulk loading factory
        /// </summary>
        ///
        /// <param name="loadingType">
        ///     Kind of object loading, i.e. how much data will be loaded from the repository.
        /// </param>
        /// <param name="returnType">
        ///     Kind of returned data type.
        /// </param>
        ///
        /// <returns>
        ///     The instance of <see cref="IBulkGeneralLoad{ModelingModelUserPermissions}"/> with defined property.
        /// </returns>
        public IBulkGeneralLoad<ModelingModelUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full,
                                                               DataReturnType returnType = DataReturnType.NewCollection)
        {
            return new ModelingModelUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Returns bulk loading factory
        /// </summary>
        ///
        /// <param name="loadingType">
        ///     Kind of object loading, i.e. how much data will be loaded from the repository.
        /// </param>
        /// <param name="returnType">
        ///     Kind of returned data type.
        /// </param>
        ///
        /// <returns>
        ///     The instance of <see cref="IBulkCollectionLoad"/> with defined property.
        /// </returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full,
                                                                  DataReturnType returnType = DataReturnType.NewCollection)
        {
            return new ModelingModelUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }


        /// <summary>
        /// This class provides different view of ModelingModelUserPermission collections.
        /// </summary>
        public sealed class ModelingModelUserPermissionsViewFactory : CollectionViewFactory<ModelingModelUserPermissions, ModelingModelUserPermission>
        {
            internal ModelingModelUserPermissionsViewFactory(ModelingModelUserPermissions collection)
                : base(collection)
            {

            }

            /// <summary>
            /// Creates a filtered view on this collection containing only those objects that matches specified filter.
            /// </summary>
            ///
            /// <param name="filter">
            /// The filter specification.
            /// </param>
            ///
            /// <returns>
            /// The filtered view of collection.
            /// </returns>
            public ModelingModelUserPermissions CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                var collection = Collection.Repository.Factory.CreateModelingModelUserPermissions(null, true);

                if (collection != null)
                {
                    collection.Init(Collection);
                    // The filter is stored as text in the copied selection settings.
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views reject additions.
                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }


        private sealed class ModelingModelUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ModelingModelUserPermissions>
        {
            private readonly ModelingModelUserPermissions _collection;


            internal ModelingModelUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType,
                                                  ModelingModelUserPermissions collection,
                                                  DataLoadingType loadingType,
                                                  DataReturnType returnType)
                : base(bulkLoadType,
                       collection.Repository,
                       ObjectDescriptors.ModelingModelUserPermission,
                       collection.SelectionSettings,
                       loadingType,
                       returnType)
            {
                _collection = collection;
            }


            public override void Load()
            {
                // Fills the owning collection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess,
                             ObjectDescriptors.ModelingModelUserPermission.PropertiesOwner,
                             false);
            }


            public ModelingModelUserPermissions LoadToCollection()
            {
                // Loads into a new parentless collection and leaves the owner untouched.
                var collection = Repository.Factory.CreateModelingModelUserPermissions(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess,
                             ObjectDescriptors.ModelingModelUserPermission.PropertiesOwner,
                             true);
                return collection;
            }
        }
    }
}
