/*
 * Holds one reporting-book user permission record for bulk work. It stores the book, authorization
 * object and permission ids in base-class Data slots, located through the
 * ReportingBookUserPermission descriptor's ordinal indexes. ObjectType names that descriptor.
 * There are no defaults and no children.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using ZalneZa.Common;

using ZalneZa.Common.Database.Common;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingBookUserPermissionBulkData : BulkDataBase
    {
        internal ReportingBookUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(4, parentIndex, parentGetter)
        { }

        /// <summary>
        /// This property is backed by the descriptor's IDFolderReport property, not a property
        /// named after the book. Renaming either side must keep that pairing.
        /// </summary>
        public ObjectId ReportingBookID
        {
            get { return Data[ObjectDescriptors.ReportingBookUserPermission.Properties.IDFolderReport.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookUserPermission.Properties.IDFolderReport.OrdinalIndex] = value; }
        }

        public ObjectId AuthorizationObjectID
        {
            get { return Data[ObjectDescriptors.ReportingBookUserPermission.Properties.IDAuthorizationObject.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        public ObjectId PermissionID
        {
            get { return Data[ObjectDescriptors.ReportingBookUserPermission.Properties.IDPermission.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.ReportingBookUserPermission.Properties.IDPermission.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingBookUserPermission; }
        }

        /// <summary>
        /// Nothing is seeded here, so a slot never set by a caller keeps whatever the base placed
        /// there. The ObjectId getters then depend on how ToObjectId handles that value.
        /// </summary>
        protected override void InitializeDefaultValues()
        { }

        /// <summary>
        /// Empty because this record owns no child collections, so nothing is added to dataList.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        { }
    }
}
