using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Succinct class used in bulk execution to store AuthorizationObjectRepositoryRole properties.
    ///</summary>
    public sealed class AuthorizationObjectRepositoryRoleBulkData : BulkDataBase {
        /// <summary>
        /// Initializes a new object of the <see cref="AuthorizationObjectRepositoryRoleBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">The <see cref="ParentIndex"/>.</param>
        /// <param name="parentGetter">The <see cref="ParentGetter"/>.</param>
        internal AuthorizationObjectRepositoryRoleBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(3, parentIndex, parentGetter) {
            // constructor
        }

        
        /// <summary>
        /// Gets or sets the value of the RepositoryRole's ID property.
        /// </summary>
        /// <value>An <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId RepositoryRoleID {
            // Both ID slots are read through DataConversion, and InitializeDefaultValues sets
            // neither, so their contents on a fresh object are whatever the base class provides.
            get { return DataConversion.ToObjectId(Data[AuthorizationObjectRepositoryRole.ObjectType.Properties.IDRepositoryRole.OrdinalIndex]); }
            set { Data[AuthorizationObjectRepositoryRole.ObjectType.Properties.IDRepositoryRole.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the AuthorizationObject's ID property.
        /// </summary>
        /// <value>An <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId AuthorizationObjectID {
            // This row links a role to an authorization object; it carries only these two IDs
            // beside the base slots.
            get { return DataConversion.ToObjectId(Data[AuthorizationObjectRepositoryRole.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[AuthorizationObjectRepositoryRole.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets the type of object.
        /// </summary>
        /// <value>Type of the object.</value>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AuthorizationObjectRepositoryRole; } }
        
        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues() {
        }
        
        /// <summary>
        /// Prepares the child data.
        /// </summary>
        /// <param name="dataList">The data list.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
        }
    }
}
