/*
 * Defines the collection and row types that link a project role to an authorization object, each
 * row holding two ObjectId values in Data slots chosen by the ProjectRoleAuthorizationObject
 * descriptor. ProjectRoleBulkData creates this collection on first access with parent index 1 and
 * a getter returning that role row's Id, and prepares it before its other two child collections.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectRoleAuthorizationObjectBulk : Bulk.BulkCollection
    {
        internal ProjectRoleAuthorizationObjectBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

        public ProjectRoleAuthorizationObjectBulkData AddData()
        {
            // AddData returns the row after appending it, so callers fill ProjectRoleID and
            // AuthorizationObjectID on the instance already in the collection; each call adds a
            // new row, with no check for duplicates.
            var data = new ProjectRoleAuthorizationObjectBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }

    public sealed class ProjectRoleAuthorizationObjectBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// 3 is passed to the base; with no defaults and no children, both overrides are empty.
        /// </summary>
        internal ProjectRoleAuthorizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(3, parentIndex, parentGetter) { }

        public ObjectId ProjectRoleID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRoleAuthorizationObject.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRoleAuthorizationObject.Properties.IDRole.OrdinalIndex] = value; }
        }

        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectRoleAuthorizationObject.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectRoleAuthorizationObject.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectRoleAuthorizationObject; }
        }

        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
