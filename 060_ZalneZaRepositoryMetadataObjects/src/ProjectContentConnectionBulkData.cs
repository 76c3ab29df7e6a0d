/*
 * Holds one ProjectContentConnection record for bulk execution as an array of column values, Data,
 * which the typed properties read and write through the ProjectContentConnection descriptor's
 * ordinals. Two child collections, one for connection settings and one for widget templates, are
 * created only when their properties are first read. When the base gathers records,
 * PrepareChildData passes the shared list on to each child collection that exists, so children are
 * gathered along with their parent. Each child collection gets a getter for this record's Id
 * rather than the value itself, so it reads the parent id at the moment it calls the getter.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Each property maps to one Data slot. Getters cast or convert the stored object, and setters
    /// store the given value, except ProjectContentState, which is stored as an Int32.
    /// </summary>
    public sealed class ProjectContentConnectionBulkData : BulkDataBase
    {
        /// <summary>
        /// Stays null until ProjectContentConnectionSettingBulk is first read, and PrepareChildData
        /// skips it while it is null; the widget template field below works the same way.
        /// </summary>
        private ProjectContentConnectionSettingBulk _bulkProjectContentConnectionSetting = null;
        private ProjectContentWidgetTemplateBulk _bulkProjectContentWidgetTemplate = null;
        
        /// <summary>
        /// Internal, so only code in this assembly creates these records; parentIndex and
        /// parentGetter go unchanged to the base.
        /// </summary>
        internal ProjectContentConnectionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(13, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// The slot goes through DataConversion.ToObjectId rather than a plain cast, as most
        /// ObjectId getters in this class do.
        /// </summary>
        public ObjectId IDProject
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDProject.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDProject.OrdinalIndex] = value; }
        }

        public ObjectId IDContentProvider
        {
            // Unlike the other ObjectId getters in this class, this one casts the slot directly,
            // so reading it requires the slot to already hold an ObjectId.
            get { return (ObjectId)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDContentProvider.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDContentProvider.OrdinalIndex] = value; }
        }

        public String ConnectionType
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.ConnectionType.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.ConnectionType.OrdinalIndex] = value; }
        }

        public ObjectId NameProjectSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDNameProjectSharedString.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDNameProjectSharedString.OrdinalIndex] = value; }
        }

        public ObjectId DescProjectSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDDescProjectSharedString.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDDescProjectSharedString.OrdinalIndex] = value; }
        }

        public ObjectId IconProjectSharedMediumID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDIconProjectSharedMedium.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDIconProjectSharedMedium.OrdinalIndex] = value; }
        }

        public ObjectId XMLConfigurationDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDXMLConfigurationDefinition.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDXMLConfigurationDefinition.OrdinalIndex] = value; }
        }

        public String Name
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.Name.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.Name.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The setter stores the enum as a boxed Int32, and the getter unboxes it as Int32
            // before converting it to ProjectContentState, so the slot always holds a plain
            // integer.
            get { return (ProjectContentState)(Int32)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.ProjectContentState.OrdinalIndex] = (Int32)value; }
        }

        public Boolean IsProjectContentProtected
        {
            get { return (Boolean)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public String XMLConfiguration
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.XMLConfiguration.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnection.Properties.XMLConfiguration.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Names the descriptor that this record's Data follows; the property ordinals above come
        /// from the same descriptor.
        /// </summary>
        internal override Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectContentConnection; }
        }

        /// <summary>
        /// Gives fixed slot indexes, not descriptor ordinals, non-null starting values, so these
        /// numbers must follow the descriptor's column order. The literal types matter because
        /// getters unbox with exact casts: a slot read as Boolean throws on read if it holds a
        /// boxed int.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[3] = String.Empty;
            Data[8] = String.Empty;
            Data[10] = 0;
            Data[11] = false;
        }

        /// <summary>
        /// Passes the same dataList to each child collection that has been created, settings before
        /// widget templates; a collection that was never read is still null and adds nothing.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkProjectContentConnectionSetting != null)
                _bulkProjectContentConnectionSetting.PrepareBulkExecution(dataList);
            
            if (_bulkProjectContentWidgetTemplate != null)
                _bulkProjectContentWidgetTemplate.PrepareBulkExecution(dataList);
        }

        public ProjectContentConnectionSettingBulk ProjectContentConnectionSettingBulk
        {
            // Created on first read with parent index 1 and a lambda over Id, so the children see
            // the parent's Id as it is when they call the getter, not as it was when the
            // collection was created. Reading this property alone creates an empty collection,
            // which PrepareChildData then includes.
            get { return _bulkProjectContentConnectionSetting ?? (_bulkProjectContentConnectionSetting = new ProjectContentConnectionSettingBulk(1, () => Id)); }
        }

        public ProjectContentWidgetTemplateBulk ProjectContentWidgetTemplateBulk
        {
            // Follows the same lazy pattern as the settings collection, with its own field and the
            // same parent index of 1.
            get { return _bulkProjectContentWidgetTemplate ?? (_bulkProjectContentWidgetTemplate = new ProjectContentWidgetTemplateBulk(1, () => Id)); }
        }
    }
}
