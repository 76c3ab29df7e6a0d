/*
 * Builds in-memory trees of rows for bulk execution. Each collection class creates items through
 * AddData and appends them. Each data class keeps its column values in the base class's Data
 * slots, reached through the ordinal indices of its ObjectDescriptor. Child collections are
 * created only when their property is first read, and each receives a callback that returns the
 * owning item's Id, so children read the parent's Id when they need it rather than when they are
 * created. PrepareChildData passes one shared list to every child collection that exists, so only
 * the branches a caller touched take part.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of project rows. The parent index and parent getter given to its constructor are
    /// passed on, unchanged, to every item that AddData creates.
    /// </summary>
    public sealed class ProjectBulk : BulkCollection
    {
        //////////////////////////////////////////////////////////////////////////
        // Methods
        //////////////////////////////////////////////////////////////////////////

        internal ProjectBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public ProjectBulkData AddData()
        {
            // Each new item gets this collection's ParentIndex and ParentGetter, so every item in
            // one collection refers to its parent in the same way.
            ProjectBulkData result = new ProjectBulkData(this.ParentIndex, this.ParentGetter);
            // The item is appended before the caller sets any values, so it already belongs to the
            // collection while it is being filled. Each call appends a new, separate item, so
            // calling AddData twice yields two entries.
            this.Append(result);
            // The item is returned so the caller can set its properties and reach its child
            // collections.
            return result;
        }

    }

    /// <summary>
    /// One project row under construction. Its own values live in Data, and each of the thirty
    /// child collection fields below stays null until the matching property is first read.
    /// </summary>
    public sealed class ProjectBulkData : BulkDataBase
    {
        //////////////////////////////////////////////////////////////////////////
        // Fields
        //////////////////////////////////////////////////////////////////////////

        private ProjectLanguageSettingBulk _bulkProjectLanguageSetting;
        private ProjectAttachmentDataBulk _bulkProjectAttachmentData;
        private ProjectAttachmentBulk _bulkProjectAttachment;
        private ProjectContentBulk _bulkProjectContent;
        private ApplicationAddinBulk _bulkApplicationAddin;
        private DataLinkModelBulk _bulkDataLinkModel;
        private ProjectStorageAliasBulk _bulkProjectStorageAlias;
        private ApplicationConfigurationValueBulk _bulkApplicationConfigurationValue;
        private DatabaseProviderTypeBulk _bulkDatabaseProviderType;
        private ApplicationBookingModuleBulk _bulkApplicationBookingModule;
        private ProjectRoleBulk _bulkProjectRole;
        private ProjectUserPermissionBulk _bulkProjectUserPermission;
        private ProjectSharedMediaBulk _bulkProjectSharedMedia;
        private ProjectVisualizationObjectBulk _bulkProjectVisualizationObject;
        private ProjectLanguageBulk _bulkProjectLanguage;
        private ProjectUserSettingBulk _bulkProjectUserSetting;
        private ProjectSharedStringBulk _bulkProjectSharedString;
        private ProjectContentConnectionBulk _bulkProjectContentConnection;
        private ProjectStringHierarchyBulk _bulkProjectStringHierarchy;
        private ProjectListBulk _bulkProjectList;
        private ProjectDataSourceBulk _bulkProjectDataSource;
        private DashboardCatalogBulk _bulkDashboardCatalog;
        private ModelingModelBulk _bulkModelingModel;
        private ApplicationProcessBulk _bulkApplicationProcess;
        private ApplicationBookingStoreBulk _bulkApplicationBookingStore;
        private VisualFrameworkBulk _bulkVisualFramework;
        private ReportingBulk _bulkReporting;
        private ProjectVariableBulk _bulkProjectVariable;
        private AleaBulk _bulkAlea;
        private ProjectPreferredRoleBulk _bulkProjectPreferredRole;

        //////////////////////////////////////////////////////////////////////////
        // Constructors
        //////////////////////////////////////////////////////////////////////////

        internal ProjectBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(5, parentIndex, parentGetter)
        {
        }

        //////////////////////////////////////////////////////////////////////////
        // Properties
        //////////////////////////////////////////////////////////////////////////

        public string Name
        {
            // Reads the slot at the Name ordinal of the Project descriptor. The string cast gives
            // null for a null slot and throws if the slot holds a value of another type.
            get { return (string)this.Data[ObjectDescriptors.Project.Properties.Name.OrdinalIndex]; }
            // Stores the value as given, null included. No trimming or checking happens here.
            set { this.Data[ObjectDescriptors.Project.Properties.Name.OrdinalIndex] = value; }
        }

        public string Description
        {
            get { return (string)this.Data[ObjectDescriptors.Project.Properties.Description.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.Project.Properties.Description.OrdinalIndex] = value; }
        }

        public int UpgradeVersion
        {
            // This is an unboxing cast, so reading throws if the slot holds null or a boxed value
            // of any type other than int. The slot must have been assigned or defaulted before the
            // first read.
            get { return (int)this.Data[ObjectDescriptors.Project.Properties.UpgradeVersion.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.Project.Properties.UpgradeVersion.OrdinalIndex] = value; }
        }

        public ObjectId ProjectStatusTypeID
        {
            // Reading converts the stored object through DataConversion.ToObjectId, while the
            // setter stores the ObjectId as given. A written value is therefore always read back
            // through that conversion.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.Project.Properties.IDProjectStatusType.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.Project.Properties.IDProjectStatusType.OrdinalIndex] = value; }
        }

        /// <summary>
        /// This must stay the same descriptor that the accessors above index into,
        /// ObjectDescriptors.Project. If they differ, the slots and the declared object type
        /// disagree.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.Project; }
        }

        /// <summary>
        /// This gives defaults to only two slots. Every other slot keeps whatever it held before,
        /// so reading it before assignment depends on that earlier state.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Slot 1 starts as an empty string rather than null.
            this.Data[1] = string.Empty;
            // The stored value is a boxed int, so an int-typed read of slot 3 succeeds before the
            // caller assigns anything.
            this.Data[3] = 0;
        }

        /// <summary>
        /// Passes the same list to each child collection that exists, in the order the fields are
        /// declared. A null field means its property was never read, so that child type contributes
        /// nothing.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // The check uses the field, not the property. Reading the property would create an
            // empty collection just for this call.
            if (this._bulkProjectLanguageSetting != null)
                this._bulkProjectLanguageSetting.PrepareBulkExecution(dataList);
            if (this._bulkProjectAttachmentData != null)
                this._bulkProjectAttachmentData.PrepareBulkExecution(dataList);
            if (this._bulkProjectAttachment != null)
                this._bulkProjectAttachment.PrepareBulkExecution(dataList);
            if (this._bulkProjectContent != null)
                this._bulkProjectContent.PrepareBulkExecution(dataList);
            if (this._bulkApplicationAddin != null)
                this._bulkApplicationAddin.PrepareBulkExecution(dataList);
            if (this._bulkDataLinkModel != null)
                this._bulkDataLinkModel.PrepareBulkExecution(dataList);
            if (this._bulkProjectStorageAlias != null)
                this._bulkProjectStorageAlias.PrepareBulkExecution(dataList);
            if (this._bulkApplicationConfigurationValue != null)
                this._bulkApplicationConfigurationValue.PrepareBulkExecution(dataList);
            if (this._bulkDatabaseProviderType != null)
                this._bulkDatabaseProviderType.PrepareBulkExecution(dataList);
            if (this._bulkApplicationBookingModule != null)
                this._bulkApplicationBookingModule.PrepareBulkExecution(dataList);
            if (this._bulkProjectRole != null)
                this._bulkProjectRole.PrepareBulkExecution(dataList);
            if (this._bulkProjectUserPermission != null)
                this._bulkProjectUserPermission.PrepareBulkExecution(dataList);
            if (this._bulkProjectSharedMedia != null)
                this._bulkProjectSharedMedia.PrepareBulkExecution(dataList);
            if (this._bulkProjectVisualizationObject != null)
                this._bulkProjectVisualizationObject.PrepareBulkExecution(dataList);
            if (this._bulkProjectLanguage != null)
                this._bulkProjectLanguage.PrepareBulkExecution(dataList);
            if (this._bulkProjectUserSetting != null)
                this._bulkProjectUserSetting.PrepareBulkExecution(dataList);
            if (this._bulkProjectSharedString != null)
                this._bulkProjectSharedString.PrepareBulkExecution(dataList);
            if (this._bulkProjectContentConnection != null)
                this._bulkProjectContentConnection.PrepareBulkExecution(dataList);
            if (this._bulkProjectStringHierarchy != null)
                this._bulkProjectStringHierarchy.PrepareBulkExecution(dataList);
            if (this._bulkProjectList != null)
                this._bulkProjectList.PrepareBulkExecution(dataList);
            if (this._bulkProjectDataSource != null)
                this._bulkProjectDataSource.PrepareBulkExecution(dataList);
            if (this._bulkDashboardCatalog != null)
                this._bulkDashboardCatalog.PrepareBulkExecution(dataList);
            if (this._bulkModelingModel != null)
                this._bulkModelingModel.PrepareBulkExecution(dataList);
            if (this._bulkApplicationProcess != null)
                this._bulkApplicationProcess.PrepareBulkExecution(dataList);
            if (this._bulkApplicationBookingStore != null)
                this._bulkApplicationBookingStore.PrepareBulkExecution(dataList);
            if (this._bulkVisualFramework != null)
                this._bulkVisualFramework.PrepareBulkExecution(dataList);
            if (this._bulkReporting != null)
                this._bulkReporting.PrepareBulkExecution(dataList);
            if (this._bulkProjectVariable != null)
                this._bulkProjectVariable.PrepareBulkExecution(dataList);
            if (this._bulkAlea != null)
                this._bulkAlea.PrepareBulkExecution(dataList);
            // This check is the last in the sequence. A new child collection needs a field, a lazy
            // property and a check here, or the list never reaches its items.
            if (this._bulkProjectPreferredRole != null)
                this._bulkProjectPreferredRole.PrepareBulkExecution(dataList);
        }

        public ProjectLanguageSettingBulk ProjectLanguageSettingBulk
        {
            // The first read creates the collection with parent index 1 and caches it. Later reads
            // return the same instance, so items added through it are not lost.
            get { return this._bulkProjectLanguageSetting ?? (this._bulkProjectLanguageSetting = new ProjectLanguageSettingBulk(1, () => this.Id)); }
        }
        public ProjectAttachmentDataBulk ProjectAttachmentDataBulk
        {
            // The lambda reads this.Id each time it is invoked. An Id assigned to this item after
            // the child collection was created is therefore still seen by the collection's items.
            get { return this._bulkProjectAttachmentData ?? (this._bulkProjectAttachmentData = new ProjectAttachmentDataBulk(1, () => this.Id)); }
        }
        public ProjectAttachmentBulk ProjectAttachmentBulk
        {
            get { return this._bulkProjectAttachment ?? (this._bulkProjectAttachment = new ProjectAttachmentBulk(1, () => this.Id)); }
        }
        public ProjectContentBulk ProjectContentBulk
        {
            get { return this._bulkProjectContent ?? (this._bulkProjectContent = new ProjectContentBulk(1, () => this.Id)); }
        }
        public ApplicationAddinBulk ApplicationAddinBulk
        {
            get { return this._bulkApplicationAddin ?? (this._bulkApplicationAddin = new ApplicationAddinBulk(1, () => this.Id)); }
        }
        public DataLinkModelBulk DataLinkModelBulk
        {
            get { return this._bulkDataLinkModel ?? (this._bulkDataLinkModel = new DataLinkModelBulk(1, () => this.Id)); }
        }
        public ProjectStorageAliasBulk ProjectStorageAliasBulk
        {
            get { return this._bulkProjectStorageAlias ?? (this._bulkProjectStorageAlias = new ProjectStorageAliasBulk(1, () => this.Id)); }
        }
        public ApplicationConfigurationValueBulk ApplicationConfigurationValueBulk
        {
            get { return this._bulkApplicationConfigurationValue ?? (this._bulkApplicationConfigurationValue = new ApplicationConfigurationValueBulk(1, () => this.Id)); }
        }
        public DatabaseProviderTypeBulk DatabaseProviderTypeBulk
        {
            get { return this._bulkDatabaseProviderType ?? (this._bulkDatabaseProviderType = new DatabaseProviderTypeBulk(1, () => this.Id)); }
        }
        public ApplicationBookingModuleBulk ApplicationBookingModuleBulk
        {
            // Uses parent index 3 instead of 1. The number is passed unchanged to the collection
            // and then to every item its AddData creates, so changing it changes what each of
            // those items receives.
            get { return this._bulkApplicationBookingModule ?? (this._bulkApplicationBookingModule = new ApplicationBookingModuleBulk(3, () => this.Id)); }
        }
        public ProjectRoleBulk ProjectRoleBulk
        {
            get { return this._bulkProjectRole ?? (this._bulkProjectRole = new ProjectRoleBulk(1, () => this.Id)); }
        }
        public ProjectUserPermissionBulk ProjectUserPermissionBulk
        {
            // Uses parent index 3, the same value as the booking-module collection above.
            get { return this._bulkProjectUserPermission ?? (this._bulkProjectUserPermission = new ProjectUserPermissionBulk(3, () => this.Id)); }
        }
        public ProjectSharedMediaBulk ProjectSharedMediaBulk
        {
            get { return this._bulkProjectSharedMedia ?? (this._bulkProjectSharedMedia = new ProjectSharedMediaBulk(3, () => this.Id)); }
        }
        public ProjectVisualizationObjectBulk ProjectVisualizationObjectBulk
        {
            get { return this._bulkProjectVisualizationObject ?? (this._bulkProjectVisualizationObject = new ProjectVisualizationObjectBulk(1, () => this.Id)); }
        }
        public ProjectLanguageBulk ProjectLanguageBulk
        {
            get { return this._bulkProjectLanguage ?? (this._bulkProjectLanguage = new ProjectLanguageBulk(3, () => this.Id)); }
        }
        public ProjectUserSettingBulk ProjectUserSettingBulk
        {
            get { return this._bulkProjectUserSetting ?? (this._bulkProjectUserSetting = new ProjectUserSettingBulk(1, () => this.Id)); }
        }
        public ProjectSharedStringBulk ProjectSharedStringBulk
        {
            // Uses parent index 4. ProjectSharedStringBulk below passes this value on to each
            // shared-string item.
            get { return this._bulkProjectSharedString ?? (this._bulkProjectSharedString = new ProjectSharedStringBulk(4, () => this.Id)); }
        }
        public ProjectContentConnectionBulk ProjectContentConnectionBulk
        {
            get { return this._bulkProjectContentConnection ?? (this._bulkProjectContentConnection = new ProjectContentConnectionBulk(1, () => this.Id)); }
        }
        public ProjectStringHierarchyBulk ProjectStringHierarchyBulk
        {
            get { return this._bulkProjectStringHierarchy ?? (this._bulkProjectStringHierarchy = new ProjectStringHierarchyBulk(1, () => this.Id)); }
        }
        public ProjectListBulk ProjectListBulk
        {
            // Uses parent index 5, a value no other child collection of this class uses.
            get { return this._bulkProjectList ?? (this._bulkProjectList = new ProjectListBulk(5, () => this.Id)); }
        }
        public ProjectDataSourceBulk ProjectDataSourceBulk
        {
            // Uses parent index 14, the largest value among these children.
            get { return this._bulkProjectDataSource ?? (this._bulkProjectDataSource = new ProjectDataSourceBulk(14, () => this.Id)); }
        }
        public DashboardCatalogBulk DashboardCatalogBulk
        {
            get { return this._bulkDashboardCatalog ?? (this._bulkDashboardCatalog = new DashboardCatalogBulk(1, () => this.Id)); }
        }
        public ModelingModelBulk ModelingModelBulk
        {
            get { return this._bulkModelingModel ?? (this._bulkModelingModel = new ModelingModelBulk(1, () => this.Id)); }
        }
        public ApplicationProcessBulk ApplicationProcessBulk
        {
            get { return this._bulkApplicationProcess ?? (this._bulkApplicationProcess = new ApplicationProcessBulk(1, () => this.Id)); }
        }
        public ApplicationBookingStoreBulk ApplicationBookingStoreBulk
        {
            get { return this._bulkApplicationBookingStore ?? (this._bulkApplicationBookingStore = new ApplicationBookingStoreBulk(3, () => this.Id)); }
        }
        public VisualFrameworkBulk VisualFrameworkBulk
        {
            get { return this._bulkVisualFramework ?? (this._bulkVisualFramework = new VisualFrameworkBulk(1, () => this.Id)); }
        }
        public ReportingBulk ReportingBulk
        {
            get { return this._bulkReporting ?? (this._bulkReporting = new ReportingBulk(1, () => this.Id)); }
        }
        public ProjectVariableBulk ProjectVariableBulk
        {
            get { return this._bulkProjectVariable ?? (this._bulkProjectVariable = new ProjectVariableBulk(3, () => this.Id)); }
        }
        public AleaBulk AleaBulk
        {
            get { return this._bulkAlea ?? (this._bulkAlea = new AleaBulk(1, () => this.Id)); }
        }
        public ProjectPreferredRoleBulk ProjectPreferredRoleBulk
        {
            // Follows the same lazy pattern as the other child collections, with parent index 1
            // and a callback on this project's Id.
            get { return this._bulkProjectPreferredRole ?? (this._bulkProjectPreferredRole = new ProjectPreferredRoleBulk(1, () => this.Id)); }
        }

    }

    /// <summary>
    /// Collection of shared-string rows. ProjectBulkData.ProjectSharedStringBulk creates it with
    /// parent index 4, and AddData passes that index and the project's Id getter to every item.
    /// </summary>
    public sealed class ProjectSharedStringBulk : BulkCollection
    {
        //////////////////////////////////////////////////////////////////////////
        // Methods
        //////////////////////////////////////////////////////////////////////////

        internal ProjectSharedStringBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public ProjectSharedStringBulkData AddData()
        {
            // Each item receives the collection's index and getter. The getter still reads the
            // owning project's Id at call time.
            ProjectSharedStringBulkData result = new ProjectSharedStringBulkData(this.ParentIndex, this.ParentGetter);
            // The item is appended first and returned for filling, as in ProjectBulk.AddData.
            this.Append(result);
            return result;
        }

    }

    /// <summary>
    /// A shared-string row under a project, with one optional child collection of values. It passes
    /// 10 to the base constructor, where a project row passes 5.
    /// </summary>
    public sealed class ProjectSharedStringBulkData : BulkDataBase
    {
        //////////////////////////////////////////////////////////////////////////
        // Fields
        //////////////////////////////////////////////////////////////////////////

        private ProjectSharedStringValueBulk _bulkProjectSharedStringValue;

        //////////////////////////////////////////////////////////////////////////
        // Constructors
        //////////////////////////////////////////////////////////////////////////

        internal ProjectSharedStringBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(10, parentIndex, parentGetter)
        {
        }

        //////////////////////////////////////////////////////////////////////////
        // Properties
        //////////////////////////////////////////////////////////////////////////

        public string Name
        {
            get { return (string)this.Data[ObjectDescriptors.ProjectSharedString.Properties.Name.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.Name.OrdinalIndex] = value; }
        }

        public string Description
        {
            get { return (string)this.Data[ObjectDescriptors.ProjectSharedString.Properties.Description.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.Description.OrdinalIndex] = value; }
        }

        public ObjectId CreatorLanguageID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ProjectSharedString.Properties.IDCreatorLanguage.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.IDCreatorLanguage.OrdinalIndex] = value; }
        }

        public ObjectId IDProject
        {
            // Only this property's own setter writes this slot within this class. It is separate
            // from the parent callback the item received, and the two are not linked by any code
            // here.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ProjectSharedString.Properties.IDProject.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.IDProject.OrdinalIndex] = value; }
        }

        public ObjectId ProjectSharedStringTypeID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ProjectSharedString.Properties.IDProjectSharedStringType.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.IDProjectSharedStringType.OrdinalIndex] = value; }
        }

        public string UName
        {
            get { return (string)this.Data[ObjectDescriptors.ProjectSharedString.Properties.UName.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.UName.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ProjectSharedString.Properties.IDProjectContent.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The slot holds a boxed int: the setter converts the enum to int, and the getter
            // unboxes it as int and then casts it to the enum. For example, a state with
            // underlying value 2 is stored as 2 and read back as that same state.
            get { return (ProjectContentState)(int)this.Data[ObjectDescriptors.ProjectSharedString.Properties.ProjectContentState.OrdinalIndex]; }
            // Storing the enum itself instead of its int value would change what the slot holds,
            // and the getter's int unbox relies on that form.
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            // This unboxing cast throws on null or a non-bool value. InitializeDefaultValues gives
            // slot 9 a boxed false.
            get { return (bool)this.Data[ObjectDescriptors.ProjectSharedString.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ProjectSharedString.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            // This must stay the same descriptor that the accessors above index into,
            // ObjectDescriptors.ProjectSharedString.
            get { return ObjectDescriptors.ProjectSharedString; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slot 1 starts as an empty string, as in the project row.
            this.Data[1] = string.Empty;
            // Slot 8 gets a boxed int 0, so an int-typed read of that slot succeeds before
            // assignment.
            this.Data[8] = 0;
            // Slot 9 gets a boxed false, so a bool-typed read of that slot succeeds before
            // assignment.
            this.Data[9] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Only the value collection can contribute. If ProjectSharedStringValueBulk was never
            // read, this call passes the list to nothing.
            if (this._bulkProjectSharedStringValue != null)
                this._bulkProjectSharedStringValue.PrepareBulkExecution(dataList);
        }

        public ProjectSharedStringValueBulk ProjectSharedStringValueBulk
        {
            // Uses parent index 1 and a callback on this shared string's Id. Value items therefore
            // resolve their parent from this item, not from the project above it.
            get { return this._bulkProjectSharedStringValue ?? (this._bulkProjectSharedStringValue = new ProjectSharedStringValueBulk(1, () => this.Id)); }
        }

    }

    /// <summary>
    /// Collection of value rows for one shared string. Every item it creates gets that shared
    /// string's Id getter and parent index 1.
    /// </summary>
    public sealed class ProjectSharedStringValueBulk : BulkCollection
    {
        //////////////////////////////////////////////////////////////////////////
        // Methods
        //////////////////////////////////////////////////////////////////////////

        internal ProjectSharedStringValueBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public ProjectSharedStringValueBulkData AddData()
        {
            // Each item gets this collection's index and getter, so all values in one collection
            // point at the same shared string.
            ProjectSharedStringValueBulkData result = new ProjectSharedStringValueBulkData(this.ParentIndex, this.ParentGetter);
            // The item is appended before it is returned, so it is part of the collection even if
            // the caller sets nothing on it.
            this.Append(result);
            return result;
        }

    }

    /// <summary>
    /// Leaf row with no child collection fields. It passes 7 to the base constructor, and its
    /// PrepareChildData does nothing.
    /// </summary>
    public sealed class ProjectSharedStringValueBulkData : BulkDataBase
    {

        //////////////////////////////////////////////////////////////////////////
        // Constructors
        //////////////////////////////////////////////////////////////////////////

        internal ProjectSharedStringValueBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(7, parentIndex, parentGetter)
        {
        }

        //////////////////////////////////////////////////////////////////////////
        // Properties
        //////////////////////////////////////////////////////////////////////////

        public ObjectId IDProjectSharedString
        {
            // Like IDProject on the shared-string row, this slot is written only by its own setter
            // within this class, separately from the parent callback.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectSharedString.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectSharedString.OrdinalIndex] = value; }
        }

        public ObjectId ProjectLanguageID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectLanguage.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectLanguage.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectContent.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // Uses the same int round trip as the shared-string row: the setter stores the enum's
            // int value, and the getter unboxes it as int and then casts it to the enum.
            get { return (ProjectContentState)(int)this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.ProjectContentState.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            // This unboxing cast throws on null or a non-bool value. InitializeDefaultValues gives
            // slot 5 a boxed false.
            get { return (bool)this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public string Content
        {
            // InitializeDefaultValues in this type sets no string slot, unlike the two parent
            // types, which set slot 1 to an empty string. The cast returns null for a null slot.
            get { return (string)this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.Content.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ProjectSharedStringValue.Properties.Content.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            // This must stay the same descriptor that the accessors above index into,
            // ObjectDescriptors.ProjectSharedStringValue.
            get { return ObjectDescriptors.ProjectSharedStringValue; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slot 4 gets a boxed int 0, so an int-typed read of that slot succeeds before
            // assignment.
            this.Data[4] = 0;
            // Slot 5 gets a boxed false, so a bool-typed read of that slot succeeds before
            // assignment.
            this.Data[5] = false;
        }

        /// <summary>
        /// The body is empty because this type owns no child collections. Adding one would also
        /// need a null check here, like those in the parent types.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }

    }

    //////////////////////////////////////////////////////////////////////////
    // Other Bulk classes
    //////////////////////////////////////////////////////////////////////////

    public sealed class SsoManualGroupBulk : BulkCollection
    {
        //////////////////////////////////////////////////////////////////////////
        // Methods
        //////////////////////////////////////////////////////////////////////////

        internal SsoManualGroupBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Creates an SsoManualGroupBulkData with this collection's parent index and getter,
        /// appends it, and returns it for the caller to fill.
        /// </summary>
        public SsoManualGroupBulkData AddData()
        {
            // The item receives the same ParentIndex and ParentGetter as every other item in this
            // collection.
            SsoManualGroupBulkData result = new SsoManualGroupBulkData(this.ParentIndex, this.ParentGetter);
            // The item is appended before it is returned, so each call adds one more entry even if
            // the caller sets nothing on it.
            this.Append(result);
            return result;
        }

    }

}
