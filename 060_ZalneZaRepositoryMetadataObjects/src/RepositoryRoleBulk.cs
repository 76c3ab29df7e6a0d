using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a bulk preparation collection that can be used to insert multiple instances of related <see cref="RepositoryRole">RepositoryRole</see> 
    /// objects.
    /// </summary>
    public sealed class RepositoryRoleBulk : BulkCollection
    {
        internal RepositoryRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter) { }

        /// <summary>
        /// Adds a new data item for bulk initialization.
        /// </summary>
        /// <returns>Returns an instance of <see cref="RepositoryRoleBulkData">RepositoryRoleBulkData</see> that contains properties for setting up the newly created 
        /// data member, plus access to its related child collections.</returns>
        public RepositoryRoleBulkData AddData()
        {
            var bulk = new RepositoryRoleBulkData(ParentIndex, ParentGetter);
            Append(bulk);
            return bulk;
        }
    }

    /// <summary>
    /// This class serves to bulk creation of <see cref="RepositoryRole">RepositoryRole</see> objects.
    /// </summary>
    public sealed class RepositoryRoleBulkData : BulkDataBase
    {
        private RepositoryRolePermissionBulk _bulkRepositoryRolePermission;
        private AuthorizationObjectRepositoryRoleBulk _bulkAuthorizationObjectRepositoryRole;
        
        /// <summary>
        /// The item holds 3 slots, and Data[1] below is one of them.
        /// </summary>
        internal RepositoryRoleBulkData(int parentIndex, Func<ObjectId> parentGetter) 
            : base(3, parentIndex, parentGetter) { }

        /// <summary>
        /// Gives or sets the repository role name.
        /// </summary>
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.RepositoryRole.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.RepositoryRole.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the textual description of the repository role.
        /// </summary>
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.RepositoryRole.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.RepositoryRole.Properties.Description.OrdinalIndex] = value; }
        }




        /// <summary>
        /// Gets the descriptor associated with the type of related objects.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.RepositoryRole; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slot 1 starts as an empty string instead of null. Any value not set by the caller is
            // therefore stored as empty text.
            Data[1] = string.Empty;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Child bulks are only created on first access, so child data is included only if the
            // caller touched the matching property.
            if (_bulkRepositoryRolePermission != null)
            {
                _bulkRepositoryRolePermission.PrepareBulkExecution(dataList);
            }
            if (_bulkAuthorizationObjectRepositoryRole != null)
            {
                _bulkAuthorizationObjectRepositoryRole.PrepareBulkExecution(dataList);
            }
        }
        
        /// <summary>
        /// Gets the bulk preparation object that can serve to create multiple related instances of the <see cref="RepositoryRolePermission">RepositoryRolePermission</see> type.
        /// </summary>
		public RepositoryRolePermissionBulk RepositoryRolePermissionBulk
        {
            get
            {
                // The child is created lazily and links through slot 1. The lambda reads Id when
                // it is called, not now, so the child picks up this item's id at execution time.
                return _bulkRepositoryRolePermission ?? (_bulkRepositoryRolePermission = new RepositoryRolePermissionBulk(1, ()=> Id));
            }
        }
        
        /// <summary>
        /// Gets the bulk preparation object that can serve to create multiple related instances of the <see cref="AuthorizationObjectRepositoryRole">AuthorizationObjectRepositoryRole</see> type.
        /// </summary>
		public AuthorizationObjectRepositoryRoleBulk AuthorizationObjectRepositoryRoleBulk
        {
            get
            {
                // Works the same way as the permission bulk above: it is created on first access
                // and links through slot 1 to this role's Id.
                return _bulkAuthorizationObjectRepositoryRole ?? (_bulkAuthorizationObjectRepositoryRole = new AuthorizationObjectRepositoryRoleBulk(1, ()=> Id));
            }
        }

    }
}
