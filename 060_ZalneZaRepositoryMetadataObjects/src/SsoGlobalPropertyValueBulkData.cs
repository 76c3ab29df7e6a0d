/*
 * Exposes one global SSO property value row as typed properties over the base class's Data slots.
 * Each slot is found through the ordinal that the SsoGlobalPropertyValue descriptor assigns, so
 * reads and writes land directly in the row that the bulk code consumes. The row sets no defaults
 * and owns no child collections, which is why both overrides are empty.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoGlobalPropertyValueBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// Internal, so only code in this assembly creates rows. The base receives 5 together with
        /// the parent index and the getter that later supplies the parent's id.
        /// </summary>
        internal SsoGlobalPropertyValueBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(5, parentIndex, parentGetter)
        {
        }

		public ObjectId SsoPropertyDefinitionID
		{
			// Converts through DataConversion.ToObjectId, while the string and byte array
			// properties below use plain casts.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoGlobalPropertyValue.Properties.IDSsoPropertyDefinition.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoGlobalPropertyValue.Properties.IDSsoPropertyDefinition.OrdinalIndex] = value; }
		}

		public string StringValue
		{
			get { return ((string)(Data[ObjectDescriptors.SsoGlobalPropertyValue.Properties.StringValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoGlobalPropertyValue.Properties.StringValue.OrdinalIndex] = value; }
		}

		public string XmlValue
		{
			get { return ((string)(Data[ObjectDescriptors.SsoGlobalPropertyValue.Properties.XmlValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoGlobalPropertyValue.Properties.XmlValue.OrdinalIndex] = value; }
		}

		public byte[] BinaryValue
		{
			get { return ((byte[])(Data[ObjectDescriptors.SsoGlobalPropertyValue.Properties.BinaryValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoGlobalPropertyValue.Properties.BinaryValue.OrdinalIndex] = value; }
		}

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoGlobalPropertyValue; }
        }

        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
