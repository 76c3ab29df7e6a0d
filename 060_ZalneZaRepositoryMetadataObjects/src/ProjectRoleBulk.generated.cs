/*
 * Defines the project-role collection and its row type. Besides seven typed properties over the
 * inherited Data slots, each row owns three child collections: authorization objects, settings and
 * permissions. Each child collection is created only when its property is first read, with parent
 * index 1 and a getter that reads this row's Id at call time. PrepareChildData then passes the
 * caller's list to each child that exists, in a fixed order, so children that were never touched
 * contribute nothing.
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
    public sealed class ProjectRoleBulk : Bulk.BulkCollection
    {
        internal ProjectRoleBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

        public ProjectRoleBulkData AddData()
        {
            var data = new ProjectRoleBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }

    public sealed class ProjectRoleBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// These stay null until the matching property below is first read; PrepareChildData treats
        /// null as meaning the child was never used.
        /// </summary>
        private ProjectRoleAuthorizationObjectBulk _bulkProjectRoleAuthorizationObject;
        private ProjectRoleSettingBulk _bulkProjectRoleSetting;
        private ProjectRolePermissionBulk _bulkProjectRolePermission;

        /// <summary>
        /// 8 goes to the base together with the parent values; the slots defaulted below (2, 6, 7)
        /// are numbered under it.
        /// </summary>
        internal ProjectRoleBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter) { }

        public ObjectId ProjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        public string Name
        {
            get { return (string)Data[ObjectDescriptors.ProjectRole.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRole.Properties.Name.OrdinalIndex] = value; }
        }

        public string Description
        {
            get { return (string)Data[ObjectDescriptors.ProjectRole.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRole.Properties.Description.OrdinalIndex] = value; }
        }

        public double? ChildOrder
        {
            // The nullable cast yields null when the slot is null and unboxes a stored double
            // otherwise; a boxed value of another numeric type, such as an int, would throw.
            get { return (double?)Data[ObjectDescriptors.ProjectRole.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRole.Properties.ChildOrder.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRole.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRole.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The enum is kept as a boxed int: the setter converts with (int), and the getter
            // unboxes to int before casting back.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectRole.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRole.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.ProjectRole.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectRole.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectRole; }
        }

        protected override void InitializeDefaultValues()
        {
            // Positions are hard-coded rather than taken from OrdinalIndex, so they must follow
            // any change to the ProjectRole ordinals; an empty string, boxed int 0 and boxed false
            // are written.
            Data[2] = string.Empty;
            Data[6] = 0;
            Data[7] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Each child is prepared only if it was created, in the order authorization objects,
            // settings, permissions; if none was created, nothing is passed on.
            if (_bulkProjectRoleAuthorizationObject != null)
            {
                _bulkProjectRoleAuthorizationObject.PrepareBulkExecution(dataList);
            }

            if (_bulkProjectRoleSetting != null)
            {
                _bulkProjectRoleSetting.PrepareBulkExecution(dataList);
            }

            if (_bulkProjectRolePermission != null)
            {
                _bulkProjectRolePermission.PrepareBulkExecution(dataList);
            }
        }

        public ProjectRoleAuthorizationObjectBulk ProjectRoleAuthorizationObjectBulk
        {
            // Created on first read and then cached, so later reads return the same collection;
            // the lambda reads Id whenever it is invoked, not here, so the children see this row's
            // Id as it stands at that moment.
            get { return _bulkProjectRoleAuthorizationObject ?? (_bulkProjectRoleAuthorizationObject = new ProjectRoleAuthorizationObjectBulk(1, () => Id)); }
        }

        public ProjectRoleSettingBulk ProjectRoleSettingBulk
        {
            // Uses the same lazy creation as the authorization-object collection, with parent
            // index 1 and the deferred Id getter.
            get { return _bulkProjectRoleSetting ?? (_bulkProjectRoleSetting = new ProjectRoleSettingBulk(1, () => Id)); }
        }

        public ProjectRolePermissionBulk ProjectRolePermissionBulk
        {
            // Created and cached on first read, like its two siblings, and prepared last by
            // PrepareChildData.
            get { return _bulkProjectRolePermission ?? (_bulkProjectRolePermission = new ProjectRolePermissionBulk(1, () => Id)); }
        }
    }
}
