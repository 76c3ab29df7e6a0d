/*
 * Manages a collection of ReportingBookReport objects, each created together with the id of its
 * ReportingBookReportType. The type id travels with the object id on every creation path: parsed
 * from the row in CreateMember, cast from the notification in OnObjectAdded and passed by the
 * caller in Add. GetOrSelect checks the repository cache before initializing a new collection with
 * the id. Add links new members to a ReportingBook or ReportingReport parent. Filtered views are
 * read-only collections that reject additions.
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
    public class ReportingBookReports : DataCollectionBase<ReportingBookReport>
    {
        internal static ReportingBookReport GetOrSelect(Repository repository, ObjectId id)
        {
            return GetOrSelect(repository, id, true);
        }

        /// <summary>
        /// A null or empty id gives null, as does a factory that yields no collection. The cache is
        /// consulted for the repository user found from the registration id. On a miss, a new
        /// collection is initialized with the id and its only member is returned.
        /// </summary>
        internal static ReportingBookReport GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookReport result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                var collection = repository.Factory.CreateReportingBookReports(null, true);
                if (collection != null)
                {
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal ReportingBookReports(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookReport;
        }

        #region CreateMember

        internal override ReportingBookReport CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            // Both the object id and the type id are read as text from their columns of the row
            // and parsed, so the type id column must hold a value whose string form is an id.
            var obj = Repository.Factory.CreateReportingBookReport(id, new ObjectId(data[ReportingBookReport.ObjectType.Properties.IDReportingBookReportType.Index].ToString()));
            // An already valid object from the factory is returned without reloading its data.
            if ((obj != null) && (!obj.IsValid))
            {
                obj.InitObjectData(data, loadingType);
            }

            return obj;
        }

        #endregion

        #region Add

        /// <summary>
        /// A new id is generated, but the caller still has to supply the type id.
        /// </summary>
        public ReportingBookReport Add(ObjectId idIDReportingBookReportType)
        {
            return Add(ObjectId.NewId(), idIDReportingBookReportType);
        }

        /// <summary>
        /// Read-only collections throw before the factory is called. A null or already valid object
        /// from the factory makes the method return null and leaves the collection unchanged.
        /// </summary>
        public ReportingBookReport Add(ObjectId id, ObjectId idIDReportingBookReportType)
        {
            ReportingBookReport member = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateReportingBookReport(id, idIDReportingBookReportType);
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitNewObject();
                    // The type id is handed to the factory and is also stored on the object after
                    // InitNewObject has run.
                    obj.ReportingBookReportTypeID = idIDReportingBookReportType;

                    // A parent that is a ReportingBook or a ReportingReport is linked through the
                    // matching property; any other parent leaves both unset.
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

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Nothing happens while read-only or while a refresh is requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                // Both ids are cast straight from the notification data, so each index must
                // already hold an ObjectId or an InvalidCastException is thrown.
                ObjectId idIDReportingBookReportType = (ObjectId)notification.Data[ReportingBookReport.ObjectType.Properties.IDReportingBookReportType.Index];
                var obj = Repository.Factory.CreateReportingBookReport(id, idIDReportingBookReportType);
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
        /// A new view factory is built on every read.
        /// </summary>
        public ReportingBookReportsViewFactory ViewFactory
        {
            get
            {
                return new ReportingBookReportsViewFactory(this);
            }
        }

        #endregion

        #region Bulk Insert

        public ReportingBookReportBulk CreateBulk()
        {
            // The parent id is read when the delegate runs, not when the bulk is created, so it
            // reflects ParentObject at that time.
            return new ReportingBookReportBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Read-only collections throw before the bulk runs. Of the rows the bulk execution
        /// returns, only those passing BelongsToCollection become members.
        /// </summary>
        public void AddMany(ReportingBookReportBulk bulk)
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
        public IBulkGeneralLoad<ReportingBookReports> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.Normal,
            DataReturnType returnType = DataReturnType.ObjectId)
        {
            // General load bound to this collection; CreateBulkForCollectionLoading differs only
            // in passing BulkLoadType.ForLoading.
            return new ReportingBookReportsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Gets a bulk Collection loading object for loading bulk data to a collection in a collection access.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.Normal,
            DataReturnType returnType = DataReturnType.ObjectId)
        {
            return new ReportingBookReportsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion



        #region ViewFactory
        public sealed class ReportingBookReportsViewFactory : CollectionViewFactory<ReportingBookReports, ReportingBookReport>
        {
            #region Private constructor

            internal ReportingBookReportsViewFactory(ReportingBookReports collection)
                : base(collection)
            {
            }

            #endregion

            #region CreateFilteredView

            public ReportingBookReports CreateFilteredView(SelectionFilter filter)
            {
                // ArgumentValidator rejects a null filter. The view starts from this collection,
                // adds the filter's string form to its custom filters and is made read-only; a
                // null factory result is returned as null.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                var collection = Collection.Repository.Factory.CreateReportingBookReports(null, true);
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

        #region ReportingBookReportsBulkLoadFactory
        private sealed class ReportingBookReportsBulkLoadFactory :
                    BulkLoadFactory,
                    IBulkGeneralLoad<ReportingBookReports>
        {
            /// <summary>
            /// Supplies the selection settings at construction and is the target that Load fills.
            /// </summary>
            private readonly ReportingBookReports _collection;
            internal ReportingBookReportsBulkLoadFactory(
                            BulkLoadType bulkLoadType,
                            ReportingBookReports collection,
                            DataLoadingType loadingType,
                            DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookReport, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookReport.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads into a new collection from the factory rather than _collection, still using
            /// the selection settings captured from _collection. It passes true where Load passes
            /// false as the last argument.
            /// </summary>
            public ReportingBookReports LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingBookReports(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookReport.PropertiesOwner, true);
                return collection;
            }

        }
        #endregion

        #endregion

    }
}
