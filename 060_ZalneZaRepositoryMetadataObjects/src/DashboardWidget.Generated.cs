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
    /// A bulk collection for managing multiple DashboardWidget objects in a single request.
    /// </summary>
    public sealed class DashboardWidgetBulk : BulkCollection
    {
        /// <summary>
        /// Creates a new bulk collection for the DashboardWidget object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardWidgetBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets a new <see cref="DashboardWidgetBulkData"/> within this collection.
        /// </summary>
        /// <returns>A new <see cref="DashboardWidgetBulkData"/> object.</returns>
        public DashboardWidgetBulkData AddData()
        {
            // Every widget added here shares this collection's parent index and getter.
            var data = new DashboardWidgetBulkData(ParentIndex, ParentGetter);

            // Appended immediately, so the returned widget is already part of the request.
            Append(data);

            return data;
        }
    }

    /// <summary>
    /// A bulk item for managing a DashboardWidget object in a bulk execution.
    /// </summary>
    public sealed class DashboardWidgetBulkData : BulkDataBase
    {
        /// <summary>
        /// Both child collections are created lazily; one left untouched stays null and adds
        /// nothing to the request.
        /// </summary>
        private DashboardWidgetLayoutBulk _bulkDashboardWidgetLayout;
        private DashboardWidgetNetworkNodeBulk _bulkDashboardWidgetNetworkNode;

        /// <summary>
        /// Creates a new bulk item for the DashboardWidget object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardWidgetBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(13, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the IDDashboard property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId IDDashboard
        {
            // Can hold a Reference so a widget can point at a dashboard created in the same
            // request.
            get => DataConversion.ToObjectId(Data[DashboardWidget.ObjectType.Properties.IDDashboard.OrdinalIndex]);
            set => Data[DashboardWidget.ObjectType.Properties.IDDashboard.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the WidgetType property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="System.String"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public string WidgetType
        {
            // Defaults to an empty string until set.
            get => (string)Data[DashboardWidget.ObjectType.Properties.WidgetType.OrdinalIndex];
            set => Data[DashboardWidget.ObjectType.Properties.WidgetType.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the CaptionProjectSharedStringID property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId CaptionProjectSharedStringID
        {
            get => DataConversion.ToObjectId(Data[DashboardWidget.ObjectType.Properties.IDCaptionProjectSharedString.OrdinalIndex]);
            set => Data[DashboardWidget.ObjectType.Properties.IDCaptionProjectSharedString.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentConnectionID property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId ProjectContentConnectionID
        {
            get => DataConversion.ToObjectId(Data[DashboardWidget.ObjectType.Properties.IDProjectContentConnection.OrdinalIndex]);
            set => Data[DashboardWidget.ObjectType.Properties.IDProjectContentConnection.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the XMLConfigurationDefinitionID property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId XMLConfigurationDefinitionID
        {
            get => DataConversion.ToObjectId(Data[DashboardWidget.ObjectType.Properties.IDXMLConfigurationDefinition.OrdinalIndex]);
            set => Data[DashboardWidget.ObjectType.Properties.IDXMLConfigurationDefinition.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the DescProjectSharedStringID property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId DescProjectSharedStringID
        {
            get => DataConversion.ToObjectId(Data[DashboardWidget.ObjectType.Properties.IDDescProjectSharedString.OrdinalIndex]);
            set => Data[DashboardWidget.ObjectType.Properties.IDDescProjectSharedString.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the XMLParametersDefinitionID property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId XMLParametersDefinitionID
        {
            get => DataConversion.ToObjectId(Data[DashboardWidget.ObjectType.Properties.IDXMLParametersDefinition.OrdinalIndex]);
            set => Data[DashboardWidget.ObjectType.Properties.IDXMLParametersDefinition.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentID property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId ProjectContentID
        {
            get => DataConversion.ToObjectId(Data[DashboardWidget.ObjectType.Properties.IDProjectContent.OrdinalIndex]);
            set => Data[DashboardWidget.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentState property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="ProjectContentState"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public ProjectContentState ProjectContentState
        {
            // Stored as an int; the getter unboxes to int before casting to the enum, so the slot
            // must never hold the enum type itself.
            get => (ProjectContentState)(int)Data[DashboardWidget.ObjectType.Properties.ProjectContentState.OrdinalIndex];
            set => Data[DashboardWidget.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value;
        }
        
        /// <summary>
        /// Gets or sets the IsProjectContentProtected property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Boolean"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public bool IsProjectContentProtected
        {
            get => (bool)Data[DashboardWidget.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex];
            set => Data[DashboardWidget.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the XMLConfiguration property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="System.String"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public string XMLConfiguration
        {
            // No default is set, so this reads as null until assigned.
            get => (string)Data[DashboardWidget.ObjectType.Properties.XMLConfiguration.OrdinalIndex];
            set => Data[DashboardWidget.ObjectType.Properties.XMLConfiguration.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the XMLParameters property of the DashboardWidget object.
        /// </summary>
        /// <value>
        /// A <see cref="System.String"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public string XMLParameters
        {
            get => (string)Data[DashboardWidget.ObjectType.Properties.XMLParameters.OrdinalIndex];
            set => Data[DashboardWidget.ObjectType.Properties.XMLParameters.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Ties this item to the DashboardWidget descriptor, whose property ordinals index the Data
        /// slots.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidget; }
        }

        /// <summary>
        /// The literal indices must match the descriptor ordinals of WidgetType,
        /// ProjectContentState and IsProjectContentProtected, or the typed getters would unbox the
        /// wrong slot.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[2] = string.Empty;
            Data[9] = (int)0;
            Data[10] = false;
        }

        /// <summary>
        /// Layout children are added before network-node children; a collection never accessed is
        /// null and skipped.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkDashboardWidgetLayout != null)
            {
                _bulkDashboardWidgetLayout.PrepareBulkExecution(dataList);
            }

            if (_bulkDashboardWidgetNetworkNode != null)
            {
                _bulkDashboardWidgetNetworkNode.PrepareBulkExecution(dataList);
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
        public DashboardWidgetLayoutBulk DashboardWidgetLayoutBulk => _bulkDashboardWidgetLayout ?? (_bulkDashboardWidgetLayout = new DashboardWidgetLayoutBulk(2, () => Id));
        
        /// <summary>
        /// Gets the DashboardWidgetNetworkNode bulk collection for associating child items during bulk execution.
        /// </summary>
        /// <value>
        /// A <see cref="DashboardWidgetNetworkNodeBulk"/> object.
        /// </value>
        /// <remarks>
        /// Multi-dimensional children are supported from bulk subitems.  When bulk subitems are used,
        /// you should use this child instead of any "Add" method on the object.
        /// </remarks>
        public DashboardWidgetNetworkNodeBulk DashboardWidgetNetworkNodeBulk => _bulkDashboardWidgetNetworkNode ?? (_bulkDashboardWidgetNetworkNode = new DashboardWidgetNetworkNodeBulk(2, () => Id));
    }
}
