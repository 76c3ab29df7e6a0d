/*
 * Holds one RegisterredRolePermission row for a bulk operation: two ObjectId columns, one for a
 * repository role permission and one for a registered application.
 * RegisterredRolePermissionBulk.AddData creates each instance with its own ParentIndex and
 * ParentGetter and appends it to the collection. No defaults are seeded and no children exist, so
 * both hooks are empty.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class RegisterredRolePermissionBulkData : BulkDataBase
    {
		#region Constructors

        internal RegisterredRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
        	: base(3, parentIndex, parentGetter)
        {
        }

        #endregion Constructors

		#region Properties

        public ObjectId RepositoryRolePermissionID
        {
            // The getter converts the slot through DataConversion.ToObjectId instead of casting
            // it, while the setter stores the ObjectId exactly as given.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.RegisterredRolePermission.Properties.IDRepositoryRolePermission.OrdinalIndex]); }
            set { Data[ObjectDescriptors.RegisterredRolePermission.Properties.IDRepositoryRolePermission.OrdinalIndex] = value; }
        }

		public ObjectId RegisterredApplicationID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.RegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex]); }
            set { Data[ObjectDescriptors.RegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex] = value; }
        }

		internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.RegisterredRolePermission; }
        }

		#endregion Properties

        #region Methods

		protected override void InitializeDefaultValues()
        {
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
		}

		#endregion Methods
    }
}
