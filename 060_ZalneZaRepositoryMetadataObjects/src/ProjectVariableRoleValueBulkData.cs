using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project variable role value data
    /// ProjectVariableRoleValueBulkData(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectVariableRoleValueBulkData : BulkDataBase
    {
        /// <summary>
        /// ProjectVariableRoleValueBulkData(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectVariableRoleValueBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(7, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Project variable Id
        /// </summary>
        /// <value>Project variable identifier</value>
        public ObjectId ProjectVariableID
        {
            // The variable Id is probably also supplied through ParentIndex and ParentGetter at
            // execution. Setting it here is only needed when it is used standalone.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IDProjectVariable.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IDProjectVariable.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Role Id
        /// </summary>
        /// <value>Role identifier</value>
        public ObjectId ProjectOrModelRoleID
        {
            // The getter reads the IDRole descriptor column, which this property exposes under a
            // different name.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IDRole.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project content identifier from which comes this project variable role value
        /// </summary>
        /// <value>A content identifier</value>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// State of project content
        /// </summary>
        /// <value>A project state</value>
        public ProjectContentState ProjectContentState
        {
            // The value is stored as a boxed int, and the default 0 at slot 4 keeps the unbox from
            // throwing on a fresh record.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        /// <summary>
        /// Define if content is protected
        /// </summary>
        /// <value>A bool argument defining if content is protected</value>
        public bool IsProjectContentProtected
        {
            // The default of false at slot 5 keeps this unbox from failing.
            get { return (bool)Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Variable value
        /// </summary>
        public string Content
        {
            // This has no default, so it returns null until it is set.
            get { return (string)Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.Content.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariableRoleValue.Properties.Content.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Object descriptor of this data
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectVariableRoleValue; }
        }

        /// <summary>
        /// Method called by the 'BulkDataBase' constructor to initialize default values
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // The array size is 7, and only the state and protected slots get defaults here.
            Data[4] = 0;
            Data[5] = false;
        }

        /// <summary>
        /// Method used to prepare data children execution in clean bulk
        /// </summary>
        /// <param name="dataList">The list of data in which child data will be added</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
