/*
 * Models one project in the repository metadata: it owns thirty lazily loaded child collections
 * and answers per-user questions about effective settings, storage alias settings, content
 * connection settings, variable values and data source settings. It also wraps permission queries,
 * replication, visual framework replacement, language handling and attachment lookup. Effective
 * values come from private singleton cache factories; each call passes SessionData and a parent
 * object, which select the cache used. Calculate methods fill a cache in one pass, Get methods
 * read one entry by the referenced object's id, and Replace methods overwrite an entry after a
 * user saves a value, so later reads in the session see it. Child collections stay null until
 * their property is first read; the notification, invalidation, unload and update overrides act
 * only on loaded collections, while AddChildObject and LoadDataFromBulk may create them, and
 * Cleanup resets all of them.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Audit;
using PermissionID = ZalneZa.Repository.Metadata.Objects.PermissionID;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A project is a root object: IsMyParent accepts only a null parent. Through IAuditable only a
    /// change of Name produces an audit record. Through ITypedServiceProvider callers can ask for
    /// an IDefaultLanguageManager with Service&lt;T&gt;; every other service type is refused.
    /// </summary>
    public class Project : DataObjectPermissionsBase, Objects.Audit.IAuditable, ZalneZa.Common.ITypedServiceProvider 
    {
        #region Object Type

        /// <summary>
        /// Object descriptor for the data object.
        /// </summary>
        public new static readonly Common.Metadata.Generated.ObjectDescriptorClasses.Project ObjectType = ObjectDescriptors.Project;

        #endregion

        #region Fields

        /// <summary>
        /// Backing fields for the child collection properties at the end of the class. Each one
        /// starts null and is built by its property on first read; a null field means the
        /// collection was never loaded, and the invalidation, notification, unload and update
        /// overrides use that to skip it. Cleanup sets all thirty back to null together, so adding
        /// a collection means touching every one of those overrides as well as the property.
        /// </summary>
        private ProjectLanguageSettings _collProjectLanguageSettings;
        private ProjectAttachmentDatas _collProjectAttachmentDatas;
        private ProjectAttachments _collProjectAttachments;
        private ProjectContents _collProjectContents;
        private ApplicationAddins _collApplicationAddins;
        private DataLinkModels _collDataLinkModels;
        private ProjectStorageAliass _collProjectStorageAliass;
        private ApplicationConfigurationValues _collApplicationConfigurationValues;
        private DatabaseProviderTypes _collDatabaseProviderTypes;
        private ApplicationBookingModules _collApplicationBookingModules;
        private ProjectRoles _collProjectRoles;
        private ProjectUserPermissions _collProjectUserPermissions;
        private ProjectSharedMedias _collProjectSharedMedias;
        private ProjectVisualizationObjects _collProjectVisualizationObjects;
        private ProjectLanguages _collProjectLanguages;
        private ProjectUserSettings _collProjectUserSettings;
        private ProjectSharedStrings _collProjectSharedStrings;
        private ProjectContentConnections _collProjectContentConnections;
        private ProjectStringHierarchys _collProjectStringHierarchys;
        private ProjectLists _collProjectLists;
        private ProjectDataSources _collProjectDataSources;
        private DashboardCatalogs _collDashboardCatalogs;
        private ModelingModels _collModelingModels;
        private ApplicationProcesss _collApplicationProcesss;
        private ApplicationBookingStores _collApplicationBookingStores;
        private VisualFrameworks _collVisualFrameworks;
        private Reportings _collReportings;
        private ProjectVariables _collProjectVariables;
        private Aleas _collAleas;
        private ProjectPreferredRoles _collProjectPreferredRoles;

        #endregion

        /// <summary>
        /// Protected internal, so code outside this assembly cannot create a project directly. The
        /// constructor sets nothing; field values are supplied later through the data-object
        /// initialisation overrides further down.
        /// </summary>
        protected internal Project()
        {
        }

        #region Public static methods

        #endregion 

        #region Public Methods

        /// <summary>
        /// Cache factory for the current user's effective storage alias settings. Each entry is
        /// keyed by the storage alias id taken from the row, not by the setting's own id, so
        /// GetEffectiveStorageAliasSetting can look it up with storageAlias.Id. Its parent is typed
        /// DataObjectBase, but GetProject accepts only a Project, so every use from this class
        /// passes the project itself.
        /// </summary>
        private class StorageAliasSettingFactory : Cache.SimpleUserObjectsFactory<StorageAliasSetting, ProjectStorageAliasSetting, DataObjectBase>
        {
            /// <summary>
            /// Private, so the static Instance below is the only object of this type; the
            /// descriptor handed to the base names the object type the rows describe.
            /// </summary>
            private StorageAliasSettingFactory() :  base(ObjectDescriptors.ProjectStorageAliasSetting) {}

            protected override ArrayList GetObjectData(DataObjectBase parent, ObjectId objectId)
            {
                // Loads the single effective row for one storage alias. The alias id goes first
                // and the parent id second, while the bulk query below takes only the project id.
                return parent.Repository.Data.GetEffectiveProjectStorageAliasSetting(objectId, parent.Id);
            }

            protected override List<ArrayList> GetObjectsData(DataObjectBase parent)
            {
                // Loads every effective storage alias setting of the project in one query;
                // GetProject throws NotSupportedException when the parent is not a Project.
                return parent.Repository.Data.GetEffectiveProjectStorageAliasSettings(GetProject(parent).Id);
            }

            protected override StorageAliasSetting CreateObject(DataObjectBase parent, ObjectId userObjectId, ZalneZa.Repository.Contracts.DataContracts.TypedObjectData data)
            {
                // The alias id is read from the raw row by the descriptor's column index and
                // becomes the cache key, while userObjectId becomes the id of the created setting.
                // Example: a row describing setting S for alias A is stored under A and carries S,
                // so a lookup by A returns S.
                ObjectId storageAliasId = (ObjectId)data.Data[ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDProjectStorageAlias.Index];
                ProjectStorageAliasSetting setting = parent.Repository.Factory.CreateProjectStorageAliasSetting(userObjectId).TryInitObjectData(data.Data);
                return new StorageAliasSetting(storageAliasId, setting);
            }

            protected override StorageAliasSetting CreateNullObject(DataObjectBase parent, ObjectId id)
            {
                // Used for keys with no effective row: the entry keeps the alias id with a null
                // setting, so a lookup for that alias gives null.
                return new StorageAliasSetting(id, null);
            }

            protected override IEnumerable<ObjectId> GetAvailableObjects(DataObjectBase parent)
            {
                // The ids of all storage aliases of the project form the set of possible keys;
                // reading ProjectStorageAliass loads that collection first if it is not loaded
                // yet.
                return GetProject(parent).ProjectStorageAliass.Select(s => s.Id);
            }

            private Project GetProject(DataObjectBase parent)
            {
                // Only a Project parent is accepted; any other type ends in NotSupportedException
                // naming the parent's runtime type.
                if (parent is Project)
                    return parent as Project;

                throw new NotSupportedException(string.Format("Retruiving datasources from {0} is not supported.", parent.GetType()));
            }
         
            /// <summary>
            /// Single shared instance used by every project; the SessionData and parent passed on
            /// each call choose the cache it works on.
            /// </summary>
            public static readonly StorageAliasSettingFactory Instance = new StorageAliasSettingFactory();
        }

        /// <summary>
        /// Cache entry pairing a storage alias id with its effective setting, which is null when
        /// CreateNullObject built it.
        /// </summary>
        private class StorageAliasSetting : Cache.IdProvider<ProjectStorageAliasSetting>
        {
            public StorageAliasSetting(ObjectId projectStorageAliasId, ProjectStorageAliasSetting dataObject)
                : base(projectStorageAliasId, dataObject)
            {
            }
        }

        /// <summary>
        /// Calls GetCache only for its effect of building the cache for this project and session in
        /// one pass, so later GetEffectiveStorageAliasSetting calls can be served from it.
        /// </summary>
        public void CalculateEffectiveStorageAliasSettings()
        {
            StorageAliasSettingFactory.Instance.GetCache(SessionData, this);
        }

        internal ProjectStorageAliasSetting GetEffectiveStorageAliasSetting(ProjectStorageAlias storageAlias)
        {
            ArgumentValidator.IsNotNull("storageAlias", storageAlias);
            // Rejects a null alias, then reads the entry stored under the alias id in this
            // project's cache for the current session; an alias without a user row can give null.
            return StorageAliasSettingFactory.Instance.GetCachedUserObject(SessionData, this, storageAlias.Id);
        }

        internal void ReplaceUserProjectStorageAliasSetting(ProjectStorageAlias storageAlias, ProjectStorageAliasSetting setting)
        {
            // Overwrites the cached entry for the alias with a new entry holding the given
            // setting, so later lookups in this session return it instead of what the database
            // returned earlier.
            StorageAliasSettingFactory.Instance.Replace(SessionData, this, storageAlias.Id, new StorageAliasSetting(storageAlias.Id, setting));
        }
        #endregion

        #region User settings 

        /// <summary>
        /// Creates and returns a new instance of a user setting with the specified value. It is saved in the database
        /// </summary>
        /// <returns></returns>
        public ProjectUserSetting CreateUserSettingValue(Setting setting, string value, bool checkin = false)
        {
            // The container is created with this project as parent; if the factory gives null, the
            // method returns null without creating or saving anything.
            ProjectUserSettings container = Repository.Factory.CreateProjectUserSettings(this, true);
            if (container == null)
                return null;

            // The new row is bound to the current user, the setting and this project before any
            // save, so a duplicate can be detected on the first write.
            ProjectUserSetting userSetting = container.Add();
            userSetting.AuthorizationObject = Metadata.User;
            userSetting.Setting = setting;
            userSetting.IDProjectOrModel = Id;

            // The save runs inside a transaction; Commit is reached after a normal save and after
            // the duplicate fallback alike. Any other exception leaves the using block without
            // Commit, and the transaction is disposed.
            using (ITransaction transaction = Metadata.BeginTransaction())
            {
                try
                {
                    UpdateUserSettingValue(setting, userSetting, value, checkin);
                }
                catch (ZalneZa.Repository.Metadata.Exceptions.MemberAlreadyExistsException)
                {
                    // MemberAlreadyExistsException means the user already has a row for this
                    // setting in this project. That row is selected by project, setting and user
                    // and updated instead; if none is found, userSetting stays null, the
                    // transaction still commits and the method returns null.
                    userSetting = SelectUserSetting(setting);
                    if (userSetting != null)
                        UpdateUserSettingValue(setting, userSetting, value, checkin);
                }
                transaction.Commit();
            }
            return userSetting;
        }

        /// <summary>
        /// Calculates effective setting values
        /// </summary>
        public void CalculateEffectiveSettingsValues()
        {
            // Fills the setting cache for this project and session in one pass; its keys are the
            // ids of every setting in Repository.Settings, not only those with a value here.
            ProjectSettingFactory.Instance.GetCache(SessionData, this);
        }

        /// <summary>
        /// Returns effective setting value
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public string GetEffectiveSettingValue(Setting setting)
        {
            // Resolution order: the effective object cached for the setting decides. A
            // ProjectUserSetting or ProjectRoleSetting gives its Value; the Setting itself gives
            // its DefaultValue. Example: if the cached row is a role setting with Value "10", the
            // result is "10"; with no cached row GetEffectiveSetting returns the Setting, so its
            // DefaultValue is returned.
            ArgumentValidator.IsNotNull("setting", setting);

            DataObjectBase userSetting = GetEffectiveSetting(setting);
            if (userSetting == null)
            {
                return setting.DefaultValue;
            }

            if (userSetting is ProjectUserSetting)
            {
                return (userSetting as ProjectUserSetting).Value;
            }
            
            if(userSetting is ProjectRoleSetting)
            {
                return (userSetting as ProjectRoleSetting).Value;
            }

            if (userSetting is Setting)
                return (userSetting as Setting).DefaultValue;

            // Reached only for a cached object of some other type; the caller then gets null
            // rather than the default value.
            return null;
        }

        /// <summary>
        /// Returns effective setting
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public DataObjectBase GetEffectiveSetting(Setting setting)
        {
            ArgumentValidator.IsNotNull("setting", setting);

            // Reads the entry cached under the setting id for this project and session;
            // ProjectSettingFactory.CreateObject puts either the user's setting or a role setting
            // there.
            DataObjectBase settingBase = ProjectSettingFactory.Instance.GetCachedUserObject(SessionData, this, setting.Id);

            if(settingBase == null)
            {
                // With no cached object the Setting itself stands in, so for a non-null argument
                // the result is never null.
                settingBase = setting;
            }

            return settingBase;
        }

        /// <summary>
        /// Selects the user's setting with the same value as setting object
        /// </summary>
        /// <param name="setting"></param>
        /// <returns>User's setting</returns>
        private ProjectUserSetting SelectUserSetting(Setting setting)
        {
            // The three conditions match project, setting and current user, each compared as an
            // upper-cased id string, the same form the child collections use for their filters.
            SelectionFilter filter = new SelectionFilter(ProjectUserSetting.ObjectType.Properties.IDProjectOrModel, CompareLogic.Equal, Id.ToString().ToUpper());
            filter.And(ProjectUserSetting.ObjectType.Properties.IDSetting, CompareLogic.Equal, setting.Id.ToString().ToUpper());
            filter.And(ProjectUserSetting.ObjectType.Properties.IDAuthorizationObject, CompareLogic.Equal, Metadata.User.Id.ToString().ToUpper());

            // A separate collection is filled from the filter instead of searching the
            // ProjectUserSettings child collection; GetOnlyOne supplies the result, which the
            // caller checks for null.
            ProjectUserSettings settings = Repository.Factory.CreateProjectUserSettings(this, false);
            settings.Init(filter);

            return settings.GetOnlyOne();
        }

        private void UpdateUserSettingValue(Setting setting, ProjectUserSetting userSetting, string value, bool checkin)
        {
            // An existing row is checked out before its value changes; a new row is written
            // straight away without checkout.
            if (!userSetting.IsNew)
            {
                userSetting.Checkout(true);
            }
            userSetting.Value = value;

            // With checkin the row is saved and checked in; otherwise it is saved through Update
            // without a checkin. Both calls pass true.
            if (checkin)
            {
                userSetting.Checkin(true);
            }
            else
            {
                userSetting.Update(true);
            }

            // update cache for the new setting
            ProjectSettingFactory.Instance.Replace(SessionData, this, setting.Id, new ProjectSetting(setting.Id, userSetting));
        }

        /// <summary>
        /// Cache factory for effective project settings. Unlike the simple factories it receives
        /// typed rows whose descriptor decides whether a user setting or a role setting is built,
        /// and its parent is always the Project itself.
        /// </summary>
        private class ProjectSettingFactory : Cache.UserObjectsFactory<ProjectSetting, DataObjectBase, Project>
        {
            protected override Contracts.DataContracts.TypedObjectData GetObject(Project parent, ObjectId objectId)
            {
                // Single lookup passes the project id first and the setting id second.
                return parent.Repository.Data.GetEffectiveModelSetting(parent.Id, objectId);
            }

            protected override List<Contracts.DataContracts.TypedObjectData> GetObjects(Project parent)
            {
                // Bulk query for every effective setting row of the project.
                return parent.Repository.Data.GetEffectiveModelSettings(parent.Id);
            }

            protected override ProjectSetting CreateObject(Project parent, ObjectId userObjectId, Contracts.DataContracts.TypedObjectData data)
            {
                // Each row carries its own type packet; unwrapping it tells which object class to
                // build.
                Common.Metadata.ObjectDescriptor objectType = 
                    data.ObjectTypePacket.Unwrap();

                if(objectType == ObjectDescriptors.ProjectUserSetting)
                {
                    // The setting id read from the row becomes the cache key, while userObjectId
                    // becomes the id of the created user setting; the raw row initialises its
                    // data.
                    ObjectId settingId = (ObjectId)data.Data[ObjectDescriptors.ProjectUserSetting.Properties.IDSetting.Index];
                    ProjectUserSetting userSetting =
                        parent.Repository.Factory.CreateProjectUserSetting(userObjectId).TryInitObjectData(data.Data);
                    return new ProjectSetting(settingId, userSetting);
                }
                else if(objectType == ObjectDescriptors.ProjectRoleSetting)
                {
                    // Role setting rows follow the same pattern with their own descriptor's column
                    // index for the setting id.
                    ObjectId settingId = (ObjectId)data.Data[ObjectDescriptors.ProjectRoleSetting.Properties.IDSetting.Index];
                    ProjectRoleSetting userSetting =
                        parent.Repository.Factory.CreateProjectRoleSetting(userObjectId).TryInitObjectData(data.Data);
                    return new ProjectSetting(settingId, userSetting);
                }

                // Rows of any other type produce no entry.
                return null;
            }

            protected override ProjectSetting CreateNullObject(Project parent, ObjectId id)
            {
                // Keys without a row get an entry holding null, so GetEffectiveSetting falls back
                // to the Setting itself.
                return new ProjectSetting(id, null);
            }

            protected override IEnumerable<ObjectId> GetAvailableObjects(Project parent)
            {
                // Every setting known to the repository is a possible key, not only settings that
                // have a value in this project.
                return parent.Repository.Settings.Select(s => s.Id);
            }

            public static readonly ProjectSettingFactory Instance = new ProjectSettingFactory();
        }

        /// <summary>
        /// Cache entry under a setting id holding a ProjectUserSetting, a ProjectRoleSetting or
        /// null.
        /// </summary>
        private class ProjectSetting : Cache.IdProvider<DataObjectBase>
        {
            public ProjectSetting(ObjectId settingId, DataObjectBase dataObject)
                : base(settingId, dataObject)
            {
            }
        }
        #endregion

        #region User content connection settings 

        /// <summary>
        /// Calculates effective content connection settings.
        /// </summary>
        public void CalculateEffectiveContentConnectionsSettings(DashboardCatalog dashboardCatalog)
        {
            // The cache parent is the given dashboard catalog, not the project, so each catalog
            // keeps its own content connection settings cache per session.
            ContentConnectionSettingFactory.Instance.GetCache(SessionData, dashboardCatalog);
        }

        internal ProjectContentConnectionSetting GetEffectiveContentConnectionSettings(ProjectContentConnection contentConnection, DashboardCatalog catalog)
        {
            // Reads the entry stored under the content connection id in the cache of the given
            // catalog for the current session.
            return ContentConnectionSettingFactory.Instance.GetCachedUserObject(SessionData, catalog, contentConnection.Id);
        }

        internal void ReplaceUserProjectContentConnectionSetting(ProjectContentConnection connection, ProjectContentConnectionSetting setting)
        {
            // A saved setting is pushed into the cache of every dashboard catalog of the project,
            // since each may hold an entry for the same connection; reading DashboardCatalogs
            // loads that collection if needed.
            foreach (DashboardCatalog catalog in DashboardCatalogs)
            {
                ContentConnectionSettingFactory.Instance.Replace(SessionData, catalog, connection.Id, new ContentConnectionSetting(connection.Id, setting));
            }
        }

        /// <summary>
        /// Cache factory for effective content connection settings with a dashboard catalog as
        /// parent; the project is reached through parent.Project for bulk loading and for the key
        /// set.
        /// </summary>
        private class ContentConnectionSettingFactory : Cache.SimpleUserObjectsFactory<ContentConnectionSetting, ProjectContentConnectionSetting, DashboardCatalog>
        {
            private ContentConnectionSettingFactory()
                : base(ObjectDescriptors.ProjectDataSourceSetting) { }

            protected override ArrayList GetObjectData(DashboardCatalog parent, ObjectId objectId)
            {
                // Single query takes the connection id and the catalog id.
                return parent.Repository.Data.GetEffectiveProjectContentConnectionSetting(objectId, parent.Id);
            }

            protected override List<ArrayList> GetObjectsData(DashboardCatalog parent)
            {
                // Bulk query takes both the project id and the catalog id.
                return parent.Repository.Data.GetEffectiveProjectContentConnectionSettings(parent.Project.Id, parent.Id);
            }

            protected override ContentConnectionSetting CreateObject(DashboardCatalog parent, ObjectId userObjectId, Contracts.DataContracts.TypedObjectData data)
            {
                // The connection id read from the row becomes the cache key; the created setting
                // gets userObjectId as its own id.
                ObjectId contentConnectionId = (ObjectId)data.Data[ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDProjectContentConnection.Index];
                ProjectContentConnectionSetting setting = parent.Repository.Factory.CreateProjectContentConnectionSetting(userObjectId).TryInitObjectData(data.Data);
                return new ContentConnectionSetting(contentConnectionId, setting);
            }

            protected override ContentConnectionSetting CreateNullObject(DashboardCatalog parent, ObjectId id)
            {
                // Connections without a row get an entry holding a null setting.
                return new ContentConnectionSetting(id, null);
            }

            protected override IEnumerable<ObjectId> GetAvailableObjects(DashboardCatalog parent)
            {
                // The project's content connections define the possible keys, so all catalogs of
                // one project share the same key set.
                return parent.Project.ProjectContentConnections.Select(s => s.Id);
            }

            public static readonly ContentConnectionSettingFactory Instance = new ContentConnectionSettingFactory();
        }

        /// <summary>
        /// Cache entry pairing a content connection id with its effective setting, which may be
        /// null.
        /// </summary>
        private class ContentConnectionSetting : Cache.IdProvider<ProjectContentConnectionSetting>
        {
            public ContentConnectionSetting(ObjectId contentConnectionId, ProjectContentConnectionSetting dataObject)
                : base(contentConnectionId, dataObject)
            {
            }
        }

        #endregion

        #region User project variable Values 

        /// <summary>
        /// Fills the variable value cache of the given reporting for this session; each reporting
        /// has its own cache.
        /// </summary>
        public void CalculateEffectiveVariablesValues(Reporting reporting)
        {
            ProjectVariableValueFactory.Instance.GetCache(SessionData, reporting);
        }


        /// <summary>
        /// Rejects a null variable, then returns the object cached under the variable id in the
        /// reporting's cache, built by the factory below as a user value or a role value.
        /// </summary>
        internal DataObjectBase GetEffectiveVariableValue(Reporting reporting, ProjectVariable variable)
        {
            ArgumentValidator.IsNotNull("variable", variable);
            return ProjectVariableValueFactory.Instance.GetCachedUserObject(SessionData, reporting, variable.Id);
        }

        /// <summary>
        /// The parameter type is written as Objects.ProjectVariableValue because the private nested
        /// class ProjectVariableValue below has the same simple name and would otherwise be picked.
        /// </summary>
        internal void ReplaceUserVariableValue(ProjectVariable variable, Objects.ProjectVariableValue value)
        {
            ArgumentValidator.IsNotNull("variable", variable);
            // The new value is pushed into the cache of every reporting of the project, each under
            // the variable id.
            foreach (Reporting reporting in Reportings)
            {
                ProjectVariableValueFactory.Instance.Replace(SessionData, reporting, variable.Id, new ProjectVariableValue(variable.Id, value));
            }
        }

        /// <summary>
        /// Cache factory for effective variable values with a reporting as parent; like
        /// ProjectSettingFactory it looks at the row type to build either a user value or a role
        /// value.
        /// </summary>
        private class ProjectVariableValueFactory : Cache.UserObjectsFactory<ProjectVariableValue, DataObjectBase, Reporting>
        {
            protected override Contracts.DataContracts.TypedObjectData GetObject(Reporting parent, ObjectId objectId)
            {
                // Single lookup passes the variable id first and the reporting id second.
                return parent.Repository.Data.GetEffectiveProjectVariableValue(objectId, parent.Id);
            }

            protected override List<Contracts.DataContracts.TypedObjectData> GetObjects(Reporting parent)
            {
                // Bulk query takes the project id and the reporting id.
                return parent.Repository.Data.GetEffectiveProjectVariableValues(parent.Project.Id, parent.Id);
            }

            protected override ProjectVariableValue CreateObject(Reporting parent, ObjectId userObjectId, Contracts.DataContracts.TypedObjectData data)
            {
                // The descriptor unwrapped from the row decides the class: ProjectVariableValue
                // rows become user values, ProjectVariableRoleValue rows become role values,
                // anything else gives null.
                Common.Metadata.ObjectDescriptor objectType =
                    data.ObjectTypePacket.Unwrap();

                if (objectType == ObjectDescriptors.ProjectVariableValue)
                {
                    ObjectId varId = (ObjectId)data.Data[ObjectDescriptors.ProjectVariableValue.Properties.IDProjectVariable.Index];
                    // The Objects. prefix selects the data object class, not the nested cache
                    // entry of the same name; the variable id read from the row is the key.
                    Objects.ProjectVariableValue value =
                        parent.Repository.Factory.CreateProjectVariableValue(userObjectId).TryInitObjectData(data.Data);
                    return new ProjectVariableValue(varId, value);
                }
                else if (objectType == ObjectDescriptors.ProjectVariableRoleValue)
                {
                    // Role values are keyed the same way, by the variable id from their own
                    // descriptor's column.
                    ObjectId varId = (ObjectId)data.Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IDProjectVariable.Index];
                    ProjectVariableRoleValue value =
                        parent.Repository.Factory.CreateProjectVariableRoleValue(userObjectId).TryInitObjectData(data.Data);
                    return new ProjectVariableValue(varId, value);
                }

                return null;
            }

            protected override ProjectVariableValue CreateNullObject(Reporting parent,  ObjectId id)
            {
                return new ProjectVariableValue(id, null);
            }

            protected override IEnumerable<ObjectId> GetAvailableObjects(Reporting parent)
            {
                // Keys are the ids of the project's variables, reached through the reporting's
                // project.
                return parent.Project.ProjectVariables.Select(v => v.Id);
            }

            public static readonly ProjectVariableValueFactory Instance = new ProjectVariableValueFactory();
        }

        /// <summary>
        /// Cache entry keyed by variable id; its object is a user value, a role value or null.
        /// </summary>
        private class ProjectVariableValue : Cache.IdProvider<DataObjectBase>
        {
            public ProjectVariableValue(ObjectId id, DataObjectBase variable)
                : base(id, variable)
            {
            }
        }

        #endregion 

        #region User datasource Values 

        public void CalculateEffectiveDataSourcesSettings(Reporting reporting)
        {
            // Rejects a null reporting before touching the cache, then fills the data source
            // setting cache of that reporting for the session.
            ArgumentValidator.IsNotNull("reporting", reporting);
            DataSourceSettingFactory.Instance.GetCache(SessionData, reporting);
        }

        /// <summary>
        /// The model may be a Reporting or the Project; the factory's GetProject accepts both when
        /// loading all settings or listing keys, and throws for any other type.
        /// </summary>
        internal ProjectDataSourceSetting GetEffectiveDataSourceSetting(ProjectDataSource datasource, DataObjectBase model)
        {
            ArgumentValidator.IsNotNull("model", model);
            ArgumentValidator.IsNotNull("datasource", datasource);
            return DataSourceSettingFactory.Instance.GetCachedUserObject(SessionData, model, datasource.Id);
        }

        internal void ReplaceUserProjectDataSourceSetting(ProjectDataSource datasource, ProjectDataSourceSetting setting)
        {

            // Only the caches of the project's reportings receive the new setting, each under the
            // data source id.
            foreach (Reporting reporting in Reportings)
            {
                DataSourceSettingFactory.Instance.Replace(SessionData, reporting, datasource.Id, new DataSourceSetting(datasource.Id, setting));
            }
        }

        /// <summary>
        /// Cache factory for effective data source settings; its parent is typed DataObjectBase so
        /// one instance serves both project and reporting parents.
        /// </summary>
        private class DataSourceSettingFactory : Cache.SimpleUserObjectsFactory<DataSourceSetting, ProjectDataSourceSetting, DataObjectBase>
        {
            private DataSourceSettingFactory()
                : base(ObjectDescriptors.ProjectDataSourceSetting) {}

            protected override ArrayList GetObjectData(DataObjectBase parent, ObjectId objectId)
            {
                // Single query takes the data source id and the parent's own id.
                return parent.Repository.Data.GetEffectiveProjectDataSourceSetting(objectId, parent.Id);
            }

            protected override List<ArrayList> GetObjectsData(DataObjectBase parent)
            {
                // The project id comes from GetProject, which maps a Reporting to its Project; the
                // parent id is passed too, so for a Project parent both arguments are the same id.
                return parent.Repository.Data.GetEffectiveProjectDataSourceSettings(GetProject(parent).Id, parent.Id);
            }

            protected override DataSourceSetting CreateObject(DataObjectBase parent, ObjectId userObjectId, Contracts.DataContracts.TypedObjectData data)
            {
                // The data source id in the row is the cache key; the created setting gets
                // userObjectId as its own id.
                ObjectId projectDataSourceId = (ObjectId)data.Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDProjectDataSource.Index];
                ProjectDataSourceSetting setting = parent.Repository.Factory.CreateProjectDataSourceSetting(userObjectId).TryInitObjectData(data.Data);
                return new DataSourceSetting(projectDataSourceId, setting);
            }

            protected override DataSourceSetting CreateNullObject(DataObjectBase parent, ObjectId id)
            {
                // Data sources without a row get an entry holding a null setting.
                return new DataSourceSetting(id, null);
            }             
            
            protected override IEnumerable<ObjectId> GetAvailableObjects(DataObjectBase parent)
            {
                // Keys are the ids of the data sources of the owning project.
                return GetProject(parent).ProjectDataSources.Select(s => s.Id);
            }
            
            private Project GetProject(DataObjectBase parent)
            {
                // Project parents are returned as they are, Reporting parents are mapped to their
                // Project, and every other type throws NotSupportedException.
                if (parent is Project)
                    return parent as Project;
                if (parent is Reporting)
                    return ((Reporting)parent).Project;

                throw new NotSupportedException(string.Format("Retruiving datasources from {0} is not supported.", parent.GetType()));
            }

            public static readonly DataSourceSettingFactory Instance = new DataSourceSettingFactory();
        }

        /// <summary>
        /// Cache entry pairing a project data source id with its effective setting, which may be
        /// null.
        /// </summary>
        private class DataSourceSetting : Cache.IdProvider<ProjectDataSourceSetting>
        {
            public DataSourceSetting(ObjectId projectDataSourceId, ProjectDataSourceSetting dataObject)
                : base(projectDataSourceId, dataObject)
            {
            }
        }
        #endregion

        #region User project role permissions

        /// <summary>
        /// Gets the roles effective membership to user or group for model (roles + roles from the eligibility groups they belongs to)
        /// </summary>
        /// <param name="userOrGroup"></param>
        /// <returns>Collection of effective model roles for the specified user or group</returns>
        public ProjectRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {
            // A null user or group gives null rather than an empty collection.
            if (userOrGroup == null)
                return null;

            // The collection is created without a parent, filled from the role ids the data layer
            // computes for this project and the given user or group, then marked read-only. If the
            // factory gives null, null is returned.
            ProjectRoles roles = Repository.Factory.CreateProjectRoles(null, true);
            if (roles != null)
            {
                List<ObjectId> roleIds = Repository.Data.GetModelRoles(Authentication, Id, userOrGroup.Id);

                roles.Init(roleIds);
                roles.IsReadOnly = true;
            }
            return roles;
        }

        /// <summary>
        /// Gets the collection of effective permissions for the user or group in the project
        /// </summary>
        /// <param name="userOrGroup"></param>
        /// <param name="whatIf"></param>
        /// <returns></returns>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            // Delegates to the base class with the project permission type; whatIf is passed on
            // unchanged.
            return GetUserGroupPermissions(PermissionTypeID.ProjectPermission, userOrGroup, whatIf);
        }


        /// <summary>
        /// Gets the collection of effective permissions for the role in the project.
        /// </summary>
        public Permissions GetEffectivePermissions(ProjectRole role, bool whatIf)
        {
            // The lambda lets the base class check that the role belongs to this project, by
            // comparing role.Project.Id with this project's Id.
            return GetRolePermissions(PermissionTypeID.ProjectPermission, role, () => role.Project.Id == Id , whatIf);
        }

        /// <summary>
        /// Gets user permissions for object and parent objects.
        /// </summary>
        /// <param name="user">User for permission request.</param>
        /// <returns>Collection of user permissions.</returns>
        public ProjectUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            if (user == null)
                return null;

            // Builds a parentless collection filtered on this project and the user, both as
            // upper-cased id strings, then marks it read-only; a null user or a null collection
            // from the factory gives null.
            ProjectUserPermissions permissions = Repository.Factory.CreateProjectUserPermissions(null, true);
            if (permissions != null)
            {
                permissions.Init(ProjectUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper(),
                                ProjectUserPermission.ObjectType.Properties.IDAuthorizationObject, user.Id.ToString().ToUpper());
                permissions.IsReadOnly = true;
            }
            return permissions;
        }

        /// <summary>
        /// Calculates whether the permission is assigned.
        /// </summary>
        /// <param name="permission">The permission to be calculated.</param>
        /// <returns>Calculated value.</returns>
        public bool GetInheritedPermission(Permission permission)
        {
            // A null permission counts as not assigned.
            if (permission == null)
                return false;
            return GetInheritedPermission(permission.Id);
        }

        /// <summary>
        /// Calculates whether the permission is assigned.
        /// </summary>
        /// <param name="permissionId">The permission to be calculated.</param>
        public bool GetInheritedPermission(ObjectId permissionId)
        {
            // Checks the permission within the project permission type only.
            return HasObjectPermission(PermissionTypeID.ProjectPermission, permissionId);
        }

        /// <summary>
        /// Gets the permissions will be inherited by children objects.
        /// </summary>
        /// <returns>List of object IDs of permissions.</returns>
        public override IEnumerable<ObjectId> InheritedPermissions
        {
            // Only project permissions are reported as inherited, although GetPermissionTypes
            // lists object permissions as well.
            get { return GetCurrentPermissions(PermissionTypeID.ProjectPermission); }
        }

        /// <summary>
        /// Returns label for the user effective permissions
        /// </summary>
        /// <param name="authorizationObjects"></param>
        /// <returns></returns>
        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            // The project's Name is passed as the label of the object the overview describes.
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        /// <summary>
        /// Returns labels for the permissions that were vested to the user by others.
        /// </summary>
        /// <param name="authorizationObject">The authorization object (user)</param>
        /// <returns>The permission name and the user from whom it was inherited.</returns> 
        public  List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            // Same delegation with the project's Name, for permissions received from other users.
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Get corresponding model count on roperty name
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public  int GetRealModelCount(ObjectDescriptor objectType)
        {
            // Counts the children of one of five types through the collection's InnerCollection;
            // reading the property loads the collection first. Example: with
            // ObjectDescriptors.Reporting and three reportings the result is 3. Any other
            // descriptor throws InvalidOperationException, and a null one fails the argument
            // check.
            ArgumentValidator.IsNotNull("objectType", objectType);
            if (objectType == ObjectDescriptors.Reporting)
            {
                return Reportings.InnerCollection.Count;
            }
            else if (objectType == ObjectDescriptors.Alea)
            {
                return Aleas.InnerCollection.Count;
            }
            else if (objectType == ObjectDescriptors.DashboardCatalog)
            {
                return DashboardCatalogs.InnerCollection.Count;
            }
            else if (objectType == ObjectDescriptors.ModelingModel)
            {
                return ModelingModels.InnerCollection.Count;
            }
            else if (objectType == ObjectDescriptors.DataLinkModel)
            {
                return DataLinkModels.InnerCollection.Count;
            }
            else
            {
                throw new InvalidOperationException(string.Format("GetRealModelCount not supported for {0}", objectType));
            }
        }

        /// <summary>
        /// Gets permissions that can be inherited by the children of this object
        /// </summary>
        /// <returns></returns>
        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            // Children of a project can inherit object permissions and project permissions.
            return new List<ObjectId> { PermissionTypeID.ObjectPermission, PermissionTypeID.ProjectPermission };
        }

        #endregion

        #region Project copy / export / import

        /// <summary>
        /// Export Project as an ProjectContentPackage.
        /// </summary>
        /// <param name="filePath">the location where the package will be saved</param>
        /// <param name="configuration">the configuration for the export</param>
        public void ExportProjectContentPackage(string filePath, ProjectPackageConfiguration configuration)
        {
            // The package is created for the package type in the configuration, filled from this
            // project and then written to filePath; a null configuration fails when its
            // PackageType is read.
            ZalneZa.Repository.Metadata.ContentPackages.ProjectContentPackage projectContentPackage =
            new ZalneZa.Repository.Metadata.ContentPackages.ProjectContentPackage(Metadata, configuration.PackageType);

            projectContentPackage.Export(this, configuration);
            projectContentPackage.Save(filePath);
        }

        /// <summary>
        ///Exports project to stream.
        /// </summary>
        /// <description>
        ///The export will not contain child operational data objects.
        ///</description>
        /// <returns>Stream with exported data.</returns>
        public System.IO.Stream Export(string comment = null)
        {
            // Delegates to Replication with this project as the exported object; comment may be
            // null.
            return Replication.ExportObject(Metadata, this, comment);
        }

        /// <summary>
        ///Exports shared media to stream.
        ///</summary>
        /// <returns>Stream with exported data.</returns>
        public System.IO.Stream ExportSharedMedia(string comment = null)
        {
            // Exports only the project's shared media, with the same optional comment.
            return Replication.ExportSharedMedia(Metadata, this, comment);
        }

        /// <summary>
        ///Imports olap permissions for olap objects.
        /// </summary>
        /// <param name="olapPermissionsData">Stream with replication data.</param>
        public void ImportOlapPermissions(System.IO.Stream olapPermissionsData)
        {
            // The stream is first checked to hold content of the Alea descriptor; the import then
            // passes null as the new name and false for newIds.
            Replication.CheckReplicationContent(olapPermissionsData, ObjectDescriptors.Alea);
            Replication.ImportObject(Metadata, olapPermissionsData, this, null, false);
        }

        /// <summary>
        ///Imports olap permissions for olap objects.
        /// </summary>
        /// <param name="olapPermissionsData">Stream with replication data</param>
        /// <param name="newName">
        ///Name of the imported OLAP permissions.
        ///If the name is not set and
        ///this olap object contains child permissions they will be ignored.
        /// </param>
        /// <param name="newIds">
        ///if it is set to true then all objects will be renamed using new Ids.
        /// </param>
        public void ImportOlapPermissions(System.IO.Stream olapPermissionsData, string newName, bool newIds)
        {
            // Same check, then the caller's name and newIds are passed through.
            Replication.CheckReplicationContent(olapPermissionsData, ObjectDescriptors.Alea);
            Replication.ImportObject(Metadata, olapPermissionsData, this, newName, newIds);
        }

        /// <summary>
        ///Imports shared media.
        ///</summary>
        /// <param name="sharedMediaData">Stream with replication data.</param>
        /// <param name="replaceContent">if the parameter is true then all shared media will be replaced.</param>
        public void ImportSharedMedia(System.IO.Stream sharedMediaData, bool replaceContent)
        {
            // The stream must hold shared media replication content; replaceContent is passed on
            // to the import.
            Replication.CheckReplicationContent(sharedMediaData, Common.Replication.ReplicationArea.ProjectSharedMedia);
            Replication.ImportSharedMedia(Metadata, sharedMediaData, this, replaceContent);
        }

        /// <summary>
        ///Copies model to repository.
        /// </summary>
        /// <param name="targetRepository">Destination repository.</param>
        public void Copy(IRepositoryMetadata targetRepository)
        {
            // Same as the three-argument overload with a null name and newIds set to false.
            Replication.CopyObject(Metadata, targetRepository, this, null, null, false);
        }

        /// <summary>
        ///Copies project to repository.
        /// </summary>
        /// <param name="targetRepository">Destination repository.</param>
        /// <param name="newName">
        ///Name of the copied project.
        ///If the name is not set and
        ///this project contains child models, olap objects or special pages
        ///they will be ignored.
        /// </param>
        /// <param name="newIds">
        ///if it is set to true and the repository is not changed
        ///then all objects will be renamed using new Ids.
        /// </param>
        public void Copy(IRepositoryMetadata targetRepository, string newName, bool newIds)
        {
            Replication.CopyObject(Metadata, targetRepository, this, null, newName, newIds);
        }

        #endregion

        #region Tracking object usage (auditing)

        /// <summary>
        /// Stores an audit record that the model has been used by the user that invoked 
        /// this method. 
        /// </summary>
        /// <remarks>
        /// It is the caller's responsibility to be sure that this method is called once per
        /// session and model. 
        /// </remarks>
        public void AuditModelUsage()
        {
            // The audit call runs inside a profiling scope, which is disposed whether the call
            // returns or throws.
            using (Profiler.Profile("AuditModelUsage", 4003))
            {
                ApplicationUsageAudit.AuditProjectUsage(this);
            }
        }

        #endregion

        #region VisualFramework

        /// <summary>
        ///Check the visual framework version and update if needed.
        /// </summary>
        /// <param name="vfname">VisualFramework name.</param>
        /// <param name="xml">VisualFramework definition in XML.</param>
        /// <param name="version">VisualFramework version.</param>
        /// <returns>True - visual framework updated (replaced).</returns>
        public bool CheckAndReplaceVisualFramework(string vfname, string xml, string version)
        {
            // Empty strings are rejected as well as null, each with ArgumentNullException.
            if (string.IsNullOrEmpty(vfname))
                throw new ArgumentNullException("vfname");
            if (string.IsNullOrEmpty(xml))
                throw new ArgumentNullException("xml");
            if (string.IsNullOrEmpty(version))
                throw new ArgumentNullException("version");
            // Starts as true, so a project with no visual framework gets one created.
            bool isUpdated = true;

            try
            {
                // The requested version is parsed before anything is read, so a malformed value
                // fails early; a FormatException from here or from a version read in the data
                // becomes an ArgumentException.
                Common.DatabaseVersion versionMajor = new Common.DatabaseVersion(version);
                // Refresh reloads the collection so the check sees the current repository state;
                // only the first visual framework is inspected.
                VisualFrameworks.Refresh();
                if (VisualFrameworks.Count > 0)
                {
                    VisualFramework vf = VisualFrameworks[0];
                    Common.DatabaseVersion vfVersion = null;
                    foreach (VisualFrameworkSubSystem subSystem in vf.VisualFrameworkSubSystems)
                    {
                        if (subSystem.AssemblyName.Length > 0)
                        {
                            string[] assembliesNames = subSystem.AssemblyName.Split(',');
                            foreach (string assembliesName in assembliesNames)
                            {
                                string nc = assembliesName.Trim().ToUpper();
                                if (nc.StartsWith("VERSION="))
                                {
                                    vfVersion = new Common.DatabaseVersion(nc.Substring("VERSION=".Length));
                                    break;
                                }
                            }
                        }
                    }
                    // Replacement happens only when the found version is lower than the requested
                    // one; an equal or higher version keeps the existing framework.
                    isUpdated = vfVersion < versionMajor;
                }
                if (isUpdated)
                {
                    // Unique naming is forced while the configurator creates the framework and
                    // restored in finally, so the repository flag keeps its earlier value even if
                    // Create throws.
                    bool bUnique = Repository.CreateUniqueNames;
                    try
                    {
                        Repository.CreateUniqueNames = true;
                        VFPump.Configurator dvf = new VFPump.Configurator(xml, this, vfname);
                        dvf.Create();
                    }
                    finally
                    {
                        Repository.CreateUniqueNames = bUnique;
                    }
                }

                // Runs whether or not the framework was replaced.
                FixVisualFrameworkPermissions();
            }
            catch (FormatException ex)
            {
                throw new ArgumentException("Version format error", ex);
            }
            return isUpdated;
        }

        /// <summary>
        ///Check the visual framework version and update if needed.
        /// </summary>
        /// <param name="vfname">VisualFramework name.</param>
        /// <param name="xml">VisualFramework definition in XML.</param>
        /// <param name="version">VisualFramework version.</param>
        /// <param name="subsystemname">Visual Framework subsystem name of VF to check.</param>
        /// <returns>True - visual framework subsystem updated (replaced).</returns>
        /// <remarks>
        /// REQ:"Replaces only specific subsysem inside FC; can keep the other subsystems as they are".
        /// </remarks>
        public bool CheckAndReplaceVisualFramework(string vfname, string xml, string version, string subsystemname)
        {
            if (string.IsNullOrEmpty(vfname))
                throw new ArgumentNullException("vfname");
            if (string.IsNullOrEmpty(xml))
                throw new ArgumentNullException("xml");
            if (string.IsNullOrEmpty(version))
                throw new ArgumentNullException("version");
            if (string.IsNullOrEmpty(subsystemname))
                throw new ArgumentNullException("subsystemname");
            // Same flow as the overload above, but only the subsystem named by subsystemname
            // decides; since isUpdated starts true, a missing framework or no matching subsystem
            // with a version leads to replacement.
            bool isUpdated = true;
            try
            {
                Common.DatabaseVersion versionMajor = new Common.DatabaseVersion(version);
                VisualFrameworks.Refresh();
                if (VisualFrameworks.Count > 0)
                {
                    VisualFramework vf = VisualFrameworks[0];
                    foreach (VisualFrameworkSubSystem subSystem in vf.VisualFrameworkSubSystems)
                    {
                        // A subsystem matches when its Name equals subsystemname ignoring case, or
                        // when the first comma-separated part of its AssemblyName does.
                        bool isGoodSubsystem = (subSystem.Name.ToUpper() == subsystemname.ToUpper());
                        if (subSystem.AssemblyName.Length > 0)
                        {
                            string[] assembliesNames = subSystem.AssemblyName.Split(',');
                            for (int loop = 0; loop < assembliesNames.Length; loop++)
                            {
                                if (loop == 0)
                                {
                                    if (assembliesNames[loop].Trim().ToUpper() == subsystemname.ToUpper())
                                        isGoodSubsystem = true;
                                }
                                else if (isGoodSubsystem)
                                {
                                    string nc = assembliesNames[loop].Trim().ToUpper();
                                    if (nc.StartsWith("VERSION="))
                                    {
                                        Common.DatabaseVersion vfSubsystemVersion = new Common.DatabaseVersion(nc.Substring("VERSION=".Length));
                                        // Each matching subsystem with a version overwrites
                                        // isUpdated, so the last one checked wins.
                                        isUpdated = vfSubsystemVersion < versionMajor;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (isUpdated)
                {
                    bool bUnique = Repository.CreateUniqueNames;
                    try
                    {
                        Repository.CreateUniqueNames = true;
                        VFPump.Configurator dvf = new VFPump.Configurator(xml, this, vfname);
                        dvf.Create();
                    }
                    finally
                    {
                        // The previous unique-names flag is restored even when Create throws.
                        Repository.CreateUniqueNames = bUnique;
                    }
                }

                FixVisualFrameworkPermissions();
            }
            catch (FormatException ex)
            {
                throw new ArgumentException("Version format error", ex);
            }
            return isUpdated;
        }

        /// <summary>
        /// update permission on visual framework to give Administrator execute..
        /// </summary>
        private void FixVisualFrameworkPermissions()
        {
            // Only the first visual framework is initialised, with roles set up for the current
            // user; nothing happens when the project has none.
            VisualFramework visualFramework = VisualFrameworks.FirstOrDefault();
            if (visualFramework != null)
            {
                Initializer.VisualFrameworkInitializer initializer =
                    new Initializer.VisualFrameworkInitializer(visualFramework);

                initializer.InitializeRoles(CurrentUser);
            }
        }
        #endregion

        #region Application Processes

        /// <summary>
        ///Gets process with specified name and version.
        /// </summary>
        /// <param name="processName">Name of the process.</param>
        /// <param name="processVersion">Version of the process.</param>
        /// <returns>Application process.</returns>
        public ApplicationProcess GetProcess(string processName, int processVersion)
        {
            // The data layer resolves the id from project, name and version; GetOrSelect then
            // turns it into the process object through the project's process collection.
            ObjectId id = Repository.Data.GetProcess(Id, processName, processVersion);

            return ApplicationProcesss.GetOrSelect(Repository, id, true);
        }

        /// <summary>
        ///Gets process with specified name and identifier.
        /// </summary>
        /// <description>
        ///The name and version can be retrived from process key.
        ///</description>
        /// <param name="processKey">Process key.</param>
        /// <returns>Application process.</returns>
        public ApplicationProcess GetProcess(ObjectId processKey)
        {
            // Same as above, but the id is resolved from the process key.
            ObjectId id = Repository.Data.GetProcessByKey(Id, processKey);

            return ApplicationProcesss.GetOrSelect(Repository, id, true);
        }

        /// <summary>
        ///Gets latest version of the process.
        /// </summary>
        /// <param name="processName">Name of the process.</param>
        /// <returns>Application process.</returns>
        public ApplicationProcess GetLatestProcess(string processName)
        {
            // The data layer picks the latest version of the named process in this project.
            ObjectId id = Repository.Data.GetLatestProcess(Id, processName);

            return ApplicationProcesss.GetOrSelect(Repository, id, true);
        }

        #endregion

        #region Project shared strings

        /// <summary>
        /// Preloads the values of the project shared strings.
        /// </summary>
        public void PreloadProjectSharedStrings()
        {
            // Reading ProjectSharedStrings creates the collection if needed before its values are
            // preloaded.
            ProjectSharedStrings.PreloadValues();
        }

        #endregion

        #region Project languages

        /// <summary>
        /// Gets a value indicating whether this project has a single default language.
        /// </summary>
        public bool HasSingleDefaultLanguage
        {
            // True exactly when DefaultLanguage finds a language.
            get { return DefaultLanguage != null; }
        }

        /// <summary>
        /// Gets default language for the project.
        /// </summary>
        public ProjectLanguage DefaultLanguage
        {
            get
            {
                // The first language whose setting exists and has IsDefault set; null when none
                // does or when the collection is empty.
                return ProjectLanguages.FirstOrDefault(
                    l => l.ProjectLanguageSetting != null && l.ProjectLanguageSetting.IsDefault);
            }
        }

        /// <summary>
        /// Changes default language of the project.
        /// </summary>
        /// <param name="language">The new default language.</param>
        public void ChangeDefaultLanguage(ProjectLanguage language)
        {
            ArgumentValidator.IsNotNull("language", language);
            // The work is done by a new DefaultLanguageManager from the LanguageManager property.
            LanguageManager.ChangeDefaultLanguage(language);
        }

        /// <summary>
        /// Determines whether translations in the given language are complete.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>
        /// <lang cref="true"/> if the translations are complete; otherwise, <lang cref="false"/>.
        /// </returns>
        public bool HasCompleteTranslations(ProjectLanguage language)
        {
            ArgumentValidator.IsNotNull("language", language);
            // A new manager checks the language's translations; a null language fails the argument
            // check first.
            return LanguageManager.HasCompleteTranslations(language);
        }
        #endregion

        #region Project attachment
        /// <summary>
        /// Selects a project attachment given its identifier.
        /// </summary>
        /// <param name="projectAttachmentId">The project attachment identifier.</param>
        /// <returns></returns>
        public ProjectAttachment SelectProjectAttachment(ObjectId projectAttachmentId)
        {
            ProjectAttachment attachment;
            // When the cache lookup succeeds, the object is returned only if its IDProject matches
            // this project; otherwise null. When it fails, a parentless collection is initialised
            // with the id and GetOnlyOne supplies the result.
            if (Repository.Cache.GetObjectIfVisible(CurrentUser, projectAttachmentId, out attachment))
            {
                if (attachment != null && attachment.IDProject == Id)
                    return attachment;
            }
            else
            {
                ProjectAttachments attachments = Repository.Factory.CreateProjectAttachments(null, true);
                if (attachments != null)
                {
                    attachments.Init(projectAttachmentId);
                    return attachments.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Selects a project attachment given its name.
        /// </summary>
        /// <param name="projectAttachmentName">The project attachment name.</param>
        /// <returns></returns>
        public ProjectAttachment SelectProjectAttachment(string projectAttachmentName)
        {
            // Blank or whitespace names give null without a query; the query filters on Name and
            // on IDProject with this project's id string.
            if (!string.IsNullOrWhiteSpace(projectAttachmentName))
            {
                ProjectAttachments attachments = Repository.Factory.CreateProjectAttachments(null, true);
                if (attachments != null)
                {
                    attachments.Init(ObjectDescriptors.ProjectAttachment.Properties.Name, projectAttachmentName, ObjectDescriptors.ProjectAttachment.Properties.IDProject, Id.ToString());
                    return attachments.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion 

        #region Project attachment data
        /// <summary>
        /// Selects a project attachment data given its identifier.
        /// </summary>
        /// <param name="projectAttachmentDataId">The project attachment data identifier.</param>
        /// <param name="withLazy">2018 Strong Password compatibility with customer XML - include container with data</param>
        /// <returns></returns>
        public ProjectAttachmentData SelectProjectAttachmentData(ObjectId projectAttachmentDataId, Boolean withLazy)
        {
            ProjectAttachmentData attachment;
            // When the cache lookup succeeds, the object is returned only if it belongs to this
            // project; otherwise the data is loaded through a parentless collection.
            if (Repository.Cache.GetObjectIfVisible(CurrentUser, projectAttachmentDataId, out attachment))
            {
                if (attachment != null && attachment.IDProject == Id)
                return attachment;
            }
            else
            {
                ProjectAttachmentDatas attachments = Repository.Factory.CreateProjectAttachmentDatas(null, true);
                if (attachments != null)
                {
                    // The collection is initialised with the id, then initialised again with the
                    // single row SelectObject returns, loaded with lazy data when withLazy is true
                    // and normally otherwise.
                    attachments.Init(projectAttachmentDataId);
                    // Strong Password compatibility with customer XML - include container with data
                    ArrayList attachmentData =
                        Repository.Data.SelectObject(ObjectDescriptors.ProjectAttachmentData.Id, projectAttachmentDataId, withLazy ? DataLoadingType.WithLazy : DataLoadingType.Normal, DataReturnType.DecideByObject);
                    attachments.Init(new List<ArrayList>() { attachmentData } );

                    return attachments.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Selects a project attachment data given its name.
        /// </summary>
        /// <param name="projectAttachmentIdentifier">The project attachment identifier.</param>
        /// <param name="withLazy">2018 Strong Password compatibility with customer XML - include container with data</param>
        /// <returns></returns>
        public ProjectAttachmentData SelectProjectAttachmentData(string projectAttachmentIdentifier, Boolean withLazy)
        {
            if (!String.IsNullOrWhiteSpace(projectAttachmentIdentifier))
            {
                ProjectAttachmentDatas attachments = Repository.Factory.CreateProjectAttachmentDatas(null, true);
                if (attachments != null)
                {
                    // Filters on Identifier and IDProject, then selects the rows again through the
                    // collection's SelectionSettings with the loading type chosen by withLazy and
                    // re-initialises the collection with them before GetOnlyOne picks the result.
                    attachments.Init(ObjectDescriptors.ProjectAttachmentData.Properties.Identifier, projectAttachmentIdentifier, ObjectDescriptors.ProjectAttachmentData.Properties.IDProject, Id.ToString());

                    // Strong Password compatibility with customer XML - include container with data
                    List<ArrayList> attachmentDatas =
                        Repository.Data.SelectObjects(ObjectDescriptors.ProjectAttachmentData.Id, attachments.SelectionSettings, withLazy ? DataLoadingType.WithLazy : DataLoadingType.Normal, DataReturnType.DecideByObject);

                    attachments.Init(attachmentDatas);

                    return attachments.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        ///Gets value indicating whether the object is first time checked in.
        ///</summary>
        internal override bool IsFirstTimeCheckinRecursive
        {
            // Always true for a project.
            get { return true; }
        }

        /// <summary>
        ///Called after the object is inserted into the local cache.
        ///</summary>
        internal override void ExecuteOnInserted()
        {
            // A ProjectInitializer is created and run after the project enters the local cache and
            // before the base handler; it stays on the Initializer property until the first
            // checkin.
            Initializer = new Initializer.ProjectInitializer(this);
            Initializer.Initialize();
            base.ExecuteOnInserted();
        }

        /// <summary>
        ///Called after the object is checked in or added to the repository.
        ///</summary>
        /// <param name="oldStatus">The previous status of the object.</param>
        internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
        {
            // After the first checkin of a newly inserted project the initializer is dropped;
            // later checkins leave the property as it is.
            if (oldStatus == ObjectStatus.Inserted)
                Initializer = null;
            
            base.ExecuteOnCheckedin(oldStatus);
        }

        /// <summary>
        ///Initializes the specific values of the data object that do not exist in the properties collection.
        /// </summary>
        /// <param name="data">Data values in internal ORM representation.</param>
        internal override void InitializeSpecificValues(System.Collections.ArrayList data)
        {
            // Default the project as Normal which is what expected from proactive/reactive pages and webparts
            data[ObjectType.Properties.IDProjectStatusType.Index] = ExtenderEProjectStatusType.Id(EProjectStatusType.Normal);
        }

        /// <summary>
        /// Applies checkin logic for the object.
        /// </summary>
        /// <param name="user">Currently logged user.</param>
        /// <param name="databaseResult">Result from database checkin.</param>
        internal override void ApplyCheckin(Contracts.DataContracts.UserDescriptor user, Contracts.DataContracts.OperationResult databaseResult)
        {
            // The audit record is written before the base checkin logic runs.
            AuditNonSoa(this);

            base.ApplyCheckin(user, databaseResult);
        }

        internal override void ExecuteOnInitialized()
        {
            // In any call mode other than Sync, the language settings collection is touched before
            // the base initialisation.
            if (OperationCallMode.Current != OperationCallType.Sync)
                ProjectLanguageSettings.Touch();

            base.ExecuteOnInitialized();
        }

        /// <summary>
        /// Additions and removals of a project produce no audit record; only updates can.
        /// </summary>
        void IAuditable.AuditObjectAdded() {}

        void IAuditable.AuditObjectRemoved() {}

        void IAuditable.AuditObjectUpdated()
        {
            // log name modification.
            string oldName;
            // CheckValueChanged reports whether Name differs from its stored value and gives the
            // old one; only then is a rename event written with the id, the new name and the old
            // name.
            if (RawData.CheckValueChanged(ObjectType.Properties.Name, out oldName))
            {
                ZalneZa.Repository.Metadata.Audit.RenameProjectAuditData data = new ZalneZa.Repository.Metadata.Audit.RenameProjectAuditData();
                data.ProjectId = Id.ToString();
                data.ProjectName = Name;
                data.OldProjectName = oldName;
                Repository.AuditNonSoa(ZalneZa.Repository.Metadata.Audit.AuditEvents.RenameProject, this, data);
            }
        }

        /// <summary>
        ///Check if the project could be migrated to the new repository.
        ///</summary>
        /// <returns>If the project could be migrated returns true. Otherwise returns false.</returns>
        public bool IsSoaCompliant
        {
            get 
            {
                // Requires the AdministerCOS repository permission; without it
                // NotEnoughPermissionsException is thrown instead of returning false.
                if (!Repository.HasPermission(PermissionID.RepositoryPermission.AdministerCOS))
                {
                    throw new Common.Exceptions.NotEnoughPermissionsException(this.GetType(), "Repository Administer", PermissionID.RepositoryPermission.AdministerCOS);
                }
                
                // The data layer returns a compatibility error type; only None counts as
                // compliant.
                Common.Metadata.Administration.CompatibilityErrorType isCompliant = Repository.Data.CheckProjectSoaCompliance(Id);
                return isCompliant == Common.Metadata.Administration.CompatibilityErrorType.None;
            }
        }

        /// <summary>
        /// Cleans language code names if needed
        /// </summary>
        public void MakeSoaCompliant()
        {
            // Nothing happens when a default language already exists.
            if (!this.HasSingleDefaultLanguage)
            {
                // The language chosen is the first whose Name equals the primary English name or
                // whose Culture equals the primary name, failing that the first language; with no
                // languages at all First throws InvalidOperationException.
                using (ITransaction transaction = this.Metadata.BeginTransaction())
                {
                    // default back to English if available
                    ProjectLanguage language = ProjectLanguages.FirstOrDefault(
                        lang => lang.Name == Languages.Primary.EnglishName 
                            || lang.Culture == Languages.Primary.Name) ?? ProjectLanguages.First();

                    // Ensure complete translations on the language
                    LanguageManager.EnsureAllTranslations(language);
                    // Convert to soa enforced single language with default setting
                    LanguageManager.ConvertToSingleDefaultLanguage(language);
                    // Filling translations and converting to a single default language are
                    // committed together; if either throws, Commit is skipped.
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Null until ExecuteOnInserted sets it, and set back to null after the first checkin from
        /// Inserted status.
        /// </summary>
        internal Initializer.ProjectInitializer Initializer { get; private set; }

        public T Service<T>() where T : class
        {
            // Only IDefaultLanguageManager is served; any other T goes to
            // AssertServiceNotSupported.
            if (typeof(T) == typeof(Helpers.IDefaultLanguageManager))
                return this.LanguageManager as T;

            return TypedServiceProvider.AssertServiceNotSupported<T>();
        }

        private Helpers.IDefaultLanguageManager LanguageManager
        {
            // A new manager is created on every read, so nothing is kept between calls.
            get { return new Helpers.DefaultLanguageManager(this); }
        }

        #region Data object infrastructure

        public override string IdentificationName
        {
            // The identification name is the stored Name value.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 5; }
        }

        protected override bool MakeNameUnique
        {
            // True: the base class is asked to make this object's name unique.
            get { return true; }
        }

        internal override void Cleanup()
        {
            // Drops every collection reference and invalidates the raw data; the next read of a
            // collection property builds the collection again.
            _collProjectLanguageSettings = null;
            _collProjectAttachmentDatas = null;
            _collProjectAttachments = null;
            _collProjectContents = null;
            _collApplicationAddins = null;
            _collDataLinkModels = null;
            _collProjectStorageAliass = null;
            _collApplicationConfigurationValues = null;
            _collDatabaseProviderTypes = null;
            _collApplicationBookingModules = null;
            _collProjectRoles = null;
            _collProjectUserPermissions = null;
            _collProjectSharedMedias = null;
            _collProjectVisualizationObjects = null;
            _collProjectLanguages = null;
            _collProjectUserSettings = null;
            _collProjectSharedStrings = null;
            _collProjectContentConnections = null;
            _collProjectStringHierarchys = null;
            _collProjectLists = null;
            _collProjectDataSources = null;
            _collDashboardCatalogs = null;
            _collModelingModels = null;
            _collApplicationProcesss = null;
            _collApplicationBookingStores = null;
            _collVisualFrameworks = null;
            _collReportings = null;
            _collProjectVariables = null;
            _collAleas = null;
            _collProjectPreferredRoles = null;
            // Raw data is invalidated after the collections are dropped, so property reads no
            // longer see the old values.
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Only loaded collections are invalidated; the three arguments are passed through
            // unchanged.
            if (_collProjectLanguageSettings != null)
                _collProjectLanguageSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectAttachmentDatas != null)
                _collProjectAttachmentDatas.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectAttachments != null)
                _collProjectAttachments.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectContents != null)
                _collProjectContents.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collApplicationAddins != null)
                _collApplicationAddins.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collDataLinkModels != null)
                _collDataLinkModels.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectStorageAliass != null)
                _collProjectStorageAliass.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collApplicationConfigurationValues != null)
                _collApplicationConfigurationValues.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collDatabaseProviderTypes != null)
                _collDatabaseProviderTypes.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collApplicationBookingModules != null)
                _collApplicationBookingModules.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectRoles != null)
                _collProjectRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectUserPermissions != null)
                _collProjectUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectSharedMedias != null)
                _collProjectSharedMedias.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectVisualizationObjects != null)
                _collProjectVisualizationObjects.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectLanguages != null)
                _collProjectLanguages.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectUserSettings != null)
                _collProjectUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectSharedStrings != null)
                _collProjectSharedStrings.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectContentConnections != null)
                _collProjectContentConnections.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectStringHierarchys != null)
                _collProjectStringHierarchys.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectLists != null)
                _collProjectLists.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectDataSources != null)
                _collProjectDataSources.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collDashboardCatalogs != null)
                _collDashboardCatalogs.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collModelingModels != null)
                _collModelingModels.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collApplicationProcesss != null)
                _collApplicationProcesss.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collApplicationBookingStores != null)
                _collApplicationBookingStores.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collVisualFrameworks != null)
                _collVisualFrameworks.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collReportings != null)
                _collReportings.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectVariables != null)
                _collProjectVariables.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collAleas != null)
                _collAleas.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectPreferredRoles != null)
                _collProjectPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            // Unloads lazy properties of loaded collections only, passing true on each call.
            if (_collProjectLanguageSettings != null)
                _collProjectLanguageSettings.UnloadLazyProperties(true);
            if (_collProjectAttachmentDatas != null)
                _collProjectAttachmentDatas.UnloadLazyProperties(true);
            if (_collProjectAttachments != null)
                _collProjectAttachments.UnloadLazyProperties(true);
            if (_collProjectContents != null)
                _collProjectContents.UnloadLazyProperties(true);
            if (_collApplicationAddins != null)
                _collApplicationAddins.UnloadLazyProperties(true);
            if (_collDataLinkModels != null)
                _collDataLinkModels.UnloadLazyProperties(true);
            if (_collProjectStorageAliass != null)
                _collProjectStorageAliass.UnloadLazyProperties(true);
            if (_collApplicationConfigurationValues != null)
                _collApplicationConfigurationValues.UnloadLazyProperties(true);
            if (_collDatabaseProviderTypes != null)
                _collDatabaseProviderTypes.UnloadLazyProperties(true);
            if (_collApplicationBookingModules != null)
                _collApplicationBookingModules.UnloadLazyProperties(true);
            if (_collProjectRoles != null)
                _collProjectRoles.UnloadLazyProperties(true);
            if (_collProjectUserPermissions != null)
                _collProjectUserPermissions.UnloadLazyProperties(true);
            if (_collProjectSharedMedias != null)
                _collProjectSharedMedias.UnloadLazyProperties(true);
            if (_collProjectVisualizationObjects != null)
                _collProjectVisualizationObjects.UnloadLazyProperties(true);
            if (_collProjectLanguages != null)
                _collProjectLanguages.UnloadLazyProperties(true);
            if (_collProjectUserSettings != null)
                _collProjectUserSettings.UnloadLazyProperties(true);
            if (_collProjectSharedStrings != null)
                _collProjectSharedStrings.UnloadLazyProperties(true);
            if (_collProjectContentConnections != null)
                _collProjectContentConnections.UnloadLazyProperties(true);
            if (_collProjectStringHierarchys != null)
                _collProjectStringHierarchys.UnloadLazyProperties(true);
            if (_collProjectLists != null)
                _collProjectLists.UnloadLazyProperties(true);
            if (_collProjectDataSources != null)
                _collProjectDataSources.UnloadLazyProperties(true);
            if (_collDashboardCatalogs != null)
                _collDashboardCatalogs.UnloadLazyProperties(true);
            if (_collModelingModels != null)
                _collModelingModels.UnloadLazyProperties(true);
            if (_collApplicationProcesss != null)
                _collApplicationProcesss.UnloadLazyProperties(true);
            if (_collApplicationBookingStores != null)
                _collApplicationBookingStores.UnloadLazyProperties(true);
            if (_collVisualFrameworks != null)
                _collVisualFrameworks.UnloadLazyProperties(true);
            if (_collReportings != null)
                _collReportings.UnloadLazyProperties(true);
            if (_collProjectVariables != null)
                _collProjectVariables.UnloadLazyProperties(true);
            if (_collAleas != null)
                _collAleas.UnloadLazyProperties(true);
            if (_collProjectPreferredRoles != null)
                _collProjectPreferredRoles.UnloadLazyProperties(true);
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The notification goes to the first loaded collection whose descriptor matches, then
            // the method returns. A collection that was never loaded ignores it, since it reads
            // its children when first loaded.
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();

            if (_collProjectLanguageSettings != null && objectType.Equals(ObjectDescriptors.ProjectLanguageSetting))
            {
                _collProjectLanguageSettings.OnObjectAdded(notification);
                return;
            }
            if (_collProjectAttachmentDatas != null && objectType.Equals(ObjectDescriptors.ProjectAttachmentData))
            {
                _collProjectAttachmentDatas.OnObjectAdded(notification);
                return;
            }
            if (_collProjectAttachments != null && objectType.Equals(ObjectDescriptors.ProjectAttachment))
            {
                _collProjectAttachments.OnObjectAdded(notification);
                return;
            }
            if (_collProjectContents != null && objectType.Equals(ObjectDescriptors.ProjectContent))
            {
                _collProjectContents.OnObjectAdded(notification);
                return;
            }
            if (_collApplicationAddins != null && objectType.Equals(ObjectDescriptors.ApplicationAddin))
            {
                _collApplicationAddins.OnObjectAdded(notification);
                return;
            }
            if (_collDataLinkModels != null && objectType.Equals(ObjectDescriptors.DataLinkModel))
            {
                _collDataLinkModels.OnObjectAdded(notification);
                return;
            }
            if (_collProjectStorageAliass != null && objectType.Equals(ObjectDescriptors.ProjectStorageAlias))
            {
                _collProjectStorageAliass.OnObjectAdded(notification);
                return;
            }
            if (_collApplicationConfigurationValues != null && objectType.Equals(ObjectDescriptors.ApplicationConfigurationValue))
            {
                _collApplicationConfigurationValues.OnObjectAdded(notification);
                return;
            }
            if (_collDatabaseProviderTypes != null && objectType.Equals(ObjectDescriptors.DatabaseProviderType))
            {
                _collDatabaseProviderTypes.OnObjectAdded(notification);
                return;
            }
            if (_collApplicationBookingModules != null && objectType.Equals(ObjectDescriptors.ApplicationBookingModule))
            {
                _collApplicationBookingModules.OnObjectAdded(notification);
                return;
            }
            if (_collProjectRoles != null && objectType.Equals(ObjectDescriptors.ProjectRole))
            {
                _collProjectRoles.OnObjectAdded(notification);
                return;
            }
            if (_collProjectUserPermissions != null && objectType.Equals(ObjectDescriptors.ProjectUserPermission))
            {
                _collProjectUserPermissions.OnObjectAdded(notification);
                return;
            }
            if (_collProjectSharedMedias != null && objectType.Equals(ObjectDescriptors.ProjectSharedMedia))
            {
                _collProjectSharedMedias.OnObjectAdded(notification);
                return;
            }
            if (_collProjectVisualizationObjects != null && objectType.Equals(ObjectDescriptors.ProjectVisualizationObject))
            {
                _collProjectVisualizationObjects.OnObjectAdded(notification);
                return;
            }
            if (_collProjectLanguages != null && objectType.Equals(ObjectDescriptors.ProjectLanguage))
            {
                _collProjectLanguages.OnObjectAdded(notification);
                return;
            }
            if (_collProjectUserSettings != null && objectType.Equals(ObjectDescriptors.ProjectUserSetting))
            {
                _collProjectUserSettings.OnObjectAdded(notification);
                return;
            }
            if (_collProjectSharedStrings != null && objectType.Equals(ObjectDescriptors.ProjectSharedString))
            {
                _collProjectSharedStrings.OnObjectAdded(notification);
                return;
            }
            if (_collProjectContentConnections != null && objectType.Equals(ObjectDescriptors.ProjectContentConnection))
            {
                _collProjectContentConnections.OnObjectAdded(notification);
                return;
            }
            if (_collProjectStringHierarchys != null && objectType.Equals(ObjectDescriptors.ProjectStringHierarchy))
            {
                _collProjectStringHierarchys.OnObjectAdded(notification);
                return;
            }
            if (_collProjectLists != null && objectType.Equals(ObjectDescriptors.ProjectList))
            {
                _collProjectLists.OnObjectAdded(notification);
                return;
            }
            if (_collProjectDataSources != null && objectType.Equals(ObjectDescriptors.ProjectDataSource))
            {
                _collProjectDataSources.OnObjectAdded(notification);
                return;
            }
            if (_collDashboardCatalogs != null && objectType.Equals(ObjectDescriptors.DashboardCatalog))
            {
                _collDashboardCatalogs.OnObjectAdded(notification);
                return;
            }
            if (_collModelingModels != null && objectType.Equals(ObjectDescriptors.ModelingModel))
            {
                _collModelingModels.OnObjectAdded(notification);
                return;
            }
            if (_collApplicationProcesss != null && objectType.Equals(ObjectDescriptors.ApplicationProcess))
            {
                _collApplicationProcesss.OnObjectAdded(notification);
                return;
            }
            if (_collApplicationBookingStores != null && objectType.Equals(ObjectDescriptors.ApplicationBookingStore))
            {
                _collApplicationBookingStores.OnObjectAdded(notification);
                return;
            }
            if (_collVisualFrameworks != null && objectType.Equals(ObjectDescriptors.VisualFramework))
            {
                _collVisualFrameworks.OnObjectAdded(notification);
                return;
            }
            if (_collReportings != null && objectType.Equals(ObjectDescriptors.Reporting))
            {
                _collReportings.OnObjectAdded(notification);
                return;
            }
            if (_collProjectVariables != null && objectType.Equals(ObjectDescriptors.ProjectVariable))
            {
                _collProjectVariables.OnObjectAdded(notification);
                return;
            }
            if (_collAleas != null && objectType.Equals(ObjectDescriptors.Alea))
            {
                _collAleas.OnObjectAdded(notification);
                return;
            }
            if (_collProjectPreferredRoles != null && objectType.Equals(ObjectDescriptors.ProjectPreferredRole))
            {
                _collProjectPreferredRoles.OnObjectAdded(notification);
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // For a bulk addition the matching loaded collection is invalidated, not recursively
            // and keeping private data, instead of receiving each object.
            if (_collProjectLanguageSettings != null && childObjectType.Equals(ObjectDescriptors.ProjectLanguageSetting))
            {
                _collProjectLanguageSettings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectAttachmentDatas != null && childObjectType.Equals(ObjectDescriptors.ProjectAttachmentData))
            {
                _collProjectAttachmentDatas.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectAttachments != null && childObjectType.Equals(ObjectDescriptors.ProjectAttachment))
            {
                _collProjectAttachments.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectContents != null && childObjectType.Equals(ObjectDescriptors.ProjectContent))
            {
                _collProjectContents.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collApplicationAddins != null && childObjectType.Equals(ObjectDescriptors.ApplicationAddin))
            {
                _collApplicationAddins.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collDataLinkModels != null && childObjectType.Equals(ObjectDescriptors.DataLinkModel))
            {
                _collDataLinkModels.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectStorageAliass != null && childObjectType.Equals(ObjectDescriptors.ProjectStorageAlias))
            {
                _collProjectStorageAliass.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collApplicationConfigurationValues != null && childObjectType.Equals(ObjectDescriptors.ApplicationConfigurationValue))
            {
                _collApplicationConfigurationValues.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collDatabaseProviderTypes != null && childObjectType.Equals(ObjectDescriptors.DatabaseProviderType))
            {
                _collDatabaseProviderTypes.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collApplicationBookingModules != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingModule))
            {
                _collApplicationBookingModules.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectRoles != null && childObjectType.Equals(ObjectDescriptors.ProjectRole))
            {
                _collProjectRoles.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectUserPermissions != null && childObjectType.Equals(ObjectDescriptors.ProjectUserPermission))
            {
                _collProjectUserPermissions.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectSharedMedias != null && childObjectType.Equals(ObjectDescriptors.ProjectSharedMedia))
            {
                _collProjectSharedMedias.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectVisualizationObjects != null && childObjectType.Equals(ObjectDescriptors.ProjectVisualizationObject))
            {
                _collProjectVisualizationObjects.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectLanguages != null && childObjectType.Equals(ObjectDescriptors.ProjectLanguage))
            {
                _collProjectLanguages.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectUserSettings != null && childObjectType.Equals(ObjectDescriptors.ProjectUserSetting))
            {
                _collProjectUserSettings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectSharedStrings != null && childObjectType.Equals(ObjectDescriptors.ProjectSharedString))
            {
                _collProjectSharedStrings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectContentConnections != null && childObjectType.Equals(ObjectDescriptors.ProjectContentConnection))
            {
                _collProjectContentConnections.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectStringHierarchys != null && childObjectType.Equals(ObjectDescriptors.ProjectStringHierarchy))
            {
                _collProjectStringHierarchys.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectLists != null && childObjectType.Equals(ObjectDescriptors.ProjectList))
            {
                _collProjectLists.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectDataSources != null && childObjectType.Equals(ObjectDescriptors.ProjectDataSource))
            {
                _collProjectDataSources.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collDashboardCatalogs != null && childObjectType.Equals(ObjectDescriptors.DashboardCatalog))
            {
                _collDashboardCatalogs.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collModelingModels != null && childObjectType.Equals(ObjectDescriptors.ModelingModel))
            {
                _collModelingModels.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collApplicationProcesss != null && childObjectType.Equals(ObjectDescriptors.ApplicationProcess))
            {
                _collApplicationProcesss.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collApplicationBookingStores != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStore))
            {
                _collApplicationBookingStores.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collVisualFrameworks != null && childObjectType.Equals(ObjectDescriptors.VisualFramework))
            {
                _collVisualFrameworks.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collReportings != null && childObjectType.Equals(ObjectDescriptors.Reporting))
            {
                _collReportings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectVariables != null && childObjectType.Equals(ObjectDescriptors.ProjectVariable))
            {
                _collProjectVariables.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collAleas != null && childObjectType.Equals(ObjectDescriptors.Alea))
            {
                _collAleas.Invalidate(false, true, InvalidationType.Normal);
                return;
            }
            if (_collProjectPreferredRoles != null && childObjectType.Equals(ObjectDescriptors.ProjectPreferredRole))
            {
                _collProjectPreferredRoles.Invalidate(false, true, InvalidationType.Normal);
            }
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Adds the object to the collection of its type. When that collection is not loaded
            // and initializeCollection is false, nothing happens and false is returned; with
            // initializeCollection true the property loads it first. Unknown types also return
            // false.
            ObjectDescriptor objectType = dataObject.GetObjectType();

            if (objectType.Equals(ObjectDescriptors.ProjectLanguageSetting))
                return (_collProjectLanguageSettings != null || initializeCollection) && ProjectLanguageSettings.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectAttachmentData))
                return (_collProjectAttachmentDatas != null || initializeCollection) && ProjectAttachmentDatas.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectAttachment))
                return (_collProjectAttachments != null || initializeCollection) && ProjectAttachments.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectContent))
                return (_collProjectContents != null || initializeCollection) && ProjectContents.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ApplicationAddin))
                return (_collApplicationAddins != null || initializeCollection) && ApplicationAddins.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.DataLinkModel))
                return (_collDataLinkModels != null || initializeCollection) && DataLinkModels.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectStorageAlias))
                return (_collProjectStorageAliass != null || initializeCollection) && ProjectStorageAliass.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ApplicationConfigurationValue))
                return (_collApplicationConfigurationValues != null || initializeCollection) && ApplicationConfigurationValues.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.DatabaseProviderType))
                return (_collDatabaseProviderTypes != null || initializeCollection) && DatabaseProviderTypes.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ApplicationBookingModule))
                return (_collApplicationBookingModules != null || initializeCollection) && ApplicationBookingModules.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectRole))
                return (_collProjectRoles != null || initializeCollection) && ProjectRoles.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectUserPermission))
                return (_collProjectUserPermissions != null || initializeCollection) && ProjectUserPermissions.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectSharedMedia))
                return (_collProjectSharedMedias != null || initializeCollection) && ProjectSharedMedias.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectVisualizationObject))
                return (_collProjectVisualizationObjects != null || initializeCollection) && ProjectVisualizationObjects.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectLanguage))
                return (_collProjectLanguages != null || initializeCollection) && ProjectLanguages.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectUserSetting))
                return (_collProjectUserSettings != null || initializeCollection) && ProjectUserSettings.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectSharedString))
                return (_collProjectSharedStrings != null || initializeCollection) && ProjectSharedStrings.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectContentConnection))
                return (_collProjectContentConnections != null || initializeCollection) && ProjectContentConnections.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectStringHierarchy))
                return (_collProjectStringHierarchys != null || initializeCollection) && ProjectStringHierarchys.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectList))
                return (_collProjectLists != null || initializeCollection) && ProjectLists.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectDataSource))
                return (_collProjectDataSources != null || initializeCollection) && ProjectDataSources.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.DashboardCatalog))
                return (_collDashboardCatalogs != null || initializeCollection) && DashboardCatalogs.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ModelingModel))
                return (_collModelingModels != null || initializeCollection) && ModelingModels.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ApplicationProcess))
                return (_collApplicationProcesss != null || initializeCollection) && ApplicationProcesss.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ApplicationBookingStore))
                return (_collApplicationBookingStores != null || initializeCollection) && ApplicationBookingStores.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.VisualFramework))
                return (_collVisualFrameworks != null || initializeCollection) && VisualFrameworks.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.Reporting))
                return (_collReportings != null || initializeCollection) && Reportings.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectVariable))
                return (_collProjectVariables != null || initializeCollection) && ProjectVariables.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.Alea))
                return (_collAleas != null || initializeCollection) && Aleas.Add(dataObject);
            if (objectType.Equals(ObjectDescriptors.ProjectPreferredRole))
                return (_collProjectPreferredRoles != null || initializeCollection) && ProjectPreferredRoles.Add(dataObject);

            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object is skipped and reported as success.
            if (IsValid)
            {
                // The project's own data is written only when it is checked out or new; a failure
                // stops here without touching children.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

                // Child collections are saved in field order and the first failure returns false,
                // leaving later collections unsaved. Collections never loaded have nothing to
                // save.
                if (recursive && _collProjectLanguageSettings != null && !_collProjectLanguageSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectAttachmentDatas != null && !_collProjectAttachmentDatas.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectAttachments != null && !_collProjectAttachments.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectContents != null && !_collProjectContents.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collApplicationAddins != null && !_collApplicationAddins.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collDataLinkModels != null && !_collDataLinkModels.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectStorageAliass != null && !_collProjectStorageAliass.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collApplicationConfigurationValues != null && !_collApplicationConfigurationValues.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collDatabaseProviderTypes != null && !_collDatabaseProviderTypes.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collApplicationBookingModules != null && !_collApplicationBookingModules.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                // Unlike the others, the roles collection is saved whether or not recursive is
                // set.
                if (_collProjectRoles != null && !_collProjectRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectUserPermissions != null && !_collProjectUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectSharedMedias != null && !_collProjectSharedMedias.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectVisualizationObjects != null && !_collProjectVisualizationObjects.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectLanguages != null && !_collProjectLanguages.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectUserSettings != null && !_collProjectUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectSharedStrings != null && !_collProjectSharedStrings.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectContentConnections != null && !_collProjectContentConnections.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectStringHierarchys != null && !_collProjectStringHierarchys.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectLists != null && !_collProjectLists.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectDataSources != null && !_collProjectDataSources.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collDashboardCatalogs != null && !_collDashboardCatalogs.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collModelingModels != null && !_collModelingModels.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collApplicationProcesss != null && !_collApplicationProcesss.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collApplicationBookingStores != null && !_collApplicationBookingStores.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collVisualFrameworks != null && !_collVisualFrameworks.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collReportings != null && !_collReportings.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectVariables != null && !_collProjectVariables.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collAleas != null && !_collAleas.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                if (recursive && _collProjectPreferredRoles != null && !_collProjectPreferredRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
            }
            return true;
        }

        internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // A project is a root object: the only parent it accepts is none.
            return parentObject == null;
        }

        /// <summary>
        /// Empty: a project has no parent whose change needs handling.
        /// </summary>
        internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
        {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
            // For each child type present in the bulk data, the collection property is read, which
            // creates the collection if needed, and the whole dictionary is passed on so it can
            // take its own rows.
            if (bulkData.ContainsKey(ProjectLanguageSetting.ObjectType))
                ProjectLanguageSettings.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectAttachmentData.ObjectType))
                ProjectAttachmentDatas.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectAttachment.ObjectType))
                ProjectAttachments.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectContent.ObjectType))
                ProjectContents.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ApplicationAddin.ObjectType))
                ApplicationAddins.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(DataLinkModel.ObjectType))
                DataLinkModels.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectStorageAlias.ObjectType))
                ProjectStorageAliass.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ApplicationConfigurationValue.ObjectType))
                ApplicationConfigurationValues.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(DatabaseProviderType.ObjectType))
                DatabaseProviderTypes.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ApplicationBookingModule.ObjectType))
                ApplicationBookingModules.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectRole.ObjectType))
                ProjectRoles.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectUserPermission.ObjectType))
                ProjectUserPermissions.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectSharedMedia.ObjectType))
                ProjectSharedMedias.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectVisualizationObject.ObjectType))
                ProjectVisualizationObjects.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectLanguage.ObjectType))
                ProjectLanguages.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectUserSetting.ObjectType))
                ProjectUserSettings.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectSharedString.ObjectType))
                ProjectSharedStrings.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectContentConnection.ObjectType))
                ProjectContentConnections.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectStringHierarchy.ObjectType))
                ProjectStringHierarchys.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectList.ObjectType))
                ProjectLists.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectDataSource.ObjectType))
                ProjectDataSources.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(DashboardCatalog.ObjectType))
                DashboardCatalogs.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ModelingModel.ObjectType))
                ModelingModels.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ApplicationProcess.ObjectType))
                ApplicationProcesss.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ApplicationBookingStore.ObjectType))
                ApplicationBookingStores.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(VisualFramework.ObjectType))
                VisualFrameworks.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(Reporting.ObjectType))
                Reportings.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectVariable.ObjectType))
                ProjectVariables.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(Alea.ObjectType))
                Aleas.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ProjectPreferredRole.ObjectType))
                ProjectPreferredRoles.LoadDataFromBulk(bulkData);
        }

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // New projects start with an empty name and upgrade version 0.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.UpgradeVersion.Index] = 0;
        }

        #endregion

        #region Properties

        public ProjectHistories History
        {
            // A new history collection is created on every read.
            get { return Repository.Factory.CreateProjectHistories(Repository, this); }
        }

        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                // Each setter validates the value against its property descriptor before storing
                // it.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        public int UpgradeVersion
        {
            get { return GetValue<int>(ObjectType.Properties.UpgradeVersion); }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.UpgradeVersion, value, "UpgradeVersion");
                SetValue<int>(ObjectType.Properties.UpgradeVersion, value);
            }
        }

        public EProjectStatusType ProjectStatusTypeEnum
        {
            get
            {
                // A null status id maps to Unknown; the setter stores the id of the given enum
                // value.
                ObjectId statusId = GetValue<ObjectId>(ObjectType.Properties.IDProjectStatusType);
                if (statusId != null)
                    return ExtenderEProjectStatusType.Convert(statusId);
                return EProjectStatusType.Unknown;
            }
            set { SetValue<ObjectId>(ObjectType.Properties.IDProjectStatusType, ExtenderEProjectStatusType.Id(value)); }
        }

        public ObjectId ProjectStatusTypeID
        {
            // The setter is internal, so outside code sets the status through the enum or object
            // properties.
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectStatusType); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectStatusType, value); }
        }

        public ProjectStatusType ProjectStatusType
        {
            // Resolves the stored id to its status type object through GetOrSelect.
            get { return ProjectStatusTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectStatusType), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectStatusType, value, "ProjectStatusType");
                // A null status type clears the stored id.
                ObjectId statusId = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectStatusType, statusId);
            }
        }

        #endregion

        #region Child collections

        public ProjectLanguageSettings ProjectLanguageSettings
        {
            get
            {
                // Every collection property follows this pattern: EnsureInitialized gets the field
                // by reference and this lambda to build it. The lambda returns null while the
                // project has no Id; otherwise the collection takes over IsPartiallyLoaded and is
                // filtered on the project's upper-cased id.
                return EnsureInitialized(ref _collProjectLanguageSettings, () =>
                {
                    ProjectLanguageSettings collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectLanguageSettings(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectLanguageSetting.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectAttachmentDatas ProjectAttachmentDatas
        {
            get
            {
                return EnsureInitialized(ref _collProjectAttachmentDatas, () =>
                {
                    ProjectAttachmentDatas collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectAttachmentDatas(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // SelectProjectAttachmentData builds its own collections instead of
                        // reading this one.
                        collection.Init(ProjectAttachmentData.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectAttachments ProjectAttachments
        {
            get
            {
                return EnsureInitialized(ref _collProjectAttachments, () =>
                {
                    ProjectAttachments collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectAttachments(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectAttachment.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectContents ProjectContents
        {
            get
            {
                return EnsureInitialized(ref _collProjectContents, () =>
                {
                    ProjectContents collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectContents(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectContent.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ApplicationAddins ApplicationAddins
        {
            get
            {
                return EnsureInitialized(ref _collApplicationAddins, () =>
                {
                    ApplicationAddins collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateApplicationAddins(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ApplicationAddin.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public DataLinkModels DataLinkModels
        {
            get
            {
                return EnsureInitialized(ref _collDataLinkModels, () =>
                {
                    DataLinkModels collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateDataLinkModels(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(DataLinkModel.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectStorageAliass ProjectStorageAliass
        {
            get
            {
                return EnsureInitialized(ref _collProjectStorageAliass, () =>
                {
                    ProjectStorageAliass collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectStorageAliass(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // The aliases loaded here are the key set of the storage alias setting
                        // cache.
                        collection.Init(ProjectStorageAlias.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ApplicationConfigurationValues ApplicationConfigurationValues
        {
            get
            {
                return EnsureInitialized(ref _collApplicationConfigurationValues, () =>
                {
                    ApplicationConfigurationValues collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateApplicationConfigurationValues(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ApplicationConfigurationValue.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public DatabaseProviderTypes DatabaseProviderTypes
        {
            get
            {
                return EnsureInitialized(ref _collDatabaseProviderTypes, () =>
                {
                    DatabaseProviderTypes collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateDatabaseProviderTypes(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(DatabaseProviderType.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ApplicationBookingModules ApplicationBookingModules
        {
            get
            {
                return EnsureInitialized(ref _collApplicationBookingModules, () =>
                {
                    ApplicationBookingModules collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateApplicationBookingModules(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ApplicationBookingModule.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectRoles ProjectRoles
        {
            get
            {
                return EnsureInitialized(ref _collProjectRoles, () =>
                {
                    ProjectRoles collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectRoles(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Roles are filtered on IDProjectOrModel rather than IDProject; user
                        // permissions, user settings and preferred roles use the same column.
                        collection.Init(ProjectRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectUserPermissions ProjectUserPermissions
        {
            get
            {
                return EnsureInitialized(ref _collProjectUserPermissions, () =>
                {
                    ProjectUserPermissions collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectUserPermissions(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectSharedMedias ProjectSharedMedias
        {
            get
            {
                return EnsureInitialized(ref _collProjectSharedMedias, () =>
                {
                    ProjectSharedMedias collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectSharedMedias(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectSharedMedia.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectVisualizationObjects ProjectVisualizationObjects
        {
            get
            {
                return EnsureInitialized(ref _collProjectVisualizationObjects, () =>
                {
                    ProjectVisualizationObjects collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectVisualizationObjects(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectVisualizationObject.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectLanguages ProjectLanguages
        {
            get
            {
                return EnsureInitialized(ref _collProjectLanguages, () =>
                {
                    ProjectLanguages collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectLanguages(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // DefaultLanguage and MakeSoaCompliant search this collection.
                        collection.Init(ProjectLanguage.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectUserSettings ProjectUserSettings
        {
            get
            {
                return EnsureInitialized(ref _collProjectUserSettings, () =>
                {
                    ProjectUserSettings collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectUserSettings(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectUserSetting.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectSharedStrings ProjectSharedStrings
        {
            get
            {
                return EnsureInitialized(ref _collProjectSharedStrings, () =>
                {
                    ProjectSharedStrings collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectSharedStrings(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // PreloadProjectSharedStrings works on the collection built here.
                        collection.Init(ProjectSharedString.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectContentConnections ProjectContentConnections
        {
            get
            {
                return EnsureInitialized(ref _collProjectContentConnections, () =>
                {
                    ProjectContentConnections collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectContentConnections(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectContentConnection.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectStringHierarchys ProjectStringHierarchys
        {
            get
            {
                return EnsureInitialized(ref _collProjectStringHierarchys, () =>
                {
                    ProjectStringHierarchys collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectStringHierarchys(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectStringHierarchy.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectLists ProjectLists
        {
            get
            {
                return EnsureInitialized(ref _collProjectLists, () =>
                {
                    ProjectLists collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectLists(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ProjectList.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectDataSources ProjectDataSources
        {
            get
            {
                return EnsureInitialized(ref _collProjectDataSources, () =>
                {
                    ProjectDataSources collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectDataSources(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // The data sources loaded here are the key set of the data source setting
                        // cache.
                        collection.Init(ProjectDataSource.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public DashboardCatalogs DashboardCatalogs
        {
            get
            {
                return EnsureInitialized(ref _collDashboardCatalogs, () =>
                {
                    DashboardCatalogs collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateDashboardCatalogs(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Each catalog in this collection is a parent for its own content
                        // connection settings cache.
                        collection.Init(DashboardCatalog.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ModelingModels ModelingModels
        {
            get
            {
                return EnsureInitialized(ref _collModelingModels, () =>
                {
                    ModelingModels collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelingModels(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ModelingModel.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ApplicationProcesss ApplicationProcesss
        {
            get
            {
                return EnsureInitialized(ref _collApplicationProcesss, () =>
                {
                    ApplicationProcesss collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateApplicationProcesss(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // GetProcess and GetLatestProcess resolve process ids through this
                        // collection.
                        collection.Init(ApplicationProcess.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ApplicationBookingStores ApplicationBookingStores
        {
            get
            {
                return EnsureInitialized(ref _collApplicationBookingStores, () =>
                {
                    ApplicationBookingStores collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateApplicationBookingStores(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        collection.Init(ApplicationBookingStore.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public VisualFrameworks VisualFrameworks
        {
            get
            {
                return EnsureInitialized(ref _collVisualFrameworks, () =>
                {
                    VisualFrameworks collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateVisualFrameworks(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // CheckAndReplaceVisualFramework refreshes this collection and reads only
                        // its first item.
                        collection.Init(VisualFramework.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public Reportings Reportings
        {
            get
            {
                return EnsureInitialized(ref _collReportings, () =>
                {
                    Reportings collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateReportings(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Each reporting here is a parent for its own variable value and data
                        // source setting caches.
                        collection.Init(Reporting.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectVariables ProjectVariables
        {
            get
            {
                return EnsureInitialized(ref _collProjectVariables, () =>
                {
                    ProjectVariables collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectVariables(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // The variables loaded here are the key set of the variable value cache.
                        collection.Init(ProjectVariable.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public Aleas Aleas
        {
            get
            {
                return EnsureInitialized(ref _collAleas, () =>
                {
                    Aleas collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateAleas(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // GetRealModelCount counts this collection for the Alea descriptor.
                        collection.Init(Alea.ObjectType.Properties.IDProject, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        public ProjectPreferredRoles ProjectPreferredRoles
        {
            get
            {
                return EnsureInitialized(ref _collProjectPreferredRoles, () =>
                {
                    ProjectPreferredRoles collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateProjectPreferredRoles(this, false);
                        collection.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Preferred roles are filtered on IDProjectOrModel, like roles, user
                        // permissions and user settings.
                        collection.Init(ProjectPreferredRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        #endregion

    }
}
