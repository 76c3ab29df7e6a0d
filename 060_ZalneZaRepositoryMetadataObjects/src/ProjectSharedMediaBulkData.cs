/*
 * Holds one row of ProjectSharedMedia values for bulk processing. Each property is stored in the
 * base class's Data slots at the ordinal that the ProjectSharedMedia object descriptor gives.
 * Setters write a value straight into its slot, and getters read it back, casting or converting on
 * the way out. InitializeDefaultValues fills a few slots with typed defaults, and ObjectType tells
 * the bulk machinery which descriptor the row belongs to. The row owns no child bulk collection,
 * so it adds nothing when the bulk gathers child data.
 */
using ZalneZa.Common.Database.Common;
using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectSharedMediaBulkData : Bulk.BulkDataBase
    {
        internal ProjectSharedMediaBulkData(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
            : base(10, parentIndex, parentGetter)
        {
        }

        public string Name
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.Name.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.Name.OrdinalIndex] = value; }
        }

        public string Description
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.Description.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.Description.OrdinalIndex] = value; }
        }

        public ZalneZa.Common.ObjectId IDProject
        {
            // The getter passes the slot through DataConversion.ToObjectId instead of casting it,
            // so the slot can hold a raw value rather than an ObjectId; the setter stores the
            // ObjectId as it is.
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.IDProject.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.IDProject.OrdinalIndex] = value; }
        }

        public ZalneZa.Common.ObjectId ProjectMediaTypeID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.IDProjectMediaType.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.IDProjectMediaType.OrdinalIndex] = value; }
        }

        public string Filename
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.Filename.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.Filename.OrdinalIndex] = value; }
        }

        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public Objects.ProjectContentState ProjectContentState
        {
            // The state is kept as a boxed int. The setter casts the enum to int, and the getter
            // unboxes to int before casting back, so the slot must hold exactly an int or the
            // unbox throws.
            get { return (Objects.ProjectContentState)((int)Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.ProjectContentState.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            // Unboxing straight to bool needs a bool in the slot; a null slot throws
            // NullReferenceException.
            get { return (bool)Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public byte[] MediaStream
        {
            get { return (byte[])Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.MediaStream.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectSharedMedia.Properties.MediaStream.OrdinalIndex] = value; }
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectSharedMedia; }
        }

        protected override void InitializeDefaultValues()
        {
            // Defaults are written by raw slot position, not through the descriptor ordinals the
            // properties use, so these positions must stay in step with the descriptor's property
            // order.
            Data[1] = string.Empty;
            Data[7] = 0;
            Data[8] = false;
        }

        /// <summary>
        /// Left empty because this row owns no child bulk collection to add to dataList.
        /// </summary>
        protected override void PrepareChildData(List<Contracts.DataContracts.TypedObjectData> dataList)
        {
        }
    }
}
