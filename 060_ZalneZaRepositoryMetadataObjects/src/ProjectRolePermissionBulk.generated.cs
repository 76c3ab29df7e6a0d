/*
 * Defines the project-role permission collection and its row type. Each row stores five typed
 * properties in Data slots picked by the ProjectRolePermission descriptor and may own a child
 * collection of registered role permissions. That child is created on first access with parent
 * index 1 and a getter that returns this row's Id when called. PrepareChildData passes the
 * caller's list on to the child only if it exists.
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
    public sealed class ProjectRolePermissionBulk : Bulk.BulkCollection
    {
        internal ProjectRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

        public ProjectRolePermissionBulkData AddData()
        {
            // The row takes the collection's ParentIndex and ParentGetter, is appended, and is
            // then returned for the caller to fill.
            var data = new ProjectRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }

    public sealed class ProjectRolePermissionBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// Null until ProjectRegisterredRolePermissionBulk is first read; PrepareChildData skips
        /// the child while it is null.
        /// </summary>
        private ProjectRegisterredRolePermissionBulk _bulkProjectRegisterredRolePermission;

        /// <summary>
        /// 6 goes to the base; the defaults below fill slots 4 and 5.
        /// </summary>
        internal ProjectRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(6, parentIndex, parentGetter) { }

        public ObjectId ProjectRoleID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRolePermission.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRolePermission.Properties.IDRole.OrdinalIndex] = value; }
        }

        public ObjectId PermissionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRolePermission.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRolePermission.Properties.IDPermission.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRolePermission.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRolePermission.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // Round-trips through a boxed int: the setter writes with (int), and the getter
            // unboxes to int and then casts.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectRolePermission.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRolePermission.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.ProjectRolePermission.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRolePermission.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectRolePermission; }
        }

        protected override void InitializeDefaultValues()
        {
            // Numbered slots rather than OrdinalIndex lookups: 0 is stored as a boxed int and
            // false as a boxed bool.
            Data[4] = 0;
            Data[5] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Skipped when the child collection was never created, so a permission row whose
            // registered role permissions were never touched passes nothing further.
            if (_bulkProjectRegisterredRolePermission != null)
            {
                _bulkProjectRegisterredRolePermission.PrepareBulkExecution(dataList);
            }
        }

        public ProjectRegisterredRolePermissionBulk ProjectRegisterredRolePermissionBulk
        {
            // Created lazily and cached; the () => Id lambda defers reading this row's Id until
            // the getter is invoked.
            get { return _bulkProjectRegisterredRolePermission ?? (_bulkProjectRegisterredRolePermission = new ProjectRegisterredRolePermissionBulk(1, () => Id)); }
        }
    }
}
