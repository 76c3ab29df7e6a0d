using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>
    /// A bulk collection for managing multiple DashboardLayout objects in a single request.
    /// </summary>
    public sealed class DashboardLayoutBulk : BulkCollection
    {
        /// <summary>
        /// Creates a new bulk collection for the DashboardLayout object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardLayoutBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets a new <see cref="DashboardLayoutBulkData"/> within this collection.
        /// </summary>
        /// <returns>A new <see cref="DashboardLayoutBulkData"/> object.</returns>
        public DashboardLayoutBulkData AddData()
        {
            // The new item takes this collection's parent index and getter, so every item added
            // here links to the same parent record.
            var data = new DashboardLayoutBulkData(ParentIndex, ParentGetter);

            // Appending before returning means the item is already in the collection when the
            // caller fills its fields; an item created and never appended would not take part in
            // the request.
            Append(data);

            return data;
        }
    }

    /// <summary>
    /// A bulk item for managing a DashboardLayout object in a bulk execution.
    /// </summary>
    public sealed class DashboardLayoutBulkData : BulkDataBase
    {
        /// <summary>
        /// Created on first use only, so a layout that never touches its widget layouts passes no
        /// child collection on.
        /// </summary>
        private DashboardWidgetLayoutBulk _bulkDashboardWidgetLayout;

        /// <summary>
        /// Creates a new bulk item for the DashboardLayout object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardLayoutBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(19, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the IDDashboard property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId IDDashboard
        {
            // Read through DataConversion rather than a plain cast, because the slot may hold
            // either an ObjectId or a Reference to an item elsewhere in the same request.
            get => DataConversion.ToObjectId(Data[DashboardLayout.ObjectType.Properties.IDDashboard.OrdinalIndex]);
            set => Data[DashboardLayout.ObjectType.Properties.IDDashboard.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the Type property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.String"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public string Type
        {
            // A direct cast; it yields the empty-string default until set, and null if a caller
            // stores null.
            get => (string)Data[DashboardLayout.ObjectType.Properties.Type.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.Type.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the Width property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Int32"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public int Width
        {
            // Unboxing with (int) needs the slot to hold a boxed int; InitializeDefaultValues
            // stores (int)0 for this reason, and an empty slot would make the cast throw.
            get => (int)Data[DashboardLayout.ObjectType.Properties.Width.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.Width.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the Height property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Int32"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public int Height
        {
            get => (int)Data[DashboardLayout.ObjectType.Properties.Height.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.Height.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ShowHeaders property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Boolean"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public bool ShowHeaders
        {
            // Unboxing needs a boxed bool in the slot, which the default of false guarantees until
            // a caller sets it.
            get => (bool)Data[DashboardLayout.ObjectType.Properties.ShowHeaders.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.ShowHeaders.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ShowBorders property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Boolean"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public bool ShowBorders
        {
            get => (bool)Data[DashboardLayout.ObjectType.Properties.ShowBorders.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.ShowBorders.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the WidgetSpacing property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Int32"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public int WidgetSpacing
        {
            get => (int)Data[DashboardLayout.ObjectType.Properties.WidgetSpacing.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.WidgetSpacing.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the DashboardThemeID property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId DashboardThemeID
        {
            // The property name differs from the descriptor member IDDashboardTheme; both getter
            // and setter address the same ordinal.
            get => DataConversion.ToObjectId(Data[DashboardLayout.ObjectType.Properties.IDDashboardTheme.OrdinalIndex]);
            set => Data[DashboardLayout.ObjectType.Properties.IDDashboardTheme.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the XMLThemeDefinitionID property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId XMLThemeDefinitionID
        {
            get => DataConversion.ToObjectId(Data[DashboardLayout.ObjectType.Properties.IDXMLThemeDefinition.OrdinalIndex]);
            set => Data[DashboardLayout.ObjectType.Properties.IDXMLThemeDefinition.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentID property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId ProjectContentID
        {
            get => DataConversion.ToObjectId(Data[DashboardLayout.ObjectType.Properties.IDProjectContent.OrdinalIndex]);
            set => Data[DashboardLayout.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentState property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="ProjectContentState"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public ProjectContentState ProjectContentState
        {
            // The enum is stored as its underlying int and cast back on read, so the slot stays a
            // plain boxed int; storing the enum itself would break the (int) unbox here.
            get => (ProjectContentState)(int)Data[DashboardLayout.ObjectType.Properties.ProjectContentState.OrdinalIndex];
            // Cast to int before storing so the getter's (int) unbox succeeds.
            set => Data[DashboardLayout.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value;
        }
        
        /// <summary>
        /// Gets or sets the IsProjectContentProtected property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Boolean"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public bool IsProjectContentProtected
        {
            get => (bool)Data[DashboardLayout.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ShowTitle property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Boolean"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public bool ShowTitle
        {
            get => (bool)Data[DashboardLayout.ObjectType.Properties.ShowTitle.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.ShowTitle.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the MaximumWidth property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Nullable`1"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public int? MaximumWidth
        {
            // Nullable ints get no default, so an untouched slot reads back as null rather than 0.
            get => (int?)Data[DashboardLayout.ObjectType.Properties.MaximumWidth.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.MaximumWidth.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the MaximumHeight property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Nullable`1"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public int? MaximumHeight
        {
            get => (int?)Data[DashboardLayout.ObjectType.Properties.MaximumHeight.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.MaximumHeight.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the PercentageWidth property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Nullable`1"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public int? PercentageWidth
        {
            get => (int?)Data[DashboardLayout.ObjectType.Properties.PercentageWidth.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.PercentageWidth.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the PercentageHeight property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Nullable`1"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public int? PercentageHeight
        {
            get => (int?)Data[DashboardLayout.ObjectType.Properties.PercentageHeight.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.PercentageHeight.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the XMLTheme property of the DashboardLayout object.
        /// </summary>
        /// <value>
        /// A <see cref="System.String"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public string XMLTheme
        {
            get => (string)Data[DashboardLayout.ObjectType.Properties.XMLTheme.OrdinalIndex];
            set => Data[DashboardLayout.ObjectType.Properties.XMLTheme.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Ties this item to the DashboardLayout descriptor, whose property ordinals index the Data
        /// slots used above.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardLayout; }
        }

        /// <summary>
        /// Gives every non-nullable value slot a value of the type its getter unboxes, so reading
        /// an unset property returns 0, false or an empty string instead of throwing. Slots for
        /// ObjectId and nullable properties are left unset.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Each literal index must match the ordinal of the property it defaults; renumbering
            // properties in the descriptor without updating these indices would put defaults in
            // the wrong slots.
            Data[2] = string.Empty;
            Data[3] = (int)0;
            Data[4] = (int)0;
            Data[5] = false;
            Data[6] = false;
            Data[7] = (int)0;
            Data[11] = (int)0;
            Data[12] = false;
            Data[13] = false;
        }

        /// <summary>
        /// Adds this item's children to the request after this item; a collection never accessed
        /// stays null and contributes nothing.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkDashboardWidgetLayout != null)
            {
                _bulkDashboardWidgetLayout.PrepareBulkExecution(dataList);
            }
        }

        /// <summary>
        /// Gets the DashboardWidgetLayout bulk collection for associating child items during bulk execution.
        /// </summary>
        /// <value>
        /// A <see cref="DashboardWidgetLayoutBulk"/> object.
        /// </value>
        /// <remarks>
        /// Multi-dimensional children are supported from bulk subitems.  When bulk subitems are used,
        /// you should use this child instead of any "Add" method on the object.
        /// </remarks>
        public DashboardWidgetLayoutBulk DashboardWidgetLayoutBulk => _bulkDashboardWidgetLayout ?? (_bulkDashboardWidgetLayout = new DashboardWidgetLayoutBulk(1, () => Id));
    }
}
