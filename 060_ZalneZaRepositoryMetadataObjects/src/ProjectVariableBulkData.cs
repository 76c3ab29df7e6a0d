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
    /// Class used to exchange Project variable data
    /// ProjectVariableBulkData(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectVariableBulkData : BulkDataBase
    {
        /// <summary>
        /// Child bulk collections
        /// </summary>
        ProjectVariableRoleValueBulk _bulkProjectVariableRoleValue = null;
        /// <summary>
        /// Both child bulks start as null and are only created through their properties.
        /// </summary>
        ProjectVariableValueBulk _bulkProjectVariableValue = null;

        /// <summary>
        /// ProjectVariableBulkData(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectVariableBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(9, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Name
        /// </summary>
        /// <value>A label variable content</value>
        public String Name
        {
            // There is no default for Name, so this returns null until it is set.
            get { return (String)Data[ObjectDescriptors.ProjectVariable.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariable.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        /// <value>A label variable content</value>
        public String Description
        {
            // Slot 1 defaults to string.Empty. If Description's ordinal is 1, this returns empty
            // rather than null on a fresh record.
            get { return (String)Data[ObjectDescriptors.ProjectVariable.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariable.Properties.Description.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project Id
        /// </summary>
        /// <value>Project identifier</value>
        public ObjectId IDProject
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVariable.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVariable.Properties.IDProject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Old name
        /// </summary>
        /// <value>A label variable content</value>
        public String OldName
        {
            get { return (String)Data[ObjectDescriptors.ProjectVariable.Properties.OldName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariable.Properties.OldName.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Persistency
        /// </summary>
        /// <value>Persistency of the variable</value>
        public Int32 Persistency
        {
            // This unboxes to Int32, so any stored value must be a boxed int and not a long or
            // short.
            get { return (Int32)Data[ObjectDescriptors.ProjectVariable.Properties.Persistency.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariable.Properties.Persistency.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project content identifier from which comes this project variable
        /// </summary>
        /// <value>A content identifier</value>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVariable.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVariable.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// State of project content
        /// </summary>
        /// <value>A project state</value>
        public ProjectContentState ProjectContentState
        {
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectVariable.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariable.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        /// <summary>
        /// Define if content is protected
        /// </summary>
        /// <value>A bool argument defining if content is protected</value>
        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.ProjectVariable.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariable.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Object descriptor of this data
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectVariable; }
        }

        /// <summary>
        /// Method called by the 'BulkDataBase' constructor to initialize default values
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // The literal indexes must track the descriptor ordinals and stay below the size of 9.
            Data[1] = string.Empty;
            // Slot 5 must hold a boxed int so that the Int32 or int-based getter reading it does
            // not throw.
            Data[5] = 0;
            Data[7] = 0;
            Data[8] = false;
        }

        /// <summary>
        /// Method used to prepare data children execution in clean bulk
        /// </summary>
        /// <param name="dataList">The list of data in which child data will be added</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // The role values are queued before the per-user values. Keep this order if the batch
            // depends on the sequence of rows.
            if (_bulkProjectVariableRoleValue != null) _bulkProjectVariableRoleValue.PrepareBulkExecution(dataList);
            // Each child bulk is null until its property is read, so variables that have no values
            // add no rows.
            if (_bulkProjectVariableValue != null) _bulkProjectVariableValue.PrepareBulkExecution(dataList);
        }

        /// <summary>
        /// ProjectVariableRoleValueBulk member
        /// </summary>
        /// <value>ProjectVariableRoleValueBulk member</value>
        public ProjectVariableRoleValueBulk ProjectVariableRoleValueBulk { get { return _bulkProjectVariableRoleValue ?? (_bulkProjectVariableRoleValue = new ProjectVariableRoleValueBulk(1, () => Id)); } }

        /// <summary>
        /// ProjectVariableValueBulk member
        /// </summary>
        /// <value>ProjectVariableValueBulk member</value>
        public ProjectVariableValueBulk ProjectVariableValueBulk { get { return _bulkProjectVariableValue ?? (_bulkProjectVariableValue = new ProjectVariableValueBulk(2, () => Id)); } }
    }
}
