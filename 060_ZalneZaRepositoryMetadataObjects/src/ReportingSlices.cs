using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Log;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a strongly typed collection of <see cref="ReportingSlice">ReportingSlice</see> objects.
    /// </summary>
    public class ReportingSlices : DataCollectionBase<ReportingSlice> 
    {
        /// <summary>
        /// Returns null for a null or empty id, and also when the factory gives no collection. The
        /// cache is asked first, and only objects visible to the current repository user count as a
        /// hit.
        /// </summary>
        internal static ReportingSlice GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingSlice retObject;
                // The user is looked up per repository registration, so cache visibility is judged
                // for that registration's user.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<ReportingSlice>(user, id, out retObject, checkTypeConsistency))
                {
                    return retObject;
                }
                else
                {
                    // On a cache miss, a throw-away collection is filled for just this id, and its
                    // single member is returned.
                    ReportingSlices bufferCollection = repository.Factory.CreateReportingSlices(null, true);
                    if (bufferCollection != null)
                    {
                        bufferCollection.Init(id);
                        return bufferCollection.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        protected internal ReportingSlices(DataObjectBase parent)
         : base(parent)
        { }

        /// <summary>
		/// Gets the collection member with the specified member name.
		/// </summary>
		/// <param name="memberName">The value of the collection member's Name property.</param>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">If repository is configured to throw exceptions, when collection does not contain the requested object.</exception>
		public ReportingSlice this[string memberName]
		{
			// This getter returns null for a missing name unless the repository is set to throw.
			// Callers must handle both outcomes.
			get
			{
                ReportingSlice result = Name(memberName);
                if (result == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return result;
			}
		}

        /// <summary>
        /// Determines, whether the collection contains a member with the specified member name.
        /// </summary>
        /// <param name="name">The name of the <see cref="ReportingSlice">ReportingSlice</see> object to locate in the collection.</param>
        /// <returns><b>True</b>, when an object with the given name is contained in the current set, otherwise <b>False</b>.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Gets the collection member with the specified member name, or returns <see langword="false"/> 
        /// if such is not available.
        /// </summary>
        /// <param name="name">The name of the <see cref="ReportingSlice">ReportingSlice</see> object to locate in the collection.</param>
        /// <param name="item">Retrieved object instance.</param>
        /// <returns><b>True</b>, when the object exists in the collection, otherwise <b>False</b>.</returns>
        public bool TryGet(string name, out ReportingSlice item)
        {
            item = Name(name);
            return (item != null);
        }

        /// <summary>
        /// Gets the collection member with the specified member name, or <see langword="null"/> if such is not available.
        /// </summary>
        /// <param name="name">The name of the <see cref="ReportingSlice">ReportingSlice</see> object to locate in the collection.</param>
        /// <returns>Retrieved object instance.</returns>
        public ReportingSlice TryGet(string name)
        {
            return Name(name);
        }
        /// <summary>
        /// Linear scan that returns the first match, so duplicate names resolve to whichever comes
        /// first in enumeration order. A null name, and members whose Name is null, never match.
        /// </summary>
        private ReportingSlice Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (ReportingSlice item in this)
            {
                // Both sides are upper-cased with the current culture before comparing, so
                // matching ignores case but depends on culture. Each call allocates two strings
                // per member.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }

            return null;
        }


        /// <summary>
        /// Returns the type description of the <see cref="DataCollectionBase{T}"/> objects.
        /// </summary>
        /// <returns>Type description of the <see cref="DataCollectionBase{T}"/> objects.</returns>
        // ReSharper disable once RedundantOverridenMember
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingSlice;
        }

        /// <summary>
        /// The id is parsed from the row's id column as a string. If the factory returns an
        /// instance that is already valid, it keeps its existing data and the row is ignored.
        /// </summary>
        internal override ReportingSlice CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingSlice item = Repository.Factory.CreateReportingSlice(id);

            if (item != null && !item.IsValid)
            {
                item.InitObjectData(data, loadingType);
            }

            return item;
        }


        /// <summary>
		/// Inserts a new object of the <see cref="ReportingSlice"/> type into the repository and adds it to the collection.
		/// </summary>
		/// <returns>Object representing the new item.</returns>
		/// <exception cref="CollectionIsReadOnlyException">If this is a read-only collection.</exception>
		public ReportingSlice Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Inserts a new object of the <see cref="ReportingSlice"/> type into the repository with the specified identifier and adds it to the collection.
		/// </summary>
		/// <param name="id">Identifier value for the new object.</param>
		/// <returns>Object representing the new item.</returns>
		/// <exception cref="CollectionIsReadOnlyException">If this is a read-only collection.</exception>
		public ReportingSlice Add(ObjectId id)
		{
			ReportingSlice item = null;
			// A read-only collection always throws here. It never returns null in that case.
			if (!IsReadOnly)
			{
				item = Repository.Factory.CreateReportingSlice(id);
				// If the factory returns null or an already valid instance, nothing is added and
				// null is returned.
				if (item != null && !item.IsValid)
				{
					item.InitNewObject();
                    // When the parent is itself a ReportingSlice, the new item takes over the
                    // parent's IDReporting. Otherwise the parent's own Id is used.
                    if (item.GetType() == this.ParentObject.GetType())
                    {
                        item.IDReporting = ((ReportingSlice)ParentObject).IDReporting;
                    }
                    else
                    {
                        item.IDReporting = ParentObject.Id;
                    }
                    // The same rule applies to IDReportingReport. With a parent of another type,
                    // both foreign keys receive that same parent Id.
                    if (item.GetType() == this.ParentObject.GetType())
                    {
                        item.IDReportingReport = ((ReportingSlice)ParentObject).IDReportingReport;
                    }
                    else
                    {
                        item.IDReportingReport = ParentObject.Id;
                    }
					AddMemberToCollection(item, true);
				}
				else
				{
					item = null;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return item;
		}

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are dropped silently for read-only views and while a refresh is
            // pending, since the refresh reloads the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingSlice item = Repository.Factory.CreateReportingSlice(id);
                if (item != null && !item.IsValid)
                {
                    item.InitObjectData(notification);
                    AddMemberToCollection(item, true);
                }
            }
        }

        /// <summary>
        /// Gets an instance of the <see cref="ViewFactory"/> type that provides methods to execute operations related to
        /// performance-optimized collection views.
        /// </summary>
        public ReportingSlicesViewFactory ViewFactory
        {
            get
            {
                // A new factory is created on each access and holds only a reference to this
                // collection.
                return new ReportingSlicesViewFactory(this);
            }
        }

        /// <summary>
        /// Creates a bulk preparation collection that can be used to insert multiple <see cref="ReportingSlice">ReportingSlice</see> objects at once.
        /// </summary>
        /// <returns>An empty bulk preparation collection.</returns>
        public ReportingSliceBulk CreateBulk()
        {
            // Parent index -1 and a null getter mean the bulk is not tied to any parent id.
            return new ReportingSliceBulk(-1, null);
        }

        /// <summary>
        /// Inserts all objects prepared in the specified bulk collection into the repository and adds those belonging to this collection.
        /// </summary>
        /// <param name="bulk">The bulk preparation collection containing the data of the new objects.</param>
        /// <exception cref="CollectionIsReadOnlyException">If this is a read-only collection.</exception>
        public void AddMany(ReportingSliceBulk bulk)
        {
            if (!IsReadOnly)
            {
                // Every prepared row is inserted into the repository. Only the returned rows that
                // pass BelongsToCollection become members here, so the rest are stored but not
                // added.
                GeneralBulk bulkOperation = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> result = bulkOperation.Execute(GetObjectType());
                CreateMembers(result.Where(BelongsToCollection), default(DataLoadingType));
                return;
            }
            // Nothing is executed before this throw, so a read-only collection inserts no data at
            // all.
            throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        /// <summary>
        /// Creates a bulk load object that loads the data of the collection members and their related objects.
        /// </summary>
        /// <param name="loadingType">Specifies the data loading type.</param>
        /// <param name="returnType">Specifies the data return type.</param>
        /// <returns>Bulk load object for the current collection.</returns>
        public IBulkGeneralLoad<ReportingSlices> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new ReportingSlicesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a bulk load object that serves to load the members of the current collection.
        /// </summary>
        /// <param name="loadingType">Specifies the data loading type.</param>
        /// <param name="returnType">Specifies the data return type.</param>
        /// <returns>Bulk load object for the current collection.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new ReportingSlicesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Provides handling of CollectionViewFactory operations related to <see cref="ReportingSlices">ReportingSlices</see>.
        /// </summary>
        public sealed class ReportingSlicesViewFactory : CollectionViewFactory<ReportingSlices, ReportingSlice> 
        {
            internal ReportingSlicesViewFactory(ReportingSlices collection)
                : base(collection) 
            { }

            /// <summary>
            /// Creates a collection of <see cref="ReportingSlice">ReportingSlice</see> objects that match the specified filtering criteria.
            /// </summary>
            /// <param name="filter">Specifies the filtering criteria for the collection view.</param>
            /// <returns>Collection containing objects that match the filtering criteria.</returns>
            public ReportingSlices CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingSlices view = Collection.Repository.Factory.CreateReportingSlices(null, true);
                if (view != null)
                {
                    // The view starts from this collection, and the filter is added as text on top
                    // of its selection settings. The view is then made read-only, so Add and
                    // AddMany on it throw.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }
                return view;
            }
        }

        private sealed class ReportingSlicesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingSlices>, IBulkGeneralLoad
        {
            private readonly ReportingSlices _collection;

            internal ReportingSlicesBulkLoadFactory(BulkLoadType bulkLoadType, ReportingSlices collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingSlice, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads into this same collection. LoadToCollection instead fills a new, separate
            /// collection, which the final argument true distinguishes.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingSlice.PropertiesOwner, false);
            }

            public ReportingSlices LoadToCollection()
            {
                ReportingSlices collection = Repository.Factory.CreateReportingSlices(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingSlice.PropertiesOwner, true);
                return collection;
            }
        }
    }
}
