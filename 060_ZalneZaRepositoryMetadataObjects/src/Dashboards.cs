using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Кұллекция объектов Dashboards.
    /// </summary>
    public class Dashboards : DataCollectionPermissionsBase<Dashboard>
    {
        #region Static

        /// <summary>
        /// Resolves a dashboard by id: first the repository cache for the current user, then a
        /// one-item selection. Null or empty id always yields null without touching the cache.
        /// </summary>
        internal static Dashboard GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                Dashboard memberInCache;
                // Visibility is checked per user, so an object cached for one registration can
                // stay hidden from another.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out memberInCache, checkTypeConsistency))
                    return memberInCache;
        
                // The factory may return null; in that case the method falls through and returns
                // null instead of throwing.
                Dashboards collectionObject = repository.Factory.CreateDashboards(null, true);
                if (collectionObject != null)
                {
                    // The temporary collection is initialised with the single id, so GetOnlyOne
                    // reads at most that one object.
                    collectionObject.Init(id);
                    return collectionObject.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        #region Constructors

        // Этот конструктор не должен вызываться напрямую! Только через API.
        protected internal Dashboards(DataObjectBase parent) : base(parent) { }

        #endregion

        #region Public interface (IEntityLibrary)

        /// <summary>
        /// Объект по имени.
        /// </summary>
        public Dashboard this[string memberName]
        {
            get
            {
                var member = Name(memberName);
                // Null is returned for a missing or inaccessible name unless the repository is set
                // to throw from indexers.
                if (member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(),
                        GetObjectType(), memberName);

                return member;
            }
        }

        /// <summary>
        /// Проверяет существование объекта в кұллекции с заданным именем.
        /// </summary>
        /// <param name="name">Мниемоническое имя (не чувствительно к регистру).</param>
        /// <returns>True, если объект есть в кұллекции, False в противном случае.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Проверяет существование объекта в кұллекции с заданным именем и в случае
        /// успеха возвращает ссылку на него.
        /// </summary>
        /// <param name="name">Мниемоническое имя (не чувствительно к регистру).</param>
        /// <param name="item">Member parameters</param>
        /// <returns>True, если объект есть в кұллекции, False в противном случае.</returns>
        public bool TryGet(string name, out Dashboard item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Проверяет существование объекта в кұллекции с заданным именем и в случае
        /// успеха возвращает ссылку на него.
        /// </summary>
        /// <param name="name">Мниемоническое имя (не чувствительно к регистру).</param>
        /// <returns>True, если объект есть в кұллекции, False в противном случае.</returns>
        public Dashboard TryGet(string name)
        {
            return Name(name);
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Case-insensitive linear scan returning the first match; with duplicate names the earlier
        /// member wins. Members with a null name are skipped, and a null search name always yields
        /// null.
        /// </summary>
        private Dashboard Name(string membername)
        { 
            if (membername == null) return null;
            foreach (Dashboard obj in this)
                if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
                    return obj;

            return null;
        }


        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.Dashboard;
        }

        /// <summary>
        /// Builds a member from a raw property row. If the factory hands back an object that is
        /// already valid, its data is kept and the row is not applied.
        /// </summary>
        internal override Dashboard CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // Выявиv тип объекта и идентификатор.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            // Создай объект данного типа.
            Dashboard dataObject = Repository.Factory.CreateDashboard(id);

            // Инициализирay объект из присланных данных.
            if (dataObject != null && !dataObject.IsValid)
                dataObject.InitObjectData(data, loadingType);

            return dataObject;
        }

        #endregion

        #region Add new member

        /// <summary>
        /// Добавляет новый объект в кұллекцию. 
        /// </summary>
        /// <returns>Ссылка на созданный объект.</returns>
        public Dashboard Add()
        {
            // A fresh id is generated on each call, so two calls always create two distinct
            // dashboards.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Добавляет новый объект в кұллекцию с указанным уникальным идентификатором. 
        /// </summary>
        /// <param name="id">Уникальный идентификатор объекта.</param>
        /// <returns>Ссылка на созданный объект.</returns>
        public Dashboard Add(ObjectId id)
        {
            Dashboard dataObject = null;
            // A read-only collection (for example a filtered view) refuses additions with an
            // exception rather than returning null.
            if (!IsReadOnly)
            {
                // Создайм объект.
                Dashboard newObject = Repository.Factory.CreateDashboard(id);

                // Проиношилизируем.
                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitNewObject();
                    // The new dashboard is linked to this collection's owner folder before it is
                    // added, so it belongs to the collection at once.
                    newObject.IDDashboardParentFolder = ParentObject.Id;
                    AddMemberToCollection(newObject, true);
                    dataObject = newObject;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            // Null here means the factory produced nothing or an already valid object; no
            // exception is raised in that case.
            return dataObject;
        }

        /// <summary>
        /// Handles a server notice of an inserted dashboard. Notices are dropped while the
        /// collection is read-only or a refresh is pending, since the refresh will bring the object
        /// anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Проигнорируем любые добавления объектов в коллекцию, находящуюся в состоянии "ReadOnly"
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Выявим тип объекта и идентификатор.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                // Создай объект данного типа, но только в том случае, если он еще не существует в коллекции.
                Dashboard dataObject = Repository.Factory.CreateDashboard(id);

                // Проиношилизируем.
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitObjectData(notification);
                    AddMemberToCollection(dataObject, true);
                }
            }
        }

        #endregion

        #region View

        public DashboardsViewFactory ViewFactory { get { return new DashboardsViewFactory(this); } }

        /// <summary>
        /// Фабрика представлений коллекции.
        /// </summary>
        public sealed class DashboardsViewFactory : CollectionViewFactory<Dashboards, Dashboard>
        {
            internal DashboardsViewFactory(Dashboards collection) : base(collection) { }

            /// <summary>
            /// Creates a read-only view holding this collection's settings plus the filter text as
            /// an extra custom filter. Null filter throws; the result is null if the factory gives
            /// none.
            /// </summary>
            public Dashboards CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateDashboards(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString()); 
                    // Views are read-only, so Add and AddMany on them always throw.
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        #endregion
        
        #region Add multiple objects

        public DashboardBulk CreateBulk()
        {
            // The parent id is read lazily through the delegate, so the value current at execution
            // time is used.
            return new DashboardBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Runs the bulk insert on the server, then adds to this collection only the returned rows
        /// that belong to it; other rows are ignored.
        /// </summary>
        public void AddMany(DashboardBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk bulkCommand = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = bulkCommand.Execute(GetObjectType());
                var members = result.Where(BelongsToCollection);
                CreateMembers(members, DataLoadingType.Full);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }


        #endregion

        #region Bulk load

        /// <summary>
        /// General bulk load into this collection under its selection settings.
        /// </summary>
        public IBulkGeneralLoad<Dashboards> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.Full,
            DataReturnType returnType = DataReturnType.Collection)
        {
            return new DashboardsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Same loader in the ForLoading mode, used when the collection itself is being filled.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.Full,
            DataReturnType returnType = DataReturnType.Collection)
        {
            return new DashboardsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }


        private sealed class DashboardsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<Dashboards>
        {
            private readonly Dashboards _collection;

            internal DashboardsBulkLoadFactory(BulkLoadType bulkLoadType, Dashboards collection,
                DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.Dashboard, 
                collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, 
                    ObjectDescriptors.Dashboard.PropertiesOwner);
            }

            /// <summary>
            /// Loads into a new collection from the factory, leaving this one unchanged.
            /// </summary>
            public Dashboards LoadToCollection()
            {
                var result = Repository.Factory.CreateDashboards(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess,
                    ObjectDescriptors.Dashboard.PropertiesOwner, true);

                return result;
            }
        }

        #endregion

    }
}
