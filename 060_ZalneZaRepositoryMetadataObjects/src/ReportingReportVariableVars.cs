/*
 * Manages the value entries under a report variable and keeps them current with the repository.
 * Lookup by id checks the user-visible cache first and falls back to a one-item collection. New
 * entries arrive through Add, insert notifications, raw rows or bulk results, and a factory
 * instance is filled only while it is not yet valid. Add sets the owning variable only when the
 * parent really is a ReportingReportVariable. Nested helpers build read-only filtered views and
 * bulk loaders from this collection's repository and selection settings.
 */
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportVariableVars : DataCollectionBase<ReportingReportVariableVar>
    {
        #region Statics

        /// <summary>
        /// A null or empty id returns null without touching the cache. A visible cached entry is
        /// returned directly; otherwise a parentless collection initialised with the id supplies
        /// the result through GetOnlyOne, and a null collection from the factory gives null.
        /// </summary>
        internal static ReportingReportVariableVar GetOrSelect(Repository repository, ObjectId id,
                                                               bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReportVariableVar data;

                var currentRepositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(currentRepositoryUser, id, out data,
                                                        checkTypeConsistency))
                {
                    return data;
                }

                var collection = repository.Factory.CreateReportingReportVariableVars(null, true);

                if (collection != null)
                {
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion

        protected internal ReportingReportVariableVars(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReportVariableVar;
        }

        /// <summary>
        /// The id cell is converted through ToString into an ObjectId before the factory is asked
        /// for the instance. Row data is applied only to an instance that is not yet valid, so an
        /// already valid one is returned with its current data.
        /// </summary>
        internal override ReportingReportVariableVar CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = Repository.Factory.CreateReportingReportVariableVar(id);

            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        public ReportingReportVariableVar Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException. A null or already valid
        /// instance from the factory makes this return null without changing the collection.
        /// </summary>
        public ReportingReportVariableVar Add(ObjectId id)
        {
            ReportingReportVariableVar memberToReturn = null;

            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateReportingReportVariableVar(id);

                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // The parent link is set only when the owner is a ReportingReportVariable;
                    // under any other parent the new entry joins the collection with that
                    // reference not set here.
                    if (ParentObject is ReportingReportVariable)
                    {
                        member.ReportingReportVariable = (ReportingReportVariable) ParentObject;
                    }

                    AddMemberToCollection(member, true);

                    memberToReturn = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return memberToReturn;
        }

        /// <summary>
        /// Ignored while read-only or while a refresh is requested. The id must already be an
        /// ObjectId in the notification data, because it is cast directly rather than parsed.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly)
            {
                if (!IsRefreshRequested)
                {
                    var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];

                    var member = Repository.Factory.CreateReportingReportVariableVar(id);

                    if (member != null && !member.IsValid)
                    {
                        member.InitObjectData(notification);
                        AddMemberToCollection(member, true);
                    }
                }
            }
        }

        /// <summary>
        /// Each access creates a new factory bound to this collection.
        /// </summary>
        public ReportingReportVariableVarsViewFactory ViewFactory
        {
            get { return new ReportingReportVariableVarsViewFactory(this); }
        }

        public sealed class ReportingReportVariableVarsViewFactory : CollectionViewFactory
        <ReportingReportVariableVars,
        ReportingReportVariableVar>
        {
            internal ReportingReportVariableVarsViewFactory(ReportingReportVariableVars collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Produces a new collection initialised from the current one, with the filter text
            /// appended to its custom filters and IsReadOnly set, so later Add or AddMany calls on
            /// the view throw. The source collection is not changed.
            /// </summary>
            public ReportingReportVariableVars CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var collection = Collection.Repository.Factory.CreateReportingReportVariableVars(null, true);

                if (collection != null)
                {
                    collection.Init(Collection);

                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());

                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }

        #region Bulkloading

        public ReportingReportVariableVarBulk CreateBulk()
        {
            // The lambda defers reading ParentObject.Id until the bulk asks for it.
            return new ReportingReportVariableVarBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Runs the bulk through the repository bulk factory for this object type, then keeps only
        /// rows accepted by BelongsToCollection before creating members. Throws on a read-only
        /// collection before any work is done.
        /// </summary>
        public void AddMany(ReportingReportVariableVarBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                var resultSet = generalBulk.Execute(GetObjectType());

                CreateMembers(resultSet.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// General and ForLoading share one private factory class, passed this collection's
        /// repository and selection settings. The returned interface decides what the caller can
        /// use.
        /// </summary>
        public IBulkGeneralLoad<ReportingReportVariableVars>
        CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full,
                       DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingReportVariableVarsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad
        CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full,
                                       DataReturnType returnType = DataReturnType.Collection)
        {
            return
                new ReportingReportVariableVarsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ReportingReportVariableVarsBulkLoadFactory :
            BulkLoadFactory, IBulkGeneralLoad<ReportingReportVariableVars>, IBulkGeneralLoad
        {
            private readonly ReportingReportVariableVars _collection;

            internal ReportingReportVariableVarsBulkLoadFactory(BulkLoadType bulkLoadType,
                ReportingReportVariableVars collection,
                DataLoadingType loadingType, DataReturnType returnType)
                : base(
                    bulkLoadType, collection.Repository, ObjectDescriptors.ReportingReportVariableVar,
                    collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads into this collection's bulk-loading access. LoadToCollection, by contrast,
            /// creates a new parentless collection, loads into it with an extra true argument and
            /// returns it.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportVariableVar
                                                                                        .PropertiesOwner);
            }

            public ReportingReportVariableVars LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingReportVariableVars(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportVariableVar
                                                                                      .PropertiesOwner, true);

                return collection;
            }
        }

        #endregion
    }
}
