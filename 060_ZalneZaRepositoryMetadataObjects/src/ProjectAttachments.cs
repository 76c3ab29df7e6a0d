using System.IO;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.Serialization;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;
using ZalneZa.Repository.Metadata.Storage;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>Collection of <see cref="ProjectAttachment" /> objects. </summary>
    /// <remarks>
    /// This class is used as parent for child objects of the type <see cref="ProjectAttachment" /> (children of <see cref="Project" /> object).
    /// You can select, add or remove collection objects and perform other common collection operations.
    /// </remarks>
    /// <example>
    /// Adding a <see cref="ProjectAttachment" /> object:
    /// <code>
    /// parentProject.ProjectAttachments.Add();
    /// </code>
    /// <para />
    /// Removing a <see cref="ProjectAttachment" /> object:
    /// <code>
    /// parentProject.ProjectAttachments.RemoveAt(0);
    /// </code>
    /// <para />
    /// Selecting a <see cref="ProjectAttachment" /> object by Id:
    /// <code>
    /// 
    /// var collection = this.Repository.Factory.CreateProjectAttachments(this.Repository, parentProject);
    /// collection.SelectById(Id);
    /// ProjectAttachment projectAttachment = collection.First();
    /// </code>
    /// </example>
    /// <seealso cref="Project" />
    /// <seealso cref="ProjectAttachment" />
    public class ProjectAttachments : DataCollectionBase<ProjectAttachment>
    {
        #region Serialization

        /// <summary>
        /// Exports object(s) from the collection to the output stream.
        /// </summary>
        /// <param name="output">The output stream.</param> 
        /// <param name="configuration">The configuration which defines the export.</param> 
        /// <returns>The result of the export.</returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="output"/> or the <paramref name="configuration"/> is <c>null</c>.</exception>
        /// <exception cref="OperationFailedException">There are some problems with exporting content.</exception>
        /// <exception cref="ArgumentException">The <paramref name="configuration" /> content does not have enough information to do the export.</exception>
        public AttachmentsExportResult Export(Stream output, AttachmentsExportConfiguration configuration)
        {
            // Passing null for the resolver makes the export use the default storage resolver.
            return Export(output, configuration, null);
        }

        /// <summary>
        /// Exports object(s) from the collection to the output stream.
        /// </summary>
        /// <param name="output">The output stream.</param> 
        /// <param name="configuration">The configuration which defines the export.</param> 
        /// <param name="storageResolver">The custom storage resolver. If <c>null</c> the default storage resolver (<see cref="StorageFactory"/>) is used..</param> 
        /// <returns>The result of the export.</returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="output"/> or the <paramref name="configuration"/> is <c>null</c>.</exception>
        /// <exception cref="OperationFailedException">There are some problems with exporting content.</exception>
        /// <exception cref="ArgumentException">The <paramref name="configuration" /> content does not have enough information to do the export.</exception>
        public AttachmentsExportResult Export(Stream output, AttachmentsExportConfiguration configuration, Func<ProjectStorageAlias, IStorage> storageResolver)
        {
            // Both arguments are checked before the export object is built, so a null fails here
            // with ArgumentNullException and no export resources are ever created.
            ArgumentValidator.IsNotNull(nameof(output), output);
            ArgumentValidator.IsNotNull(nameof(configuration), configuration);

            // ParentObject is cast with "as", so a parent that is not a Project reaches the export
            // as null rather than failing here.
            var export = new AttachmentsExport(output, ParentObject as Project, configuration, storageResolver);
            // The export is disposed even when Export throws, so the output stream and storage it
            // holds are released on both success and failure.
            using (export)
            {
                return export.Export();
            }
        }        
        
        /// <summary>
        /// Imports object(s) from the input stream and updates the collection.        
        /// </summary>
        /// <param name="input">The input stream.</param> 
        /// <param name="configuration">The configuration which defines the import.</param> 
        /// <returns>The result of the import.</returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="input"/> or the <paramref name="configuration"/> is <c>null</c>.</exception>
        /// <exception cref="OperationFailedException">There are some problems with importing content.</exception>
        /// <exception cref="ArgumentException">The <paramref name="configuration" /> content does not have enough information to do the import or input stream contains too big file.</exception>
        public AttachmentsImportResult Import(Stream input, AttachmentsImportConfiguration configuration)
        {
            // Passing null for the resolver makes the import use the default storage resolver.
            return Import(input, configuration, null); 
        }

        /// <summary>
        /// Imports object(s) from the input stream and updates the collection.        
        /// </summary>
        /// <param name="input">The input stream.</param> 
        /// <param name="configuration">The configuration which defines the import.</param> 
        /// <param name="storageResolver">The custom storage resolver. If <c>null</c> the default storage resolver (<see cref="StorageFactory"/>) is used..</param> 
        /// <returns>The result of the import.</returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="input"/> or the <paramref name="configuration"/> is <c>null</c>.</exception>
        /// <exception cref="OperationFailedException">There are some problems with importing content.</exception>
        /// <exception cref="ArgumentException">The <paramref name="configuration" /> content does not have enough information to do the import or input stream contains too big file.</exception>
        public AttachmentsImportResult Import(Stream input, AttachmentsImportConfiguration configuration, Func<ProjectStorageAlias, IStorage> storageResolver)
        {
            // Both arguments are checked before the import object is built, so a null fails here
            // with ArgumentNullException and no import resources are ever created.
            ArgumentValidator.IsNotNull(nameof(input), input);
            ArgumentValidator.IsNotNull(nameof(configuration), configuration);

            // ParentObject is cast with "as", so a parent that is not a Project reaches the import
            // as null rather than failing here.
            var import = new AttachmentsImport(input, ParentObject as Project, configuration, storageResolver);
            // The import is disposed even when Import throws, so the input stream and storage it
            // holds are released on both success and failure.
            using (import)
            {
                return import.Import();
            }
        }

        #endregion

        #region Access To Caching Object
        /// <summary>
        /// Returns a cached attachment visible to the current repository user, or selects it by id.
        /// A null or empty id returns null without touching the cache.
        /// </summary>
        internal static ProjectAttachment GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectAttachment obj;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache lookup is scoped to the user, so an object that exists but is not
                // visible to this user falls through to a fresh selection.
                if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                {
                    return obj;
                }

                // The lookup collection has no parent, so it is not tied to any project and finds
                // the attachment by id alone.
                var collection = repository.Factory.CreateProjectAttachments(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    // The result is null when the factory gives no collection or the selection
                    // finds nothing.
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes an instance of ProjectAttachments.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        protected internal ProjectAttachments(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Object Indexer: ProjectAttachmentsCollection ["objectMemberName"]

        /// <summary>Gets <see cref="ProjectAttachment" /> object on a given index from the collection.</summary>
        /// <param name="memberName">The index.</param>
        /// <returns>The <see cref="ProjectAttachment" /> on a given index.</returns>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">Can occur only if <c>Repository.IndexerThrowsException</c> property is true and collection has not member with specified index.</exception>
        public ProjectAttachment this[string memberName]
        {
            get
            {
                var obj = Name(memberName);
                // A missing name returns null unless the repository is set to throw from indexers.
                if (obj == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }

                return obj;
            }
        }

        /// <summary>Checks whether the collection contains some object with specific name.</summary>
        /// <param name="name">The name.</param>
        /// <returns>True if there exists an object with the specified name; otherwise, false.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null ;
        }

        #region Access To Member

        /// <summary>
        /// Returns the object with the specified name. If item is not found in the collection, returns 'false'.
        /// </summary>
        /// <param name="name">The name of object to find.</param>
        /// <param name="item">The item.</param>
        /// <returns>If item is not found, 'false'; otherwise, 'true'.</returns>
        public bool TryGet(string name, out ProjectAttachment item)
        {
            item = Name(name);
            return item != null ;
        }

        /// <summary>
        /// Returns the object with the specified name. If item is not found in the collection, returns 'false'.
        /// </summary>
        /// <param name="name">The name of object to find.</param>        
        /// <returns>If item is not found, 'null'; otherwise, the object.</returns>
        public ProjectAttachment TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Case-insensitive linear scan that returns the first match. A null name, null items and
        /// items without a name never match. If several items share a name differing only in case,
        /// the earliest one wins.
        /// </summary>
        private ProjectAttachment Name(string membername)

        {
            if (membername == null) return null;
            foreach (var item in this)
            {
                // ToUpper uses the current culture, so the match can depend on the thread culture,
                // for example with dotted and dotless I.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))return item;
            }

            return null;
        }

        #endregion

        #endregion

        #region ObjectCollectionBase Implementation

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectAttachment;
        }

        /// <summary>
        /// Members already valid in the factory's cache are returned as they are. Only a fresh,
        /// invalid instance is filled from the loaded row, so cached state is not overwritten.
        /// </summary>
        internal override ProjectAttachment CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var objectId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString()); 
            var member = Repository.Factory.CreateProjectAttachment(objectId);
            if ((member != null) && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        #endregion

        #region Member Management

        /// <summary>Adds an object to the collection.</summary>        
        /// <returns>A reference to the object that was added to the collection.</returns>
        public ProjectAttachment Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>Adds an object with specific id to the collection.</summary>        
        /// <param name="id">The id of an object to add.</param>        
        /// <returns>A reference to the object that was added to the collection.</returns>
        public ProjectAttachment Add(ObjectId id)
        {
            ProjectAttachment member = null;
            if (!IsReadOnly)
            {
                var item = Repository.Factory.CreateProjectAttachment(id);
                // A factory result that is already valid is not added, and the method then returns
                // null instead of throwing.
                if (item != null && !item.IsValid)
                {
                    item.InitNewObject();
                    // The parent link must be set before the item is added to the collection, so
                    // that membership checks based on IDProject already see this project.
                    item.IDProject = ParentObject.Id;
                    // Explicitly set. It is not set automatically because we create the children object not in the repository, but directly by factory method.
                    AddMemberToCollection(item, true);
                    member = item;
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
            // Notifications are ignored for read-only views and while a refresh is pending, since
            // the refresh reloads the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = Repository.Factory.CreateProjectAttachment(objectId);
                // Only instances not yet valid are initialised and added, so an object already
                // known to this session is not added a second time.
                if ((member != null) && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        #endregion

        #region View Factory

        /// <summary>Gets the view factory which can be used to select the view on the collection. </summary>        
        public ProjectAttachmentsViewFactory ViewFactory
        {
            get { return new ProjectAttachmentsViewFactory(this); }
        }

        /// <summary> Factory for creation of view on <see cref="ProjectAttachments" /> collection.</summary>
        public sealed class ProjectAttachmentsViewFactory : CollectionViewFactory<ProjectAttachments, ProjectAttachment>
        {
            /// <summary>
            /// Initializes an instance of ProjectAttachmentsViewFactory.
            /// </summary>
            /// <param name="collection">The collection to create the view from.</param>
            internal ProjectAttachmentsViewFactory(ProjectAttachments collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create <see cref="ProjectAttachments" /> view with filtration defined by <paramref name="filter" />.
            /// </summary>
            /// <param name="filter">The filter to apply on.</param>
            /// <returns>Designated <see cref="ProjectAttachments" /> view.</returns>
            /// <exception cref="ArgumentNullException">If <paramref name="filter" /> is null.</exception>
            public ProjectAttachments CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull(nameof(filter), filter);

                // The view is a new detached collection that copies the source selection and adds
                // the filter. It is read-only, so Add and AddMany on it throw.
                ProjectAttachments view = Collection.Repository.Factory.CreateProjectAttachments(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        #endregion

        #region BulkCreate

        /// <summary>
        /// Creates a new structure for containing bulk objects.
        /// </summary>
        /// <returns>The structure for bulk creating new objects.</returns>
        public ProjectAttachmentBulk CreateBulk()
        {
            // The callback reads the parent id at bulk execution time rather than when the bulk is
            // created.
            return new ProjectAttachmentBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds the specified bulk objects to the collection.
        /// </summary>
        /// <param name="bulk">The structure with a bulk objects.</param>
        /// <exception cref="MemberAlreadyExistsException">Can occur only if <c>Repository.ThrowsAddExceptionIfMemberExists</c> property is true and some object with a same Id already exists in the collection.</exception>
        /// <exception cref="MemberAlreadyExistsException">Can occur only if <c>Repository.ThrowsAddExceptionIfMemberExists</c> property is true and some object with a same name already exists in the collection.</exception>
        /// <exception cref="CollectionIsReadOnlyException">The collection is read-only.</exception>
        public void AddMany(ProjectAttachmentBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk tmpBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var data = tmpBulk.Execute(GetObjectType());
                // The bulk result may contain rows for other parents; only rows that belong to
                // this collection become members.
                var belongingCollection = data.Where(BelongsToCollection);
                CreateMembers(belongingCollection);                
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion

        #region BulkLoad

        /// <summary>
        /// Creates a new structure for bulk load operation.
        /// </summary>
        /// <param name="loadingType">The loading type.</param>
        /// <param name="returnType">The return type.</param>
        /// <returns>The structure for bulk load.</returns>
        public IBulkGeneralLoad<ProjectAttachments> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.OnlySelection, DataReturnType returnType = DataReturnType.List)
        {
            // General load: the default OnlySelection loading with List return type is used unless
            // the caller chooses otherwise.
            return new ProjectAttachmentsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a new structure for bulk load for collection loading.
        /// </summary>
        /// <param name="loadingType">The loading type.</param>
        /// <param name="returnType">The return type.</param>
        /// <returns>The structure for bulk load.</returns>
        /// <remarks>This method is deprecated and will be removed in the future, use <see cref="CreateBulkLoad"/> method instead.</remarks>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.OnlySelection, DataReturnType returnType = DataReturnType.List)
        {
            return new ProjectAttachmentsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ProjectAttachmentsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectAttachments>
        {
            private readonly ProjectAttachments _collection;

            internal ProjectAttachmentsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectAttachments collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectAttachment, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills this collection in place, while LoadToCollection fills a new detached
                // collection; the final boolean tells the two apart.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectAttachment.PropertiesOwner, false);
            }

            public ProjectAttachments LoadToCollection()
            {
                var collection = this.Repository.Factory.CreateProjectAttachments(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectAttachment.PropertiesOwner, true);
                return collection;
            }
        }

        #endregion
    }
}
