using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    ///     <para>
    ///         Represents a collection of Reporting Report Print objects.
    ///     </para>
    /// </summary>
    /// <see cref="ReportingReportPrint" />
    public class ReportingReportPrints : DataCollectionBase<ReportingReportPrint>
    {
        /// <summary>
        ///     <para>
        ///         Gets a <see cref="ReportingReportPrint" /> object using the specified identifier.
        ///         If not available in cache it will query the database.
        ///         It throws an exception if "checkTypeConsistency" parameter value is set to true and the identifier doesn't 
        ///         belong to an instance of "ReportingReportPrint" class.
        ///     </para>
        /// </summary>
        /// <param name="repository">
        ///     The <see cref="Repository"/> object that <see cref="ReportingReportPrint" /> belongs to.
        /// </param>
        /// <param name="id">
        ///     The <see cref="DataObjectId"/> that identifies uniquely an <see cref="ReportingReportPrint"/>.
        /// </param> 
        /// <param name="checkTypeConsistency">
        ///      <see langword="true" /> if to check type consistency, <see langword="false" /> otherwise.
        /// </param>
        internal static ReportingReportPrint GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // Null or empty identifiers skip both the cache and the database and fall through to
            // return null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReportPrint member;
                // Visibility is checked for the repository user registered for this repository, so
                // an object cached but hidden from that user falls through to the database query
                // instead of being returned.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                {
                    return member;
                }
                // A parentless collection is used only as a one-off query vehicle for the single
                // identifier; it is not attached to any owner.
                ReportingReportPrints collection = repository.Factory.CreateReportingReportPrints(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    // The result comes from a query filtered by one identifier, so at most one
                    // member is expected here.
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        ///     Initializes a new collection belonging to the given parent object.
        /// </summary>
        /// <param name="parent">
        ///     The parent <see cref="DataObjectBase"/> object.
        /// </param>
        protected internal ReportingReportPrints(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        ///     Returns the object descriptor of the collection members.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReportPrint;
        }

        /// <summary>
        ///     Creates a collection member from the given data.
        /// </summary>
        internal override ReportingReportPrint CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The identifier is rebuilt from the text form of the id column, so whatever type that
            // column holds must round-trip through ToString into an ObjectId.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingReportPrint member = Repository.Factory.CreateReportingReportPrint(id);
            // The factory may hand back an instance that is already valid, as when it is already
            // loaded; its data is then kept and the row is not re-applied.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        ///     Adds a new <see cref="ReportingReportPrint"/> object with a new identifier.
        /// </summary>
        public ReportingReportPrint Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        ///     Adds a new <see cref="ReportingReportPrint"/> object with the given identifier.
        /// </summary>
        /// <exception cref="CollectionIsReadOnlyException">
        ///     If the collection is read-only.
        /// </exception>
        public ReportingReportPrint Add(ObjectId id)
        {
            ReportingReportPrint result = null;
            if (!IsReadOnly)
            {
                ReportingReportPrint member = Repository.Factory.CreateReportingReportPrint(id);
                // An already valid instance for this id is neither re-initialised nor added again,
                // and the method then returns null.
                if (member != null && !member.IsValid)
                {
                    // The new object is initialised before its parent reference is set, so that
                    // initialisation cannot overwrite the link.
                    member.InitNewObject();
                    // Only folder print and report parents are linked automatically; under any
                    // other parent the new member is added without a parent reference.
                    if (ParentObject is ReportingFolderPrint)
                    {
                        member.ReportingFolderPrint = (ReportingFolderPrint)ParentObject;
                    }
                    if (ParentObject is ReportingReport)
                    {
                        member.ReportingReport = (ReportingReport)ParentObject;
                    }
                    AddMemberToCollection(member, true);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        /// <summary>
        ///     Adds the inserted object to the collection when notified.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore insert notifications,
            // since a refresh will reload them anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Here the id column is cast directly to ObjectId, unlike the ToString rebuild
                // used in CreateMember for raw rows.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingReportPrint member = Repository.Factory.CreateReportingReportPrint(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>
        ///     Gets a factory for views of this collection.
        /// </summary>
        public ReportingReportPrintsViewFactory ViewFactory
        {
            // A new factory is created on every access; it holds no state beyond the collection.
            get { return new ReportingReportPrintsViewFactory(this); }
        }

        /// <summary>
        ///     Creates a new bulk for inserting many objects.
        /// </summary>
        public ReportingReportPrintBulk CreateBulk()
        {
            // The bulk starts with no owner and a -1 marker, so it can be filled independently of
            // this collection before being passed to AddMany.
            return new ReportingReportPrintBulk(-1, null);
        }

        /// <summary>
        ///     Inserts the objects of the given bulk and adds those belonging to this collection.
        /// </summary>
        /// <exception cref="CollectionIsReadOnlyException">
        ///     If the collection is read-only.
        /// </exception>
        public void AddMany(ReportingReportPrintBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> rows = generalBulk.Execute(GetObjectType());
                // Every row in the bulk is inserted, but only rows whose parent matches this
                // collection become members here; the rest exist only in the store.
                CreateMembers(rows.Where(BelongsToCollection), default(DataLoadingType));
                return;
            }
            throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        /// <summary>
        ///     Creates a general bulk load for this collection.
        /// </summary>
        public IBulkGeneralLoad<ReportingReportPrints> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new ReportingReportPrintsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        ///     Creates a bulk load used for loading this collection.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new ReportingReportPrintsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        ///     <para>
        ///         Creates views of a collection of Reporting Report Print objects.
        ///     </para>
        /// </summary>
        /// <see cref="ReportingReportPrints" />
        public sealed class ReportingReportPrintsViewFactory : CollectionViewFactory<ReportingReportPrints, ReportingReportPrint>
        {
            internal ReportingReportPrintsViewFactory(ReportingReportPrints collection)
                : base(collection)
            {
            }

            /// <summary>
            ///     Creates a filtered view of the collection based on the specified filter and specified selections.
            ///     <remarks>
            ///         Even there is no synchronization between original collection and this new created view, the view is read-only.
            ///     </remarks>
            /// </summary>
            /// <param name="filter">
            ///     The <see cref="SelectionFilter"/> to filter the collection with.
            /// </param> 
            /// <returns>
            ///     Returns a collection view, instance of <see cref="ZalneZa.Repository.Metadata.Objects.ReportingReportPrints"/> class.
            /// </returns>
            /// <exception cref="NullReferenceException">
            ///     If any of the given parameters is not supplied.
            /// </exception>
            public ReportingReportPrints CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws here, before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                // we create a brand new collection
                ReportingReportPrints view = Collection.Repository.Factory.CreateReportingReportPrints(null, true);
                if (view != null)
                {
                    // we initialize them based on the current collection
                    view.Init(Collection);

                    // we add the filter to the new selection settings
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());

                    // the view is read-only
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        /// <seealso cref="ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory" />
        /// <seealso cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad{ZalneZa.Repository.Metadata.Objects.ReportingReportPrints}" />
        /// <seealso cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad" />
        private sealed class ReportingReportPrintsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingReportPrints>
        {
            private readonly ReportingReportPrints _collection;

            internal ReportingReportPrintsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingReportPrints collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportPrint, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            ///     Executes bulk loading and updates collection members with the load result.
            /// </summary>
            public override void Load()
            {
                // The flag false makes the load update the existing members of the source
                // collection in place.
                LoadBulkData(_collection.BulkLoadingCollectionAccess,
                    ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportPrint.PropertiesOwner, false);
            }

            /// <summary>
            ///     Executes bulk loading and returns a new <see cref="ZalneZa.Repository.Metadata.Objects.ReportingReportPrints"/> 
            ///     with the bulk load result.
            /// </summary>
            public ReportingReportPrints LoadToCollection()
            {
                ReportingReportPrints collection = Repository.Factory.CreateReportingReportPrints(null, true);
                // Here the flag true fills a separate new collection and leaves the source
                // collection untouched.
                LoadBulkData(collection.BulkLoadingCollectionAccess,
                    ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportPrint.PropertiesOwner, true);

                return collection;
            }
        }
    }
}
