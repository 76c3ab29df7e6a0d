/*
 * Collection of ReportingBookFolderRoleSetting objects held under one parent folder. It combines a
 * cache-first static lookup, single and bulk creation, insert notifications and filtered views.
 * New members get their IDFolderReport from the parent object's Id, and both creation paths refuse
 * to run on a read-only collection. Rows from the database, a bulk insert or an insert
 * notification become members by asking the repository factory for an instance by id. That
 * instance is filled only when it is not yet valid. A nested view factory builds read-only
 * filtered copies, and a private bulk-load factory fills either this collection or a fresh one.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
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
	public class ReportingBookFolderRoleSettings : DataCollectionBase<ReportingBookFolderRoleSetting>
	{
        /// <summary>
        /// Checks the repository cache first, as seen by the repository user of this registration.
        /// On a miss it creates a standalone collection narrowed to the id and returns its single
        /// member. A null or empty id, or a factory that returns no collection, gives null.
        /// </summary>
        internal static ReportingBookFolderRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookFolderRoleSetting dataLinkModelRoleSetting;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out dataLinkModelRoleSetting, checkTypeConsistency))
                {
                    return dataLinkModelRoleSetting;
                }

                ReportingBookFolderRoleSettings collection = repository.Factory.CreateReportingBookFolderRoleSettings(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal ReportingBookFolderRoleSettings(DataObjectBase parent) : base(parent)
        {
        }

        #endregion // Constructors

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookFolderRoleSetting;
        }

        #region Actions methods

        #region Member actions methods

        internal override ReportingBookFolderRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the string form of the row's Id column before asking the
            // factory for the matching instance.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingBookFolderRoleSetting member = Repository.Factory.CreateReportingBookFolderRoleSetting(id);
            if (member != null)
            {
                // An instance that is already valid keeps its current data; only an unfilled one
                // is initialised from this row.
                if (!member.IsValid)
                {
                     member.InitObjectData(data, loadingType);
                }
            }

            return member;
        }

        public ReportingBookFolderRoleSetting Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Returns null, without throwing, when the factory yields no instance or the instance for
        /// that id is already valid. Only a fresh object is initialised, linked to the parent
        /// folder and added.
        /// </summary>
        public ReportingBookFolderRoleSetting Add(ObjectId id)
        {
			ReportingBookFolderRoleSetting addedMember = null;

            if (!IsReadOnly)
			{
                ReportingBookFolderRoleSetting newReportingBookFolderRoleSetting = Repository.Factory.CreateReportingBookFolderRoleSetting(id);
                if (newReportingBookFolderRoleSetting != null)
				{
				if (!newReportingBookFolderRoleSetting.IsValid)
				{
                    newReportingBookFolderRoleSetting.InitNewObject();
                        // Must follow InitNewObject; the setter also triggers
                        // OnObjectParentChanged, so the new member is attached to this folder.
                        newReportingBookFolderRoleSetting.IDFolderReport = ParentObject.Id;

                    AddMemberToCollection(newReportingBookFolderRoleSetting);

                    addedMember = newReportingBookFolderRoleSetting;
				}
				}
			}
			else
			{
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return addedMember;
        }

        /// <summary>
        /// Ignored while the collection is read-only or waiting for a refresh. Otherwise the
        /// notification's Id column selects the instance, which is filled and added only if it is
        /// not already valid.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingBookFolderRoleSetting newInstance = Repository.Factory.CreateReportingBookFolderRoleSetting(objectId);
                if (newInstance != null)
                {
                    if (!newInstance.IsValid)
                    {
                        newInstance.InitObjectData(notification);
                        AddMemberToCollection(newInstance);
                    }
                }
            }
        }

        #endregion // Member actions methods

        #region Collection actions methods

        /// <summary>
        /// Returns a new view factory over this collection on each read.
        /// </summary>
        public ReportingBookFolderRoleSettingsViewFactory ViewFactory
        {
            get
            {
                return new ReportingBookFolderRoleSettingsViewFactory(this);
            }
        }

        #region Bulk operations

        /// <summary>
        /// The delegate reads ParentObject.Id each time the bulk invokes it, not when the bulk is
        /// created.
        /// </summary>
        public ReportingBookFolderRoleSettingBulk CreateBulk()
        {
            return new ReportingBookFolderRoleSettingBulk(1, delegate { return ParentObject.Id; });
        }

        /// <summary>
        /// Executes the bulk insert first, then creates members only from returned rows that pass
        /// BelongsToCollection.
        /// </summary>
        public void AddMany(ReportingBookFolderRoleSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> data  = generalBulk.Execute(GetObjectType());

                /* After insert visibility check used for security hashes */
                CreateMembers(data.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        public IBulkGeneralLoad<ReportingBookFolderRoleSettings> CreateBulkLoad(DataLoadingType loadingType =
            DataLoadingType.ReturnFullDataOnLoad, DataReturnType returnType = DataReturnType.Internal)
        {
            return new ReportingBookFolderRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(
          DataLoadingType loadingType = DataLoadingType.ReturnFullDataOnLoad,
          DataReturnType returnType = DataReturnType.Internal)
        {
            return new ReportingBookFolderRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion // Bulk operations

        #endregion // Collection actions methods

        #region Helper classes

        public sealed class ReportingBookFolderRoleSettingsViewFactory : CollectionViewFactory<ReportingBookFolderRoleSettings, ReportingBookFolderRoleSetting>
        {
            internal ReportingBookFolderRoleSettingsViewFactory(ReportingBookFolderRoleSettings collection)
                : base(collection)
            {
            }
      
            /// <summary>
            /// The view is a new collection set up from the source via Init, given the filter's
            /// string form as a custom selection filter and marked read-only, so Add and AddMany on
            /// it throw CollectionIsReadOnlyException. A null filter is rejected by
            /// ArgumentValidator before anything is created.
            /// </summary>
            public ReportingBookFolderRoleSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingBookFolderRoleSettings view = Collection.Repository.Factory.CreateReportingBookFolderRoleSettings(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        private sealed class ReportingBookFolderRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookFolderRoleSettings>
        {
            private readonly ReportingBookFolderRoleSettings _collection;

            internal ReportingBookFolderRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookFolderRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookFolderRoleSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Fills the collection this factory was created for, passing false as the final
            /// LoadBulkData flag.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolderRoleSetting.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads into a new standalone collection instead, passing true, and returns it; the
            /// selection still comes from the settings given to the constructor.
            /// </summary>
            public ReportingBookFolderRoleSettings LoadToCollection()
            {
                ReportingBookFolderRoleSettings collection = Repository.Factory.CreateReportingBookFolderRoleSettings(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolderRoleSetting.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion // Actions methods

	}
}
