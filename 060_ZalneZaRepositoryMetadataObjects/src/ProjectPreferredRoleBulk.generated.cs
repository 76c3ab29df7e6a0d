/*
 * Defines a collection of preferred-role rows and the row type it produces. AddData builds a row
 * bound to the collection's parent index and parent getter, appends it, and returns it for the
 * caller to fill. Each row stores three ObjectId values in the inherited Data slots picked by the
 * ProjectPreferredRole descriptor's ordinals.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectPreferredRoleBulk : Bulk.BulkCollection
    {
        internal ProjectPreferredRoleBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

        public ProjectPreferredRoleBulkData AddData()
        {
            // The new row takes the collection's ParentIndex and ParentGetter, so it refers to the
            // same parent as its siblings; it is appended before the caller sets any property, so
            // its values are filled in while it is already in the collection.
            var data = new ProjectPreferredRoleBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }

    public sealed class ProjectPreferredRoleBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// 4 is passed to the base with the parent values; there are no defaults to set and no
        /// children to prepare, so both overrides below are empty.
        /// </summary>
        internal ProjectPreferredRoleBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter) { }

        public ObjectId ProjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectPreferredRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectPreferredRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        public ObjectId ProjectRoleID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectPreferredRole.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectPreferredRole.Properties.IDRole.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectPreferredRole; }
        }

        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
