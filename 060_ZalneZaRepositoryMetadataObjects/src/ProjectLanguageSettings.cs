using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Exposes API to manipulate with collection of Project Language Setting objects.
    /// Represents Project Language Setting definition objects.
    /// Defines available languages in the current project.
    /// </summary>
    public class ProjectLanguageSettings : DataCollectionBase<ProjectLanguageSetting>
    {
        #region Constructor

        /// <summary>
        /// An empty or null id returns null without touching the cache or the store.
        /// </summary>
        internal static ProjectLanguageSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectLanguageSetting obj;
                UserDescriptor userDesc = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is tried first; only on a miss is a throwaway collection created to
                // select the single object by id.
                if (repository.Cache.GetObjectIfVisible(userDesc, id, out obj, checkTypeConsistency)) return obj;

                ProjectLanguageSettings objs = repository.Factory.CreateProjectLanguageSettings(null, true);
                if (objs != null)
                {
                    objs.Init(id);
                    return objs.GetOnlyOne();
                }
            }

            return null;
        }

        // Protected constructor to be used by other objects in framework, programmers should use factory method.
        protected internal ProjectLanguageSettings(DataObjectBase parent) : base(parent)
        {
        }
        #endregion
    
        #region Collection Observation

        /// <exclude/>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectLanguageSetting;
        }
        #endregion


        #region Collection Management

        /// <exclude/>
        internal override ProjectLanguageSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is taken from the raw row as text, so the slot must hold a value whose
            // ToString gives a parsable id.
            ObjectId objId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());                        

            ProjectLanguageSetting obj = Repository.Factory.CreateProjectLanguageSetting(objId);
            // Only objects not yet valid are filled from the row, so an instance already in the
            // factory's cache keeps its current data.
            if (obj != null && !obj.IsValid) obj.InitObjectData(data, loadingType);

            return obj;
        }


        /// <exclude/>
        public ProjectLanguageSetting Add()
        {
            return Add(ObjectId.NewId());
        }
        
        /// <exclude/>
        public ProjectLanguageSetting Add(ObjectId id)
        {
            ProjectLanguageSetting item = null;
            // A read-only collection, such as a filtered view, throws instead of adding.
            if (!IsReadOnly)
            {
                ProjectLanguageSetting obj = Repository.Factory.CreateProjectLanguageSetting(id);
                // If the factory returns an existing valid object for this id, nothing is added
                // and null is returned.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                                        // The parent is set after InitNewObject so the defaults do
                                        // not overwrite it; the setter also notifies the framework
                                        // of the parent change.
                                        obj.IDProject = ParentObject.Id;
                    
                    AddMemberToCollection(obj, true);
                    item = obj;
                }
            }
            else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return item;
        }
        #endregion


        #region Object Management

        /// <exclude/>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored on read-only views and while a refresh is pending, so that
            // a refresh does not add the object twice.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId newObjId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ProjectLanguageSetting obj = Repository.Factory.CreateProjectLanguageSetting(newObjId);
                // Skipped when the object is already valid, so an object this collection added
                // itself is not added a second time by its own notification.
                if (obj != null && !obj.IsValid)
                {
                    // Initialize the object from the notification
                    obj.InitObjectData(notification);
     
                    AddMemberToCollection(obj, true);
                }
            }
        }
        #endregion


        #region Views
    
        /// <summary>
        /// Provides access to the collection view factory.
        /// 
        /// Description
        /// 	Factory of views on a given project language setting collection.
        /// 
        /// </summary>
        public ProjectLanguageSettingsViewFactory ViewFactory
        {
            // A new factory is built on each access; it holds only a reference to this collection.
            get { return new ProjectLanguageSettingsViewFactory(this); }
        }

        /// <summary>
        /// Factory that can create custom views on a given Project Language Setting collection.
        /// </summary>
        public sealed class ProjectLanguageSettingsViewFactory : CollectionViewFactory<ProjectLanguageSettings, ProjectLanguageSetting>
        {
            internal ProjectLanguageSettingsViewFactory(ProjectLanguageSettings collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates filtered view of given project language setting collection.
            /// </summary>
            /// <param name="filter">A filter to be applied to the original project language setting collection.</param>
            /// <returns>The filtered view of the project language setting collection.</returns>
            public ProjectLanguageSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ProjectLanguageSettings view = Collection.Repository.Factory.CreateProjectLanguageSettings(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only, so Add and AddMany on it throw; the filter is stored
                    // as its string form among the custom filters.
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
        #endregion

        #region Bulk Actions
    
        /// <summary>
        /// Creates new ProjectLanguageSettingBulk instance to be used for creating project language setting objects
        /// using efficient bulk creation.
        /// </summary>
        public ProjectLanguageSettingBulk CreateBulk()
        {
            // Parent index 1 matches the IDProject ordinal in ProjectLanguageSettingBulkData, and
            // the lambda reads the parent id lazily when the bulk runs.
            return new ProjectLanguageSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates in bulk a collection of project language setting objects.
        /// </summary>
        public void AddMany(ProjectLanguageSettingBulk bulk)
        {
            if (!IsReadOnly)
            {
                var command = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = command.Execute(GetObjectType());
                // Only results that belong to this collection become members; other created rows
                // are stored but not added here.
                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.DataLoadingType_Shallow);
            }
            else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }
        
        /// <summary>
        /// Creates a helper that allows you to select project language setting objects and configure load settings for them.
        /// After loading is configured the command can be executed.
        /// Both the project language setting objects and the related object defined in path will be loaded.
        /// The collection is not populated by newly loaded objects.
        /// </summary>
        /// <returns>Command to be configured and executed.</returns>
        public IBulkGeneralLoad<ProjectLanguageSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.DataLoadingType_Shallow, DataReturnType returnType=DataReturnType.DataReturnType_Lite)
        {
            return new ProjectLanguageSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        
        /// <summary>
        /// Creates a helper that allows you to select project language setting objects and configure load settings for them.
        /// After loading is configured the command can be executed.
        /// Both the project language setting objects and the related object defined in path will be loaded.
        /// The collection is populated by newly loaded objects and can represent reload of existing collection.
        /// </summary>
        /// <returns>Command to be configured and executed.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.DataLoadingType_Shallow, DataReturnType returnType = DataReturnType.DataReturnType_Lite)
        {
            return new ProjectLanguageSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ProjectLanguageSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectLanguageSettings>
        {
            private readonly ProjectLanguageSettings _collection;
            internal ProjectLanguageSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectLanguageSettings collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectLanguageSetting, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into the existing collection, which the final false argument marks as not
                // a fresh collection, unlike LoadToCollection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectLanguageSetting.PropertiesOwner, false);
            }
            
            public ProjectLanguageSettings LoadToCollection()
            {
                // A new standalone collection is filled and returned, leaving this collection's
                // members unchanged.
                var col = Repository.Factory.CreateProjectLanguageSettings(null, true);
                LoadBulkData(col.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectLanguageSetting.PropertiesOwner, true);
                return col;
            }
        }
        #endregion
    }
}
