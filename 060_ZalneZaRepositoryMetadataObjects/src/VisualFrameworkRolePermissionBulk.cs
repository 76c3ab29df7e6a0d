namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides functionality to manage collections of VisualFrameworkRolePermission instances.
    /// </summary>
    public sealed class VisualFrameworkRolePermissionBulk : BulkCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRolePermissionBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRolePermissionBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds a new data in the collection, where a <c>VisualFrameworkRolePermissionBulkData</c> is created and returned for setting the values of the instance.
        /// </summary>
        /// <returns>An instance of <c>VisualFrameworkRolePermissionBulkData</c> created.</returns>
        public VisualFrameworkRolePermissionBulkData AddData()
        {
            // Each permission row is bound to the role that owns this collection.
            var objectData = new VisualFrameworkRolePermissionBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(objectData);
            return objectData;
        }
    }

    /// <summary>
    /// Provides functionality to manage the in memory instances of the class VisualFrameworkRolePermission.
    /// </summary>
    public sealed class VisualFrameworkRolePermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// This is null until the property below is read, so a permission with no registered links
        /// adds nothing in PrepareChildData.
        /// </summary>
        private VisualFrameworkRegisterredRolePermissionBulk _bulkVisualFrameworkRegisterredRolePermission;

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRolePermissionBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRolePermissionBulkData(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(6, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the mandatory string property VisualFrameworkRoleID, which defines the Role that is assigned the permission.
        /// </summary>
        public ZalneZa.Common.ObjectId VisualFrameworkRoleID
        {
            // The role Id slot is normally filled by the parent getter through parent index 1.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDRole.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDRole.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property PermissionID, which defines the granted Permission.
        /// </summary>
        public ZalneZa.Common.ObjectId PermissionID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDPermission.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDPermission.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property ProjectContentID, which defines an unique identifier for the component in between projects.
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectContentID
        {
            // The project content Id has no default and stays unassigned until it is set.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDProjectContent.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory property ProjectContentState, which defines the state of the component respect to the project.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // The enum is stored as an int; the getter's cast expects exactly that.
            get { return (ProjectContentState) this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.ProjectContentState.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        /// <summary>
        /// Gets or sets the mandatory property IsProjectContentProtected, which defines whether the component is protected by a Solution Template or not.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get { return (bool) this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRolePermission.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the descriptor encapsulating the metadata inforamtion of the current instance.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkRolePermission; } }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Slots 4 and 5 must line up with the ProjectContentState and
            // IsProjectContentProtected ordinals among this object's 6 slots.
            this.Data[4] = 0;
            this.Data[5] = false;
        }

        /// <summary>
        /// Prepares data for execution by adding the to the list the required subclasses.
        /// </summary>
        /// <param name="dataList">The list of <c>TypeObjectData</c>.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Registered permission links are collected only when their collection was created;
            // they are added after this permission itself is prepared by the base.
            if (this._bulkVisualFrameworkRegisterredRolePermission != null)
            {
                this._bulkVisualFrameworkRegisterredRolePermission.PrepareBulkExecution(dataList);
            }
        }

        /// <summary>
        /// Gets the bulk <c>VisualFrameworkRegisterredRolePermission</c>, where one or more virtual instances of the class can be created.
        /// </summary>
        public VisualFrameworkRegisterredRolePermissionBulk VisualFrameworkRegisterredRolePermissionBulk
        {
            get
            {
                // Children get a deferred Id through the lambda, so an Id assigned later is still
                // the one they receive.
                return this._bulkVisualFrameworkRegisterredRolePermission ?? (this._bulkVisualFrameworkRegisterredRolePermission = new VisualFrameworkRegisterredRolePermissionBulk(1, ()=> { return this.Id; }));
            }
        }
    }
}
