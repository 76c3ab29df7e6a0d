/*
 * Defines a collection that creates ProjectContentUpdate records, together with the record type
 * itself. AddData builds each record with the collection's parent index and parent getter, appends
 * it and returns it to be filled in. Each record stores its values in Data through the
 * ProjectContentUpdate descriptor's ordinals. Defaults include the local time at which they are
 * set.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectContentUpdateBulk : BulkCollection
    {
        internal ProjectContentUpdateBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Each call appends a new record and returns it, with no duplicate check.
        /// </summary>
        public ProjectContentUpdateBulkData AddData()
        {
            ProjectContentUpdateBulkData bulkData = new ProjectContentUpdateBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }

    public sealed class ProjectContentUpdateBulkData : BulkDataBase
    {
        internal ProjectContentUpdateBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(7, parentIndex, parentGetter)
        {
        }

        public ObjectId IDProjectContent
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public DateTime UpdateTime
        {
            // Unboxed as DateTime, so the slot must hold a boxed DateTime; a string or
            // DateTimeOffset there would throw on read.
            get { return (DateTime)Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.UpdateTime.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.UpdateTime.OrdinalIndex] = value; }
        }

        public String ContentVersion
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.ContentVersion.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.ContentVersion.OrdinalIndex] = value; }
        }

        /// <summary>
        /// A plain Int32 rather than an enum; the slot must hold a boxed int.
        /// </summary>
        public Int32 UpdateType
        {
            get { return (Int32)Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.UpdateType.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.UpdateType.OrdinalIndex] = value; }
        }

        public String Description
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.Description.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.Description.OrdinalIndex] = value; }
        }

        public String CreatedBy
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.CreatedBy.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentUpdate.Properties.CreatedBy.OrdinalIndex] = value; }
        }

        internal override Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectContentUpdate; }
        }

        protected override void InitializeDefaultValues()
        {
            // DateTime.Now is local time, not UTC, taken when the defaults are set; set UpdateTime
            // explicitly if a different moment or UTC is required. The other two slots get typed
            // defaults that match exact-cast getters.
            Data[2] = DateTime.Now;
            Data[3] = String.Empty;
            Data[4] = 0;
        }

        /// <summary>
        /// Left empty because update records own no child collections.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
