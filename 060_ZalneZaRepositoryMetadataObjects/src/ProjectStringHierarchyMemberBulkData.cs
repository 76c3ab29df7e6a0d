using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project string hierarchy member data 
    /// ProjectStringHierarchyMemberBulkData(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectStringHierarchyMemberBulkData : BulkDataBase
    {
        /// <summary>
        /// Child project string hierarchy member bulk
        /// </summary>
        ProjectStringHierarchyMemberBulk _bulkProjectStringHierarchyMember = null;

        /// <summary>
        /// ProjectStringHierarchyMemberBulkData(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectStringHierarchyMemberBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(9, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Project string hierarchy Id
        /// </summary>
        public ObjectId IDProjectStringHierarchy
        {
            // The getter goes through DataConversion.ToObjectId rather than a direct cast, so the
            // slot can hold whatever raw form the value was stored in. The setter stores the
            // ObjectId as given.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectStringHierarchy.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectStringHierarchy.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            // This is a direct cast, so it throws if the slot holds a non-string.
            // InitializeDefaultValues puts string.Empty in slot 2, which this getter returns until
            // a value is set, assuming Name's ordinal is 2.
            get { return (string)Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project string hierarchy member parent Id
        /// </summary>
        public ObjectId IDParentStringHierarchyMember
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDParentStringHierarchyMember.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDParentStringHierarchyMember.OrdinalIndex] = value; }
        }

        /// <summary>
        /// IDProjectSharedString
        /// </summary>
        public ObjectId ProjectSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectSharedString.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectSharedString.OrdinalIndex] = value; }
        }

        /// <summary>
        /// ChildOrder
        /// </summary>
        public double ChildOrder
        {
            // This unboxes to double, so the slot must hold a boxed double. That is why the
            // default is 0.0 and not 0, since a boxed int would throw InvalidCastException here.
            get { return (double)Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.ChildOrder.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project content identifier from which comes this project string hierarchy member
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// State of project content
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // The enum is stored as a boxed int and read back through (int) first. A boxed enum or
            // any other boxed integer type would fail the unbox, so the setter must keep
            // converting with (int)value.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        /// <summary>
        /// Define if content is protected
        /// </summary>
        public bool IsProjectContentProtected
        {
            // This unboxes to bool, so the slot must never be left null. The default of false at
            // slot 8 covers that case.
            get { return (bool)Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectStringHierarchyMember.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Object descriptor of this data
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectStringHierarchyMember; }
        }

        /// <summary>
        /// Method called by the 'BulkDataBase' constructor to initialize default values
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // The literal indexes here must match the descriptor ordinals used by the properties,
            // and each must stay below the size of 9 passed to the base constructor. Slots set
            // here hold non-null values, so the casting getters can read them before any
            // assignment.
            Data[2] = string.Empty;
            // This must be a double literal, because the ChildOrder getter unboxes to double.
            Data[5] = 0.0;
            Data[7] = 0;
            Data[8] = false;
        }

        /// <summary>
        /// Method used to prepare data children execution in clean bulk
        /// </summary>
        /// <param name="dataList">The list of data in which child data will be added</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // The child bulk is created lazily, so members that never touched
            // ProjectStringHierarchyMemberBulk add no rows to the batch.
            if (_bulkProjectStringHierarchyMember != null) _bulkProjectStringHierarchyMember.PrepareBulkExecution(dataList);
        }

        /// <summary>
        /// ProjectStringHierarchyMemberBulk member
        /// </summary>
        /// <value>ProjectStringHierarchyMemberBulk member</value>
        public ProjectStringHierarchyMemberBulk ProjectStringHierarchyMemberBulk { get { return _bulkProjectStringHierarchyMember ?? (_bulkProjectStringHierarchyMember = new ProjectStringHierarchyMemberBulk(3, () => Id)); } }
    }
}
