using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections.Generic;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a bulk preparation collection that can be used to insert multiple instances of related <see cref="ReportingUserSetting">ReportingUserSetting</see> 
    /// objects.
    /// </summary>
    public sealed class ReportingUserSettingBulk : BulkCollection
    {
        internal ReportingUserSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter) { }

        /// <summary>
        /// Adds a new data item for bulk initialization.
        /// </summary>
        /// <returns>Returns an instance of <see cref="ReportingUserSettingBulkData">ReportingUserSettingBulkData</see> that contains properties for setting up the newly created 
        /// data member, plus access to its related child collections.</returns>
        public ReportingUserSettingBulkData AddData()
        {
            var bulk = new ReportingUserSettingBulkData(ParentIndex, ParentGetter);
            Append(bulk);
            return bulk;
        }
    }

    /// <summary>
    /// This class serves to bulk creation of <see cref="ReportingUserSetting">ReportingUserSetting</see> objects.
    /// </summary>
    public sealed class ReportingUserSettingBulkData : BulkDataBase
    {
        /// <summary>
        /// The item holds 8 slots. The literal indexes in InitializeDefaultValues must stay within
        /// this count.
        /// </summary>
        internal ReportingUserSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) 
            : base(8, parentIndex, parentGetter) { }

        /// <summary>
        /// Gives or sets the object id to which the reportingUserSetting object belongs.
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingUserSetting.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingUserSetting.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the authorization object that determines on which access level the user settings are 
        /// kept. The levels could be: project, sub project. model, user, object, role and profile.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingUserSetting.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingUserSetting.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the ID of the repository setting type
        /// </summary>
        public ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingUserSetting.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingUserSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the actual setting value.
        /// </summary>
        public string Value
        {
            // The cast is plain, so an unset Value reads as null.
            get { return (string)Data[ObjectDescriptors.ReportingUserSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingUserSetting.Properties.Value.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the identifier of the project to which the setting belongs.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingUserSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingUserSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the content state of the object within its parent project.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectContentState ProjectContentState
        {
            // The enum is stored as an int and unboxed straight back to the enum. The default of 0
            // in slot 6 makes this read safe before anything is set.
            get { return (ProjectContentState)Data[ObjectDescriptors.ReportingUserSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingUserSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        /// <summary>
        /// Gives or sets a value indicating whether the project directive of the object is protected in the IDE.
        /// </summary>
        public bool IsProjectContentProtected
        {
            // Reading this slot unboxes to bool, which throws if the slot is null. The default of
            // false in slot 7 prevents that.
            get { return (bool)Data[ObjectDescriptors.ReportingUserSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }




        /// <summary>
        /// Gets the descriptor associated with the type of related objects.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingUserSetting; }
        }

        protected override void InitializeDefaultValues()
        {
            // These literal positions are assumed to be the ProjectContentState and
            // IsProjectContentProtected ordinals. If the descriptor order changes, these lines
            // must change too.
            Data[6] = 0;
            Data[7] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        { }
    }
}
