/*
 * Defines the project-role setting collection and its row type, which carries six typed properties
 * over Data slots chosen by the ProjectRoleSetting descriptor and owns no children.
 * ProjectRoleBulkData creates this collection on first access with parent index 1 and its own Id
 * getter, and AddData appends each new row before handing it back.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectRoleSettingBulk : Bulk.BulkCollection
    {
        internal ProjectRoleSettingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

        public ProjectRoleSettingBulkData AddData()
        {
            // Each call appends a new row bound to the same parent index and getter; nothing here
            // stops two rows for the same setting.
            var data = new ProjectRoleSettingBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }

    public sealed class ProjectRoleSettingBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// 7 goes to the base; the defaulted slots 5 and 6 are numbered under it.
        /// </summary>
        internal ProjectRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter) { }

        public ObjectId IDRole
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRoleSetting.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRoleSetting.Properties.IDRole.OrdinalIndex] = value; }
        }

        public ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRoleSetting.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRoleSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }

        public string Value
        {
            // A null slot reads back as null, because a reference cast of null succeeds; unlike
            // the bool and enum properties, this one can be read before it is set without
            // throwing.
            get { return (string)Data[ObjectDescriptors.ProjectRoleSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRoleSetting.Properties.Value.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRoleSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRoleSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // Stored as a boxed int, so the (int) unbox throws if the slot holds null or a value
            // of another type.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectRoleSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRoleSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.ProjectRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectRoleSetting; }
        }

        protected override void InitializeDefaultValues()
        {
            // The slots are fixed numbers, not OrdinalIndex lookups, so a reordered
            // ProjectRoleSetting descriptor would put these defaults on other properties.
            Data[5] = 0;
            Data[6] = false;
        }

        /// <summary>
        /// Empty because this row has no child collections.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
