namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides functionality to manage the in memory instances of the class VisualFrameworkPreferredRole.
    /// </summary>
    public sealed class VisualFrameworkPreferredRoleBulkData : BulkDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkPreferredRoleBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkPreferredRoleBulkData(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the mandatory string property VisualFrameworkID, which defines the Visual Framework that owns the Role.
        /// </summary>
        public ZalneZa.Common.ObjectId VisualFrameworkID
        {
            // The getter reads the IDProjectOrModel slot, so VisualFrameworkID and the
            // project-or-model column share one storage position; renaming the descriptor property
            // changes what this exposes.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            // The ObjectId is stored as given and only converted on read through
            // DataConversion.ToObjectId, so the slot holds whatever was assigned last.
            set { this.Data[ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property AuthorizationObjectID, which defines the Authorization Object for the Role.
        /// </summary>
        public ZalneZa.Common.ObjectId AuthorizationObjectID
        {
            // The slot is found through the descriptor's OrdinalIndex rather than a literal, so it
            // stays correct if the descriptor reorders its properties, as long as the slot count
            // passed to the base stays large enough.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property VisualFrameworkRoleID, which defines the preferred <c>VisualFrameworkRole</c> for the specified Authorization Object.
        /// </summary>
        public ZalneZa.Common.ObjectId VisualFrameworkRoleID
        {
            // No default is set for this slot in InitializeDefaultValues, so the getter returns
            // whatever ToObjectId makes of an unassigned slot until a value is written.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDRole.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDRole.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the descriptor encapsulating the metadata inforamtion of the current instance.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkPreferredRole; } }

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
