using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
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
	/// A collection of objects of type 'ProjectAttachmentData'.
	/// </summary>
	public class ProjectAttachmentDatas : DataCollectionBase<ProjectAttachmentData>
	{
        #region --- Internal API ---
        /// <summary>
        /// Looks up a single attachment by id, first in the repository cache for the current user
        /// and only then by loading a one-element collection. Returns null for a null or empty id,
        /// or when the factory creates no collection.
        /// </summary>
        internal static ProjectAttachmentData GetOrSelect (Repository repository, ObjectId id,
                                                               bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty (id))
            {
                ProjectAttachmentData result;
                // Cache visibility is checked per repository user, so the lookup has to resolve
                // the user for this repository's registration before reading the cache.
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser (repository.Registration.Id);
                // When checkTypeConsistency is true, the cache is asked to verify that the cached
                // object really is a ProjectAttachmentData before it is returned.
                if (repository.Cache.GetObjectIfVisible (repositoryUser, id, out result, checkTypeConsistency))
                    return result;

                // The factory may return null, and that case falls through to the null result
                // instead of throwing.
                var collection = repository.Factory.CreateProjectAttachmentDatas(null, true);
                if (collection != null)
                {
                    // The fresh collection is initialised with the single id, so GetOnlyOne yields
                    // that member or nothing.
                    collection.Init (id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion --- Internal API ---


        #region --- Constructors ---
        protected internal ProjectAttachmentDatas (DataObjectBase parent)
            : base (parent)
        {
        }
        #endregion --- Constructors ---


        #region --- Public API ---

        #region --- Named data access ---
        /// <summary>
        /// Gets the data element with the specified member name.
        /// </summary>
        /// <param name="memberName">The member name of the data element</param>
        public ProjectAttachmentData this[string memberName]
        {
            get
            {
                var data = Name (memberName);
                // Whether a missing name throws or returns null is a repository-wide setting.
                // Callers that must never throw should use TryGet or ContainsName.
                if (data == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException (GetType(), GetObjectType(), memberName);

                return data;
            }
        }

        /// <summary>
        /// Indicates of the collection contains an element for a specified member name.
		/// </summary>
        /// <param name="name">Member Name</param>
        /// <returns>True if there is a element with the specified member name, otherwise false.</returns>
        public bool ContainsName (string name)
        {
            return Name (name) != null;
        }

        /// <summary>
        /// Gets the data element for the specified member name if it exists. The difference to the indexer is when there is no element found 
        /// for the specified member name, the indexer would throw a exception while this method will return false.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <param name="item">Out parameter (holds the data element if it exists).</param>
        /// <returns>True if the data element was found, otherwise false.</returns>
        public bool TryGet (string name, out ProjectAttachmentData item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Gets the data element for the specified member name if it exists. The difference to the indexer is when there is no element found 
        /// for the specified member name, the indexer would throw a exception while this method will return <c>null</c>.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <returns>The data element if found, otherwise <c>null</c>.</returns>
        public ProjectAttachmentData TryGet (string name)
        {
            return Name (name);
        }
		
		/// <summary>
        /// Internal implementation for name item access.
        /// </summary>
        /// <param name="membername">The name of the desired attachment.</param>
        private ProjectAttachmentData Name (string membername)
        {
            // A null name never matches, even an attachment whose Identifier is null, because
            // those are skipped below.
            if (membername == null)
                return null;

            // Matching is case-insensitive through ToUpper on both sides, and the first match in
            // enumeration order wins. With duplicate identifiers such as "Report" and "REPORT",
            // only the earlier one is reachable by name. The search is a linear scan on every
            // call.
            foreach (var attachment in this)
                if (attachment != null && attachment.Identifier != null && attachment.Identifier.ToUpper().Equals (membername.ToUpper()))
                    return attachment;

            return null;
        }
        #endregion --- Named data access ---


        #region --- Internal API ---
        /// <inheritdoc cref="DataCollectionBase{T}.GetObjectType"/>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectAttachmentData;
        }

        

        /// <inheritdoc cref="DataCollectionBase{T}.CreateMember"/>
        internal override ProjectAttachmentData CreateMember (ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the raw row by the property index and rebuilt from its string
            // form.
            var id = new ObjectId (data[ObjectProperties.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateProjectAttachmentData (id);
            // The factory may hand back an instance that is already valid, for example one shared
            // through the cache. Only a not-yet-valid instance is filled from the row, so existing
            // data is not overwritten.
            if (member != null && !member.IsValid)
                member.InitObjectData (data, loadingType);
            return member;
        }
        #endregion --- Internal API ---


        #region --- Collection access ---

        /// <inheritdoc cref="DataCollectionBase{T}.Add()"/>
        public ProjectAttachmentData Add()
        {
            // Every call generates a fresh id for the new attachment.
            return Add (ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new attachment under the given id and binds it to the parent project. Throws
        /// when the collection is read-only. Returns null when the factory gives no instance or an
        /// instance that is already valid, so an id already in use does not get a second member.
        /// </summary>
        public ProjectAttachmentData Add (ObjectId id)
        {
            ProjectAttachmentData result = null;
            if (!IsReadOnly)
            {
                var attachment = Repository.Factory.CreateProjectAttachmentData (id);
                if (attachment != null && !attachment.IsValid)
                {
                    attachment.InitNewObject();
                    // The foreign key to the project is taken from the owning object, so this
                    // collection must have a parent.
                    attachment.IDProject = ParentObject.Id;
                    AddMemberToCollection (attachment, true);
                    result = attachment;
                }
            }
            else
                throw new CollectionIsReadOnlyException (GetType(), GetObjectType());

            return result;
        }
        #endregion --- Collection access ---


        #region --- Object notification processing ---
        /// <summary>
        /// Processes object inserted notification from the repository. 
        /// </summary>
        /// <param name="notification">Object associated with object inserted notification.</param>
        internal override void OnObjectAdded (ObjectInsertedNotification notification)
        {
            // Inserted notifications are ignored by read-only views and while a refresh is
            // pending, because that refresh reloads the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                var memberData = Repository.Factory.CreateProjectAttachmentData (id);
                // Members that are already valid are skipped, so a repeated notification for the
                // same id does not add a duplicate.
                if (memberData != null && !memberData.IsValid)
                {
                    memberData.InitObjectData (notification);
                    AddMemberToCollection (memberData, true);
                }
            }
        }
        #endregion --- Object notification processing ---

        #region --- Collection view factory ---
        /// <summary>
        /// Returns a new factory instance for creating views of the collection.
        /// </summary>
        public ProjectAttachmentDatasViewFactory ViewFactory
        {
            // Each access creates a new factory; the factory holds no state of its own.
            get { return new ProjectAttachmentDatasViewFactory (this); }
        }


        /// <summary>
        /// Factory for creating specialized collection views.
        /// </summary>
        public sealed class ProjectAttachmentDatasViewFactory : CollectionViewFactory<ProjectAttachmentDatas, ProjectAttachmentData>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="collection">The collection to be used by the factory for creating a view.</param>
            internal ProjectAttachmentDatasViewFactory (ProjectAttachmentDatas collection)
                : base (collection)
            {
            }

            /// <summary>
            /// Creates a new collection for the related object type of the collection based on the specified filter.
            /// </summary>
            /// <param name="filter">Filter object.</param>
            /// <returns>New collection object.</returns>
            public ProjectAttachmentDatas CreateFilteredView(SelectionFilter filter)
            {
                // The filter is required because its string form is added as a custom selection
                // filter.
                ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateProjectAttachmentDatas(null, true);
				if (view != null)
				{
					// The view starts from the source collection's settings, adds the filter on
					// top, and is marked read-only. Calling Add on it therefore throws, and
					// inserted notifications are ignored.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				
				return view;
            }
        }
        #endregion --- Collection view factory ---


        #region --- Bulk access ---
        public ProjectAttachmentDataBulk CreateBulk()
        {
            // The parent index is 1, and the parent id is read lazily through the getter when the
            // bulk runs, not when it is created.
            return new ProjectAttachmentDataBulk (1, () => ParentObject.Id);
        }

        /// <summary>
        /// Runs the bulk insert and then adds only the returned rows that belong to this collection
        /// as members. Throws when the collection is read-only.
        /// </summary>
        public void AddMany (ProjectAttachmentDataBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection (bulk);
                var result = generalBulk.Execute (GetObjectType());
                CreateMembers (result.Where (BelongsToCollection), DataLoadingType.InstancesWithData);
            }
            else
                throw new CollectionIsReadOnlyException (GetType(), GetObjectType());
        }


        public IBulkGeneralLoad<ProjectAttachmentDatas> CreateBulkLoad (DataLoadingType loadingType = DataLoadingType.InstancesWithData,
                                                                            DataReturnType returnType = DataReturnType.AllData)
        {
            // The General load type is used by Load, which fills this collection, and by
            // LoadToCollection, which fills a new one.
            return new ProjectAttachmentDatasBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading (DataLoadingType loadingType = DataLoadingType.InstancesWithData,
                                                                       DataReturnType returnType = DataReturnType.AllData)
        {
            return new ProjectAttachmentDatasBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ProjectAttachmentDatasBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectAttachmentDatas>
        {
            private readonly ProjectAttachmentDatas _collection;
            internal ProjectAttachmentDatasBulkLoadFactory(BulkLoadType bulkLoadType, ProjectAttachmentDatas collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectAttachmentData, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // The false flag here and the true flag in LoadToCollection are the only
                // difference between loading into this collection and loading into a fresh one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectAttachmentData.PropertiesOwner, false); 
            }

            public ProjectAttachmentDatas LoadToCollection()
            {
                // The new collection gets its selection settings from the factory constructor's
                // source collection, not from the collection returned here.
                var collection = Repository.Factory.CreateProjectAttachmentDatas(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectAttachmentData.PropertiesOwner, true);
                return collection;
            }
        }		
        #endregion --- Bulk access ---
      
        #endregion --- Public API ---
    }
}
