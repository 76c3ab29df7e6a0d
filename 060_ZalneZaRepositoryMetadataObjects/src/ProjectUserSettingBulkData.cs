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
    /// Class used to exchange Project user setting data
    /// ProjectUserSettingBulkData(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectUserSettingBulkData : BulkDataBase
    {
        /// <summary>
        /// ProjectUserSettingBulkData(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectUserSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Project identifier
        /// </summary>
        /// <value>Project identifier</value>
        public ObjectId IDProjectOrModel
        {
            // The getter is named after the descriptor column IDProjectOrModel, unlike ProjectID
            // in the permission record, and it reads the same kind of identifier.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectUserSetting.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectUserSetting.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Authorization object identifier
        /// </summary>
        /// <value>Authorization object identifier</value>
        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectUserSetting.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectUserSetting.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Setting identifier
        /// </summary>
        /// <value>Setting identifier</value>
        public ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectUserSetting.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectUserSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Setting Value
        /// </summary>
        public String Value
        {
            // This cast returns null until a value is set, because no default is assigned for this
            // slot.
            get { return (String)Data[ObjectDescriptors.ProjectUserSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectUserSetting.Properties.Value.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project content identifier from which comes this project user setting
        /// </summary>
        /// <value>A content identifier</value>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectUserSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectUserSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// State of project content
        /// </summary>
        /// <value>A project state</value>
        public ProjectContentState ProjectContentState
        {
            // The state is stored as a boxed int, so the unbox to int depends on the default 0 at
            // slot 6 or on a prior set.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectUserSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectUserSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        /// <summary>
        /// Define if content is protected
        /// </summary>
        /// <value>A bool argument defining if content is protected</value>
        public bool IsProjectContentProtected
        {
            // This unboxes to bool, and the default of false at slot 7 keeps it from failing on a
            // fresh record.
            get { return (bool)Data[ObjectDescriptors.ProjectUserSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Object descriptor of this data
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectUserSetting; }
        }

        /// <summary>
        /// Method called by the 'BulkDataBase' constructor to initialize default values
        /// </summary>
        protected override void InitializeDefaultValues() 
        {
            // The slot indexes are assumed to match the ProjectContentState and
            // IsProjectContentProtected ordinals within the array of size 8.
            Data[6] = 0;
            Data[7] = false;
        }

        /// <summary>
        /// Method used to prepare data children execution in clean bulk
        /// </summary>
        /// <param name="dataList">The list of data in which child data will be added</param>
       protected override void PrepareChildData(List<TypedObjectData> dataList) 
        { }

    }
}
