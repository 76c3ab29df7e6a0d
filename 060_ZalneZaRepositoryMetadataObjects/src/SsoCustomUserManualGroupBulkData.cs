/*
 * Holds one link between a custom user and a manual group as two ObjectId slots in the inherited
 * Data array. The slots sit at the ordinals in ObjectDescriptors.SsoCustomUserManualGroup. No
 * defaults are set and no children exist, so PrepareChildData adds nothing.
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
    public sealed class SsoCustomUserManualGroupBulkData
        : BulkDataBase
    {
        internal SsoCustomUserManualGroupBulkData(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(3,
                parentIndex, parentGetter)
        {
        }
        
        
        public ObjectId SsoCustomUserID
        {
            get
            {
                // Both ID getters convert through DataConversion.ToObjectId instead of unboxing
                // with a cast, as the user row's SSOType getter does.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDCustomUser.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDCustomUser.OrdinalIndex] = value;
            }
        }
        public ObjectId SsoManualGroupID
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDManualGroup.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDManualGroup.OrdinalIndex] = value;
            }
        }
        
        
        internal override ObjectDescriptor ObjectType
        {
            get
            {
                return ObjectDescriptors.SsoCustomUserManualGroup;
            }
        }
        
        /// <summary>
        /// Nothing is pre-filled here, so each slot stays as the base constructor left it.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }
        
        /// <summary>
        /// Empty because this row type owns no child collections.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
