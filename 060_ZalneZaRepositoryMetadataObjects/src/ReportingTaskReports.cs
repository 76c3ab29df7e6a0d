using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The auto-generated web metadata collection definition of the 'Reporting Task Reports' collection class.
    /// </summary>
    public class ReportingTaskReports : DataCollectionBase<ReportingTaskReport>
    {
        /// <summary>
        /// Returns the visible cached report when there is one, otherwise loads it through a fresh
        /// collection; returns null for a null or empty id or when the factory gives no collection.
        /// </summary>
        internal static ReportingTaskReport GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                ReportingTaskReport target;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache lookup is per repository user, so an object cached but not visible to
                // this user falls through to a load instead of being returned.
                if (repository.Cache.GetObjectIfVisible(user, id, out target, checkTypeConsistency))
                    return target;

                ReportingTaskReports rtrColl = repository.Factory.CreateReportingTaskReports();
                if (rtrColl != null)
            {
                    rtrColl.Init(id);
                    // The collection was initialised from a single id, so at most one member is
                    // expected.
                    return rtrColl.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingTaskReports" /> class. 
        /// </summary>
        /// <param name="parent">Creates collection instance (called from infrastructure code).</param>
        protected internal ReportingTaskReports(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region DataCollectionBase members

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ReportingTaskReport.ObjectType; }
        }

        /// <summary>
        /// Builds a member from one loaded data row; the id column must be present at the
        /// IdProperty index.
        /// </summary>
        internal override ReportingTaskReport CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // Get reference on member object - type dependent.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[IdProperty.Index].ToString());
            ReportingTaskReport member = Repository.Factory.CreateReportingTaskReport(id);

            // Initialize new member object if it has not been yet done.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        #endregion

        #region Collection members

        /// <summary>
        /// Adds new member to the current collection.
        /// </summary>
        /// <returns>Indicates reference on newly created member.</returns>
        public ReportingTaskReport Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Adds new member to the current collection.
        /// </summary>
        /// <param name="id">Indicates preferred object id (null to assign id automatically).</param>
        /// <returns>Indicates reference on newly created member.</returns>
        public ReportingTaskReport Add(ZalneZa.Common.ObjectId id)
        {
            // Stays null when the factory gives no object or an already-valid one for this id, so
            // callers must handle a null result.
            ReportingTaskReport member = null;
            if (!IsReadOnly)
            {
                ReportingTaskReport created = Repository.Factory.CreateReportingTaskReport(id);
                if (created != null && !created.IsValid)
                {
                    created.InitNewObject();

                    // Only a collection owned by a ProjectTask links the new report to that task;
                    // under any other parent the report stays unlinked.
                    if (ParentObject is ProjectTask)
                    {
                        created.ProjectTask = (ProjectTask) ParentObject;
                    }

                    AddMemberToCollection(created);
                    member = created;
                }
            }
            else
            {
                // Filtered views are marked read-only, so adding through a view always ends here.
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }

            return member;
        }

        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored by read-only views and while a refresh is pending, since
            // the refresh will reload the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Initialize or update current collection - add new
                // member object and initialize its data with notification data.

                // Get reference on member object - type dependent.
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[IdProperty.Index];
                ReportingTaskReport member = Repository.Factory.CreateReportingTaskReport(id);

                // Initialize new member object if it has not been yet done.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member);
                }
            }
        }

        /// <summary>
        /// Gets reference on "Reporting Task Reports" view factory.
        /// </summary>
        public ReportingTaskReportsViewFactory ViewFactory
        {
            // Each access builds a new factory around this collection; it holds no state of its
            // own.
            get
        {
                return new ReportingTaskReportsViewFactory( this );
        }
        }

        /// <summary>
        /// Represents "Reporting Task Reports" view factory used to create different views (instances of the same collection type) based on different conditions.
        /// </summary>
        public sealed class ReportingTaskReportsViewFactory : CollectionViewFactory<ReportingTaskReports, ReportingTaskReport>
        {
            internal ReportingTaskReportsViewFactory(ReportingTaskReports collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates new instance of "Reporting Task Reports" collection that "is the same" as original one, but filtered with the specified filter.
            /// </summary>
            /// <param name="filter">The filter entity.</param>
            /// <returns>A reference on newly created, instantiated and filtered view collection.</returns>
            public ReportingTaskReports CreateFilteredView(SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                ReportingTaskReports view = Collection.Repository.Factory.CreateReportingTaskReports();
                if (view != null)
                {
                    view.Init(Collection);
                    // The filter is stored in its string form, so it must render to a valid
                    // selection condition.
                    view.SelectionSettings.CustomFilters.Add( filter.ToString() );
                    // Views are read-only so that Add throws and change notifications are skipped
                    // for them.
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        #endregion
    }
}
