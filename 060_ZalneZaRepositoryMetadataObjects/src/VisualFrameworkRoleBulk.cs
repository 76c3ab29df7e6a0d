namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides functionality to manage collections of VisualFrameworkRole instances.
    /// </summary>
    public sealed class VisualFrameworkRoleBulk : BulkCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRoleBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRoleBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds a new data in the collection, where a <c>VisualFrameworkRoleBulkData</c> is created and returned for setting the values of the instance.
        /// </summary>
        /// <returns>An instance of <c>VisualFrameworkRoleBulkData</c> created.</returns>
        public VisualFrameworkRoleBulkData AddData()
        {
            // A role collection passes its own parent index and getter on to each role it creates.
            var objectData = new VisualFrameworkRoleBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(objectData);
            return objectData;
        }
    }

    /// <summary>
    /// Provides functionality to manage the in memory instances of the class VisualFrameworkRole.
    /// </summary>
    public sealed class VisualFrameworkRoleBulkData : BulkDataBase
    {
        /// <summary>
        /// This collection and the two below are created lazily by their properties; a null field
        /// means no children were ever requested, so PrepareChildData skips it.
        /// </summary>
        private VisualFrameworkRoleAuthorizationObjectBulk _bulkVisualFrameworkRoleAuthorizationObject;
        private VisualFrameworkRoleSettingBulk _bulkVisualFrameworkRoleSetting;
        private VisualFrameworkRolePermissionBulk _bulkVisualFrameworkRolePermission;

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRoleBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRoleBulkData(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the mandatory string property VisualFrameworkID, which defines the Visual Framework that owns the Role.
        /// </summary>
        public ZalneZa.Common.ObjectId VisualFrameworkID
        {
            // The owning framework's Id goes in the IDProjectOrModel slot.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property Name, which defines the name of the Role. This name is used as visual identifier in the client application.
        /// </summary>
        public string Name
        {
            // The default for Name is not set here; only Description, state and protection get
            // defaults, so Name stays unset until it is assigned.
            get { return (string) this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.Name.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.Name.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property Description, which defines the description of the Role.
        /// </summary>
        public string Description
        {
            get { return (string) this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.Description.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.Description.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the nullable double property ChildOrder.
        /// </summary>
        public double? ChildOrder
        {
            // ChildOrder is nullable and has no default, so an unassigned slot reads back as null
            // through the cast.
            get { return (double?) this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.ChildOrder.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.ChildOrder.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property ProjectContentID, which defines an unique identifier for the component in between projects.
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.IDProjectContent.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory property ProjectContentState, which defines the state of the component respect to the project.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // The enum is stored as an int and cast back on read; the default of 0 maps to
            // whatever member of ProjectContentState has value 0.
            get { return (ProjectContentState) this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.ProjectContentState.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        /// <summary>
        /// Gets or sets the mandatory property IsProjectContentProtected, which defines whether the component is protected by a Solution Template or not.
        /// </summary>
        public bool IsProjectContentProtected
        {
            // The unboxing cast needs the slot to hold a bool; the default false set in
            // InitializeDefaultValues makes a read before any write succeed.
            get { return (bool) this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRole.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the descriptor encapsulating the metadata inforamtion of the current instance.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkRole; } }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // These literal indexes must match the descriptor ordinals for Description,
            // ProjectContentState and IsProjectContentProtected; if the descriptor is reordered,
            // the defaults land in the wrong slots.
            this.Data[2] = System.String.Empty;
            // The int 0 is stored rather than the enum, matching what the ProjectContentState
            // setter writes.
            this.Data[6] = 0;
            this.Data[7] = false;
        }

        /// <summary>
        /// Prepares data for execution by adding the to the list the required subclasses.
        /// </summary>
        /// <param name="dataList">The list of <c>TypeObjectData</c>.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Children are added to the list in this order: authorization objects, settings, then
            // permissions. Changing the order changes the order in which they reach the batch.
            if (this._bulkVisualFrameworkRoleAuthorizationObject != null)
            {
                this._bulkVisualFrameworkRoleAuthorizationObject.PrepareBulkExecution(dataList);
            }
            if (this._bulkVisualFrameworkRoleSetting != null)
            {
                this._bulkVisualFrameworkRoleSetting.PrepareBulkExecution(dataList);
            }
            if (this._bulkVisualFrameworkRolePermission != null)
            {
                this._bulkVisualFrameworkRolePermission.PrepareBulkExecution(dataList);
            }
        }

        /// <summary>
        /// Gets the bulk <c>VisualFrameworkRoleAuthorizationObject</c>, where one or more virtual instances of the class can be created.
        /// </summary>
        public VisualFrameworkRoleAuthorizationObjectBulk VisualFrameworkRoleAuthorizationObjectBulk
        {
            get
            {
                // The getter hands in a lambda instead of the current Id, so children always read
                // the role's Id at preparation time, even if it is assigned after the collection
                // is created.
                return this._bulkVisualFrameworkRoleAuthorizationObject ?? (this._bulkVisualFrameworkRoleAuthorizationObject = new VisualFrameworkRoleAuthorizationObjectBulk(1, ()=> { return this.Id; }));
            }
        }
        /// <summary>
        /// Gets the bulk <c>VisualFrameworkRoleSetting</c>, where one or more virtual instances of the class can be created.
        /// </summary>
        public VisualFrameworkRoleSettingBulk VisualFrameworkRoleSettingBulk
        {
            get
            {
                return this._bulkVisualFrameworkRoleSetting ?? (this._bulkVisualFrameworkRoleSetting = new VisualFrameworkRoleSettingBulk(1, ()=> { return this.Id; }));
            }
        }
        /// <summary>
        /// Gets the bulk <c>VisualFrameworkRolePermission</c>, where one or more virtual instances of the class can be created.
        /// </summary>
        public VisualFrameworkRolePermissionBulk VisualFrameworkRolePermissionBulk
        {
            get
            {
                // Parent index 1 is where each permission row stores the role Id.
                return this._bulkVisualFrameworkRolePermission ?? (this._bulkVisualFrameworkRolePermission = new VisualFrameworkRolePermissionBulk(1, ()=> { return this.Id; })); }
        }
    }
}
