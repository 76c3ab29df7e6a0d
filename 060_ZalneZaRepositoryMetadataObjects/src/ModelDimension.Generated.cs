using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace  ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The ModelDimensionHistories class is generated from the content ML definition. The definition is located at <see href="_content/Model/ModelDimension/ModelDimensionHistories"/>.
    /// </summary>
    public class ModelDimensionHistories : HistoryCollectionBase<ModelDimensionHistory>
    {
        /// <summary>
        /// Creates new ModelDimensionHistory history object.
        /// </summary>
        /// <returns>ModelDimensionHistory object.</returns>
        protected override ModelDimensionHistory CreateHistory()
        {
            // The parent object is the dimension whose checked-out values this history holds.
            return Repository.Factory.CreateModelDimensionHistory(Repository, Parent);
        }
    }

    /// <summary>
    /// ModelDimensionHistory class represents the historic data of the ModelDimension object available when the ModelDimension object is checked out for editing. 
    /// This class is generated from the content ML definition. The definition is located at <see href="_content/Model/ModelDimension/ModelDimensionHistory"/>.
    /// </summary>
    public class ModelDimensionHistory : HistoryBase
    {
        /// <summary>
        /// Property descriptor IDDimensionType.
        /// </summary>
        private static readonly PropertyDescriptor IDDimensionTypeProperty = new PropertyDescriptor("IDDimensionType", 1, true);
        /// <summary>
        /// Property descriptor Name.
        /// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 8);
        /// <summary>
        /// Property descriptor Description.
        /// </summary>
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
        /// <summary>
        /// Property descriptor IDModel.
        /// </summary>
        private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 4, false);
        /// <summary>
        /// Property descriptor FlatEntry.
        /// </summary>
        private static readonly PropertyDescriptor FlatEntryProperty = new PropertyDescriptor("FlatEntry", 5, false);
        /// <summary>
        /// Property descriptor UseOffline.
        /// </summary>
        private static readonly PropertyDescriptor UseOfflineProperty = new PropertyDescriptor("UseOffline", 6, false);
        /// <summary>
        /// Property descriptor IDDACCube.
        /// </summary>
        private static readonly PropertyDescriptor IDDACCubeProperty = new PropertyDescriptor("IDDACCube", 7, true);



        internal ModelDimensionHistory(DataObjectBase parent) : base(parent)
        {}


        #region IDDimensionType Property

        /// <summary>
        /// Gets the value that the ModelDimension object had when it was checked out for modification.
        /// This property is not localized.
        /// </summary>
        public ObjectId IDDimensionType
        {
            get
            {
                // OnAccess runs before each read so the history data is ready before RawData is
                // touched.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDDimensionTypeProperty);
            }
        }

        #endregion

        #region Name Property

        /// <summary>
        /// Gets the value that the ModelDimension object had when it was checked out for modification.
        /// This property is not localized.
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }

        #endregion

        #region Description Property

        /// <summary>
        /// Gets the value that the ModelDimension object had when it was checked out for modification.
        /// This property is not localized.
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }

        #endregion

        #region IDModel Property

        /// <summary>
        /// Gets the value that the ModelDimension object had when it was checked out for modification.
        /// This property is not localized.
        /// </summary>
        public ObjectId IDModel
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelProperty);
            }
        }

        #endregion

        #region FlatEntry Property

        /// <summary>
        /// Gets the value that the ModelDimension object had when it was checked out for modification.
        /// This property is not localized.
        /// </summary>
        public bool FlatEntry
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(FlatEntryProperty);
            }
        }

        #endregion

        #region UseOffline Property

        /// <summary>
        /// Gets the value that the ModelDimension object had when it was checked out for modification.
        /// This property is not localized.
        /// </summary>
        public bool UseOffline
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(UseOfflineProperty);
            }
        }

        #endregion

        #region IDDACCube Property

        /// <summary>
        /// Gets the value that the ModelDimension object had when it was checked out for modification.
        /// This property is not localized.
        /// </summary>
        public ObjectId IDDACCube
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDDACCubeProperty);
            }
        }
        #endregion
    }

    /// <summary>
    /// ModelDimensions collection class contains the ModelDimension objects.
    /// This class is generated from the content ML definition. The definition is located at: <see href="_content/Model/ModelDimension"/>.
    /// </summary>
    public class ModelDimensions : DataCollectionBase<ModelDimension>
    {
        /// <summary>
        /// Returns null for a null or empty ID. Otherwise it checks the cache, with visibility
        /// decided for the repository user, before selecting by ID from the server.
        /// </summary>
        internal static ModelDimension GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // First try to get the ModelDimension from cache.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                ModelDimension cachedObject;
                if (repository.Cache.GetObjectIfVisible<ModelDimension>(user, id, out cachedObject, checkTypeConsistency))
                {
                    return cachedObject;
                }
                // It's not in cache, select it from server
                ModelDimensions selector = repository.Factory.CreateModelDimensions(null, true);
                if (selector != null)
                {
                    selector.Init(id);
                    return selector.GetOnlyOne();
                }
            }
            return null;
        }


        protected internal ModelDimensions(DataObjectBase parent) : base(parent)
        {}

        #region Indexer

        /// <summary>
        /// Gets ModelDimension value for the specified Name or null.
        /// </summary>
        public ModelDimension this[string memberName]
        {
            get
            {
                // The lookup by name ignores case. A missing member returns null, unless the
                // repository is set to throw from indexers.
                ModelDimension member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                return member;
            }
        }

        /// <summary>
        /// Checks whether the collection contains a ModelDimension with the specified Name value.
        /// </summary>
        /// <param name="name">ModelDimension Name ID.</param>
        /// <returns>Returns true if the ModelDimension exists. Otherwise false.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Get Name ModelDimension for the specified Name.
        /// </summary>
        /// <param name="name">ModelDimension Name ID.</param>
        /// <param name="item">Collection member which is returned.</param>
        /// <returns>Returns true if specified Name ModelDimension exists. Otherwise false.</returns>
        public bool TryGet(string name, out ModelDimension item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Get Name ModelDimension for the specified Name.
        /// </summary>
        /// <param name="name">ModelDimension Name ID.</param>
        /// <returns>Returns Name ModelDimension if exists. Otherwise returns null.</returns>
        public ModelDimension TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// This is a linear scan in enumeration order, so the first match wins when names differ
        /// only in case. Members with a null name are never matched.
        /// </summary>
        private ModelDimension Name(string membername)
        {
            if (membername == null)
                return null;

			foreach (ModelDimension dataObject in this)
			{
				if (dataObject != null)
				{
					// ToUpper uses the current culture, so the match can vary with the thread
					// culture. For example, "dim1" matches "DIM1".
					if (dataObject.Name != null && dataObject.Name.ToUpper().Equals(membername.ToUpper()))
						return dataObject;
				}
			}
			return null;
        }
        #endregion

        #region DataCollectionBase Members

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelDimension.ObjectType; }
        }

        internal override ModelDimension CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The ID is rebuilt from the string form of the raw ID value.
            ObjectId id = new ObjectId(data[IdProperty.Index].ToString());
            ModelDimension dataObject = Repository.Factory.CreateModelDimension(id);
            // An object that is already valid keeps its current state and ignores the loaded data.
            if (dataObject != null && !dataObject.IsValid)
            {
                dataObject.InitObjectData(data, loadingType);
            }
            return dataObject;
        }

        #endregion
        #region Add Methods

        /// <summary>
        /// Adds a new ModelDimension object to the collection. Generates the new ID for the object.
        /// </summary>
        /// <returns>New ModelDimension object that is added to the collection.</returns>
        public ModelDimension Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new with the specified ModelDimension ID to the collection.
        /// </summary>
        /// <param name="id">ID of the object that is to be added.</param>
        /// <returns>New ModelDimension object that is added to the collection.</returns>
        public ModelDimension Add(ObjectId id)
        {
            ModelDimension result = null;
            // Read-only collections, including filtered views, throw instead of adding.
            if (!IsReadOnly)
            {
                ModelDimension dataObject = Repository.Factory.CreateModelDimension(id);
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitNewObject();
                    // The new dimension's IDModel is set from the owning collection's parent, and
                    // this happens before the dimension joins the collection.
                    dataObject.IDModel = ParentObject.Id;
                    AddMemberToCollection(dataObject, true);
                    result = dataObject;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            return result;
        }

        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Nothing is added while a refresh is pending or when the collection is read-only.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
                ModelDimension dataObject = Repository.Factory.CreateModelDimension(id);
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitObjectData(notification);
                    AddMemberToCollection(dataObject, true);
                }
            }
        }
        #endregion

        #region Collection View

        /// <summary>
        /// View Factory for creating filtered views for this collection.
        /// </summary>
        public ModelDimensionsViewFactory ViewFactory { get { return new ModelDimensionsViewFactory(this); } }

        /// <summary>
        /// View Factory for creating filtered views for collection.
        /// </summary>
        public sealed class ModelDimensionsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelDimensions, ModelDimension>
        {
            internal ModelDimensionsViewFactory(ModelDimensions collection): base(collection)
            {}

            /// <summary>
            /// Creates the new view using specified filter.
            /// </summary>
            /// <param name="filter">The SelectionFilter type parameter. Depending on SelectionFilter type, system renders filtered view.</param>
            public ModelDimensions CreateFilteredView(SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                ModelDimensions view = Collection.Repository.Factory.CreateModelDimensions(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    // Only the filter's string form is stored as a custom selection filter.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }
                return view;
            }
        }
        #endregion
    }

}
