using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <remarks/>
    public class ModelImportExports : DataCollectionBase<ModelImportExport>
    {
        /// <summary>
        /// Looks up an import/export definition by id: the cache is tried first, and only when it
        /// misses is a one-off collection built to select the object from the store. A null or
        /// empty id always yields null, with no store access.
        /// </summary>
        internal static ModelImportExport GetOrSelect(Repository repository, ObjectId id, Boolean checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelImportExport member;
                UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // The cache lookup is done as the repository's own user, not the caller, so
                // visibility here follows that user's rights.
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out member, checkTypeConsistency))
                    return member;
                else
                {
                    // The parentless collection is only a vehicle for the single-id select and is
                    // not kept.
                    ModelImportExports collection = repository.Factory.CreateModelImportExports(null, true);
                    if (collection != null)
                    {
                        collection.Init(id);
                        // GetOnlyOne decides what happens when the select finds nothing or more
                        // than one row.
                        return collection.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        /// <remarks/>
        protected internal ModelImportExports(DataObjectBase parent)
            : base(parent)
        { }

        /// <summary>
        /// Accesses the collection member by its name.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <returns>The <see cref="ModelImportExport"/>.</returns>
        public ModelImportExport this[String memberName]
        {
            get
            {
                // Returns null or throws on a miss, depending on the repository-wide
                // IndexerThrowsException switch, so callers must handle both outcomes.
                ModelImportExport member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);

                return member;
            }
        }

        /// <summary>
        /// Determines whether collection contains member with given name.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <returns>
        ///   <c>True</c> if member can be found, otherwise, <c>false</c>.
        /// </returns>
        public Boolean ContainsName(String name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Tries to get the member with specified name and returns flag, indicating a successful completion.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <param name="item">The item to return.</param>
        /// <returns><c>True</c> if called successfully, otherwise, <c>false</c>.</returns>
        public Boolean TryGet(String name, out ModelImportExport item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries to get the member with specified name.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        /// <returns>Desired member or <c>null</c> if not found.</returns>
        public ModelImportExport TryGet(String name)
        {
            return Name(name);
        }

        /// <summary>
        /// Matching is case-insensitive through ToUpper on both sides, so "Export" and "EXPORT"
        /// find the same member. The first match in enumeration order wins when names collide by
        /// case. A null name and members with a null Name never match.
        /// </summary>
        private ModelImportExport Name(String membername)
        {
            if (membername == null)
                return null;

            foreach (ModelImportExport member in this)
            {
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;
            }

            return null;
        }

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelImportExport.ObjectType; }
        }

        /// <summary>
        /// Builds a member from a loaded data row. The factory may hand back an object that is
        /// already valid, and its data is then left untouched rather than overwritten by this row.
        /// </summary>
        internal override ModelImportExport CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());

            ModelImportExport result = Repository.Factory.CreateModelImportExport(id);
            if (result != null)
            {
                if (!result.IsValid)
                    result.InitObjectData(data, loadingType);
            }

            return result;
        }

        #region Add

        /// <remarks/>
        public ModelImportExport Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <remarks/>
        public ModelImportExport Add(ObjectId id)
        {
            ModelImportExport newItem = null;
            // A read-only collection, such as a filtered view, rejects Add with an exception
            // instead of returning null.
            if (!IsReadOnly)
            {
                ModelImportExport result = Repository.Factory.CreateModelImportExport(id);
                if (result != null)
                {
                    // An already-valid object for this id is not added again, and the call then
                    // returns null.
                    if (!result.IsValid)
                    {
                        result.InitNewObject();
                        // A new definition is tied to the collection's parent through
                        // IDModelTable, so ParentObject must not be null when adding.
                        result.IDModelTable = ParentObject.Id;

                        AddMemberToCollection(result, true);
                        newItem = result;
                    }
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);

            return newItem;
        }
        #endregion

        /// <remarks/>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Insert notifications are ignored on views and while a refresh is pending, because
            // the refresh reloads the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];

                ModelImportExport result = Repository.Factory.CreateModelImportExport(id);
                if (result != null)
                {
                    if (!result.IsValid)
                    {
                        result.InitObjectData(notification);
                        AddMemberToCollection(result, true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the view factory for collection.
        /// </summary>
        /// <value>The view factory.</value>
        public ModelImportExportsViewFactory ViewFactory
        {
            // A new factory is built on every access. It holds only a reference to this
            // collection.
            get { return new ModelImportExportsViewFactory(this); }
        }
        /// <summary>
        /// Represents custom view implementation for collection.
        /// </summary>
        /// <remarks/>
        public sealed class ModelImportExportsViewFactory : CollectionViewFactory<ModelImportExports, ModelImportExport>
        {
            internal ModelImportExportsViewFactory(ModelImportExports collection)
                : base(collection)
            { }

            /// <summary>
            /// Creates the filtered view using specified filter.
            /// </summary>
            /// <param name="filter">The filter to use.</param>
            /// <returns>View.</returns>
            public ModelImportExports CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ModelImportExports result = Collection.Repository.Factory.CreateModelImportExports(null, true);
                if (result != null)
                {
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }

                return result;
            }
        }
    }
}
