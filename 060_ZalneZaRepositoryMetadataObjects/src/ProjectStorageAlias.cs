/*
 * Holds a named storage alias that belongs to a project. Its fields are read and written through
 * the base class's GetValue and SetValue, keyed by the ProjectStorageAlias object descriptor. It
 * owns a lazily built collection of ProjectStorageAliasSettings children. The invalidation,
 * unload, notification, child-add, bulk-load and update overrides forward to that collection only
 * once it exists. CreateUserSetting builds a setting for the current user and hands it to the
 * parent Project to replace the user's existing one, and GetEffectiveSetting asks that Project
 * which setting applies. GetStorage turns the alias's storage type into an IStorage and supports
 * only the repository type.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects {
    
    
    public class ProjectStorageAlias : DataObjectBase {
        /// <summary>
        /// Stays null until the ProjectStorageAliasSettings getter first runs, and Cleanup sets it
        /// back to null. The overrides below check it for null so that invalidating, unloading or
        /// notifying never forces the children to load.
        /// </summary>
        private ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSettings _collProjectStorageAliasSettings;
        /// <summary>
        /// Builds the new setting in a collection fresh from the factory, not in the cached
        /// _collProjectStorageAliasSettings. If the factory returns null, the method returns null
        /// and neither the setting nor the Project is touched. The Project is told last, so when
        /// checkin is true it receives a setting that has already been checked in.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSetting CreateUserSetting(bool checkin=false) {
            ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSettings projectStorageAliasSettings = this.Repository.Factory.CreateProjectStorageAliasSettings(this, true);
            if ((projectStorageAliasSettings == null)) {
                return null;
            }
            ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSetting result = projectStorageAliasSettings.Add();
            // Binds the new setting to the current metadata user. This makes it that user's own
            // setting, which the Project call below swaps in.
            result.AuthorizationObject = this.Metadata.User;
            if (checkin) {
                result.Checkin(true);
            }
            this.Project.ReplaceUserProjectStorageAliasSetting(this, result);
            return result;
        }
        
        /// <summary>
        /// The rules for choosing which setting wins live entirely in
        /// Project.GetEffectiveStorageAliasSetting; this only passes the alias along.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSetting GetEffectiveSetting() {
            return this.Project.GetEffectiveStorageAliasSetting(this);
        }
        
        /// <summary>
        /// Only the Repository storage type is supported. Any other value throws StorageException
        /// with the type in the message, including Unknown, which StorageTypeEnum returns when
        /// IDStorageType is null. Each call builds a new RepositoryStorage over the owning Project,
        /// not over the alias itself.
        /// </summary>
        public ZalneZa.Repository.Metadata.Storage.IStorage GetStorage() {
            ZalneZa.Repository.Metadata.Objects.EProjectStorageType storageTypeEnum = this.StorageTypeEnum;
            if ((storageTypeEnum == ZalneZa.Repository.Metadata.Objects.EProjectStorageType.Repository)) {
                return new ZalneZa.Repository.Metadata.Storage.RepositoryStorage(this.Project);
            }
            throw new ZalneZa.Repository.Common.Exceptions.StorageException(this.GetType(), "Storage system type {0} is not supported.", new object[] {
                        this.StorageTypeEnum});
        }
        
        /// <summary>
        /// Not public, so instances are created inside this assembly, for example by the repository
        /// factory, or by derived classes.
        /// </summary>
        protected internal ProjectStorageAlias() {
        }
        
        /// <summary>
        /// Identifies the alias by its Name property value.
        /// </summary>
        public override string IdentificationName {
            get {
                return this.GetValue<string>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Name);
            }
        }
        
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
            return ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType;
        }
        
        internal override int InitialCapacity {
            get {
                return 8;
            }
        }
        
        internal override int InitialLazyCapacity {
            get {
                return 1;
            }
        }
        
        protected override bool MakeNameUnique {
            get {
                return true;
            }
        }
        
        /// <summary>
        /// Dropping the cached collection means the next ProjectStorageAliasSettings access
        /// rebuilds it from scratch. The object's own raw data is also invalidated.
        /// </summary>
        internal override void Cleanup() {
            this._collProjectStorageAliasSettings = null;
            this.RawData.Invalidate();
        }
        
        /// <summary>
        /// If the settings were never loaded, nothing is invalidated, because there is nothing
        /// cached to discard.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
            if ((this._collProjectStorageAliasSettings != null)) {
                this._collProjectStorageAliasSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }
        
        protected override void FreeChildUnchangedLazyProperties() {
            if ((this._collProjectStorageAliasSettings != null)) {
                this._collProjectStorageAliasSettings.UnloadLazyProperties(true);
            }
        }
        
        /// <summary>
        /// Forwards an insert notification only when it is for a ProjectStorageAliasSetting and the
        /// collection is already loaded. Otherwise the notification is dropped here and nothing is
        /// loaded.
        /// </summary>
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
            ZalneZa.Repository.Common.Metadata.ObjectDescriptor objectDescriptor = notification.ObjectTypePacket.Unwrap();
            if (((this._collProjectStorageAliasSettings != null) 
                        && System.Object.Equals(objectDescriptor, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting))) {
                this._collProjectStorageAliasSettings.OnObjectAdded(notification);
            }
        }
        
        /// <summary>
        /// After a bulk insert of settings, the loaded collection is invalidated rather than
        /// updated item by item. The call is non-recursive, keeps private data and uses the Normal
        /// invalidation type.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType) {
            if (((this._collProjectStorageAliasSettings != null) 
                        && System.Object.Equals(childObjectType, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting))) {
                this._collProjectStorageAliasSettings.Invalidate(false, true, InvalidationType.Normal);
            }
        }
        
        /// <summary>
        /// Accepts only ProjectStorageAliasSetting objects. If the collection is not loaded yet,
        /// the object is added only when initializeCollection is true, and then the property getter
        /// creates the collection first. Any other type, or an unloaded collection with
        /// initializeCollection false, gives false.
        /// </summary>
        internal override bool AddChildObject(ZalneZa.Repository.Metadata.Objects.DataObjectBase dataObject, bool initializeCollection) {
            ZalneZa.Repository.Common.Metadata.ObjectDescriptor objectDescriptor = dataObject.GetObjectType();
            if ((System.Object.Equals(objectDescriptor, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting) 
                        && ((this._collProjectStorageAliasSettings != null) 
                        || initializeCollection))) {
                return this.ProjectStorageAliasSettings.Add(dataObject);
            }
            return false;
        }
        
        /// <summary>
        /// Invalid objects are skipped and count as success. The alias's own data is saved first,
        /// and only when it is checked out or new. The loaded settings follow when recursive is
        /// true. The first failure returns false and stops the remaining writes.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            if (this.IsValid) {
                if ((this.IsCheckedout || this.IsNew)) {
                    if ((this.UpdateData(throwException, immediateCheckin) == false)) {
                        return false;
                    }
                }
                if ((recursive 
                            && ((this._collProjectStorageAliasSettings != null) 
                            && (this._collProjectStorageAliasSettings.UpdateChilds(recursive, throwException, immediateCheckin) == false)))) {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// A null parent always matches. Otherwise the only possible parent is the project whose Id
        /// equals the IDProject value read for the given user.
        /// </summary>
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, ZalneZa.Repository.Metadata.Objects.DataObjectBase parentObject) {
            if ((parentObject == null)) {
                return true;
            }
            if ((parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProject))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Passes the IDProject value as seen by the given user, so the parent change follows that
        /// user's view of the data.
        /// </summary>
        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user) {
            this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProject));
        }
        
        /// <summary>
        /// Loads children only when the bulk data has an entry for ProjectStorageAliasSetting. When
        /// it does, the collection is created first if needed.
        /// </summary>
        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData) {
            if (bulkData.ContainsKey(ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSetting.ObjectType)) {
                this.ProjectStorageAliasSettings.LoadDataFromBulk(bulkData);
            }
        }
        
        /// <summary>
        /// Asks the factory for a new history collection on every access. Keep the result if you
        /// need it more than once.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasHistories History {
            get {
                return this.Repository.Factory.CreateProjectStorageAliasHistories(this.Repository, this);
            }
        }
        
        public ZalneZa.Common.ObjectId IDProject {
            get {
                return this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProject);
            }
            // The value is stored before OnObjectParentChanged runs, because that method reads
            // IDProject back from RawData. Swapping these steps would apply the old project as
            // parent.
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProject, value, "IDProject");
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProject, value);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }
        
        /// <summary>
        /// Resolves the project from IDProject on every read through Projects.GetOrSelect. There is
        /// no setter; assign IDProject to move the alias.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.Project Project {
            get {
                return ZalneZa.Repository.Metadata.Objects.Projects.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProject), true);
            }
        }
        
        public string Name {
            get {
                return this.GetValue<string>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Name);
            }
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Name, value, "Name");
                this.SetValue<string>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Name, value);
            }
        }
        
        public string Description {
            get {
                return this.GetValue<string>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Description);
            }
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Description, value, "Description");
                this.SetValue<string>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Description, value);
            }
        }
        
        /// <summary>
        /// A null IDStorageType reads as Unknown instead of throwing. Unlike the StorageType
        /// property, this getter tests only for null, not for an empty id. The setter stores
        /// ExtenderEProjectStorageType.Id(value) without calling ValidatePropertyValue.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.EProjectStorageType StorageTypeEnum {
            get {
                ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDStorageType);
                if ((id != null)) {
                    return ZalneZa.Repository.Metadata.Objects.ExtenderEProjectStorageType.Convert(id);
                }
                return ZalneZa.Repository.Metadata.Objects.EProjectStorageType.Unknown;
            }
            set {
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDStorageType, ZalneZa.Repository.Metadata.Objects.ExtenderEProjectStorageType.Id(value));
            }
        }
        
        /// <summary>
        /// Exposes the raw storage type id. Its internal setter writes it without validation.
        /// </summary>
        public ZalneZa.Common.ObjectId StorageTypeID {
            get {
                return this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDStorageType);
            }
            internal set {
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDStorageType, value);
            }
        }
        
        /// <summary>
        /// Throws EmptyMemberPropertyException when the id is null or empty, where StorageTypeEnum
        /// would give Unknown. The getter otherwise resolves the ProjectStorageType object from the
        /// id.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectStorageType StorageType {
            get {
                ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDStorageType);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) {
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType, this.Id, "StorageType");
                }
                return ZalneZa.Repository.Metadata.Objects.ProjectStorageTypes.GetOrSelect(this.Repository, id, true);
            }
            set {
                this.ValidateObjectPropertyValue(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDStorageType, value, "StorageType");
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDStorageType, value.Id);
            }
        }
        
        public ZalneZa.Common.ObjectId ProjectContentID {
            get {
                return this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProjectContent);
            }
            internal set {
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProjectContent, value);
            }
        }
        
        public ZalneZa.Repository.Metadata.Objects.ProjectContent ProjectContent {
            get {
                return ZalneZa.Repository.Metadata.Objects.ProjectContents.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProjectContent), true);
            }
            // Assigning null clears IDProjectContent; any other value stores that object's Id.
            set {
                this.ValidateObjectPropertyValue(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ZalneZa.Common.ObjectId id = ((value != null) ? value.Id : null);
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IDProjectContent, id);
            }
        }
        
        /// <summary>
        /// The value is stored as an int and cast to the ProjectContentState enum on read. Its
        /// default, set in InitializeDefaultValues, is 0.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectContentState ProjectContentState {
            get {
                return ((ZalneZa.Repository.Metadata.Objects.ProjectContentState)(this.GetValue<int>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.ProjectContentState)));
            }
            set {
                this.ValidatePropertyValue<int>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.ProjectContentState, ((int)(value)), "ProjectContentState");
                this.SetValue<int>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.ProjectContentState, ((int)(value)));
            }
        }
        
        public bool IsProjectContentProtected {
            get {
                return this.GetValue<bool>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IsProjectContentProtected);
            }
            set {
                this.ValidatePropertyValue<bool>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue<bool>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        
        public string Definition {
            get {
                return this.GetValue<string>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Definition);
            }
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Definition, value, "Definition");
                this.SetValue<string>(ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Definition, value);
            }
        }
        
        /// <summary>
        /// Builds a new ContentObjectSetting on every access from the current content object, state
        /// and protection flag. Reading it therefore also resolves ProjectContent through
        /// GetOrSelect each time.
        /// </summary>
        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting {
            get {
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }
        
        /// <summary>
        /// Created on first access through EnsureInitialized and cached in
        /// _collProjectStorageAliasSettings. When Id is null the factory is not called and the
        /// result is null. The collection takes over this object's IsPartiallyLoaded flag.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSettings ProjectStorageAliasSettings {
            get {
                return this.EnsureInitialized<ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSettings>(ref this._collProjectStorageAliasSettings, () => {
                    ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSettings collection = null;
                    if ((this.Id != null)) {
                        collection = this.Repository.Factory.CreateProjectStorageAliasSettings(this, false);
                        collection.IsPartiallyLoaded = this.IsPartiallyLoaded;
                        // The child filter is IDProjectStorageAlias equal to the upper-cased
                        // string form of this alias's Id.
                        collection.Init(ZalneZa.Repository.Metadata.Objects.ProjectStorageAliasSetting.ObjectType.Properties.IDProjectStorageAlias, this.Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }
        
        /// <summary>
        /// Only three slots get defaults: Name becomes an empty string rather than null,
        /// ProjectContentState becomes 0 and IsProjectContentProtected becomes false. All other
        /// slots are left as they are.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data) {
            data[ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.Name.Index] = string.Empty;
            data[ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ZalneZa.Repository.Metadata.Objects.ProjectStorageAlias.ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        
        /// <summary>
        /// A shared static descriptor. GetObjectType returns it, and its Properties supply every
        /// key used by GetValue and SetValue in this class.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectStorageAlias ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAlias;
    }
}
