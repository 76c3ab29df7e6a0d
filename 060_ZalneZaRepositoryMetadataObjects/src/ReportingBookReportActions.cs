/*
 * Manages a collection of ReportingBookReportAction objects under a parent data object, covering
 * lookup, member creation, additions and bulk work. GetOrSelect tries the repository cache first
 * and falls back to a new collection initialized with the id. Members come from raw data rows,
 * from insert notifications or from Add. On each of these paths an object is initialized only when
 * the factory returns one that is not yet valid. Add and AddMany throw on a read-only collection,
 * and the filtered views built by the nested view factory are read-only. The nested bulk load
 * factory fills either this collection or a new one, using this collection's selection settings.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingBookReportActions : DataCollectionBase<ReportingBookReportAction>
    {
        /// <summary>
        /// Same as the three-argument overload with type consistency checking turned on.
        /// </summary>
        internal static ReportingBookReportAction GetOrSelect(Repository repository, ObjectId id)
        {
            return GetOrSelect(repository, id, true);
        }

        /// <summary>
        /// Returns null for a null or empty id, or when the factory yields no collection. A cache
        /// hit counts only when GetObjectIfVisible reports the object visible to the repository
        /// user looked up from the repository's registration id. Otherwise a new collection from
        /// the factory is initialized with the id and asked for its single member.
        /// </summary>
        internal static ReportingBookReportAction GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookReportAction result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                var collection = repository.Factory.CreateReportingBookReportActions(null, true);
                if (collection != null)
                {
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal ReportingBookReportActions(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookReportAction;
        }

        #region CreateMember

        internal override ReportingBookReportAction CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column value is turned into text and parsed again, so the row may hold any
            // value whose string form is an id.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateReportingBookReportAction(id);
            // An object the factory returns already valid keeps its current data, and only a
            // not-yet-valid one is filled from the row; either way it is returned.
            if ((obj != null) && (!obj.IsValid))
            {
                obj.InitObjectData(data, loadingType);
            }

            return obj;
        }

        #endregion

        #region Add

        public ReportingBookReportAction Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection before the factory is
        /// called. Returns null without adding anything when the factory yields null or an already
        /// valid object for the id.
        /// </summary>
        public ReportingBookReportAction Add(ObjectId id)
        {
            ReportingBookReportAction member = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateReportingBookReportAction(id);
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitNewObject();

                    // The two parent checks are independent, so the new action is linked when the
                    // parent is a ReportingBook or a ReportingReport; any other parent type leaves
                    // both links unset.
                    if (ParentObject is ReportingBook)
                    {
                        obj.ReportingBook = (ReportingBook)ParentObject;
                    }
                    if (ParentObject is ReportingReport)
                    {
                        obj.ReportingReport = (ReportingReport)ParentObject;
                    }
                    AddMemberToCollection(obj, true);

                    member = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        #endregion

        #region On change

        /// <summary>
        /// Ignored while the collection is read-only or a refresh is requested. The id is cast, not
        /// parsed, so the notification data must already hold an ObjectId at the id index or the
        /// cast throws.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateReportingBookReportAction(id);
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj, true);
                }
            }
        }

        #endregion

        #region Views factory

        /// <summary>
        /// Each read builds a new factory bound to this collection.
        /// </summary>
        public ReportingBookReportActionsViewFactory ViewFactory
        {
            get
            {
                return new ReportingBookReportActionsViewFactory(this);
            }
        }

        #endregion

        #region Bulk Insert

        public ReportingBookReportActionBulk CreateBulk()
        {
            // Every row gets this collection's parent id, as the parent's own bulk gives it.
            return new ReportingBookReportActionBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Throws on a read-only collection before anything executes. Only the rows from the bulk
        /// execution that pass BelongsToCollection become members.
        /// </summary>
        public void AddMany(ReportingBookReportActionBulk bulk)
        {
            if (!IsReadOnly)
            {
                var bulkFactory = Repository.BulkFactory.FromBulkCollection<GeneralBulk>(bulk);

                List<ArrayList> resultList = bulkFactory.Execute(GetObjectType());
                CreateMembers(resultList.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        #endregion

        #region Bulk Load

        /// <summary>
        /// Gets a bulk General load object for a general bulk data access.
        /// </summary>
        public IBulkGeneralLoad<ReportingBookReportActions> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.Normal,
            DataReturnType returnType = DataReturnType.ObjectId)
        {
            // Differs from CreateBulkForCollectionLoading only in the BulkLoadType handed to the
            // factory.
            return new ReportingBookReportActionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Gets a bulk Collection loading object for loading bulk data to a collection in a collection access.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.Normal,
            DataReturnType returnType = DataReturnType.ObjectId)
        {
            return new ReportingBookReportActionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion



        #region ViewFactory
        public sealed class ReportingBookReportActionsViewFactory : CollectionViewFactory<ReportingBookReportActions, ReportingBookReportAction>
        {
            #region Private constructor

            internal ReportingBookReportActionsViewFactory(ReportingBookReportActions collection)
                : base(collection)
            {
            }

            #endregion

            #region CreateFilteredView

            /// <summary>
            /// A null filter is rejected through ArgumentValidator. The view is a new collection
            /// initialized from the source collection, with the filter's string form added as a
            /// custom filter. It is marked read-only, so Add and AddMany on it throw. Null is
            /// returned when the factory yields no collection.
            /// </summary>
            public ReportingBookReportActions CreateFilteredView(SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                var collection = Collection.Repository.Factory.CreateReportingBookReportActions(null, true);
                if (collection != null)
                {
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;
                }

                return collection;
            }
            #endregion
        }
        #endregion



        #region Bulk Loading Factories

        #region ReportingBookReportActionsBulkLoadFactory
        private sealed class ReportingBookReportActionsBulkLoadFactory :
                    BulkLoadFactory,
                    IBulkGeneralLoad<ReportingBookReportActions>
        {
            /// <summary>
            /// Supplies the selection settings given to the base constructor, and is the target
            /// that Load fills.
            /// </summary>
            private readonly ReportingBookReportActions _collection;
            internal ReportingBookReportActionsBulkLoadFactory(
                            BulkLoadType bulkLoadType,
                            ReportingBookReportActions collection,
                            DataLoadingType loadingType,
                            DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookReportAction, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookReportAction.PropertiesOwner, false);
            }

            /// <summary>
            /// Fills a newly created collection instead of _collection, while still selecting with
            /// the settings taken from _collection at construction; the last LoadBulkData argument
            /// is true here and false in Load.
            /// </summary>
            public ReportingBookReportActions LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingBookReportActions(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookReportAction.PropertiesOwner, true);
                return collection;
            }

        }
        #endregion

        #endregion

    }
}
