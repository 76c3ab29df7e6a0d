namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides functionality to manage collections of VisualFrameworkRoleSetting instances.
    /// </summary>
    public sealed class VisualFrameworkRoleSettingBulk : BulkCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRoleSettingBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRoleSettingBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds a new data in the collection, where a <c>VisualFrameworkRoleSettingBulkData</c> is created and returned for setting the values of the instance.
        /// </summary>
        /// <returns>An instance of <c>VisualFrameworkRoleSettingBulkData</c> created.</returns>
        public VisualFrameworkRoleSettingBulkData AddData()
        {
            // Each setting is tied to its owning role through the inherited parent index 1.
            var objectData = new VisualFrameworkRoleSettingBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(objectData);
            return objectData;
        }
    }

    /// <summary>
    /// Provides functionality to manage the in memory instances of the class VisualFrameworkRoleSetting.
    /// </summary>
    public sealed class VisualFrameworkRoleSettingBulkData : BulkDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRoleSettingBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRoleSettingBulkData(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(7, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the mandatory string property IDRole, which defines the Role that owns this Role settings.
        /// </summary>
        public ZalneZa.Common.ObjectId IDRole
        {
            // IDRole is expected to match the role's Id supplied through parent index 1.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDRole.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDRole.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property SettingID, which defines the setting from <c>VisualFrameworkSystemSetting</c> enumeration.
        /// </summary>
        public ZalneZa.Common.ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDSetting.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property Value, which defines the converted to string value of the setting.
        /// </summary>
        public string Value
        {
            // Value is a string with no default, so reading it before it is set returns whatever
            // the slot holds, which is null for an unwritten slot.
            get { return (string) this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.Value.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.Value.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property ProjectContentID, which defines an unique identifier for the component in between projects.
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory property ProjectContentState, which defines the state of the component respect to the project.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get { return (ProjectContentState) this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.ProjectContentState.OrdinalIndex]; }
            // The enum is stored as an int to match the getter's cast.
            set { this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        /// <summary>
        /// Gets or sets the mandatory property IsProjectContentProtected, which defines whether the component is protected by a Solution Template or not.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get { return (bool) this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the descriptor encapsulating the metadata inforamtion of the current instance.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkRoleSetting; } }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Seven slots; indexes 5 and 6 hold the project state and protection flag, and there
            // is no default for Value.
            this.Data[5] = 0;
            this.Data[6] = false;
        }

        /// <summary>
        /// Prepares data for execution by adding the to the list the required subclasses.
        /// </summary>
        /// <param name="dataList">The list of <c>TypeObjectData</c>.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
