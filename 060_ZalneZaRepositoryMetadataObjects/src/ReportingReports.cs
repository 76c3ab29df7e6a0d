using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The ReportingReport collection.
    /// </summary>
    public class ReportingReports : DataCollectionPermissionsBase<ReportingReport>
    {
        /// <summary>
        /// Gets ReportingReport from cache or selects it from repository. Returns null if the operation fails.</summary>
        internal static ReportingReport GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {            
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReport member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // Cached reports are returned only when visible to the repository user; otherwise
                // the repository is queried.
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                    return member;

                // A standalone collection with no parent is created just to select this single id.
                var collection = repository.Factory.CreateReportingReports(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            
            return null;
        }

        protected internal ReportingReports(DataObjectBase parent) : base(parent)
        {
            
        }

        /// <summary>
        /// Gets a domain object with a given name from this collection.
        /// </summary>
        /// <param name="memberName">Name of an item to be found in the collection.</param>
        /// <returns>An domain object with a given name if its found in the collection; otherwise null.</returns>
        public ReportingReport	this[string memberName]
        {
            get
            {
                var output = Name(memberName);
                // A missing name yields null unless the repository is set to throw on indexer
                // misses.
                if (output == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                return output;
            }
        }

        /// <summary>
        /// Determines whether the collection contains item with a given name.
        /// </summary>
        /// <param name="name">Name of the object to locate in the collection.</param>
        /// <returns>True if item is found in the collection; otherwise false.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Tries to get item from collection.
        /// </summary>
        /// <param name="name">Name of the item to be found in the collection.</param>
        /// <param name="item">If the item is found in the collection contains that item; otherwise null.</param>
        /// <returns>True if the item is found in the collection; otherwise false.</returns>
        public bool TryGet(string name, out ReportingReport item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Gets item from collection or null if collection doesn't contain item with such name.
        /// </summary>
        /// <param name="name">Name of the object to be found in the collection.</param>
        /// <returns>Object from collection.</returns>
        public ReportingReport TryGet(string name)
        {
            return Name(name);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Name of the generated method can not be changed.")]
        private ReportingReport Name(string membername)
        {
            // A null name never matches, even a report whose name is null.
            if (membername == null)
                return null;

            // Linear scan: cost grows with collection size, and the first match wins when names
            // repeat case-insensitively.
            foreach (var item in this)
            {
                // Names compare case-insensitively by upper-casing with the current culture, so
                // results can vary by culture.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }

            return null;
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReport;
        }

        internal override ReportingReport CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            // The report type id is read from the row because the factory picks the concrete
            // report class from it.
            var baseTypeId = new ObjectId(data[ReportingReport.ObjectType.Properties.IDReportingReportType.Index].ToString());
			
            var member = Repository.Factory.CreateReportingReport(id, baseTypeId);

            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);

            return member;
        }

        /// <summary>
        /// Create new object with unique id and adds it to the current collection.
        /// </summary>
        public ReportingReport Add(ObjectId idIDReportingReportType)
        {
            return Add(ObjectId.NewId(), idIDReportingReportType);
        }
        
        /// <summary>
        /// Create new object with defined <paramref name="id"/> and adds it to the current collection. 
        /// </summary>
        /// <param name="id">Id of the new object</param>
        /// <returns>New instance of ReportingReport object.</returns>
        public ReportingReport Add(ObjectId id, ObjectId idIDReportingReportType)
        {
            ReportingReport member = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateReportingReport(id, idIDReportingReportType);

                // If the id already maps to a valid object, nothing is added and null is returned.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // The type is set after InitNewObject so default initialization does not
                    // overwrite it.
                    obj.ReportingReportTypeID = idIDReportingReportType;
                    // New reports are placed in the folder that owns this collection; ParentObject
                    // must be set.
                    obj.IDReportingParentFolder = ParentObject.Id;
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

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                // The type id comes from the notification so the right report subclass is created.
                var baseTypeId = (ObjectId)notification.Data[ReportingReport.ObjectType.Properties.IDReportingReportType.Index]; 

                
                var member = Repository.Factory.CreateReportingReport(id, baseTypeId);

                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        public ReportingReportsViewFactory  ViewFactory
        {
            get
            {
                return new ReportingReportsViewFactory(this);
            }
        }

        public ReportingReportBulk CreateBulk()
        {
			// The parent id is taken through a delegate, so it is read when the bulk needs it, not
			// when the bulk is created.
			return new ReportingReportBulk(1, () => ParentObject.Id);
		}
		
        public void AddMany(ReportingReportBulk bulk)
		{
			if (!IsReadOnly)
			{
                var collectionBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var ids = collectionBulk.Execute(GetObjectType());
                // Only created ids that match this collection's selection become members here.
                CreateMembers(ids.Where(BelongsToCollection), DataLoadingType.CreateNewObjects);
			}
			else
			{
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

        public IBulkGeneralLoad<ReportingReports> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.CopyOfData)
        {
            return new ReportingReportsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.CopyOfData)
        {
            return new ReportingReportsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        public sealed class ReportingReportsViewFactory : CollectionViewFactory<ReportingReports, ReportingReport>
        {
			internal ReportingReportsViewFactory(ReportingReports collection) : base(collection)
			{
			}

			public ReportingReports CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

                ReportingReports collection = Collection.Repository.Factory.CreateReportingReports(null, true);
				if (collection != null)
				{
					collection.Init(Collection);
					// The filter is added as text on top of the source collection's copied
					// selection settings.
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());

					// Filtered views are read-only, so adding to them throws.
					collection.IsReadOnly = true;
				}

				return collection;
			}
        }
        
        private sealed class ReportingReportsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingReports>
		{
			private readonly ReportingReports _collection;

            internal ReportingReportsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingReports collection, DataLoadingType loadingType, DataReturnType returnType) :
			    base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingReport, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReport.PropertiesOwner, false);
			}
        	
			public ReportingReports LoadToCollection()
			{
                var collection = Repository.Factory.CreateReportingReports(null, true);
                // Fills a new standalone collection and leaves this one untouched.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReport.PropertiesOwner, true);
				
				return collection;
			}
		}
    }
}
