/*
 * Defines a collection that creates ProjectContentWidgetTemplate records, together with the record
 * type itself. ProjectContentConnectionBulkData creates one such collection lazily, with parent
 * index 1 and a getter for the connection's Id, and prepares it after its settings collection.
 * AddData builds each record with that parent index and getter, appends it and returns it to be
 * filled in. Each record keeps its values in Data through the ProjectContentWidgetTemplate
 * descriptor's ordinals.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectContentWidgetTemplateBulk : BulkCollection
    {
        internal ProjectContentWidgetTemplateBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Each call appends a new record and returns it for the caller to fill; nothing removes or
        /// merges duplicates.
        /// </summary>
        public ProjectContentWidgetTemplateBulkData AddData()
        {
            ProjectContentWidgetTemplateBulkData bulkData = new ProjectContentWidgetTemplateBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }

    public sealed class ProjectContentWidgetTemplateBulkData : BulkDataBase
    {
        internal ProjectContentWidgetTemplateBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Stored separately from the parent getter, and converted with DataConversion.ToObjectId
        /// when read.
        /// </summary>
        public ObjectId IDProjectContentConnection
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDProjectContentConnection.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDProjectContentConnection.OrdinalIndex] = value; }
        }

        public String WidgetType
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.WidgetType.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.WidgetType.OrdinalIndex] = value; }
        }

        public ObjectId CaptionProjectSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDCaptionProjectSharedString.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDCaptionProjectSharedString.OrdinalIndex] = value; }
        }

        public ObjectId DescProjectSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDDescProjectSharedString.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDDescProjectSharedString.OrdinalIndex] = value; }
        }

        public ObjectId XMLConfigurationDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDXMLConfigurationDefinition.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDXMLConfigurationDefinition.OrdinalIndex] = value; }
        }

        /// <summary>
        /// The property name matches the descriptor entry Properties.Properties; its value is
        /// stored and read as a plain string.
        /// </summary>
        public String Properties
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.Properties.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.Properties.OrdinalIndex] = value; }
        }

        public String XMLConfiguration
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.XMLConfiguration.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate.Properties.XMLConfiguration.OrdinalIndex] = value; }
        }

        internal override Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectContentWidgetTemplate; }
        }

        /// <summary>
        /// Only this one fixed slot gets a default, an empty string; all other slots keep whatever
        /// value the base gives them until they are set.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[2] = String.Empty;
        }

        /// <summary>
        /// Left empty because widget templates own no child collections.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
