using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A collection representing a set of SsoSetting objects in the repository.
    /// </summary>
    public class SsoSettings : DataCollectionBase<SsoSetting>
    {
        #region Native methods
        /// <summary>
        /// Resolves a setting by id, first from the repository cache and then by loading a one-item
        /// collection. Returns null when the id is null or empty, or when the factory returns no
        /// collection.
        /// </summary>
        internal static SsoSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoSetting settingFilterFromIdentity;
                // The cache check is made per user, so the registered repository user decides
                // whether a cached object counts as visible.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                /* Summary:
                        Búsqueda en caché y visualización de la entidad, si su tipo es consistente. */
                if (repository.Cache.GetObjectIfVisible(user, id, out settingFilterFromIdentity, checkTypeConsistency))
                {
                    // A visible cached object is returned without touching the store, so no second
                    // instance is created for an id that is already loaded.
                    return settingFilterFromIdentity;
                }

                /* Summary:
                    Carga de la entidad y su posterior visualización. */
                SsoSettings settingFilter = repository.Factory.CreateSsoSettings(null, true);
                if (settingFilter != null)
                {
                    // Init(id) scopes the new collection to this single id, so GetOnlyOne reads at
                    // most one setting.
                    settingFilter.Init(id);
                    
                    return settingFilter.GetOnlyOne();
                }
            }

            // Reached for an empty id, a null factory result, or after both lookups fail. Callers
            // must expect null rather than an exception.
            return null;
        }
        #endregion Native methods

        #region Constructor
        /// <summary>
        /// Creates a new instance of the <see cref="SsoSettings" />  class.
        /// </summary>
        /// <param name="parent">The parent for the new collection.</param>
        protected internal SsoSettings(DataObjectBase parent)
            : base(parent)
        { }

        #endregion Constructor

        #region Indexers
        /// <summary>
        /// Gets the object in the collection with the name specified.
        /// </summary>
        /// <value>The object to use for access.</value>
        public SsoSetting this[string memberName]
        {
            get
            {
                // Lookup is by name, not by key, so it scans the whole collection on every access.
                SsoSetting setting = Name(memberName);
                // With IndexerThrowsException off, a missing or hidden name returns null instead
                // of throwing.
                if (setting == null && Repository.IndexerThrowsException)
                {
                    throw new Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return setting;
            }
        }
        #endregion Indexers

        #region Public methods
        /// <summary>
        /// Determines whether the collection contains a specific object.
        /// </summary>
        /// <param name="name">The object to locate in the collection.</param>
        /// <returns>True if the collection contains the specified object; otherwise, false.</returns>
        public bool ContainsName(string name)
        {
            // Uses the same case-insensitive match as the indexer, so "Main" and "MAIN" count as
            // the same name.
            return (Name(name) != null);
        }

        /// <summary>
        /// Gets the object in the collection with the name specified.
        /// </summary>
        /// <param name="name">The name to locate in the collection.</param>
        /// <param name="item">The object to use for return.</param>
        /// <returns>True if the object name was found; otherwise, false.</returns>
        public bool TryGet(string name, out SsoSetting item)
        {
            // Returns false for a null name as well as for a name that is not present.
            item = Name(name);
            return (item != null);
        }

        /// <summary>
        /// Gets the object in the collection with the name specified.
        /// </summary>
        /// <param name="name">The name to locate in the collection.</param>
        /// <returns>The object found if found; otherwise, null.</returns>
        public SsoSetting TryGet(string name)
        {
            return Name(name);
        }

        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Gets the object with the specified name.
        /// </summary>
        private SsoSetting Name(string membername)
        {
            // A null name is treated as not found rather than as an error.
            if (membername == null)
            {
                return null;
            }
            foreach (SsoSetting item in this)
            {
                // Both sides are upper-cased, so the match ignores case. Null items and unnamed
                // items are skipped. The first match wins when names are duplicated.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }

            return null;
        }

        #endregion Private methods

        #region Native Methods
        #region Overrides
        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        /// <returns>Type that represents the current object.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoSetting;
        }

        /// <summary>
        /// Creates the member.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="loadingType">Type of the loading.</param>
        internal override SsoSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read by the index of the Id property in the row, so the row layout must
            // follow ObjectProperties.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            SsoSetting settingFilter = Repository.Factory.CreateSsoSetting(id);
            if (settingFilter != null)
            {
                // An already valid instance keeps its current data. The row is not applied again,
                // which avoids reloading an object that is already loaded.
                if (settingFilter.IsValid)
                {
                    /* Info: Se asume que cuando el objeto es válido se ha incluido en una colección de carga o 
                        se ha cargado anteriormente. Por tanto, no se carga el objeto para evitar sobrecostes.*/
                }
                else
                {
                    // Only an instance that is not yet valid is filled from the row with the
                    // requested loading type.
                    settingFilter.InitObjectData(data, loadingType);
                }
            }

            return settingFilter;
        }
        #endregion Overrides

        #region Member
        /// <summary>
        /// Adds an member to the collection.
        /// </summary>
        /// <returns>Recently added member.</returns>
        public SsoSetting Add()
        {
            // Each call generates a fresh id, so repeated calls add distinct settings.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds an member to the collection.
        /// </summary>
        /// <param name="id">
        /// Id of the object to be added.
        /// </param>
        /// <returns>
        /// Recently added member.
        /// </returns>
        public SsoSetting Add(ObjectId id)
        {

            SsoSetting member = null;
            // A read-only collection, such as a filtered view, throws here instead of being
            // changed.
            if (!IsReadOnly)
            {
                SsoSetting temp = Repository.Factory.CreateSsoSetting(id);
                if (temp != null)
                {
                    // A valid instance means the id already exists in the repository. In that case
                    // nothing is added and the method returns null.
                    if (!temp.IsValid)
                    {/* Summary: 
                        Si no es válido es porque nunca ha sido añadido al repositorio. 
                        Se inicia el objeto como si produjera de una primera carga y se añade a la colección. */
                        temp.InitNewObject();
                        // InitNewObject must run before the add, so the member enters the
                        // collection already initialised as new.
                        AddMemberToCollection(temp, true);
                        member = temp;
                    }
                    /* Summary: 
                        En el caso de que el objeto fuera válido no se hace nada. Una segunda llamada al método Add nunca producirá 
                        un objeto no válido si el id no existe. */
                }
            }
            else
            {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        /// <summary>
        /// Añade un objeto a la colección a partir de la notificación de inserción.
        /// </summary>
        /// <param name="notification">Notificación del objeto insertado.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts are ignored by read-only views. They are also ignored while a refresh is
            // pending, since the refresh will bring the row anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                SsoSetting settingFilter = Repository.Factory.CreateSsoSetting(id);
                if (settingFilter != null)
                {
                    // An already valid object is not added again, which keeps a notification from
                    // producing a duplicate member.
                    if (settingFilter.IsValid)
                    {
                    }
                    else
                    {
                        settingFilter.InitObjectData(notification);
                        AddMemberToCollection(settingFilter, true);
                    }
                }
            }
        }
        #endregion Member
        #endregion Native Methods


        #region View Methods

        /// <summary>
        /// Gets the view factory of the collection.
        /// </summary>
        public SsoSettingsViewFactory ViewFactory
        {
            get
            {
                // A new factory is created on every access. It is bound to this collection and
                // holds no state of its own.
                return new SsoSettingsViewFactory(this);
            }
        }

        /// <summary>
        /// Provides functionality of view factory.
        /// </summary>
        public sealed class SsoSettingsViewFactory : CollectionViewFactory<SsoSettings, SsoSetting>
        {
            internal SsoSettingsViewFactory(SsoSettings collection)
                : base(collection)
            { }

            /// <summary>
            /// Creates a collection view with a filter.
            /// </summary>
            /// <param name="filter">
            /// Filter to apply to the collection.
            /// </param>
            /// <returns>
            /// A collection containing the creation result.
            /// </returns>
            public SsoSettings CreateFilteredView(SelectionFilter filter)
            {
                // Validates the filter before anything is created, so a null filter never produces
                // an empty view.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter, null);

                SsoSettings settingFilters = Collection.Repository.Factory.CreateSsoSettings(null, true);
                if (settingFilters != null)
                {
                    // The view is initialised from the source collection before the filter is
                    // added, then locked. It therefore cannot be changed through Add or AddMany.
                    settingFilters.Init(Collection);
                    settingFilters.SelectionSettings.CustomFilters.Add(filter.ToString());
                    settingFilters.IsReadOnly = true;
                }

                return settingFilters;
            }
        }
        #endregion View Methods

        #region Bulk
        /// <summary>
        /// Creates a bulk for bulk-insert operations.
        /// </summary>
        /// <returns>A bulk for operation.</returns>
        public SsoSettingBulk CreateBulk()
        {
            // The bulk is created with no parent and -1 as its first argument.
            return new SsoSettingBulk(-1, null);
        }

        /// <summary>
        /// Adds members from a bulk.
        /// </summary>
        /// <param name="bulk">Bulk instance to add.</param>
        public void AddMany(SsoSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The bulk is run against the repository in one pass. Only returned rows that
                // belong to this collection become members, and they are not loaded.
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> response = generalBulk.Execute(GetObjectType());
                CreateMembers(response.Where(BelongsToCollection), DataLoadingType.NotLoaded);
            }
            else
            {
                // A read-only collection rejects bulk inserts just as Add does.
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        private sealed class SsoSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoSettings>
        {
            private readonly SsoSettings _collection;

            internal SsoSettingsBulkLoadFactory(BulkLoadType bulkLoadType, SsoSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Fills this collection itself through its bulk-loading access.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoSetting.PropertiesOwner, false);
            }

            #region IBulkGeneralLoad<SsoSettings> Members
            /// <summary>
            /// Loads all data and returns a new collection with all data loaded.
            /// </summary>
            /// <returns>
            /// A collection with all data loaded.
            /// </returns>
            public SsoSettings LoadToCollection()
            {
                SsoSettings collecQuery = Repository.Factory.CreateSsoSettings(null, true);
                // Unlike Load, this fills a new collection and leaves the source collection
                // unchanged.
                LoadBulkData(collecQuery.BulkLoadingCollectionAccess, ObjectDescriptors.SsoSetting.PropertiesOwner, true);
                return collecQuery;
            }
            #endregion IBulkGeneralLoad<SsoSettings> Members
        }

        /// <summary>
        /// Creates a bulk load operation.
        /// </summary>
        /// <param name="loadingType">
        /// Type of the loading.
        /// </param>
        /// <param name="returnType">
        /// Return mode of the operation.
        /// </param>
        /// <returns>
        /// Bulk load interface.
        /// </returns>
        public IBulkGeneralLoad<SsoSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.GetData)
        {
            // A General load can either fill this collection or return a new one through
            // LoadToCollection.
            return new SsoSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a bulk load operation.
        /// </summary>
        /// <param name="loadingType">
        /// Type of the loading.
        /// </param>
        /// <param name="returnType">
        /// Return mode of the operation.
        /// </param>
        /// <returns>
        /// Bulk load interface.
        /// </returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.GetData)
        {
            // This variant is exposed only as IBulkCollectionLoad, for loading into this
            // collection.
            return new SsoSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion Bulk
    }
}
