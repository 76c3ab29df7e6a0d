namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides functionality to manage collections of VisualFrameworkRoleAuthorizationObject instances.
    /// </summary>
    public sealed class VisualFrameworkRoleAuthorizationObjectBulk : BulkCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRoleAuthorizationObjectBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRoleAuthorizationObjectBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds a new data in the collection, where a <c>VisualFrameworkRoleAuthorizationObjectBulkData</c> is created and returned for setting the values of the instance.
        /// </summary>
        /// <returns>An instance of <c>VisualFrameworkRoleAuthorizationObjectBulkData</c> created.</returns>
        public VisualFrameworkRoleAuthorizationObjectBulkData AddData()
        {
            // Each item shares the parent index passed to this collection, which for a role's
            // collection is 1.
            var objectData = new VisualFrameworkRoleAuthorizationObjectBulkData(this.ParentIndex, this.ParentGetter);
            // Appending is what puts the item into the batch that PrepareBulkExecution later
            // collects.
            this.Append(objectData);
            return objectData;
        }
    }

    /// <summary>
    /// Provides functionality to manage the in memory instances of the class VisualFrameworkRoleAuthorizationObject.
    /// </summary>
    public sealed class VisualFrameworkRoleAuthorizationObjectBulkData : BulkDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkRoleAuthorizationObjectBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkRoleAuthorizationObjectBulkData(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(3, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the mandatory string property VisualFrameworkRoleID, which represents identifier for VisualFrameworkRole.
        /// </summary>
        public ZalneZa.Common.ObjectId VisualFrameworkRoleID
        {
            // The owning VisualFrameworkRoleBulkData creates this collection with parent index 1,
            // so the role Id supplied by the parent getter is expected in position 1.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.Properties.IDRole.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.Properties.IDRole.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property AuthorizationObjectID, which represents identifier for the VisualFrameworkAuthorizationObject to which the Role applies.
        /// </summary>
        public ZalneZa.Common.ObjectId AuthorizationObjectID
        {
            // The authorization object slot has no default and stays unassigned until it is set.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the descriptor encapsulating the metadata inforamtion of the current instance.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkRoleAuthorizationObject; } }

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
