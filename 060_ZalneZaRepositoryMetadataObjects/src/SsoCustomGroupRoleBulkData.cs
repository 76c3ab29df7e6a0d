/*
 * Holds one link between a custom group and a role as two ObjectId slots in the inherited Data
 * array, read at the ordinals from ObjectDescriptors.SsoCustomGroupRole. No defaults are set and
 * no children exist.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoCustomGroupRoleBulkData
        : BulkDataBase
    {
        internal SsoCustomGroupRoleBulkData(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(3,
                parentIndex, parentGetter)
        {
        }
        
        
        public ObjectId SsoCustomGroupID
        {
            get
            {
                // SsoCustomGroupID uses the IDCombAuthObj ordinal of the role descriptor. The
                // property name and the descriptor name differ, so trace this slot by the
                // descriptor name.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoCustomGroupRole.Properties.IDCombAuthObj.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroupRole.Properties.IDCombAuthObj.OrdinalIndex] = value;
            }
        }
        public ObjectId SsoRoleID
        {
            get
            {
                // Converted with DataConversion.ToObjectId rather than cast, like the other ID
                // getter.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoCustomGroupRole.Properties.IDRole.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroupRole.Properties.IDRole.OrdinalIndex] = value;
            }
        }
        
        
        internal override ObjectDescriptor ObjectType
        {
            get
            {
                return ObjectDescriptors.SsoCustomGroupRole;
            }
        }
        
        /// <summary>
        /// Nothing is pre-filled, so both ID slots stay as the base left them until set.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }
        
        /// <summary>
        /// No child collections, so this adds nothing to the list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
