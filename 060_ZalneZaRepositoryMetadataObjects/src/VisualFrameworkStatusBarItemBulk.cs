namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Provides functionality to manage collections of VisualFrameworkStatusBarItem instances.
    /// </summary>
    public sealed class VisualFrameworkStatusBarItemBulk : BulkCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkStatusBarItemBulk"/> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkStatusBarItemBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds a new data in the collection, where a <c>VisualFrameworkStatusBarItemBulkData</c> is created and returned for setting the values of the instance.
        /// </summary>
        /// <returns>An instance of <c>VisualFrameworkStatusBarItemBulkData</c> created.</returns>
        public VisualFrameworkStatusBarItemBulkData AddData()
        {
            // Each status bar item shares this collection's parent binding.
            var objectData = new VisualFrameworkStatusBarItemBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(objectData);
            return objectData;
        }
    }

    /// <summary>
    /// Provides functionality to manage the in memory instances of the class VisualFrameworkStatusBarItem.
    /// </summary>
    public sealed class VisualFrameworkStatusBarItemBulkData : BulkDataBase
    {
        /// <summary>
        /// Created only on demand; while it is null, no action rows are emitted.
        /// </summary>
        private VisualFrameworkStatusBarItemActionBulk _bulkVisualFrameworkStatusBarItemAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkStatusBarItemBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">Index of the parent.</param>
        /// <param name="parentGetter">The parent getter.</param>
        internal VisualFrameworkStatusBarItemBulkData(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(6, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the mandatory string property IDVisualFramework, which defines the Visual Framework owner of this status bar item.
        /// </summary>
        public ZalneZa.Common.ObjectId IDVisualFramework
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDVisualFramework.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDVisualFramework.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property StatuBarItemTypeID, which defines the status bar item type of this instance.
        /// </summary>
        public ZalneZa.Common.ObjectId StatuBarItemTypeID
        {
            // StatuBarItemTypeID keeps its misspelling here, in the property name and in the
            // descriptor member.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDStatuBarItemType.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDStatuBarItemType.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the nullable double property ChildOrder.
        /// </summary>
        public double? ChildOrder
        {
            // ChildOrder is nullable with no default, so it reads back as null until set.
            get { return (double?) this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.ChildOrder.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.ChildOrder.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property ProjectSharedStringID, which defines an unique identifier for the component in between projects.
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectSharedStringID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDProjectSharedString.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDProjectSharedString.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory string property Name, which defines the Title to be displayed on the status bar item.
        /// </summary>
        public string Name
        {
            get { return (string) this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.Name.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the descriptor encapsulating the metadata inforamtion of the current instance.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkStatusBarItem; } }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Slot 5 must be the Name ordinal; it is the only default here, so Name reads as an
            // empty string rather than null.
            this.Data[5] = System.String.Empty;
        }

        /// <summary>
        /// Prepares data for execution by adding the to the list the required subclasses.
        /// </summary>
        /// <param name="dataList">The list of <c>TypeObjectData</c>.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Actions are added to the batch only when the action collection was requested.
            if (this._bulkVisualFrameworkStatusBarItemAction != null)
            {
                this._bulkVisualFrameworkStatusBarItemAction.PrepareBulkExecution(dataList);
            }
        }

        /// <summary>
        /// Gets the bulk <c>VisualFrameworkStatusBarItemAction</c>, where one or more virtual instances of the class can be created.
        /// </summary>
        public VisualFrameworkStatusBarItemActionBulk VisualFrameworkStatusBarItemActionBulk
        {
            get
            {
                // Parent index 2 differs from the role children's index 1, so each action stores
                // this item's Id in position 2.
                return this._bulkVisualFrameworkStatusBarItemAction ?? (this._bulkVisualFrameworkStatusBarItemAction = new VisualFrameworkStatusBarItemActionBulk(2, ()=> { return this.Id; }));
            }
        }
    }
}
