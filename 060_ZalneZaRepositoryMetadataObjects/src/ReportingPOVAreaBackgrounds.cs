/*
 * Manages a collection of ReportingPOVAreaBackground objects. It provides a static ID lookup that
 * tries the cache first and then a one-item repository query, a case-insensitive lookup by Name,
 * and Add, which creates members linked to the collection's owner. It also builds read-only
 * filtered views, does bulk creation through AddMany, and creates bulk-load factories. Members
 * arrive either as data rows through CreateMember or as insert notifications through
 * OnObjectAdded, and both paths initialize only objects that are not yet valid. A read-only
 * collection throws on Add and AddMany and ignores insert notifications.
 */
using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    //
    // ReportingPOVAreaBackgrounds
    //

    /// <summary>
    /// Class that represents the type ReportingPOVAreaBackground's collection.
    /// <para />Description:
    /// </summary>
    public class ReportingPOVAreaBackgrounds : DataCollectionBase<ReportingPOVAreaBackground>
    {
        internal static ReportingPOVAreaBackground GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty ID returns null without touching the cache or the repository.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingPOVAreaBackground obj;
                // Whether a cached object is visible is judged for the repository user tied to
                // this repository's registration.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // A cached object that is visible to that user is returned directly, and
                // checkTypeConsistency is passed through to the cache check.
                if (repository.Cache.GetObjectIfVisible<ReportingPOVAreaBackground>(user, id, out obj, checkTypeConsistency))
                    return obj;

                // On a cache miss, a collection with no parent is restricted to this single ID and
                // its only member is returned. If the factory returns null, the result is null.
                ReportingPOVAreaBackgrounds col = repository.Factory.CreateReportingPOVAreaBackgrounds(null, true);
                if (col != null)
                {
                    col.Init(id);
					return col.GetOnlyOne();
                }
            }
            return null;
        }

        #region Public Constructors
        /// <summary>
        /// Class constructor. This code is called internally by the API.
        /// </summary>        
        protected internal ReportingPOVAreaBackgrounds(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Indexer based on the unique name property.
        /// </summary>        
        public ReportingPOVAreaBackground this[string memberName]
        {
            get
            {
                ReportingPOVAreaBackground obj = Name(memberName);

                // A missing name yields null unless the repository is set to make indexers throw,
                // in which case MemberDoesNotExistOrIsNotAccessibleException is raised.
                if (obj == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(),
                        GetObjectType(),
                        memberName);

                return obj;
            }
        }
        #endregion Public Properties

        #region Public Methods

        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Tries to obtain an instance contained in the collection by means of its unique name property.
        /// </summary>        
        public bool TryGet(string name, out ReportingPOVAreaBackground item)
        {
            item = Name(name);
            return (item != null);
        }

        /// <summary>
        /// Tries to obtain an instance contained in the collection by means of its unique name property.
        /// </summary>
        /// <returns>The object instance or the null reference (nothing in Visual Basic).</returns>        
        public ReportingPOVAreaBackground TryGet(string name)
        {
            return Name(name);
        }

        private ReportingPOVAreaBackground Name(string membername)
        {
            // Scans members in order, comparing upper-cased names, so the first case-insensitive
            // match wins. For example, "sky" finds a member named "Sky". A null name, and members
            // with a null Name, never match.
            if (membername == null)
                return null;

            foreach (ReportingPOVAreaBackground obj in this)
            {
                if ((obj != null) && (obj.Name != null) &&
                        obj.Name.ToUpper().Equals(membername.ToUpper()))
                    return obj;
            }
            return null;
        }
        #endregion Public Methods

        #region Internal Methods

        internal override ObjectDescriptor GetObjectType()
        {
                return ObjectDescriptors.ReportingPOVAreaBackground;
        }

        internal override ReportingPOVAreaBackground CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The Id slot of the row is converted to text and parsed into an ObjectId before the
            // factory is asked for the instance.
            string objectId = data[ObjectProperties.IdProperty.Index].ToString();
            ObjectId id = new ObjectId(objectId);
            ReportingPOVAreaBackground obj = Repository.Factory.CreateReportingPOVAreaBackground(id);
            // Only an instance that is not yet valid is filled from the row. A valid one keeps its
            // current data but is still returned.
            if ((obj != null) && !obj.IsValid)
                obj.InitObjectData(data, loadingType);
            return obj;
        }

        /// <summary>
        /// Creates a collection view from this collection (same contents but different selection settings).
        /// </summary>
        public sealed class ReportingPOVAreaBackgroundsViewFactory : CollectionViewFactory<ReportingPOVAreaBackgrounds, ReportingPOVAreaBackground>
        {
            internal ReportingPOVAreaBackgroundsViewFactory(ReportingPOVAreaBackgrounds collection)
                : base(collection) { }

            /// <summary>
            /// Creates a new ReportingPOVAreaBackgrounds read-only collection instance based on using the filter provided.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>A collection.</returns>
            public ReportingPOVAreaBackgrounds CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is built.
                ArgumentValidator.IsNotNull("filter", filter);

                var col = Collection.Repository.Factory.CreateReportingPOVAreaBackgrounds(null, true);
                if (col != null)
                {
                    // The view takes its contents from the source collection, adds the filter's
                    // text as a custom filter, and is marked read-only, so Add and AddMany on it
                    // throw.
                    col.Init(Collection);
                    col.SelectionSettings.CustomFilters.Add(filter.ToString());
                    col.IsReadOnly = true;
                }
                return col;
            }
        }
        #endregion Public/Internal Methods

        #region Internal Handlers
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore inserts entirely.
            if (IsReadOnly || IsRefreshRequested)
                return;

            // The new object's ID is taken from the Id slot of the notification data.
            ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
            ReportingPOVAreaBackground obj = Repository.Factory.CreateReportingPOVAreaBackground(id);
            // An instance that is already valid is neither re-initialized nor added here.
            if ((obj != null) && !obj.IsValid)
            {
                obj.InitObjectData(notification);

                AddMemberToCollection(obj);
            }
        }
        #endregion Internal Handlers

        #region Add Method

        public ReportingPOVAreaBackground Add()
        {
            // Generates a fresh ObjectId for the new member.
            return Add(ObjectId.NewId());
        }

        public ReportingPOVAreaBackground Add(ObjectId id)
        {
            ReportingPOVAreaBackground obj = null;

            if (IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            else
        {
            ReportingPOVAreaBackground item = Repository.Factory.CreateReportingPOVAreaBackground(id);
            // If the factory returns null or an instance that is already valid, nothing is added
            // and the method returns null.
            if ((item != null) && !item.IsValid)
            {
                item.InitNewObject();

                        // Links the new member to the collection's owner. This setter validates
                        // the value and re-applies the parent change, so it runs after
                        // InitNewObject has set up the object's data.
                        item.IDReporting = ParentObject.Id;

                AddMemberToCollection(item);
                obj = item;
            }
                    }

            return obj;
        }
        #endregion AddChildMethod

        #region View Factory

        /// <summary>
        /// Factory to create new collections based on this one.
        /// </summary>
        public ReportingPOVAreaBackgroundsViewFactory ViewFactory
        {
            // Each read creates a new factory bound to this collection.
            get { return new ReportingPOVAreaBackgroundsViewFactory(this); }
        }
        #endregion View Factory

        #region AddMany Methods For Bulk Create Operation.

        /// <summary>
        /// Creates a BulkMembers instance of type ReportingPOVAreaBackground to be used in a AddMany method of a ReportingPOVAreaBackgrounds collection, including default values.
        /// </summary>
        /// <returns>The BulkMembers instance.</returns>
        public ReportingPOVAreaBackgroundBulk CreateBulk()
        {
            // The delegate reads ParentObject.Id only when the bulk operation invokes it, not when
            // the bulk is created.
            return new ReportingPOVAreaBackgroundBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Uses a bulk operation to add several objects to the collection, avoiding the normal process of loading one by one to reduce workstation-server roundtrips.
        /// </summary>
        /// <param name="bulk">The BulkMembers instance to use in the bulk operation.</param>
        public void AddMany(ReportingPOVAreaBackgroundBulk bulk)
        {
            if (IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            // The bulk description is turned into a general bulk operation and executed for this
            // object type.
            GeneralBulk bulkInstance = Repository.BulkFactory.FromBulkCollection(bulk);
            var readyData = bulkInstance.Execute(this.GetObjectType());

            // Only the returned rows that pass BelongsToCollection become members, loaded with
            // DataLoadingType.Normal.
            CreateMembers(readyData.Where(BelongsToCollection), DataLoadingType.Normal);
        }
        #endregion AddManyMethods For Bulk Create Operation.

        #region Bulk Load Factory



        public IBulkGeneralLoad<ReportingPOVAreaBackgrounds> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.Full)
        {
            // Both factory methods build the same class, differing only in BulkLoadType. The
            // General variant also offers LoadToCollection.
            return new ReportingPOVAreaBackgroundsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.Full)
        {
            return new ReportingPOVAreaBackgroundsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ReportingPOVAreaBackgroundsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingPOVAreaBackgrounds>
        {
            private readonly ReportingPOVAreaBackgrounds _collection;

            /// <summary>
            /// The factory reuses the source collection's selection settings, so bulk loads apply
            /// the same filters.
            /// </summary>
            internal ReportingPOVAreaBackgroundsBulkLoadFactory(
                                    BulkLoadType bulkLoadType,
                                    ReportingPOVAreaBackgrounds collection,
                                    DataLoadingType loadingType,
                                    DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingPOVAreaBackground, collection.SelectionSettings,
                loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Fills the source collection through its bulk-loading access.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ReportingPOVAreaBackground.ObjectType.PropertiesOwner);
            }

            public ReportingPOVAreaBackgrounds LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingPOVAreaBackgrounds(null, true);
                // Fills a new collection with no parent instead of the source one and returns it.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ReportingPOVAreaBackground.ObjectType.PropertiesOwner, true);

                return collection;
            }
        }
        #endregion Bulk Load Factory
    }
}
