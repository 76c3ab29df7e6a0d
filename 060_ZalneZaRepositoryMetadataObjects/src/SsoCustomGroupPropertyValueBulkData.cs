/*
 * Holds one custom-group property value as slots in the inherited Data array: a
 * property-definition ID, an IDCombAuthObj ID, and the value as a string, as XML text or as bytes.
 * Each slot sits at its ObjectDescriptors.SsoCustomGroupPropertyValue ordinal. The custom-group
 * row builds the owning collection with parent index 2, and the parent getter reads that row's Id
 * when invoked. No defaults are set and no children exist.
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
    public sealed class SsoCustomGroupPropertyValueBulkData
        : BulkDataBase
    {
        /// <summary>
        /// InitializeDefaultValues fills nothing, so every value slot is whatever the base
        /// constructor put there until a setter runs.
        /// </summary>
        internal SsoCustomGroupPropertyValueBulkData(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(6,
                parentIndex, parentGetter)
        {
        }
        
        
        public ObjectId SsoPropertyDefinitionID
        {
            get
            {
                // ID slots go through DataConversion.ToObjectId, while the string, XML and byte
                // slots are plain casts that return null for a null slot.
                return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.IDSsoPropertyDefinition.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.IDSsoPropertyDefinition.OrdinalIndex] = value;
            }
        }
        public ObjectId IDCombAuthObj
        {
            get
            {
                return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.IDCombAuthObj.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.IDCombAuthObj.OrdinalIndex] = value;
            }
        }
        public String StringValue
        {
            get
            {
                // StringValue and XmlValue are separate slots. Each getter returns its slot as it
                // is, and the XML is not parsed or checked.
                return ((String)Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.StringValue.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.StringValue.OrdinalIndex] = value;
            }
        }
        public String XmlValue
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.XmlValue.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.XmlValue.OrdinalIndex] = value;
            }
        }
        public Byte[] BinaryValue
        {
            get
            {
                // A null slot gives null, and a slot of any other type throws
                // InvalidCastException.
                return ((Byte[])Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.BinaryValue.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.BinaryValue.OrdinalIndex] = value;
            }
        }
        
        
        internal override ObjectDescriptor ObjectType
        {
            get
            {
                return ObjectDescriptors.SsoCustomGroupPropertyValue;
            }
        }
        
        /// <summary>
        /// Nothing is pre-filled, so unset value slots stay as the base left them.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }
        
        /// <summary>
        /// This row owns no child collections, so nothing is added to the list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
