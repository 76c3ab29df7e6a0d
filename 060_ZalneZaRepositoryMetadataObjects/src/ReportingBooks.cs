namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Linq.Expressions;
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
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides access to <see cref="ReportingBook"/> objects . 
    /// </summary>
    public class ReportingBooks : DataCollectionPermissionsBase<ReportingBook>
    {
        /// <summary>
        /// Returns the visible cached book with this ID, or selects it through a new collection.
        /// Returns null for a null or empty ID, or when the factory yields no collection.
        /// </summary>
        internal static ReportingBook GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBook local;
                // Visibility is checked for the user registered with this repository; a cached
                // book that user cannot see is selected again.
                UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ReportingBook>(repositoryUser, id, out local, checkTypeConsistency))
                {
                    return local;
                }
                ReportingBooks books = repository.Factory.CreateReportingBooks(null, true);
                if (books != null)
                {
                    books.Init(id);
                    return books.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a new collection instance.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        protected internal ReportingBooks(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Direct member collection accessor report (using member name)
        /// </summary>
        public ReportingBook this[string memberName]
        {
            get
            {
                // Name lookup ignores case. When no book matches, the repository setting decides
                // whether this throws or returns null.
                ReportingBook reportingBook = this.Name(memberName);
                if ((reportingBook == null) && base.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(base.GetType(), this.GetObjectType(), memberName);
                }
                return reportingBook;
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
        public bool TryGet(string name, out ReportingBook item)
        {
            item = this.Name(name);
            return (item != null);
        }

        /// <summary>
        /// Method that tries to obtain specified report by its name
        /// </summary>
        /// <returns> Needed item from collection if specified report is in collection, otherwise null</returns>
        public ReportingBook TryGet(string name) => 
            this.Name(name);

        /// <summary>
        /// Searches report by member name
        /// </summary>
        /// <param name="membername">Name of report</param>
        /// <returns> Report object if report with the specified name is in collection, otherwise - null </returns>
        private ReportingBook Name(string membername)
        {
            // A null name never matches, even when books with a null name exist.
            if (membername == null)
            {
                return null;
            }
            // Linear scan that returns the first match, so when names differ only by case, the
            // earlier book in enumeration order wins.
            foreach (ReportingBook item in this)
            {
                // Both sides are upper-cased with the current culture, so the match can depend on
                // the thread's culture. Books with a null name are skipped.
                if (((item != null) && (item.Name != null)) && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }
            return null;
        }

        internal override ObjectDescriptor GetObjectType() => 
            ReportingBook.ObjectType;

        /// <summary>
        /// Create an object using the data passed and add it to the collection.
        /// </summary>
        /// <param name="data">Object data.</param>
        /// <param name="loadingType">Lookup loading type.</param>
        /// <returns>Data object.</returns>
        internal override ReportingBook CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // A book's concrete instance depends on its type, so the type ID is read from the row
            // along with the object ID.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingBook member = base.Repository.Factory.CreateReportingBook(id, new ObjectId(data[ReportingBook.ObjectType.Properties.IDReportingBookType.Index].ToString()));
            // Already valid members keep their data, so a repeated load does not overwrite cached
            // state.
            if ((member != null) && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Create a new object and add it to a collection.
        /// </summary>
        /// <param name="idIDReportingBookType"> Value of the <see cref="ReportingBook.IDReportingBookType" /> property for a new object. </param>
        /// <returns> Newly created data object. </returns>
        public ReportingBook Add(ObjectId idIDReportingBookType) => 
            this.Add(ObjectId.NewId(), idIDReportingBookType);

        /// <summary>
        /// Create a new object and add it to a collection.
        /// </summary>
        /// <param name="id"> ID of a new object. </param>
        /// <param name="idIDReportingBookType"> Value of the <see cref="ReportingBook.IDReportingBookType" /> property for a new object. </param>
        /// <returns> Newly created data object. </returns>
        public ReportingBook Add(ObjectId id, ObjectId idIDReportingBookType)
        {
            ReportingBook reportingBook = null;
            // Read-only collections and views throw instead of adding.
            if (!base.IsReadOnly)
            {
                // The factory gets the type ID so it can create the instance that matches the book
                // type.
                ReportingBook reportingBookObj = this.Repository.Factory.CreateReportingBook(id, idIDReportingBookType);
                // When the factory returns null or a valid existing object, nothing is added and
                // the method returns null.
                if ((reportingBookObj != null) && !reportingBookObj.IsValid)
                {
                    reportingBookObj.InitNewObject();
                    // Sets the type and the parent folder after InitNewObject, so these values
                    // come after the defaults.
                    reportingBookObj.ReportingBookTypeID = idIDReportingBookType;
                    reportingBookObj.IDReportingParentBookFolder = base.ParentObject.Id;
                    base.AddMemberToCollection(reportingBookObj, true);
                    reportingBook = reportingBookObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(base.GetType(), this.GetObjectType());
            }
            return reportingBook;
        }

        /// <summary>
        /// Mirrors a book inserted elsewhere into this collection; skipped for read-only views and
        /// for collections waiting for a refresh.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!base.IsReadOnly && !base.IsRefreshRequested)
            {
                ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                // The notification must carry ObjectIds at both the ID and type indexes; the
                // direct casts throw otherwise.
                ObjectId idIDReportingBookType = (ObjectId) notification.Data[ReportingBook.ObjectType.Properties.IDReportingBookType.Index];
                ReportingBook reportingBookObj = this.Repository.Factory.CreateReportingBook(id, idIDReportingBookType);
                if ((reportingBookObj != null) && !reportingBookObj.IsValid)
                {
                    reportingBookObj.InitObjectData(notification);
                    base.AddMemberToCollection(reportingBookObj, true);
                }
            }
        }

        /// <summary>
        /// Creates a factory that makes filtered views of this collection.
        /// </summary>
        public ReportingBooksViewFactory ViewFactory =>
            new ReportingBooksViewFactory(this);

        /// <summary>
        /// Creates a bulk object with collection-specific parameters.
        /// </summary>
        /// <returns>A bulk containing collection-specific parameters.</returns>
        public ReportingBookBulk CreateBulk() => 
            new ReportingBookBulk(1, () => base.ParentObject.Id);

        /// <summary>
        /// Creates a collection of new objects specified in the bulk.
        /// </summary>
        /// <param name="bulk">A bulk containing parameters for creating collection new objects.</param>
        /// <exception cref="CollectionIsReadOnlyException" />
        public void AddMany(ReportingBookBulk bulk)
        {
            // Fails before any bulk runs against the repository.
            if (base.IsReadOnly)
            {
                throw new CollectionIsReadOnlyException(base.GetType(), this.GetObjectType());
            }
            GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
            List<ArrayList> list = generalBulk.Execute(this.GetObjectType());
            // Only rows whose objects belong to this collection become members.
            ArrayList[] data = list.Where<ArrayList>(new Func<ArrayList, bool>(this.BelongsToCollection)).ToArray<ArrayList>();
            this.CreateMembers(data, DataLoadingType.PrefetchAllData);
        }

        /// <summary>
        /// Creates a bulk load object for fast general loading  with possibility to specify additional loading parameters.
        /// </summary>
        /// <param name="loadingType">Lookup loading type.</param>
        /// <param name="returnType">Type of return object instances.</param>
        /// <returns>Bulk load data accessor.</returns>
        public IBulkGeneralLoad<ReportingBooks> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.PrefetchAllData, DataReturnType returnType = DataReturnType.ObjectCollection) => 
            new ReportingBooksBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);

        /// <summary>
        /// Creates a bulk load object for fast collection loading  with possibility to specify additional loading parameters.
        /// </summary>
        /// <param name="loadingType">Lookup loading type.</param>
        /// <param name="returnType">Type of return object instances.</param>
        /// <returns>Bulk load data accessor.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.PrefetchAllData, DataReturnType returnType = DataReturnType.ObjectCollection) => 
            new ReportingBooksBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);

        /// <summary>
        /// Represents a view of the <see cref="ReportingBooks" /> object collection.
        /// </summary>
        public sealed class ReportingBooksViewFactory : CollectionViewFactory<ReportingBooks, ReportingBook>
        {
            internal ReportingBooksViewFactory(ReportingBooks collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates a filtered view of the <see cref="ReportingBooks" /> object collection.
            /// </summary>
            /// <param name="filter"> Collection filter. </param>
            /// <returns> Collection filtered view. </returns>
            public ReportingBooks CreateFilteredView(SelectionFilter filter)
            {
                // Null filter rejected before the view is created.
                ArgumentValidator.IsNotNull("filter", filter, null);
                ReportingBooks books = this.Collection.Repository.Factory.CreateReportingBooks(null, true);
                if (books != null)
                {
                    books.Init(this.Collection);
                    books.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only; adds on them throw.
                    books.IsReadOnly = true;
                }
                return books;
            }
        }

        /// <summary>
        /// Represents a bulk load factory for the <see cref="ReportingBooks" /> object collection.
        /// </summary>
        private sealed class ReportingBooksBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBooks>, IBulkGeneralLoad
        {
            private readonly ReportingBooks _collection;
            /// <summary>
            /// The loader shares the source collection's selection settings.
            /// </summary>
            internal ReportingBooksBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBooks collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBook, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            /// <summary>
            /// Load data from bulk.
            /// </summary>
            public override void Load()
            {
                this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ReportingBook.ObjectType.PropertiesOwner, false);
            }
            
            /// <summary>
            /// Load data from bulk into collection.
            /// </summary>
            /// <returns>Data object collection.</returns>
            public ReportingBooks LoadToCollection()
            {
                ReportingBooks bulkLoadingCollection = this.Repository.Factory.CreateReportingBooks(null, true);
                // A fresh collection is filled, and the source collection is left untouched.
                this.LoadBulkData(bulkLoadingCollection.BulkLoadingCollectionAccess, ReportingBook.ObjectType.PropertiesOwner, true);
                return bulkLoadingCollection;
            }
        }


    }
}
