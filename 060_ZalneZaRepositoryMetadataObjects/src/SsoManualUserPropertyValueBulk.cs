/*
 * Builds rows of manual user SSO property values. AddData creates a row carrying the collection's
 * parent index and parent getter, appends it, and returns it so the caller can set its fields.
 * Each field reads and writes a base Data slot whose position comes from the
 * SsoManualUserPropertyValue descriptor ordinals. Rows set no defaults and have no child
 * collections to prepare.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoManualUserPropertyValueBulk : Bulk.BulkCollection
    {
        internal SsoManualUserPropertyValueBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// All rows created here share this collection's ParentIndex and ParentGetter, so each one
		/// points at the same parent. The returned row starts empty apart from whatever the base
		/// sets.
		/// </summary>
		public SsoManualUserPropertyValueBulkData AddData()
		{
			SsoManualUserPropertyValueBulkData ssoManualUserPropertyValueBulkData = new SsoManualUserPropertyValueBulkData(ParentIndex, ParentGetter);
			Append(ssoManualUserPropertyValueBulkData);
			return ssoManualUserPropertyValueBulkData;
		}
    }

    public sealed class SsoManualUserPropertyValueBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// The base receives 6 here, the same as the manual group property value row.
        /// </summary>
        internal SsoManualUserPropertyValueBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(6, parentIndex, parentGetter)
        {
        }

		public ObjectId SsoPropertyDefinitionID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.IDSsoPropertyDefinition.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.IDSsoPropertyDefinition.OrdinalIndex] = value; }
		}

		public ObjectId IDCombAuthObj
		{
			// Read through DataConversion.ToObjectId, as is the definition id above.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.IDCombAuthObj.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.IDCombAuthObj.OrdinalIndex] = value; }
		}

		public string StringValue
		{
			// The string, XML and binary properties are plain casts. A null slot reads back as
			// null, and a slot of another type throws InvalidCastException.
			get { return ((string)(Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.StringValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.StringValue.OrdinalIndex] = value; }
		}

		public string XmlValue
		{
			get { return ((string)(Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.XmlValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.XmlValue.OrdinalIndex] = value; }
		}

		public byte[] BinaryValue
		{
			get { return ((byte[])(Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.BinaryValue.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoManualUserPropertyValue.Properties.BinaryValue.OrdinalIndex] = value; }
		}

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoManualUserPropertyValue; }
        }

        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
