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
	/// <summary>
	/// A collection of DataLinkModelRoleSetting objects
	/// </summary>
	public class DataLinkModelRoleSettings : DataCollectionBase<DataLinkModelRoleSetting>
	{
        /// <summary>
        /// Same lookup as for roles: the visible cache entry first, then a single select by id. A
        /// null or empty id gives null.
        /// </summary>
        internal static DataLinkModelRoleSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModelRoleSetting dataLinkModelRoleSetting;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out dataLinkModelRoleSetting, checkTypeConsistency))
                {
                    return dataLinkModelRoleSetting;
                }

                DataLinkModelRoleSettings collection = repository.Factory.CreateDataLinkModelRoleSettings(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        /// <summary>
        /// Default internal constructor.
        /// </summary>
        /// <remarks>Internal constructor to be used only from the factory.</remarks>
        protected internal DataLinkModelRoleSettings(DataObjectBase parent) : base(parent)
        {
        }

        #endregion // Constructors

        /// <summary>
        /// Gets the object type.
        /// </summary>
        /// <returns>The object type.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModelRoleSetting;
        }

        #region Actions methods

        #region Member actions methods

        /// <summary>
        /// Builds a member from a loaded row, keyed by the row's Id column; an instance that is
        /// already valid keeps its current data.
        /// </summary>
        internal override DataLinkModelRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            DataLinkModelRoleSetting member = Repository.Factory.CreateDataLinkModelRoleSetting(id);
            if (member != null)
            {
                if (!member.IsValid)
                {
                     member.InitObjectData(data, loadingType);
                }
            }

            return member;
        }

        /// <summary>
        /// Adds a new Object.
        /// </summary>
        /// <returns>Returns the added Object.</returns>
        /// <exception cref="CollectionIsReadOnlyException">Thrown if the collection is read only.</exception>
        public DataLinkModelRoleSetting Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new Object.
        /// </summary>
        /// <param name="id">The id of the new DataLinkModelRoleSetting.</param>
        /// <returns>Returns the added Object.</returns>
        /// <exception cref="CollectionIsReadOnlyException">Thrown if the collection is read only.</exception>
        public DataLinkModelRoleSetting Add(ObjectId id)
        {
			// Stays null when the factory returns nothing or an already valid instance.
			DataLinkModelRoleSetting addedMember = null;

            if (!IsReadOnly)
			{
                DataLinkModelRoleSetting newDataLinkModelRoleSetting = Repository.Factory.CreateDataLinkModelRoleSetting(id);
                if (newDataLinkModelRoleSetting != null)
				{
				if (!newDataLinkModelRoleSetting.IsValid)
				{
                    newDataLinkModelRoleSetting.InitNewObject();
                        // IDRole is always set from the parent id, so the setter's validation and
                        // parent update run as well. This assumes a non-null parent.
                        newDataLinkModelRoleSetting.IDRole = ParentObject.Id;

                    // Added only after the parent role id is set.
                    AddMemberToCollection(newDataLinkModelRoleSetting);

                    addedMember = newDataLinkModelRoleSetting;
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
            // Read-only views and collections waiting for a refresh skip the notification, since a
            // reload will include the new object.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                DataLinkModelRoleSetting newInstance = Repository.Factory.CreateDataLinkModelRoleSetting(objectId);
                if (newInstance != null)
                {
                    // Instances that are already valid are not added again, so repeated
                    // notifications do not create duplicates.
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
        /// The object responsible for creating filtered views of the DataLinkModelRoleSettings collection.
        /// </summary>
        public DataLinkModelRoleSettingsViewFactory ViewFactory
        {
            get
            {
                return new DataLinkModelRoleSettingsViewFactory(this);
            }
        }

        #region Bulk operations

        /// <summary>
        /// Creates an instance of <see cref="DataLinkModelRoleSettingBulk"/> used to create multiple DataLinkModelRoleSetting instances.
        /// </summary>
        /// <returns>The new DataLinkModelRoleSettingBulk instance.</returns>
        public DataLinkModelRoleSettingBulk CreateBulk()
        {
            // Index 1 is the IDRole slot for entries made from this bulk, and the parent id is
            // read lazily when the bulk runs.
            return new DataLinkModelRoleSettingBulk(1, delegate { return ParentObject.Id; });
        }

        /// <summary>
        /// Adds multiple DataLinkModelRoleSetting instances using the specified bulk.
        /// </summary>
        /// <param name="bulk">The bulk used for DataLinkModelRoleSetting creation.</param>
        public void AddMany(DataLinkModelRoleSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                // Only returned rows that pass BelongsToCollection become members; the others are
                // inserted but do not appear here.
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
        /// Creates bulk load that should load objects to the collection. Objects loaded in bulk should not be
        /// loaded as objects.
        /// The client should not invoke the Load method on the returned instance.
        /// </summary>
        /// <param name="loadingType">Should the loaded objects be initialized fully or only partially.</param>
        /// <param name="returnType">The load return type.</param>
        /// <returns>Returns the bulk collection load instance.</returns>
        public IBulkGeneralLoad<DataLinkModelRoleSettings> CreateBulkLoad(DataLoadingType loadingType =
            DataLoadingType.ReturnFullDataOnLoad, DataReturnType returnType = DataReturnType.Internal)
        {
            return new DataLinkModelRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load for the collection.
        /// </summary>
        /// <param name="loadingType">Should the loaded objects be initialized fully or only partially.</param>
        /// <param name="returnType">The load return type.</param>
        /// <returns>Returns the bulk collection load instance.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
          DataLoadingType loadingType = DataLoadingType.ReturnFullDataOnLoad,
          DataReturnType returnType = DataReturnType.Internal)
        {
            return new DataLinkModelRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion // Bulk operations

        #endregion // Collection actions methods

        #region Helper classes

        /// <summary>Filtered views factory for DataLinkModelRoleSettings</summary>
        public sealed class DataLinkModelRoleSettingsViewFactory : CollectionViewFactory<DataLinkModelRoleSettings, DataLinkModelRoleSetting>
        {
            internal DataLinkModelRoleSettingsViewFactory(DataLinkModelRoleSettings collection)
                : base(collection)
            {
            }
      
            /// <summary>
            /// Creates a filtered view of a collection.
            /// </summary>
            /// <param name="filter">The filter to apply when the filtered view is created.</param>
            /// <returns>The filtered view.</returns>
            /// <exception cref="ZalneZa.Common.Validation.ArgumentNullException">Thrown if the function argument is null.</exception> 
            public DataLinkModelRoleSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                DataLinkModelRoleSettings view = Collection.Repository.Factory.CreateDataLinkModelRoleSettings(null, true);
                if (view != null)
                {
                    // The view is built from this collection, then narrowed by the filter text and
                    // made read-only.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        private sealed class DataLinkModelRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DataLinkModelRoleSettings>
        {
            private readonly DataLinkModelRoleSettings _collection;

            internal DataLinkModelRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkModelRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModelRoleSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRoleSetting.PropertiesOwner, false);
            }

            /// <summary>
            /// Returns a new collection filled by the load and leaves this one unchanged.
            /// </summary>
            public DataLinkModelRoleSettings LoadToCollection()
            {
                DataLinkModelRoleSettings collection = Repository.Factory.CreateDataLinkModelRoleSettings(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRoleSetting.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion // Actions methods

	}
}
