using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common;
using System.Collections;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportTypes : DataCollectionBase<ReportingReportType>
    {
        #region Properties

        /// <summary>
        /// Get or create to avoid multi-tons (non public)
        /// </summary>
        /// <param name="repository">Repository object</param>
        /// <param name="id">Id of searched object</param>
        /// <param name="checkTypeConsistency">
        /// In case when object sealed and object perfomers cast operation:
        /// true - checks type consistence for performing cast
        /// false - not checks type consistence for performing cast</param>
        /// <returns>Found object of null reference</returns>
        internal static ReportingReportType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReportType obj = null;
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ReportingReportType>(user, id, out obj, checkTypeConsistency))
                {
                    return obj;
                }

                ReportingReportTypes collection = repository.Factory.CreateReportingReportTypes(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion Properties

        /// <summary>
        /// Not protected constructor for assign events ralated
        /// </summary>
        /// <param name="parent">parent object</param>
        protected internal ReportingReportTypes(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Indexer

        /// <summary>
        /// Indexer based on Name property.
        /// </summary>
        /// <param name="memberName">Name of member for getting item.</param>
        /// <returns>An item with suplied Name. Null if not found.</returns>
        public ReportingReportType this[string memberName]
        {
            get
            {
                // Name lookup ignores case, so "abc" and "ABC" find the same item.
                ReportingReportType e = Name(memberName);
                // Whether a missing name throws or yields null depends on the repository setting.
                if (e == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);

                return e;
            }
        }
        #endregion Indexer 

         #region Indexer utilities 

        /// <summary>
        /// Checks, if declared content contains object with declared Name.
        /// </summary>
        /// <param name="name">Object Name.</param>
        /// <returns>
        /// True if contained, false if isn't.
        /// </returns>
		public bool ContainsName(string name)
        {
            // Uses the same case-insensitive scan as the indexer.
            return this.Name(name) != null;
        }
		
        /// <summary>
        /// Trying to get item by namekey, in case the item is missing, return false.
        /// </summary>
        /// <param name="name">Required Name.</param>
        /// <param name="item">Item.</param>
        /// <returns>
        /// True if indexer return item, in other caser false.
        /// </returns>
        public bool TryGet(string name, out ReportingReportType item)
        {
            item = this.Name(name);
            return item != null;
        }

        /// <summary>
        /// Trying to get item by keyname, in case the item is missing, return null.
        /// </summary>
        /// <param name="name">Required Name.</param>
        /// <returns>Null if missing otherwise the item.</returns>
        public ReportingReportType TryGet(string name)
        {
            return this.Name(name);
        }
        
        private ReportingReportType Name(string membername)
        {
            // A null name always misses, so it never matches an item whose Name is null.
            if (membername == null)
                return null;

            // A linear scan, so the cost grows with the collection size; with duplicate names the
            // first match wins.
            foreach (ReportingReportType content in this)
            {
                // ToUpper uses the current culture, so how case is matched can vary with the
                // culture.
                if (content != null && content.Name != null && content.Name.ToUpper().Equals(membername.ToUpper()))
                    return content;
            }
            return null;
        }
        #endregion Indexer utilities 

        /// <summary>
        /// Indexer based on EnumKey property.
        /// </summary>
        /// <param name="enumKey">Enumerator for getting item.</param>
        /// <returns>An item with suplied Enum. Null if not found.</returns>
        public ReportingReportType this[EReportingReportType enumKey]
        {
            get
            {
                // The enum value is turned into an object identifier and looked up by identifier,
                // not by the Enum property.
                return ((FilteredCollection<ObjectId, ReportingReportType>)this)[ExtenderEReportingReportType.Id(enumKey)];
            }
        }

        /// <summary>
        /// Returns the type descriptor of the object.
        /// </summary>
        /// <returns>The type of the object.</returns>
        internal override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReportType;
        }

        /// <summary>
        /// Create member with data supplied from repository
        /// </summary>
        /// <param name="data">Array with data</param>
        /// <param name = "loadingType">Type of data loading</param>
        /// <returns>Created element</returns>
        internal override ReportingReportType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The Id is rebuilt from the string form of the raw value.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            
            ReportingReportType obj = Repository.Factory.CreateReportingReportType(id);
            
            // Already valid objects from the factory are returned without being re-initialised.
            if (obj != null && !obj.IsValid)
            {
                obj.InitObjectData(data, loadingType);
            }
            
            return obj;
        }

        /// <summary>
        /// Gets not a standard refresh or not
        /// Cannot be a standard refresh, because:
        ///identification templates should be considered
        /// </summary>
        internal override bool IsStandardRefresh
        {
            get
            {
                // Always false, so refreshing this collection does not take the standard path.
                return false;
            }
        }

        #region Add new item
    
        /// <summary>
        /// Add new member to the collection
        /// </summary>
        /// <returns>New element</returns>
        public ReportingReportType Add()
        {
            // A new identifier on each call.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add new member to the collection with specific id
        /// </summary>
        /// <returns>New element</returns>
        public ReportingReportType Add(ObjectId id)
        {
            ReportingReportType created = null;
            if (!IsReadOnly)
            {
                ReportingReportType obj = Repository.Factory.CreateReportingReportType(id);
                // If the object is already valid, nothing is added and null is returned.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    

                    AddMemberToCollection(obj, true);
                    created = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return created;
        }
    
        /// <summary>
        /// Processes new object addition as a nitification
        /// </summary>
        /// <param name = "notification">Notification data</param>
        internal override void OnObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore insert notifications.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingReportType obj = Repository.Factory.CreateReportingReportType(objectId);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj, true);
                }
            }
        }
        #endregion Add new item

        #region Select

        /// <summary>
        /// Factory for creating views on this collection
        /// </summary>
        public ReportingReportTypesViewFactory ViewFactory
        {
            get
            {
                return new ReportingReportTypesViewFactory(this);
            }
        }

        /// <summary>
        /// A class for creating views on ReportingReportTypes
        /// </summary>
        public sealed class ReportingReportTypesViewFactory : CollectionViewFactory<ReportingReportTypes, ReportingReportType>
        {
            /// <summary>
            /// Creates new view factory for ReportingReportTypes
            /// </summary>
            /// <param name="collection">Collection for which the view factory should be created</param>
            internal ReportingReportTypesViewFactory(ReportingReportTypes collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates view on actual collection filtered by conditional filter formulated by class SelectionFilter
            /// </summary>
            /// <param name="filter">A conditional filter</param>
            /// <returns>View on actual collection filtered by conditional filter formulated by class SelectionFilter</returns>
            public ReportingReportTypes CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingReportTypes newCollection = Collection.Repository.Factory.CreateReportingReportTypes(null, true);

                if (newCollection != null)
                {
                    // Settings are copied from the source first, then the filter is added and the
                    // view becomes read-only.
                    newCollection.Init(Collection);
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    newCollection.IsReadOnly = true;
                }

                return newCollection;
            }
        }

        #endregion Select
    }
}
