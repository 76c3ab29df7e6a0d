using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    ///     <para>
    ///         Represents a collection of ReportingReportRolePermission objects.
    ///     </para>
    /// </summary>
    /// <see cref="ReportingReportRolePermission" />
    public class ReportingReportRolePermissions : DataCollectionBase<ReportingReportRolePermission>
    {
        /// <summary>
        ///     <para>
        ///         Gets a <see cref="ReportingReportRolePermission" /> object using the specified identifier.
        ///         If not available in cache it will query the database.
        ///         It throws an exception if "checkTypeConsistency" parameter value is set to true and the identifier doesn't 
        ///         belong to an instance of "ReportingReportRolePermission" class.
        ///     </para>
        /// </summary>
        /// <param name="repository">
        ///     The <see cref="Repository"/> object that <see cref="ReportingReportRolePermission" /> belongs to.
        /// </param>
        /// <param name="id">
        ///     The <see cref="DataObjectId"/> that identifies uniquely an <see cref="ReportingReportRolePermission"/>.
        /// </param> 
        /// <param name="checkTypeConsistency">
        ///      <see langword="true" /> if to check type consistency, <see langword="false" /> otherwise.
        /// </param>
        internal static ReportingReportRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // Null or empty identifiers return null without touching the cache or the database.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReportRolePermission member;
                // The cache lookup is filtered by what the repository's registered user can see;
                // objects hidden from that user are looked up again in the database.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                {
                    return member;
                }
                // A temporary parentless collection serves only to query this single id.
                ReportingReportRolePermissions collection = repository.Factory.CreateReportingReportRolePermissions(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        ///     Initializes a new collection belonging to the given parent object.
        /// </summary>
        /// <param name="parent">
        ///     The parent <see cref="DataObjectBase"/> object.
        /// </param>
        protected internal ReportingReportRolePermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        ///     Returns the object descriptor of the collection members.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReportRolePermission;
        }

        /// <summary>
        ///     Creates a collection member from the given data.
        /// </summary>
        internal override ReportingReportRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the text of the id column, so that column's value has to
            // round-trip through ToString.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingReportRolePermission member = Repository.Factory.CreateReportingReportRolePermission(id);
            // An instance the factory returns already valid keeps its data; the row is not applied
            // again.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        ///     Adds a new <see cref="ReportingReportRolePermission"/> object with a new identifier.
        /// </summary>
        public ReportingReportRolePermission Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        ///     Adds a new <see cref="ReportingReportRolePermission"/> object with the given identifier.
        /// </summary>
        /// <exception cref="CollectionIsReadOnlyException">
        ///     If the collection is read-only.
        /// </exception>
        public ReportingReportRolePermission Add(ObjectId id)
        {
            ReportingReportRolePermission result = null;
            if (!IsReadOnly)
            {
                ReportingReportRolePermission member = Repository.Factory.CreateReportingReportRolePermission(id);
                // If the id maps to an already valid instance, nothing is added and null is
                // returned.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // Only a report parent is linked; that setter also updates the parent
                    // bookkeeping. Under other parents the member stays unlinked.
                    if (ParentObject is ReportingReport)
                    {
                        member.ReportingReport = (ReportingReport)ParentObject;
                    }
                    AddMemberToCollection(member, true);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        /// <summary>
        ///     Adds the inserted object to the collection when notified.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored by read-only views and by collections waiting for a
            // refresh, since they will be reloaded.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id is cast directly from the notification data rather than parsed from text.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingReportRolePermission member = Repository.Factory.CreateReportingReportRolePermission(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>
        ///     Gets a factory for views of this collection.
        /// </summary>
        public ReportingReportRolePermissionsViewFactory ViewFactory
        {
            get { return new ReportingReportRolePermissionsViewFactory(this); }
        }

        /// <summary>
        ///     Creates a new bulk for inserting many objects.
        /// </summary>
        public ReportingReportRolePermissionBulk CreateBulk()
        {
            // The bulk has no owner at first (-1, null) and becomes bound only when passed to
            // AddMany.
            return new ReportingReportRolePermissionBulk(-1, null);
        }

        /// <summary>
        ///     Inserts the objects of the given bulk and adds those belonging to this collection.
        /// </summary>
        /// <exception cref="CollectionIsReadOnlyException">
        ///     If the collection is read-only.
        /// </exception>
        public void AddMany(ReportingReportRolePermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> rows = generalBulk.Execute(GetObjectType());
                // All bulk rows are inserted, but only those belonging to this collection's parent
                // are turned into members.
                CreateMembers(rows.Where(BelongsToCollection), default(DataLoadingType));
                return;
            }
            throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        /// <summary>
        ///     Creates a general bulk load for this collection.
        /// </summary>
        public IBulkGeneralLoad<ReportingReportRolePermissions> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new ReportingReportRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        ///     Creates a bulk load used for loading this collection.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new ReportingReportRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        ///     <para>
        ///         Creates views of a collection of ReportingReportRolePermission objects.
        ///     </para>
        /// </summary>
        /// <see cref="ReportingReportRolePermissions" />
        public sealed class ReportingReportRolePermissionsViewFactory : CollectionViewFactory<ReportingReportRolePermissions, ReportingReportRolePermission>
        {
            internal ReportingReportRolePermissionsViewFactory(ReportingReportRolePermissions collection)
                : base(collection)
            {
            }

            /// <summary>
            ///     Creates a filtered view of the collection based on the specified filter and specified selections.
            ///     <remarks>
            ///         Even there is no synchronization between original collection and this new created view, the view is read-only.
            ///     </remarks>
            /// </summary>
            /// <param name="filter">
            ///     The <see cref="SelectionFilter"/> to filter the collection with.
            /// </param> 
            /// <returns>
            ///     Returns a collection view, instance of <see cref="ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissions"/> class.
            /// </returns>
            /// <exception cref="NullReferenceException">
            ///     If any of the given parameters is not supplied.
            /// </exception>
            public ReportingReportRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before the view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                // we create a brand new collection
                ReportingReportRolePermissions view = Collection.Repository.Factory.CreateReportingReportRolePermissions(null, true);
                if (view != null)
                {
                    // we initialize them based on the current collection
                    view.Init(Collection);

                    // we add the filter to the new selection settings
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());

                    // the view is read-only
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        /// <seealso cref="ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory" />
        /// <seealso cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad{ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissions}" />
        /// <seealso cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad" />
        private sealed class ReportingReportRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingReportRolePermissions>
        {
            private readonly ReportingReportRolePermissions _collection;

            internal ReportingReportRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingReportRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            ///     Executes bulk loading and updates collection members with the load result.
            /// </summary>
            public override void Load()
            {
                // The flag false updates the source collection's existing members in place.
                LoadBulkData(_collection.BulkLoadingCollectionAccess,
                    ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportRolePermission.PropertiesOwner, false);
            }

            /// <summary>
            ///     Executes bulk loading and returns a new <see cref="ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermissions"/> 
            ///     with the bulk load result.
            /// </summary>
            public ReportingReportRolePermissions LoadToCollection()
            {
                ReportingReportRolePermissions collection = Repository.Factory.CreateReportingReportRolePermissions(null, true);
                // The flag true loads into a new collection, and the source is not modified.
                LoadBulkData(collection.BulkLoadingCollectionAccess,
                    ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingReportRolePermission.PropertiesOwner, true);

                return collection;
            }
        }
    }
}
