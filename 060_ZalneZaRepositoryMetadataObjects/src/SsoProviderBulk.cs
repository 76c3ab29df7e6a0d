/*
 * Builds SSO provider rows. AddData makes a row tied to the collection's parent index and getter,
 * appends it, and returns it for the caller to fill. The type id, path, version, parameter and two
 * byte array payloads are stored in Data slots found through the SsoProvider descriptor ordinals.
 * InitializeDefaultValues seeds three slots by fixed index, and no child rows exist.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoProviderBulk : Bulk.BulkCollection
    {
        internal SsoProviderBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// Every row added here uses the same ParentIndex and ParentGetter, so all rows are placed
		/// under one parent.
		/// </summary>
		public SsoProviderBulkData AddData()
		{
			SsoProviderBulkData ssoProviderBulkData = new SsoProviderBulkData(ParentIndex, ParentGetter);
			Append(ssoProviderBulkData);
			return ssoProviderBulkData;
		}
    }

    public sealed class SsoProviderBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// The base receives 7 here, against 8 for the provider entry row.
        /// </summary>
        internal SsoProviderBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(7, parentIndex, parentGetter)
        {
        }

		public ObjectId SSOType
		{
			// A direct cast rather than DataConversion.ToObjectId, so the slot must already hold
			// an ObjectId.
			get { return ((ObjectId)(Data[ObjectDescriptors.SsoProvider.Properties.SSOType.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProvider.Properties.SSOType.OrdinalIndex] = value; }
		}

		public string Path
		{
			get { return ((string)(Data[ObjectDescriptors.SsoProvider.Properties.Path.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProvider.Properties.Path.OrdinalIndex] = value; }
		}

		public string Version
		{
			get { return ((string)(Data[ObjectDescriptors.SsoProvider.Properties.Version.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProvider.Properties.Version.OrdinalIndex] = value; }
		}

		public string Parameter
		{
			get { return ((string)(Data[ObjectDescriptors.SsoProvider.Properties.Parameter.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProvider.Properties.Parameter.OrdinalIndex] = value; }
		}

		public byte[] Information
		{
			// Both byte array properties are plain casts, so a null slot reads back as null.
			get { return ((byte[])(Data[ObjectDescriptors.SsoProvider.Properties.Information.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProvider.Properties.Information.OrdinalIndex] = value; }
		}

		public byte[] Assembly
		{
			get { return ((byte[])(Data[ObjectDescriptors.SsoProvider.Properties.Assembly.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProvider.Properties.Assembly.OrdinalIndex] = value; }
		}

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoProvider; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slots 2 and 3 start as empty strings and slot 5 is set to null explicitly. All three
            // are fixed indexes, so which properties they belong to depends on the descriptor's
            // ordinals.
            Data[2] = string.Empty;
            Data[3] = string.Empty;
            Data[5] = null;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
