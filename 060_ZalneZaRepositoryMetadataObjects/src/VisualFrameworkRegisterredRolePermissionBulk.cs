namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides functionality to manage collections of VisualFrameworkRegisterredRolePermission instances.
    /// </summary>
    public sealed class VisualFrameworkRegisterredRolePermissionBulk : BulkCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRegisterredRolePermissionBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRegisterredRolePermissionBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds a new data in the collection, where a <c>VisualFrameworkRegisterredRolePermissionBulkData</c> is created and returned for setting the values of the instance.
        /// </summary>
        /// <returns>An instance of <c>VisualFrameworkRegisterredRolePermissionBulkData</c> created.</returns>
        public VisualFrameworkRegisterredRolePermissionBulkData AddData()
        {
            // The new data inherits this collection's parent index and getter, which ties every
            // item to the owning parent's Id.
            var objectData = new VisualFrameworkRegisterredRolePermissionBulkData(this.ParentIndex, this.ParentGetter);
            // The item is appended before it is returned, so it is part of the batch even if the
            // caller never sets any value on it.
            this.Append(objectData);
            // Callers set the values on the returned instance; nothing else in this collection
            // refers to it later.
            return objectData;
        }
    }

    /// <summary>
    /// Provides functionality to manage the in memory instances of the class VisualFrameworkRegisterredRolePermission.
    /// </summary>
    public sealed class VisualFrameworkRegisterredRolePermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRegisterredRolePermissionBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRegisterredRolePermissionBulkData(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(3, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the mandatory string property VisualFrameworkRolePermissionID, which defines the Permission for the (Role, Permission) association.
        /// </summary>
        public ZalneZa.Common.ObjectId VisualFrameworkRolePermissionID
        {
            // The IDRolePerm slot links this row to a role permission; the owning
            // VisualFrameworkRolePermissionBulkData creates this collection with parent index 1,
            // so that parent Id is expected to go into position 1.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property RegisterredApplicationID, which defines the registered application for the (Role, Permission) association.
        /// </summary>
        public ZalneZa.Common.ObjectId RegisterredApplicationID
        {
            // The registered application slot has no default, so it stays unassigned unless the
            // caller sets it.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the descriptor encapsulating the metadata inforamtion of the current instance.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkRegisterredRolePermission; } }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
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
