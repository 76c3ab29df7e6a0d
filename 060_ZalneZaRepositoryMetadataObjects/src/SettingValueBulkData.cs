/*
 * Holds one setting-value row for a bulk operation as slots in the inherited Data array. Each
 * property reads and writes the slot at the ordinal that the ObjectDescriptors.SettingValue
 * descriptor gives. The row sets no defaults and owns no child collections, so it contributes only
 * its own slots.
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
    public sealed class SettingValueBulkData
        : BulkDataBase
    {
        internal SettingValueBulkData(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(3,
                parentIndex, parentGetter)
        {
        }
        
        
        public ObjectId SettingID
        {
            get
            {
                // Converted through DataConversion.ToObjectId rather than cast, so the raw slot
                // value is passed to the converter instead of being unboxed directly.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.SettingValue.Properties.IDSetting.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SettingValue.Properties.IDSetting.OrdinalIndex] = value;
            }
        }
        public String Value
        {
            get
            {
                // A plain cast: a null slot yields null, and a slot holding anything other than a
                // string throws InvalidCastException.
                return ((String)Data[ObjectDescriptors.SettingValue.Properties.Value.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SettingValue.Properties.Value.OrdinalIndex] = value;
            }
        }
        
        
        internal override ObjectDescriptor ObjectType
        {
            get
            {
                return ObjectDescriptors.SettingValue;
            }
        }
        
        protected override void InitializeDefaultValues()
        {
        }
        
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
