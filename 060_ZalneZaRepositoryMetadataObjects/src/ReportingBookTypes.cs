namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using System;
    using System.Collections;

    /// <summary>
    /// Provides access to <see cref="ReportingBookType"/> objects . 
    /// </summary>
    public class ReportingBookTypes : DataCollectionBase<ReportingBookType>
    {
        /// <summary>
        /// Returns the visible cached type with this ID, or selects it. Returns null for a null or
        /// empty ID, or when the factory yields no collection.
        /// </summary>
        internal static ReportingBookType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookType local;
                // The lookup uses the repository's registered user, so hidden cached objects are
                // selected again.
                UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ReportingBookType>(repositoryUser, id, out local, checkTypeConsistency))
                {
                    return local;
                }
                ReportingBookTypes types = repository.Factory.CreateReportingBookTypes(null, true);
                if (types != null)
                {
                    types.Init(id);
                    return types.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a new collection instance.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        protected internal ReportingBookTypes(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Direct member collection accessor report (using member name)
        /// </summary>
        public ReportingBookType this[string memberName]
        {
            get
            {
                // Case-insensitive name lookup; the repository setting decides whether a miss
                // throws or returns null.
                ReportingBookType reportingBookType = this.Name(memberName);
                if ((reportingBookType == null) && base.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(base.GetType(), this.GetObjectType(), memberName);
                }
                return reportingBookType;
            }
        }

        /// <summary>
        /// Method that search by member name (report) in the collection
        /// </summary>
        /// <param name="name">Name of report that we want obtain</param>
        /// <returns>true - report with specified name is in collection, false - report with specified name is not in collection</returns>
        public bool ContainsName(string name) => 
            this.Name(name) != null;

        /// <summary>
        /// Method that tries to obtain specified report by its name
        /// </summary>
        /// <returns> true - specified report is in collection, false - specified report is not in collection </returns>
        public bool TryGet(string name, out ReportingBookType item)
        {
            item = this.Name(name);
            return (item != null);
        }

        /// <summary>
        /// Method that tries to obtain specified report by its name
        /// </summary>
        /// <returns> Needed item from collection if specified report is in collection, otherwise null</returns>
        public ReportingBookType TryGet(string name) => 
            this.Name(name);

        /// <summary>
        /// Searches report by member name
        /// </summary>
        /// <param name="membername">Name of report</param>
        /// <returns> Report object if report with the specified name is in collection, otherwise - null </returns>
        private ReportingBookType Name(string membername)
        {
            // A null name never matches.
            if (membername == null)
            {
                return null;
            }
            foreach (ReportingBookType item in this)
            {
                // Culture-dependent upper-casing; the first match in enumeration order wins, and
                // types with a null name are skipped.
                if (((item != null) && (item.Name != null)) && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Direct member collection accessor
        /// </summary>
        public ReportingBookType this[EReportingBookType enumKey] => 
            base[enumKey.Id()];

        internal override ObjectDescriptor GetObjectType() => 
            ReportingBookType.ObjectType;

        /// <summary>
        /// Create an object using the data passed and add it to the collection.
        /// </summary>
        /// <param name="data">Object data.</param>
        /// <param name="loadingType">Lookup loading type.</param>
        /// <returns>Data object.</returns>
        internal override ReportingBookType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The ID is rebuilt from the row's string value at the ID index.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingBookType member = base.Repository.Factory.CreateReportingBookType(id);
            // Already valid members keep their data.
            if ((member != null) && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Predefined collection
        /// </summary>
        internal override bool IsStandardRefresh =>
            false;

        /// <summary>
        /// Create a new object and add it to a collection.
        /// </summary>
        /// <returns> Newly created data object. </returns>
        public ReportingBookType Add() => 
            this.Add(ObjectId.NewId());

        /// <summary>
        /// Create a new object and add it to a collection.
        /// </summary>
        /// <param name="id"> ID of a new object. </param>
        /// <returns> Newly created data object. </returns>
        public ReportingBookType Add(ObjectId id)
        {
            ReportingBookType reportingBookType = null;
            // Read-only collections throw. No parent link is set, because types have no parent.
            if (!base.IsReadOnly)
            {
                ReportingBookType reportingBookTypeObj = this.Repository.Factory.CreateReportingBookType(id);
                if ((reportingBookTypeObj != null) && !reportingBookTypeObj.IsValid)
                {
                    reportingBookTypeObj.InitNewObject();
                    base.AddMemberToCollection(reportingBookTypeObj, true);
                    reportingBookType = reportingBookTypeObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(base.GetType(), this.GetObjectType());
            }
            return reportingBookType;
        }

        /// <summary>
        /// Skipped for read-only views and for collections waiting for a refresh.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!base.IsReadOnly && !base.IsRefreshRequested)
            {
                // Direct cast: the notification must carry an ObjectId at the ID index.
                ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                ReportingBookType reportingBookTypeObj = this.Repository.Factory.CreateReportingBookType(id);
                if ((reportingBookTypeObj != null) && !reportingBookTypeObj.IsValid)
                {
                    reportingBookTypeObj.InitObjectData(notification);
                    base.AddMemberToCollection(reportingBookTypeObj, true);
                }
            }
        }

        /// <summary>
        /// Creates a factory that makes filtered views of this collection.
        /// </summary>
        public ReportingBookTypesViewFactory ViewFactory =>
            new ReportingBookTypesViewFactory(this);

        /// <summary>
        /// Represents a view of the <see cref="ReportingBookTypes" /> object collection.
        /// </summary>
        public sealed class ReportingBookTypesViewFactory : CollectionViewFactory<ReportingBookTypes, ReportingBookType>
        {
            internal ReportingBookTypesViewFactory(ReportingBookTypes collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates a filtered view of the <see cref="ReportingBookTypes" /> object collection.
            /// </summary>
            /// <param name="filter"> Collection filter. </param>
            /// <returns> Collection filtered view. </returns>
            public ReportingBookTypes CreateFilteredView(SelectionFilter filter)
            {
                // Null filter rejected before the view is created.
                ArgumentValidator.IsNotNull("filter", filter, null);
                ReportingBookTypes types = this.Collection.Repository.Factory.CreateReportingBookTypes(null, true);
                if (types != null)
                {
                    types.Init(this.Collection);
                    types.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only.
                    types.IsReadOnly = true;
                }
                return types;
            }
        }


    }
}
