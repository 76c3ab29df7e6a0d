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
    public class ReportingReportScripts : DataCollectionBase<ReportingReportScript>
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
        internal static ReportingReportScript GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty identifier returns null without touching the cache or the
            // repository.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReportScript obj = null;
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cache hit is returned at once; the repository is queried only on a miss.
                if (repository.Cache.GetObjectIfVisible<ReportingReportScript>(user, id, out obj, checkTypeConsistency))
                {
                    return obj;
                }

                // A fresh, parentless collection is used for the single-object lookup, so no
                // existing collection is changed.
                ReportingReportScripts collection = repository.Factory.CreateReportingReportScripts(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    // Init(id) restricts the collection to this one identifier, so at most one
                    // member is expected.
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
        protected internal ReportingReportScripts(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Returns the type descriptor of the object.
        /// </summary>
        /// <returns>The type of the object.</returns>
        internal override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReportScript;
        }

        /// <summary>
        /// Create member with data supplied from repository
        /// </summary>
        /// <param name="data">Array with data</param>
        /// <param name = "loadingType">Type of data loading</param>
        /// <returns>Created element</returns>
        internal override ReportingReportScript CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The Id is rebuilt from the string form of the raw value, so any type whose ToString
            // yields the identifier works here.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            
            ReportingReportScript obj = Repository.Factory.CreateReportingReportScript(id);
            
            // The factory may hand back an object that is already valid; it is returned as it is
            // so its loaded data is not overwritten.
            if (obj != null && !obj.IsValid)
            {
                obj.InitObjectData(data, loadingType);
            }
            
            return obj;
        }

        #region Add new item
    
        /// <summary>
        /// Add new member to the collection
        /// </summary>
        /// <returns>New element</returns>
        public ReportingReportScript Add()
        {
            // Each call creates a new identifier, so repeated calls always add distinct objects.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add new member to the collection with specific id
        /// </summary>
        /// <returns>New element</returns>
        public ReportingReportScript Add(ObjectId id)
        {
            ReportingReportScript created = null;
            if (!IsReadOnly)
            {
                ReportingReportScript obj = Repository.Factory.CreateReportingReportScript(id);
                // An already valid object for this identifier is not re-initialised or added, and
                // the method returns null.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // The report link is set only when the collection belongs to a report;
                    // otherwise the new object has no report until one is set.
                    if (this.ParentObject is ReportingReport)
                    {
                        obj.ReportingReport = (ReportingReport)this.ParentObject; 
                    }
                   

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
            // Notifications are ignored by read-only views and while a refresh is pending, because
            // the refresh will reload the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The cast assumes the notification carries the identifier already typed as
                // ObjectId, unlike CreateMember, which parses a string.
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingReportScript obj = Repository.Factory.CreateReportingReportScript(objectId);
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
        public ReportingReportScriptsViewFactory ViewFactory
        {
            get
            {
                return new ReportingReportScriptsViewFactory(this);
            }
        }

        /// <summary>
        /// A class for creating views on ReportingReportScripts
        /// </summary>
        public sealed class ReportingReportScriptsViewFactory : CollectionViewFactory<ReportingReportScripts, ReportingReportScript>
        {
            /// <summary>
            /// Creates new view factory for ReportingReportScripts
            /// </summary>
            /// <param name="collection">Collection for which the view factory should be created</param>
            internal ReportingReportScriptsViewFactory(ReportingReportScripts collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates view on actual collection filtered by conditional filter formulated by class SelectionFilter
            /// </summary>
            /// <param name="filter">A conditional filter</param>
            /// <returns>View on actual collection filtered by conditional filter formulated by class SelectionFilter</returns>
            public ReportingReportScripts CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingReportScripts newCollection = Collection.Repository.Factory.CreateReportingReportScripts(null, true);

                if (newCollection != null)
                {
                    // The view copies the source collection's settings before the filter is added,
                    // so the source collection keeps its own filters.
                    newCollection.Init(Collection);
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Set last so that the setup above can still change the collection; afterwards
                    // Add and AddMany throw.
                    newCollection.IsReadOnly = true;
                }

                return newCollection;
            }
        }


        #endregion Select

        #region Create Bulk
                    
        /// <summary>
        /// Returns ReportingReportScriptBulk
        /// </summary>
        /// <returns>A new ReportingReportScriptBulk</returns>
        public ReportingReportScriptBulk CreateBulk()
        {
            // The parent Id is read through a lambda, so it is taken when the bulk runs and not
            // when it is created.
            return new ReportingReportScriptBulk(
            		1,
					() => this.ParentObject.Id
                                );
        }

        /// <summary>
        /// Will create as many ReportingReportScripts as there are elements in the bulk
        /// </summary>
        /// <param name="bulk">A bulk</param>
        public void AddMany(ReportingReportScriptBulk bulk)
        {
            if (!IsReadOnly)
            {
                var bulkToExecute = this.Repository.BulkFactory.FromBulkCollection(bulk);
                var data = bulkToExecute.Execute(GetObjectType());

                // Only rows that belong to this collection become members; the rest are executed
                // but not added.
                this.CreateMembers(data.Where(BelongsToCollection), Common.Metadata.Selection.DataLoadingType.Complete);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion Create Bulk

        #region Bulk load & copy

        /// <summary>
        /// Creates ReportingReportScriptBulkLoad factory of General type
        /// </summary>
        /// <param name="loadingType">Type of data loading for loaded collection</param>
        /// <param name="returnType">Type of data returning from loading</param>
        /// <returns>General load</returns>
        public IBulkGeneralLoad<ReportingReportScripts> CreateBulkLoad(Common.Metadata.Selection.DataLoadingType loadingType = DataLoadingType.Complete, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingReportScriptsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates ReportingReportScriptsBulkLoad factory of ForLoading type
        /// </summary>
        /// <param name="loadingType">Type of data loading for loaded collection</param>
        /// <param name="returnType">Type of data returning from loading</param>
        /// <returns>Bulk for collection loading</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(Common.Metadata.Selection.DataLoadingType loadingType = DataLoadingType.Complete, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingReportScriptsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// A class which creates General load for ReportingReportScript
        /// </summary>
        private sealed class ReportingReportScriptsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingReportScripts>
        {
            private readonly ReportingReportScripts _collection;
            
            /// <summary>
            /// Creates new load for ReportingReportScript
            /// </summary>
            /// <param name="bulkLoadType">Bulk load type</param>
            /// <param name="collection">Collection for loading</param>
            /// <param name="loadingType">Type of data loading for loaded collection</param>
            /// <param name="returnType">Type of data returning from loading</param>
            internal ReportingReportScriptsBulkLoadFactory(
                BulkLoadType bulkLoadType, 
                ReportingReportScripts collection, 
                Common.Metadata.Selection.DataLoadingType loadingType,
                DataReturnType returnType) 
                    : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingReportScript, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            /// <summary>
            /// Loads data
            /// </summary>
            public override void Load()
            {
                // Loads into this collection itself; LoadToCollection instead loads into a new
                // collection.
                this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportScript.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads data into a collection of ReportingReportScripts
            /// </summary>
            /// <returns>A new collection of ReportingReportScripts</returns>
            public ReportingReportScripts LoadToCollection()
            {
                var collection = this.Repository.Factory.CreateReportingReportScripts(null, true);
                // The new collection has no parent, and the final argument differs from the one
                // used by Load.
                this.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportScript.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion Bulk load & copy
    }
}
