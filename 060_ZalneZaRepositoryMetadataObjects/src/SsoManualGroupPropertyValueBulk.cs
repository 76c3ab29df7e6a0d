/*
 * Builds rows of manual group SSO property values. The collection's AddData creates a row bound to
 * the collection's own parent index and parent getter, appends it, and hands it back for the
 * caller to fill. Each row keeps its fields in base Data slots located through the
 * SsoManualGroupPropertyValue descriptor ordinals, so the descriptor, not the order of properties
 * here, decides the layout. Rows set no defaults and prepare no child data.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoManualGroupPropertyValueBulk : Bulk.BulkCollection
    {
        internal SsoManualGroupPropertyValueBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// Every row added here shares the same ParentIndex and ParentGetter, so all rows resolve
		/// to the one parent this collection was created for. Call it once per row and fill the
		/// returned object.
		/// </summary>
		public SsoManualGroupPropertyValueBulkData AddData()
		{
			SsoManualGroupPropertyValueBulkData ssoManualGroupPropertyValueBulkData = new SsoManualGroupPropertyValueBulkData(ParentIndex, ParentGetter);
			Append(ssoManualGroupPropertyValueBulkData);
			return ssoManualGroupPropertyValueBulkData;
		}
    }

    public sealed class SsoManualGroupPropertyValueBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// The base gets 6 here, against 5 for the global property value row, which has no
        /// IDCombAuthObj field.
        /// </summary>
        internal SsoManualGroupPropertyValueBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(6, parentIndex, parentGetter)
        {
        }

		public ObjectId SsoPropertyDefinitionID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.IDSsoPropertyDefinition.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.IDSsoPropertyDefinition.OrdinalIndex] = value; }
		}

		public ObjectId IDCombAuthObj
		{
			// Converted through DataConversion.ToObjectId like the definition id. The string, XML
			// and binary values below are plain casts, so a slot holding another type throws
			// InvalidCastException on read.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.IDCombAuthObj.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.IDCombAuthObj.OrdinalIndex] = value; }
		}

		public string StringValue
		{
			get { return ((string)(Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.StringValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.StringValue.OrdinalIndex] = value; }
		}

		public string XmlValue
		{
			get { return ((string)(Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.XmlValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.XmlValue.OrdinalIndex] = value; }
		}

		public byte[] BinaryValue
		{
			get { return ((byte[])(Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.BinaryValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoManualGroupPropertyValue.Properties.BinaryValue.OrdinalIndex] = value; }
		}

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoManualGroupPropertyValue; }
        }

        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
