/*
 * Holds one project-list row for a bulk operation in the object array named Data, which it
 * inherits from BulkDataBase. Each property's getter casts or converts one slot, and its setter
 * writes that slot back. The slot position comes from the ProjectList descriptor's OrdinalIndex
 * for that property, and ObjectType reports that same descriptor. Defaults are written by position
 * in InitializeDefaultValues. PrepareChildData adds nothing because this row owns no child
 * collections.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectListBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// Internal, so rows are created only from code in this assembly; 17 goes to the base
        /// constructor along with the parent index and parent getter, and the numbered slots
        /// written in InitializeDefaultValues (up to 13) all lie below it.
        /// </summary>
        internal ProjectListBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(17, parentIndex, parentGetter) { }

        public ObjectId ProjectListTypeID
        {
            // ObjectId reads go through DataConversion.ToObjectId instead of a direct cast, while
            // the setter stores the ObjectId as given; the same read/write pattern repeats for
            // every ObjectId property below.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectList.Properties.IDProjectListType.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectList.Properties.IDProjectListType.OrdinalIndex] = value; }
        }

        public string Name
        {
            get { return (string)Data[ObjectDescriptors.ProjectList.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.Name.OrdinalIndex] = value; }
        }

        public string Description
        {
            get { return (string)Data[ObjectDescriptors.ProjectList.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.Description.OrdinalIndex] = value; }
        }

        public bool IsGlobal
        {
            // Unboxing with (bool) throws if the slot holds null or a value of another type, so
            // reading this before a default or an assignment fills the slot will throw; the same
            // holds for IsProjectContentProtected.
            get { return (bool)Data[ObjectDescriptors.ProjectList.Properties.IsGlobal.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.IsGlobal.OrdinalIndex] = value; }
        }

        public ObjectId IDProject
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectList.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectList.Properties.IDProject.OrdinalIndex] = value; }
        }

        public ObjectId XMLDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectList.Properties.IDXMLDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectList.Properties.IDXMLDefinition.OrdinalIndex] = value; }
        }

        public string OwnerID
        {
            get { return (string)Data[ObjectDescriptors.ProjectList.Properties.OwnerID.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.OwnerID.OrdinalIndex] = value; }
        }

        public ObjectId XMLObjectDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectList.Properties.IDXMLObjectDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectList.Properties.IDXMLObjectDefinition.OrdinalIndex] = value; }
        }

        public string OldName
        {
            get { return (string)Data[ObjectDescriptors.ProjectList.Properties.OldName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.OldName.OrdinalIndex] = value; }
        }

        public ObjectId StringHierarchyID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectList.Properties.IDStringHierarchy.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectList.Properties.IDStringHierarchy.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectList.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectList.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The enum is kept as a boxed int, which is why the setter converts with (int) and the
            // getter unboxes to int before casting; a slot holding the enum value itself would
            // make the (int) unbox throw.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectList.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.ProjectList.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public byte[] Stream
        {
            // Returns the stored array reference itself, so changes made through the returned
            // array alter the row's data.
            get { return (byte[])Data[ObjectDescriptors.ProjectList.Properties.Stream.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.Stream.OrdinalIndex] = value; }
        }

        public string XML
        {
            get { return (string)Data[ObjectDescriptors.ProjectList.Properties.XML.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.XML.OrdinalIndex] = value; }
        }

        public string XMLObjectRef
        {
            get { return (string)Data[ObjectDescriptors.ProjectList.Properties.XMLObjectRef.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectList.Properties.XMLObjectRef.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectList; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slots are set by number rather than by descriptor OrdinalIndex, so they land on the
            // intended properties only while the ProjectList ordinals stay as they are; the values
            // are an empty string, boxed false, boxed int 0 and boxed false, which are the shapes
            // the string, (bool) and (int) reads above accept.
            Data[2] = string.Empty;
            Data[4] = false;
            Data[12] = 0;
            Data[13] = false;
        }

        /// <summary>
        /// Left empty because this row holds no child bulk collections to add to the list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
