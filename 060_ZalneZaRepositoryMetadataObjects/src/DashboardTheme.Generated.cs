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
    /// A bulk collection for managing multiple DashboardTheme objects in a single request.
    /// </summary>
    public sealed class DashboardThemeBulk : BulkCollection
    {
        /// <summary>
        /// Creates a new bulk collection for the DashboardTheme object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardThemeBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets a new <see cref="DashboardThemeBulkData"/> within this collection.
        /// </summary>
        /// <returns>A new <see cref="DashboardThemeBulkData"/> object.</returns>
        public DashboardThemeBulkData AddData()
        {
            // Items created here all inherit this collection's parent index and getter.
            var data = new DashboardThemeBulkData(ParentIndex, ParentGetter);

            // Appending at creation keeps the returned item part of the request even before its
            // fields are set.
            Append(data);

            return data;
        }
    }

    /// <summary>
    /// A bulk item for managing a DashboardTheme object in a bulk execution.
    /// </summary>
    public sealed class DashboardThemeBulkData : BulkDataBase
    {
        /// <summary>
        /// Creates a new bulk item for the DashboardTheme object type.
        /// </summary>
        /// <param name="parentIndex">Zero-based index of the parent object within the bulk collection.
        /// The reference submitted to the parent object should have an Id of Reference.Compose(parentIndex,ParentProperty.DelayedBulkExecutionPropertyIndex).</param>
        /// <param name="parentGetter">Function to return the parent object referenced to by this item.</param>
        internal DashboardThemeBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(11, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the IDDashboardCatalog property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId IDDashboardCatalog
        {
            // Read through DataConversion because the slot may carry a Reference to an item
            // created earlier in the same request rather than a stored id.
            get => DataConversion.ToObjectId(Data[DashboardTheme.ObjectType.Properties.IDDashboardCatalog.OrdinalIndex]);
            set => Data[DashboardTheme.ObjectType.Properties.IDDashboardCatalog.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the DashboardParentThemeID property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId DashboardParentThemeID
        {
            // Can point at another theme in the same bulk request through a Reference, which lets
            // a parent theme and its child theme be created together.
            get => DataConversion.ToObjectId(Data[DashboardTheme.ObjectType.Properties.IDDashboardParentTheme.OrdinalIndex]);
            set => Data[DashboardTheme.ObjectType.Properties.IDDashboardParentTheme.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the Name property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="System.String"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public string Name
        {
            // Defaults to an empty string, so an unset name reads as empty rather than null.
            get => (string)Data[DashboardTheme.ObjectType.Properties.Name.OrdinalIndex];
            set => Data[DashboardTheme.ObjectType.Properties.Name.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the NameProjectSharedStringID property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId NameProjectSharedStringID
        {
            get => DataConversion.ToObjectId(Data[DashboardTheme.ObjectType.Properties.IDNameProjectSharedString.OrdinalIndex]);
            set => Data[DashboardTheme.ObjectType.Properties.IDNameProjectSharedString.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the DescProjectSharedStringID property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId DescProjectSharedStringID
        {
            get => DataConversion.ToObjectId(Data[DashboardTheme.ObjectType.Properties.IDDescProjectSharedString.OrdinalIndex]);
            set => Data[DashboardTheme.ObjectType.Properties.IDDescProjectSharedString.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the XMLConfigurationDefinitionID property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId XMLConfigurationDefinitionID
        {
            get => DataConversion.ToObjectId(Data[DashboardTheme.ObjectType.Properties.IDXMLConfigurationDefinition.OrdinalIndex]);
            set => Data[DashboardTheme.ObjectType.Properties.IDXMLConfigurationDefinition.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentID property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="ObjectId"/> object.
        /// </value>
        /// <remarks>This property can contain an <see cref="Reference"/> object for defining parent-child relationships inside of bulk operations.</remarks>
        public ObjectId ProjectContentID
        {
            get => DataConversion.ToObjectId(Data[DashboardTheme.ObjectType.Properties.IDProjectContent.OrdinalIndex]);
            set => Data[DashboardTheme.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the ProjectContentState property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="ProjectContentState"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public ProjectContentState ProjectContentState
        {
            // Kept as a boxed int so the (int) unbox here succeeds; the default of 0 maps to the
            // enum member with value 0.
            get => (ProjectContentState)(int)Data[DashboardTheme.ObjectType.Properties.ProjectContentState.OrdinalIndex];
            set => Data[DashboardTheme.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value;
        }
        
        /// <summary>
        /// Gets or sets the IsProjectContentProtected property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="System.Boolean"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public bool IsProjectContentProtected
        {
            get => (bool)Data[DashboardTheme.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex];
            set => Data[DashboardTheme.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value;
        }
        
        /// <summary>
        /// Gets or sets the XMLConfiguration property of the DashboardTheme object.
        /// </summary>
        /// <value>
        /// A <see cref="System.String"/> object.
        /// </value>
        /// <remarks>This property cannot contain an <see cref="Reference"/> object.</remarks>
        public string XMLConfiguration
        {
            // No default is set for this slot, so it reads as null until assigned.
            get => (string)Data[DashboardTheme.ObjectType.Properties.XMLConfiguration.OrdinalIndex];
            set => Data[DashboardTheme.ObjectType.Properties.XMLConfiguration.OrdinalIndex] = value;
        }
        
        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardTheme; }
        }

        /// <summary>
        /// Defaults cover only the slots whose getters would fail or return null for an unset value
        /// type: the name, the enum state and the protection flag.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[3] = string.Empty;
            Data[8] = (int)0;
            Data[9] = false;
        }

        /// <summary>
        /// Themes own no child bulk collections, so there is nothing to add.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
