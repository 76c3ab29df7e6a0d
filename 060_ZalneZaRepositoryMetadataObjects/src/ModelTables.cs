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
    /// Collection of model tables
    /// </summary>
    public class ModelTables : DataCollectionBase<ModelTable>
    {
        /// <summary>
        ///     Method used for lazy properties initialization.
        ///     Checks weather this object is object visible by current user
        ///     and initializes only one object of this type with given id
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <param name="id">Id of an object</param>
        /// <param name="checkTypeConsistency">check type consistency including of the derived types</param>
        /// <returns>ModelTable class value</returns>
        internal static ModelTable GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // An empty or null id never reaches the cache or the database and yields null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelTable objectValue;
                UserDescriptor currentUser =
                    RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is tried first so an already loaded, visible table is reused instead
                // of queried again.
                if (repository.Cache.GetObjectIfVisible(currentUser, id, out objectValue, checkTypeConsistency))
                {
                    return objectValue;
                }
                // On a cache miss a fresh collection is narrowed to this one id and loaded; null
                // comes back if the factory gives no collection.
                var collection = repository.Factory.CreateModelTables();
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
        protected internal ModelTables(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Indexers
        /// <summary>
        /// Looks a table up by name, ignoring case. A miss returns null unless the repository is
        /// set to throw on indexer misses.
        /// </summary>
        public ModelTable this[string memberName]
        {
            get
            {
                var memberValue = Name(memberName);
               
                // The throw applies only to the indexer; ContainsName and both TryGet overloads
                // always return null or false on a miss.
                if (memberValue == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                }
                return memberValue;
            }
        }
        #endregion

        #region Public access methods


        /// <summary>
        ///     Checks if a model table with a given name is in collection
        /// </summary>
        /// <param name="name">Name</param>
        /// <returns>true if it is</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        ///     Gets one model table by name
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="item">ModelTable to return</param>
        /// <returns>model tables</returns>
        public bool TryGet(string name, out ModelTable item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        ///     Gets model table by name.
        /// </summary>
        /// <param name="name">Name</param>
        /// <returns>model table</returns>
        public ModelTable TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        ///     Gets model table by name.
        /// </summary>
        /// <param name="membername">Name</param>
        /// <returns>ModelTable</returns>
        private ModelTable Name(string membername)
        {
            // A null name matches nothing, so lookups never throw on null input.
            if (membername == null)
            {
                return null;
            }

            // Linear scan in collection order; if two tables differ only by case, the first one
            // found wins.
            foreach (ModelTable item in this)
            {
                if (item != null)
                {
                    // Members without a name are skipped rather than compared, so they can never
                    // be found by name.
                    if (item.Name == null)
                    {
                        continue;
                    }

                    // ToUpper uses the current culture, so the match depends on the thread culture
                    // of the caller.
                    if (item.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        #endregion

        #region Implementation of abstract members in DataCollectionBase

        /// <summary>
        ///     Content type descriptor
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelTable.ObjectType; }
        }

        /// <summary>
        ///     Method used by InitData(List of ArrayLists) to create actual collection member - ObjectDataBase instance.
        /// </summary>
        /// <param name="data">Data value</param>
        /// <param name="loadingType">Initial data</param>
        /// <returns>ObjectDataBase</returns>
        internal override ModelTable CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is taken from the row's text form, so the row value only needs a usable
            // ToString.
            var objectId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelTable model = Repository.Factory.CreateModelTable(objectId);

            // Only an instance that is not yet valid is filled from the row; a valid one handed
            // back by the factory keeps its current data.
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
        public ModelTable Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        ///     New ObjectData member to current collection (client id of persistent id)
        /// </summary>
        /// <param name="id">Custom Id of the new model table</param>
        public ModelTable Add(ObjectId id)
        {
            ModelTable result = null;
            // Adding to a read-only collection, such as a filtered view, throws instead of
            // returning null.
            if (!IsReadOnly)
            {
                // check that model object does not exist yet
                ModelTable orphan = Repository.Factory.CreateModelTable(id);

                // if orphan is not valid due to insert will be allowed, common objects preferred to avoid this limitation.
                if (orphan != null && !orphan.IsValid)
                {
                     // new object is appended to the parent collection. During save parent collection is handled.
                    orphan.InitNewObject();
                    // The new table is linked to the owning model by id; the parent is expected to
                    // be the model.
                    orphan.IDModel = ParentObject.Id;                    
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
            // Inserts announced by notification are ignored while a refresh is pending, since the
            // reload will bring them in anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The notification row is expected to carry an ObjectId at the id index; any other
                // type makes this cast throw.
                var id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                var orphan = Repository.Factory.CreateModelTable(id);
                // An instance that is already valid is taken as already present, so a repeated
                // notification adds no duplicate.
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
        public ModelTablesViewFactory ViewFactory
        {
            // A new factory is built on every access; it holds only a reference to this
            // collection.
            get { return new ModelTablesViewFactory(this); }
        }

        /// <summary>
        ///     ModelTablesViewFactory Class
        /// </summary>
        public sealed class ModelTablesViewFactory : CollectionViewFactory<ModelTables, ModelTable>
        {
            #region"Constructors"

            internal ModelTablesViewFactory(ModelTables collection) : base(collection)
            {
            }

            #endregion

            #region"Create Filtered View Methods"

            /// <summary>
            ///     Method called by CreateFilteredView to Create ModelTables as per CreateFilteredView
            /// </summary>
            /// <param name="filter">Sql filter</param>
            /// <returns>ModelTables</returns>
            public ModelTables CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ModelTables models = Collection.Repository.Factory.CreateModelTables();
                if (models != null)
                {
                    // The view starts from this collection's selection, adds the filter text to
                    // its custom filters and is marked read-only, so Add on it throws.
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
