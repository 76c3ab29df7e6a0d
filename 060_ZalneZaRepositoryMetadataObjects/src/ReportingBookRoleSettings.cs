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
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides access to <see cref="ReportingBookRoleSetting"/> objects . 
    /// </summary>
    public class ReportingBookRoleSettings : DataCollectionBase<ReportingBookRoleSetting>
    {
        /// <summary>
        /// Returns the object with this ID from the repository cache when the current repository
        /// user can see it; otherwise selects it through a new collection. Returns null for a null
        /// or empty ID, and when the factory yields no collection.
        /// </summary>
        internal static ReportingBookRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookRoleSetting local;
                // Visibility is checked for the user registered with this repository, so an object
                // cached but hidden from that user falls through to a fresh select instead of
                // being returned.
                UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ReportingBookRoleSetting>(repositoryUser, id, out local, checkTypeConsistency))
                {
                    return local;
                }
                ReportingBookRoleSettings settings = repository.Factory.CreateReportingBookRoleSettings(null, true);
                if (settings != null)
                {
                    // Restricts the new collection's selection to this single ID before the one
                    // member is read.
                    settings.Init(id);
                    return settings.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a new collection instance.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        protected internal ReportingBookRoleSettings(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Descriptor used to tag exceptions and to run bulk inserts for this collection.
        /// </summary>
        internal override ObjectDescriptor GetObjectType() => 
            ReportingBookRoleSetting.ObjectType;

        /// <summary>
        /// Create an object using the data passed and add it to the collection.
        /// </summary>
        /// <param name="data">Object data.</param>
        /// <param name="loadingType">Lookup loading type.</param>
        /// <returns>Data object.</returns>
        internal override ReportingBookRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The ID is read from the row by its index and rebuilt from its string form, so any
            // value whose text is a valid ID is accepted.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingBookRoleSetting member = Repository.Factory.CreateReportingBookRoleSetting(id);
            // A member that is already valid keeps its current data; only an uninitialised
            // instance is filled from the row, so loading the same row twice does not overwrite
            // it.
            if ((member != null) && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Create a new object and add it to a collection.
        /// </summary>
        /// <returns> Newly created data object. </returns>
        public ReportingBookRoleSetting Add() => 
            this.Add(ObjectId.NewId());

        /// <summary>
        /// Create a new object and add it to a collection.
        /// </summary>
        /// <param name="id"> ID of a new object. </param>
        /// <returns> Newly created data object. </returns>
        public ReportingBookRoleSetting Add(ObjectId id)
        {
            ReportingBookRoleSetting reportingBookRoleSetting = null;
            // A read-only collection, such as a filtered view, never accepts new members and
            // throws instead.
            if (!base.IsReadOnly)
            {
                ReportingBookRoleSetting reportingBookRoleSettingObj = this.Repository.Factory.CreateReportingBookRoleSetting(id);
                // When the factory returns null or an already valid instance, nothing is added and
                // the method returns null.
                if ((reportingBookRoleSettingObj != null) && !reportingBookRoleSettingObj.IsValid)
                {
                    reportingBookRoleSettingObj.InitNewObject();
                    // Links the new setting to the folder that owns this collection; the parent ID
                    // is set before the member joins the collection.
                    reportingBookRoleSettingObj.IDFolderReport = base.ParentObject.Id;
                    base.AddMemberToCollection(reportingBookRoleSettingObj, true);
                    reportingBookRoleSetting = reportingBookRoleSettingObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(base.GetType(), this.GetObjectType());
            }
            return reportingBookRoleSetting;
        }

        /// <summary>
        /// Adds an object inserted elsewhere, as reported by a repository notification. Read-only
        /// views and collections waiting for a refresh are skipped, because a refresh reloads their
        /// members anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!base.IsReadOnly && !base.IsRefreshRequested)
            {
                // A direct cast: the notification must carry an ObjectId at the ID index,
                // otherwise this throws an InvalidCastException.
                ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                ReportingBookRoleSetting reportingBookRoleSettingObj = this.Repository.Factory.CreateReportingBookRoleSetting(id);
                if ((reportingBookRoleSettingObj != null) && !reportingBookRoleSettingObj.IsValid)
                {
                    reportingBookRoleSettingObj.InitObjectData(notification);
                    base.AddMemberToCollection(reportingBookRoleSettingObj, true);
                }
            }
        }

        /// <summary>
        /// Creates a factory that makes filtered views of this collection.
        /// </summary>
        public ReportingBookRoleSettingsViewFactory ViewFactory =>
            new ReportingBookRoleSettingsViewFactory(this);

        /// <summary>
        /// Creates a bulk object with collection-specific parameters.
        /// </summary>
        /// <returns>A bulk containing collection-specific parameters.</returns>
        public ReportingBookRoleSettingBulk CreateBulk() => 
            new ReportingBookRoleSettingBulk(1, () => ParentObject.Id);

        /// <summary>
        /// Creates a collection of new objects specified in the bulk.
        /// </summary>
        /// <param name="bulk">A bulk containing parameters for creating collection new objects.</param>
        /// <exception cref="CollectionIsReadOnlyException" />
        public void AddMany(ReportingBookRoleSettingBulk bulk)
        {
            // Checked first so that a read-only collection throws before any bulk is run against
            // the repository.
            if (base.IsReadOnly)
            {
                throw new CollectionIsReadOnlyException(base.GetType(), this.GetObjectType());
            }
            GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
            // Runs the bulk insert and returns one data row per created object.
            List<ArrayList> list = generalBulk.Execute(this.GetObjectType());
            // Only rows that belong to this collection become members; the other created rows are
            // not added here.
            ArrayList[] data = list.Where<ArrayList>(new Func<ArrayList, bool>(this.BelongsToCollection)).ToArray<ArrayList>();
            // Rows carry full data, so members are built with everything prefetched.
            this.CreateMembers(data, DataLoadingType.PrefetchAllData);
        }

        /// <summary>
        /// Creates a bulk load object for fast general loading  with possibility to specify additional loading parameters.
        /// </summary>
        /// <param name="loadingType">Lookup loading type.</param>
        /// <param name="returnType">Type of return object instances.</param>
        /// <returns>Bulk load data accessor.</returns>
        public IBulkGeneralLoad<ReportingBookRoleSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.PrefetchAllData, DataReturnType returnType = DataReturnType.ObjectCollection) => 
            new ReportingBookRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);

        /// <summary>
        /// Creates a bulk load object for fast collection loading  with possibility to specify additional loading parameters.
        /// </summary>
        /// <param name="loadingType">Lookup loading type.</param>
        /// <param name="returnType">Type of return object instances.</param>
        /// <returns>Bulk load data accessor.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.PrefetchAllData, DataReturnType returnType = DataReturnType.ObjectCollection) => 
            new ReportingBookRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);

        /// <summary>
        /// Represents a view of the <see cref="ReportingBookRoleSettings" /> object collection.
        /// </summary>
        public sealed class ReportingBookRoleSettingsViewFactory : CollectionViewFactory<ReportingBookRoleSettings, ReportingBookRoleSetting>
        {
            internal ReportingBookRoleSettingsViewFactory(ReportingBookRoleSettings collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates a filtered view of the <see cref="ReportingBookRoleSettings" /> object collection.
            /// </summary>
            /// <param name="filter"> Collection filter. </param>
            /// <returns> Collection filtered view. </returns>
            public ReportingBookRoleSettings CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected here, before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter, null);
                ReportingBookRoleSettings settings = this.Collection.Repository.Factory.CreateReportingBookRoleSettings(null, true);
                if (settings != null)
                {
                    // The view starts with the source collection's settings, and the filter is
                    // then added on top as an extra custom filter string.
                    settings.Init(this.Collection);
                    settings.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany on a view throw
                    // CollectionIsReadOnlyException.
                    settings.IsReadOnly = true;
                }
                return settings;
            }
        }

        /// <summary>
        /// Represents a bulk load factory for the <see cref="ReportingBookRoleSettings" /> object collection.
        /// </summary>
        private sealed class ReportingBookRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookRoleSettings>, IBulkGeneralLoad
        {
            private readonly ReportingBookRoleSettings _collection;
            /// <summary>
            /// The loader reuses the source collection's selection settings, so it loads the same
            /// selection as that collection.
            /// </summary>
            internal ReportingBookRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookRoleSetting, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            /// <summary>
            /// Load data from bulk.
            /// </summary>
            public override void Load()
            {
                // Fills the source collection itself; the final argument is false here, and true
                // when loading into a fresh collection.
                this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ReportingBookRoleSetting.ObjectType.PropertiesOwner, false);
            }
            
            /// <summary>
            /// Load data from bulk into collection.
            /// </summary>
            /// <returns>Data object collection.</returns>
            public ReportingBookRoleSettings LoadToCollection()
            {
                // Loads into a new collection instead of the source one, so the source
                // collection's members stay as they are.
                ReportingBookRoleSettings bulkLoadingCollection = this.Repository.Factory.CreateReportingBookRoleSettings(null, true);
                this.LoadBulkData(bulkLoadingCollection.BulkLoadingCollectionAccess, ReportingBookRoleSetting.ObjectType.PropertiesOwner, true);
                return bulkLoadingCollection;
            }
        }


    }
}
