using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a bulk preparation collection that can be used to insert multiple instances of related <see cref="RepositoryRolePermission">RepositoryRolePermission</see> 
    /// objects.
    /// </summary>
    public sealed class RepositoryRolePermissionBulk : BulkCollection
    {
        internal RepositoryRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter) { }

        /// <summary>
        /// Adds a new data item for bulk initialization.
        /// </summary>
        /// <returns>Returns an instance of <see cref="RepositoryRolePermissionBulkData">RepositoryRolePermissionBulkData</see> that contains properties for setting up the newly created 
        /// data member, plus access to its related child collections.</returns>
        public RepositoryRolePermissionBulkData AddData()
        {
            var bulk = new RepositoryRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(bulk);
            return bulk;
        }
    }

    /// <summary>
    /// This class serves to bulk creation of <see cref="RepositoryRolePermission">RepositoryRolePermission</see> objects.
    /// </summary>
    public sealed class RepositoryRolePermissionBulkData : BulkDataBase
    {
        private RegisterredRolePermissionBulk _bulkRegisterredRolePermission;
        
        /// <summary>
        /// The item holds 3 slots. The lazy child below links through slot 1.
        /// </summary>
        internal RepositoryRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) 
            : base(3, parentIndex, parentGetter) { }

        /// <summary>
        /// Gives or sets the ID of the reporting role object of the repositoryRolePermission object.
        /// </summary>
        public ObjectId RepositoryRoleID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.RepositoryRolePermission.Properties.IDRepositoryRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.RepositoryRolePermission.Properties.IDRepositoryRole.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the ID of the permission object of the repositoryRolePermission object.
        /// </summary>
        public ObjectId PermissionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.RepositoryRolePermission.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ObjectDescriptors.RepositoryRolePermission.Properties.IDPermission.OrdinalIndex] = value; }
        }




        /// <summary>
        /// Gets the descriptor associated with the type of related objects.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.RepositoryRolePermission; }
        }

        protected override void InitializeDefaultValues()
        { }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Only a child bulk that has been accessed adds its rows to the execution list.
            if (_bulkRegisterredRolePermission != null)
            {
                _bulkRegisterredRolePermission.PrepareBulkExecution(dataList);
            }
        }
        
        /// <summary>
        /// Gets the bulk preparation object that can serve to create multiple related instances of the <see cref="RegisterredRolePermission">RegisterredRolePermission</see> type.
        /// </summary>
		public RegisterredRolePermissionBulk RegisterredRolePermissionBulk
        {
            get
            {
                // The child takes this permission's Id at execution time through the lambda and
                // writes it into its slot 1.
                return _bulkRegisterredRolePermission ?? (_bulkRegisterredRolePermission = new RegisterredRolePermissionBulk(1, ()=> Id));
            }
        }

    }
}
