/*
 * Manages the user-setting objects that belong to one parent and keeps that set current with the
 * repository. A single setting is fetched by id from the cache if the current user can see it, or
 * else through a one-item collection. Members come from raw rows, from Add, from insert
 * notifications and from bulk results. Each path asks the repository factory for the instance and
 * fills it only while it is not yet valid. The nested view and bulk-load factories reuse this
 * collection's repository and selection settings; filtered views are marked read-only, so Add and
 * AddMany on them throw.
 */
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportUserSettings : DataCollectionBase<ReportingReportUserSetting>
    {
        #region Statics

        /// <summary>
        /// Tries the cache first, checking visibility for the repository user of this registration,
        /// and queries only on a miss. A null or empty id skips both steps and returns null.
        /// </summary>
        internal static ReportingReportUserSetting GetOrSelect(Repository repository, ObjectId id,
                                                               bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingReportUserSetting data;

                var currentRepositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(currentRepositoryUser, id, out data,
                                                        checkTypeConsistency))
                {
                    return data;
                }

                // On a cache miss, a parentless collection is initialised with just the id and its
                // GetOnlyOne result is returned; if the factory gives no collection, the method
                // returns null.
                var collection = repository.Factory.CreateReportingReportUserSettings(null, true);

                if (collection != null)
                {
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion

        protected internal ReportingReportUserSettings(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingReportUserSetting;
        }

        /// <summary>
        /// The id cell is turned into text and parsed back into an ObjectId, so any value whose
        /// ToString gives the id will work. Row data is written only into a member that is not yet
        /// valid; an instance the factory returns already valid comes back unchanged.
        /// </summary>
        internal override ReportingReportUserSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = Repository.Factory.CreateReportingReportUserSetting(id);

            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        public ReportingReportUserSetting Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException when read-only. Otherwise it returns null, without
        /// adding anything, if the factory yields null or an already valid object for that id, so
        /// callers must check the result.
        /// </summary>
        public ReportingReportUserSetting Add(ObjectId id)
        {
            ReportingReportUserSetting memberToReturn = null;

            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateReportingReportUserSetting(id);

                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // The owner link is set after InitNewObject and before the member joins the
                    // collection, so the member never sits in the collection without it.
                    member.IDFolderReport = ParentObject.Id;

                    AddMemberToCollection(member, true);

                    memberToReturn = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return memberToReturn;
        }

        /// <summary>
        /// Does nothing while the collection is read-only or a refresh is pending. The id is cast
        /// straight from the notification data, unlike CreateMember, which parses it from text.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly)
            {
                if (!IsRefreshRequested)
                {
                    var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];

                    var member = Repository.Factory.CreateReportingReportUserSetting(id);

                    if (member != null && !member.IsValid)
                    {
                        member.InitObjectData(notification);
                        AddMemberToCollection(member, true);
                    }
                }
            }
        }

        public ReportingReportUserSettingsViewFactory ViewFactory
        {
            get { return new ReportingReportUserSettingsViewFactory(this); }
        }

        public sealed class ReportingReportUserSettingsViewFactory : CollectionViewFactory
        <ReportingReportUserSettings,
        ReportingReportUserSetting>
        {
            internal ReportingReportUserSettingsViewFactory(ReportingReportUserSettings collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Builds a separate collection initialised from the source, adds the filter's string
            /// form to its custom filters and locks it read-only; the source itself is left
            /// untouched. Returns null if the factory gives no collection.
            /// </summary>
            public ReportingReportUserSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var collection = Collection.Repository.Factory.CreateReportingReportUserSettings(null, true);

                if (collection != null)
                {
                    collection.Init(Collection);

                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());

                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }

        #region Bulkloading

        /// <summary>
        /// The parent id is wrapped in a lambda, so it is read when the bulk calls it, not when the
        /// bulk is created.
        /// </summary>
        public ReportingReportUserSettingBulk CreateBulk()
        {
            return new ReportingReportUserSettingBulk(1, () => ParentObject.Id);
        }

        public void AddMany(ReportingReportUserSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                var resultSet = generalBulk.Execute(GetObjectType());

                // Only result rows that pass BelongsToCollection become members here; any other
                // rows the bulk returns are dropped.
                CreateMembers(resultSet.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Both creators build the same private factory over this collection's settings; they
        /// differ only in BulkLoadType (General here, ForLoading below) and in the interface
        /// returned.
        /// </summary>
        public IBulkGeneralLoad<ReportingReportUserSettings>
        CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full,
                       DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingReportUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad
        CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full,
                                       DataReturnType returnType = DataReturnType.Collection)
        {
            return
                new ReportingReportUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ReportingReportUserSettingsBulkLoadFactory :
            BulkLoadFactory, IBulkGeneralLoad<ReportingReportUserSettings>, IBulkGeneralLoad
        {
            private readonly ReportingReportUserSettings _collection;

            internal ReportingReportUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType,
                ReportingReportUserSettings collection,
                DataLoadingType loadingType, DataReturnType returnType)
                : base(
                    bulkLoadType, collection.Repository, ObjectDescriptors.ReportingReportUserSetting,
                    collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load fills the collection this factory was made for. LoadToCollection instead fills
            /// and returns a new parentless collection, passing an extra true flag, and does not
            /// touch the original.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportUserSetting
                                                                                        .PropertiesOwner);
            }

            public ReportingReportUserSettings LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingReportUserSettings(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportUserSetting
                                                                                      .PropertiesOwner, true);

                return collection;
            }
        }

        #endregion
    }
}
