using System.Collections;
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
    /// Represents a collection of <see cref="ModelReplicationItemParameter">ModelReplicationItemParameters</see>.
    /// </summary>
    /// <remarks>When a <see cref="ModelReplicationItemParameters">ModelReplicationItemParameters</see> collection is found in the <see cref="CacheManager"/>, 
    /// the cached instance of this object is returned instead of a new instance.</remarks>
    public class ModelReplicationItemParameters : DataCollectionBase<ModelReplicationItemParameter>
    {
        /// <summary>
        /// Resolves one parameter by id, trying the cache first and then a selection scoped to that
        /// single id. It returns null when the id is null or empty, or when the factory yields no
        /// collection.
        /// </summary>
        internal static ModelReplicationItemParameter GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelReplicationItemParameter cachedObject;
                UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object is used only if it is visible to the repository user of this
                // registration. The type check is passed through unchanged.
                if (repository.Cache.GetObjectIfVisible<ModelReplicationItemParameter>(repositoryUser, id, out cachedObject, checkTypeConsistency))
                    return  cachedObject;

                // On a cache miss, a throwaway collection is built and narrowed to the one id.
                var otherCachedObject = repository.Factory.CreateModelReplicationItemParameters();
                if (otherCachedObject != null)
                {
                    otherCachedObject.Init(id);
                    // Init(id) limits the selection to this id, so GetOnlyOne yields that member,
                    // or nothing if it does not exist.
                    return otherCachedObject.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Initialize a new <see cref="ModelReplicationItemParameters"/>.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        protected internal ModelReplicationItemParameters(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Internal Methods

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelReplicationItemParameter.ObjectType; }
        }

        /// <summary>
        /// Builds a member from one raw data row, reading the id from the IdProperty slot as a
        /// string.
        /// </summary>
        internal override ModelReplicationItemParameter CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var memberId = new ObjectId(data[IdProperty.Index].ToString());

            var modelReplicationItemParameter = Repository.Factory.CreateModelReplicationItemParameter(memberId);

            // Only an instance that is not yet valid receives the row. An instance the factory
            // hands back already valid is returned as it is, so its loaded state is not
            // overwritten.
            if (modelReplicationItemParameter != null && !modelReplicationItemParameter.IsValid)
                modelReplicationItemParameter.InitObjectData(data, loadingType);

            return modelReplicationItemParameter;
         }

        /// <summary>
        /// Adds a member announced by an insert notification. Read-only views and collections
        /// waiting for a refresh ignore it, since their contents come from their own selection.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var memberId = (ObjectId)notification.Data[IdProperty.Index];

                var modelReplicationItemParameter = Repository.Factory.CreateModelReplicationItemParameter(memberId);

                // An already valid instance is skipped, so the same object is not added twice.
                if (modelReplicationItemParameter != null && !modelReplicationItemParameter.IsValid)
                {
                    modelReplicationItemParameter.InitObjectData(notification);
                    AddMemberToCollection(modelReplicationItemParameter, true);
                }
            }
        }


        #endregion Internal Methods

        #region Public Properties

        #region Factory

        /// <summary> 
        /// Add a new <see cref="ModelReplicationItemParameter"/> to the current collection. 
        /// </summary> 
        /// <returns>The <see cref="ModelReplicationItemParameter"/> that is created.</returns> 
        /// <exception cref="CollectionIsReadOnlyException">Adding a new <see cref="ModelReplicationItemParameter"/> is not allowed when the <see cref="ModelReplicationItemParameters"/> collection is readonly.</exception> 
        public ModelReplicationItemParameter Add()
        {
            // A fresh id is generated on every call.
            return Add(ObjectId.NewId());
        }

        /// <summary> 
        /// Add a new <see cref="ModelReplicationItemParameter"/> to the current collection. 
        /// </summary> 
        /// <param name="id">The identifier.</param> 
        /// <returns>The <see cref="ModelReplicationItemParameter"/> that is created.</returns>
        /// <exception cref="CollectionIsReadOnlyException">Adding a new <see cref="ModelReplicationItemParameter"/> is not allowed when the <see cref="ModelReplicationItemParameters"/> collection is readonly.</exception>
        public ModelReplicationItemParameter Add(ObjectId id)
        {
            ModelReplicationItemParameter item = null;

            // Checked before the factory is called, so nothing is created for a read-only
            // collection.
            if (IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);

            var newItem = Repository.Factory.CreateModelReplicationItemParameter(id);

            // Add returns null when the factory gives null or an object that is already valid for
            // this id.
            if (newItem != null && !newItem.IsValid)
            {
                newItem.InitNewObject();

                // set required parent so the object is correctly initalized in the collection.
                newItem.IDReplicationItem = ParentObject.Id;

                // The parent id is assigned before the member is added, so membership checks see
                // the owning item.
                AddMemberToCollection(newItem, true);
                item = newItem;
            }

            return item;
        }

        #endregion Factory

        #region ViewFactory

        /// <summary>
        /// Gets the view factory.
        /// </summary>
        public ModelReplicationItemParametersViewFactory ViewFactory
        {
            get { return new ModelReplicationItemParametersViewFactory(this); }
        }

        /// <summary>
        /// The factory for creating List Views on this DataCollection.
        /// </summary>
        public sealed class ModelReplicationItemParametersViewFactory : CollectionViewFactory<ModelReplicationItemParameters, ModelReplicationItemParameter>
        {
            internal ModelReplicationItemParametersViewFactory(ModelReplicationItemParameters collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a new readonly view on the collection based on the specified filter.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>The filtered list of <see cref="ModelReplicationItemParameters"/>.</returns>
            public ModelReplicationItemParameters CreateFilteredView(SelectionFilter filter)
            {
                // Throws for a null filter before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var newList = Collection.Repository.Factory.CreateModelReplicationItemParameters();
                if (newList != null)
                {
                    // The view starts from the source collection, adds the filter text, and only
                    // then becomes read-only. After that, Add on the view throws
                    // CollectionIsReadOnlyException.
                    newList.Init(Collection);
                    newList.SelectionSettings.CustomFilters.Add(filter.ToString());
                    newList.IsReadOnly = true;
                }

                return newList;
            }
        }

        #endregion ViewFactory

        #endregion Public Properties
    }
}
