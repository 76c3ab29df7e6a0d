/*
 * Manages the variables of one report, adds lookup by name and keeps the set current with the
 * repository. Names are matched without regard to case by scanning members in order, and the first
 * match wins. The indexer either throws or returns null on a miss, depending on a repository flag.
 * Fetching by id, member creation, Add, insert notifications, filtered views and bulk loading
 * follow one pattern: the factory supplies each instance, and an instance is filled only while not
 * yet valid.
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
    public class ReportingReportVariables : DataCollectionBase<ReportingReportVariable>
    {
        #region Statics

        /// <summary>
        /// Returns null for a null or empty id. Otherwise a cached variable visible to the current
        /// repository user is returned; on a miss, a parentless collection initialised with the id
        /// is asked for its only member.
        /// </summary>
        internal static ReportingReportVariable GetOrSelect(Repository repository, ObjectId id,
                                                            bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReportVariable data;

                var currentRepositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(currentRepositoryUser, id, out data,
                                                        checkTypeConsistency))
                {
                    return data;
                }

                var collection = repository.Factory.CreateReportingReportVariables(null, true);

                if (collection != null)
                {
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion

        protected internal ReportingReportVariables(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// On a miss, this throws MemberDoesNotExistOrIsNotAccessibleException only when
        /// Repository.IndexerThrowsException is true; otherwise it returns null like TryGet.
        /// </summary>
        public ReportingReportVariable this[string memberName]
        {
            get
            {
                ReportingReportVariable memberFound = this.Name(memberName);
                if (memberFound == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }

                return memberFound;
            }
        }

        /// <summary>
        /// ContainsName and both TryGet overloads use the same scan as the indexer, so they share
        /// its case-insensitive matching and null handling.
        /// </summary>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        public bool TryGet(string name, out ReportingReportVariable item)
        {
            item = this.Name(name);

            return item != null;
        }

        public ReportingReportVariable TryGet(string name)
        {
            return this.Name(name);
        }

        /// <summary>
        /// A linear scan over the collection, so each lookup costs time in proportion to the member
        /// count. A null name returns null, and members with a null Name are skipped. Both sides
        /// are upper-cased with the current culture before comparing, so "total" finds a member
        /// named "Total". When two members share a name in this sense, only the first in
        /// enumeration order can be found.
        /// </summary>
        private ReportingReportVariable Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (var member in this)
            {
                if (member != null)
                {
                    if (member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return member;
                    }
                }
            }

            return null;
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReportVariable;
        }

        /// <summary>
        /// The id is read from the row's id cell as text and parsed into an ObjectId. Data from the
        /// row fills the factory's instance only if that instance is not yet valid.
        /// </summary>
        internal override ReportingReportVariable CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = Repository.Factory.CreateReportingReportVariable(id);

            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        public ReportingReportVariable Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws when read-only. Returns null without adding anything if the factory yields null
        /// or an already valid instance, so the result must be checked.
        /// </summary>
        public ReportingReportVariable Add(ObjectId id)
        {
            ReportingReportVariable memberToReturn = null;

            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateReportingReportVariable(id);

                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // The report id is set after InitNewObject and before the variable joins the
                    // collection, so it always enters already linked to its parent.
                    member.IDReportingReport = ParentObject.Id;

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
        /// Read-only collections and collections awaiting a refresh ignore insert notifications.
        /// The id is cast directly from the notification data, and a valid existing instance is not
        /// added again.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly)
            {
                if (!IsRefreshRequested)
                {
                    var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];

                    var member = Repository.Factory.CreateReportingReportVariable(id);

                    if (member != null && !member.IsValid)
                    {
                        member.InitObjectData(notification);
                        AddMemberToCollection(member, true);
                    }
                }
            }
        }

        public ReportingReportVariablesViewFactory ViewFactory
        {
            get { return new ReportingReportVariablesViewFactory(this); }
        }

        public sealed class ReportingReportVariablesViewFactory : CollectionViewFactory
        <ReportingReportVariables,
        ReportingReportVariable>
        {
            internal ReportingReportVariablesViewFactory(ReportingReportVariables collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a separate read-only collection initialised from this one, with the filter's
            /// string form added to its custom filters. Returns null if the factory yields no
            /// collection; the original collection is not modified.
            /// </summary>
            public ReportingReportVariables CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var collection = Collection.Repository.Factory.CreateReportingReportVariables(null, true);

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

        /// <summary>
        /// The parent id is read lazily through the lambda, each time the bulk invokes it.
        /// </summary>
        public ReportingReportVariableBulk CreateBulk()
        {
            return new ReportingReportVariableBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Executes the bulk for the variable object type and creates members only from rows that
        /// pass BelongsToCollection. Throws on a read-only collection before the bulk runs.
        /// </summary>
        public void AddMany(ReportingReportVariableBulk bulk)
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
        /// The same private factory backs both methods; BulkLoadType.General or ForLoading and the
        /// interface type are the only differences.
        /// </summary>
        public IBulkGeneralLoad<ReportingReportVariables>
        CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full,
                       DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingReportVariablesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad
        CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full,
                                       DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingReportVariablesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ReportingReportVariablesBulkLoadFactory :
            BulkLoadFactory, IBulkGeneralLoad<ReportingReportVariables>, IBulkGeneralLoad
        {
            private readonly ReportingReportVariables _collection;

            internal ReportingReportVariablesBulkLoadFactory(BulkLoadType bulkLoadType,
                ReportingReportVariables collection,
                DataLoadingType loadingType, DataReturnType returnType)
                : base(
                    bulkLoadType, collection.Repository, ObjectDescriptors.ReportingReportVariable,
                    collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load writes into the collection this factory wraps. LoadToCollection writes into a
            /// newly created parentless collection with an extra true flag and returns that
            /// collection instead.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportVariable
                                                                                        .PropertiesOwner);
            }

            public ReportingReportVariables LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingReportVariables(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportVariable
                                                                                      .PropertiesOwner, true);

                return collection;
            }
        }

        #endregion
    }
}
