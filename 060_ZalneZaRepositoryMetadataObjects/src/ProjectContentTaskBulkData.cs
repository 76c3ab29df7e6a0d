/*
 * Defines a collection that creates ProjectContentTask records, together with the record type
 * itself. AddData builds each record with the collection's parent index and parent getter, appends
 * it and returns it to be filled in. Each record keeps its values in Data, addressed through the
 * ProjectContentTask descriptor's ordinals. A record has no child collections, so PrepareChildData
 * is empty.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectContentTaskBulk : BulkCollection
    {
        internal ProjectContentTaskBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Each call adds a new record; the returned object is the appended one, so setting its
        /// properties afterwards changes what the collection holds.
        /// </summary>
        public ProjectContentTaskBulkData AddData()
        {
            ProjectContentTaskBulkData bulkData = new ProjectContentTaskBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }

    public sealed class ProjectContentTaskBulkData : BulkDataBase
    {
        internal ProjectContentTaskBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(10, parentIndex, parentGetter)
        {
        }

        public ObjectId IDProjectContent
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ObjectId IDPlugin
        {
            // Casts the slot directly instead of using DataConversion.ToObjectId, so the slot must
            // already hold an ObjectId when read; IDTaskType below does the same.
            get { return (ObjectId)Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDPlugin.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDPlugin.OrdinalIndex] = value; }
        }

        public ObjectId IDTaskType
        {
            get { return (ObjectId)Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDTaskType.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDTaskType.OrdinalIndex] = value; }
        }

        public Int32 TaskKind
        {
            // Unboxed as Int32, so the slot must hold a boxed int.
            get { return (Int32)Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TaskKind.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TaskKind.OrdinalIndex] = value; }
        }

        public String TargetName
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TargetName.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TargetName.OrdinalIndex] = value; }
        }

        public String TargetType
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TargetType.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TargetType.OrdinalIndex] = value; }
        }

        public ObjectId XMLDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDXMLDefinition.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDXMLDefinition.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Despite its name, it is a Boolean, stored and unboxed as Boolean.
        /// </summary>
        public Boolean TaskStatus
        {
            get { return (Boolean)Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TaskStatus.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TaskStatus.OrdinalIndex] = value; }
        }

        public String XML
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.XML.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.XML.OrdinalIndex] = value; }
        }

        internal override Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectContentTask; }
        }

        /// <summary>
        /// Gives fixed slot indexes non-null values with exact literal types, because the getters
        /// unbox with exact casts. The indexes must follow the descriptor's column order.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[4] = 0;
            Data[8] = false;
        }

        /// <summary>
        /// Left empty because tasks own no child collections.
        /// </summary>
        protected override void PrepareChildData(System.Collections.Generic.List<Contracts.DataContracts.TypedObjectData> dataList)
        {
        }
    }
}
