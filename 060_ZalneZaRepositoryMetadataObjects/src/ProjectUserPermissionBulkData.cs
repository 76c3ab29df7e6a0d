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
    /// Class used to exchange Project user permission data
    /// ProjectUserPermissionBulkData(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectUserPermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// ProjectUserPermissionBulkData(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(4, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Permission Id
        /// </summary>
        /// <value>Permission identifier</value>
        public ObjectId PermissionID
        {
            // Every field of this record is an ObjectId read through DataConversion, with a field
            // array of size 4.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectUserPermission.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectUserPermission.Properties.IDPermission.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Authorization object identifier
        /// </summary>
        /// <value>Authorization object identifier</value>
        public ObjectId AuthorizationObjectID
        {
            // The setter stores the value as given, and the getter converts it when read.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project identifier
        /// </summary>
        /// <value>Project identifier</value>
        public ObjectId ProjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectUserPermission.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectUserPermission.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Object descriptor of this data
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            // The descriptor tells the bulk run which table and ordinals this record maps to, so
            // it must agree with the property indexes above.
            get { return ObjectDescriptors.ProjectUserPermission; }
        }

        /// <summary>
        /// Method called by the 'BulkDataBase' constructor to initialize default values
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        /// <summary>
        /// Method used to prepare data children execution in clean bulk
        /// </summary>
        /// <param name="dataList">The list of data in which child data will be added</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
