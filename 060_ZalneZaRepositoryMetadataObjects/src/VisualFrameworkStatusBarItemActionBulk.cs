namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides functionality to manage collections of VisualFrameworkStatusBarItemAction instances.
    /// </summary>
    public sealed class VisualFrameworkStatusBarItemActionBulk : BulkCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkStatusBarItemActionBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkStatusBarItemActionBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds a new data in the collection, where a <c>VisualFrameworkStatusBarItemActionBulkData</c> is created and returned for setting the values of the instance.
        /// </summary>
        /// <returns>An instance of <c>VisualFrameworkStatusBarItemActionBulkData</c> created.</returns>
        public VisualFrameworkStatusBarItemActionBulkData AddData()
        {
            // Actions get the parent index of their collection, which a status bar item sets to 2.
            var objectData = new VisualFrameworkStatusBarItemActionBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(objectData);
            return objectData;
        }
    }

    /// <summary>
    /// Provides functionality to manage the in memory instances of the class VisualFrameworkStatusBarItemAction.
    /// </summary>
    public sealed class VisualFrameworkStatusBarItemActionBulkData : BulkDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkStatusBarItemActionBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkStatusBarItemActionBulkData(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(3, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the mandatory string property VisualFrameworkActionID, which defines the Visual Framework Action.
        /// </summary>
        public ZalneZa.Common.ObjectId VisualFrameworkActionID
        {
            // The action Id has no default and must be set by the caller.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkStatusBarItemAction.Properties.IDVisualFrameworkAction.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkStatusBarItemAction.Properties.IDVisualFrameworkAction.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property VisualFrameworkStatusBarItemID, which defines the Visual Framework StatusBar Item.
        /// </summary>
        public ZalneZa.Common.ObjectId VisualFrameworkStatusBarItemID
        {
            // The status bar item Id is normally filled from the parent getter through parent
            // index 2.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkStatusBarItemAction.Properties.IDVFStatusBarItem.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkStatusBarItemAction.Properties.IDVFStatusBarItem.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the descriptor encapsulating the metadata inforamtion of the current instance.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkStatusBarItemAction; } }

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
