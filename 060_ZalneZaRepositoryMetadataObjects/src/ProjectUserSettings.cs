using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the strongly typed collection of ProjectUserSetting.
    /// </summary>
    public class ProjectUserSettings : DataCollectionBase<ProjectUserSetting>
    {
        /// <summary>
        /// Gets the cached ProjectUserSetting object or loads it from the database.
        /// </summary>
        /// <param name="repository">The repository to get or select from.</param>
        /// <param name="id">The ID of the object to retrive.</param>
        /// <param name="checkTypeConsistency">A value to perform check if the requested type is same as in cache.</param>
        /// <returns>The cached or loaded object ProjectUserSetting, or null if the requested object isn't found.</returns>
        internal static ProjectUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectUserSetting projectUserSetting;

                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out projectUserSetting, checkTypeConsistency))
                {
                    return projectUserSetting;
                }

                var members = repository.Factory.CreateProjectUserSettings(null, true);

                if (members != null)
                {
                    members.Init(id);
                    return members.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the collection for the specified parent object.
        /// </summary>
        /// <param name="parent">The parent object of the collection.</param>
        protected internal ProjectUserSettings(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// Gets the object type of this collection.
        /// </summary>
        /// <returns>The object type of ProjectUserSetting.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectUserSetting;
        }

        /// <summary>
        /// Creates collection member.
        /// </summary>
        /// <param name="data">The row data from database.</param>
        /// <param name="loadingType">Selection loading type: Full/Partial.</param>
        /// <returns>Collection member.</returns>
        internal override ProjectUserSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateProjectUserSetting(id);

            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>
        /// Adds new ProjectUserSetting into collection.
        /// </summary>
        /// <returns>The new instance of ProjectUserSetting, if the operation was successful; otherwise, null.</returns>
        public ProjectUserSetting Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds new ProjectUserSetting into collection.
        /// </summary>
        /// <param name="id">ID of new ProjectUserSetting.</param>
        /// <returns>The new instance of ProjectUserSetting, if the operation was successful; otherwise, null.</returns>
        public ProjectUserSetting Add(ObjectId id)
        {
            ProjectUserSetting member = null;

            if (!IsReadOnly)
            {
                var newObject = Repository.Factory.CreateProjectUserSetting(id);

                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitNewObject();

                    newObject.IDProjectOrModel = ParentObject.Id;

                    // Add object to collection
                    AddMemberToCollection(newObject, true);

                    member = newObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        /// <summary>
        /// Initializes properties of new ProjectUserSetting.
        /// </summary>
        /// <param name="notification">Notification contains data for new ProjectUserSetting and its children.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];

                var newObject = Repository.Factory.CreateProjectUserSetting(id);

                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitObjectData(notification);

                    // Add object to collection
                    AddMemberToCollection(newObject, true);
                }
            }
        }

        /// <summary>
        /// Creates a filtered instance of current collection
        /// </summary>
        public ProjectUserSettingsViewFactory ViewFactory
        {
            get
            {
                return new ProjectUserSettingsViewFactory(this);
            }
        }

        /// <summary>
        /// Creates bulk containing ProjectUserSetting objects.
        /// </summary>
        /// <returns>Bulk of new ProjectUserSetting objects.</returns>
        public ProjectUserSettingBulk CreateBulk()
        {
            return new ProjectUserSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Inserts many ProjectUserSetting objects from bulk into current collection.
        /// </summary>
        /// <param name="bulk">Insert bulk.</param>
        public void AddMany(ProjectUserSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                var data = generalBulk.Execute(GetObjectType());

                CreateMembers(data.Where(BelongsToCollection), DataLoadingType.Full);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Create load specification bulk delegate containing ProjectUserSetting objects.
        /// </summary>
        /// <param name="loadingType">Specify Full or Partial loading.</param>
        /// <param name="returnType">Specify general function: actions or messages.</param>
        /// <returns>Load bulk delegate.</returns>
        public IBulkGeneralLoad<ProjectUserSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Actions)
        {
            return new ProjectUserSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Create load specification bulk delegate containing ProjectUserSetting objects.
        /// </summary>
        /// <param name="loadingType">Specify Full or Partial loading.</param>
        /// <param name="returnType">Specify general function: actions or messages.</param>
        /// <returns>Load bulk delegate.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Actions)
        {
            return new ProjectUserSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #region BulkLoadFactory
        private sealed class ProjectUserSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectUserSettings>
        {
            private readonly ProjectUserSettings _collection;

            internal ProjectUserSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectUserSettings collection, DataLoadingType loadingType, DataReturnType returnType) :
                base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectUserSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load data.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectUserSetting.PropertiesOwner);
            }

            /// <summary>
            /// Returns the loaded ProjectUserSetting objects.
            /// </summary>
            /// <returns>Collection filled with data from database.</returns>
            public ProjectUserSettings LoadToCollection()
            {
                var collection = Repository.Factory.CreateProjectUserSettings(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectUserSetting.PropertiesOwner, true);

                return collection;
            }
        }
        #endregion

        ///<summary>Creates filtered collection from the parent collection</summary>
        /// <remarks>Note: filter cannot be changed nor disposed when used for creating view.
        /// If any changes to SelectionSettings or Filter are needed, filtered collection needs to be created for these settings directly.</remarks>
        /// <returns>Returns the newly created filtered collection containing ProjectUserSetting objects.</returns>
        public sealed class ProjectUserSettingsViewFactory : CollectionViewFactory<ProjectUserSettings, ProjectUserSetting>
        {
            internal ProjectUserSettingsViewFactory(ProjectUserSettings collection) : base(collection) { }

            /// <summary>Creates the collection containing all ProjectUserSetting objects filtered by specified filter.</summary>
            /// <returns>Returns the collection containing filtered ProjectUserSetting objects.</returns>
            public ProjectUserSettings CreateFilteredView(Common.Metadata.Selection.SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                var newCollection = Collection.Repository.Factory.CreateProjectUserSettings(null, true);

                if (newCollection != null)
                {
                    // for performance load all properties with lazy load support
                    newCollection.Init(Collection);

                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    newCollection.IsReadOnly = true;
                }

                return newCollection;
            }
        }
    }
}
