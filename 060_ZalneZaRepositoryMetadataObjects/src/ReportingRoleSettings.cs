/*
 * Holds the settings of a reporting role and the ways to obtain them: a static lookup by id that
 * tries the cache before the database, single adds, bulk inserts, bulk loads and filtered
 * read-only views. When the collection belongs to a role, Add and CreateBulk take the role id from
 * ParentObject, so new rows land under that role. Collections built with a null parent argument
 * serve lookups, views and bulk results. Members always come from the repository factory, and data
 * is applied only to instances that are not yet valid, so an object already loaded elsewhere keeps
 * its state.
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
	public class ReportingRoleSettings : DataCollectionBase<ReportingRoleSetting>
	{
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it first asks the cache for an object
        /// visible to the repository's current user. On a miss it builds a new collection with a
        /// null parent argument, limits it to that id and returns its single member.
        /// </summary>
        internal static ReportingRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingRoleSetting dataLinkModelRoleSetting;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out dataLinkModelRoleSetting, checkTypeConsistency))
                {
                    return dataLinkModelRoleSetting;
                }

                ReportingRoleSettings collection = repository.Factory.CreateReportingRoleSettings(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal ReportingRoleSettings(DataObjectBase parent) : base(parent)
        {
        }

        #endregion // Constructors

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingRoleSetting;
        }

        #region Actions methods

        #region Member actions methods

        internal override ReportingRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the row's id column and converted through its string form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingRoleSetting member = Repository.Factory.CreateReportingRoleSetting(id);
            if (member != null)
            {
                // An already valid instance returned by the factory is left untouched, so
                // reloading a row does not overwrite the data it holds.
                if (!member.IsValid)
                {
                     member.InitObjectData(data, loadingType);
                }
            }

            return member;
        }

        public ReportingRoleSetting Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection, such as a filtered view.
        /// Returns null when the factory gives no object, or gives an object for the id that is
        /// already valid. Otherwise the new member gets this collection's owner as its IDRole
        /// before it is added.
        /// </summary>
        public ReportingRoleSetting Add(ObjectId id)
        {
			ReportingRoleSetting addedMember = null;

            if (!IsReadOnly)
			{
                ReportingRoleSetting newReportingRoleSetting = Repository.Factory.CreateReportingRoleSetting(id);
                if (newReportingRoleSetting != null)
				{
				if (!newReportingRoleSetting.IsValid)
				{
                    newReportingRoleSetting.InitNewObject();
                        // Setting IDRole also triggers the member's parent-change handling.
                        newReportingRoleSetting.IDRole = ParentObject.Id;

                    AddMemberToCollection(newReportingRoleSetting);

                    addedMember = newReportingRoleSetting;
				}
				}
			}
			else
			{
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return addedMember;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts are ignored by read-only views and while a refresh is pending.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingRoleSetting newInstance = Repository.Factory.CreateReportingRoleSetting(objectId);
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

        public ReportingRoleSettingsViewFactory ViewFactory
        {
            get
            {
                return new ReportingRoleSettingsViewFactory(this);
            }
        }

        #region Bulk operations

        public ReportingRoleSettingBulk CreateBulk()
        {
            // The delegate puts off reading the parent id until the bulk asks for it.
            return new ReportingRoleSettingBulk(1, delegate { return ParentObject.Id; });
        }

        public void AddMany(ReportingRoleSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                // The returned rows are the inserted records for this type; only those that pass
                // BelongsToCollection become members.
                List<ArrayList> data  = generalBulk.Execute(GetObjectType());

                /* After insert visibility check used for security hashes */
                CreateMembers(data.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Defaults to full data returned in the internal form; Reportings uses different defaults.
        /// </summary>
        public IBulkGeneralLoad<ReportingRoleSettings> CreateBulkLoad(DataLoadingType loadingType =
            DataLoadingType.ReturnFullDataOnLoad, DataReturnType returnType = DataReturnType.Internal)
        {
            return new ReportingRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(
          DataLoadingType loadingType = DataLoadingType.ReturnFullDataOnLoad,
          DataReturnType returnType = DataReturnType.Internal)
        {
            return new ReportingRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion // Bulk operations

        #endregion // Collection actions methods

        #region Helper classes

        public sealed class ReportingRoleSettingsViewFactory : CollectionViewFactory<ReportingRoleSettings, ReportingRoleSetting>
        {
            internal ReportingRoleSettingsViewFactory(ReportingRoleSettings collection)
                : base(collection)
            {
            }
      
            /// <summary>
            /// The view copies this collection's selection, adds the filter text as a custom filter
            /// and is made read-only, so Add and AddMany on it throw.
            /// </summary>
            public ReportingRoleSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingRoleSettings view = Collection.Repository.Factory.CreateReportingRoleSettings(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        private sealed class ReportingRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingRoleSettings>
        {
            private readonly ReportingRoleSettings _collection;

            internal ReportingRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingRoleSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load fills this collection, while LoadToCollection fills and returns a new
            /// collection built with a null parent argument; the last LoadBulkData argument differs
            /// between the two.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingRoleSetting.PropertiesOwner, false);
            }

            public ReportingRoleSettings LoadToCollection()
            {
                ReportingRoleSettings collection = Repository.Factory.CreateReportingRoleSettings(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingRoleSetting.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion // Actions methods

	}
}
