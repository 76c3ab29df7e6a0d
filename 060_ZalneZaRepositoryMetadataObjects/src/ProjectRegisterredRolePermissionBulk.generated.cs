/*
 * Defines the collection and row types for registered role-permission links; each row keeps two
 * ObjectId values in the inherited Data slots chosen by the ProjectRegisterredRolePermission
 * descriptor. ProjectRolePermissionBulkData creates this collection on first access with parent
 * index 1, so rows added here take their parent from that permission row's Id.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectRegisterredRolePermissionBulk : Bulk.BulkCollection
    {
        internal ProjectRegisterredRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

        public ProjectRegisterredRolePermissionBulkData AddData()
        {
            // Built with the collection's own parent index and getter, then appended and returned,
            // so the caller sets both IDs on the instance the collection already holds.
            var data = new ProjectRegisterredRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }

    public sealed class ProjectRegisterredRolePermissionBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// 3 goes to the base; no slot gets a default here, so both ID properties read whatever the
        /// slot holds until they are set.
        /// </summary>
        internal ProjectRegisterredRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(3, parentIndex, parentGetter) { }

        public ObjectId ProjectRolePermissionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex] = value; }
        }

        public ObjectId RegisterredApplicationID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectRegisterredRolePermission; }
        }

        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
