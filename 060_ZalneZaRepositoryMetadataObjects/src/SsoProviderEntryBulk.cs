/*
 * Builds SSO provider entry rows with the same field set as provider rows: type id, path, version,
 * parameter and two byte array payloads. These are stored in Data slots found through the
 * SsoProviderEntry descriptor. AddData binds each new row to the collection's parent index and
 * getter, appends it, and returns it. Defaults are seeded by fixed index, and no child rows are
 * prepared.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoProviderEntryBulk : Bulk.BulkCollection
    {
        internal SsoProviderEntryBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// All rows added here share this collection's parent getter. Each call appends exactly one
		/// new row.
		/// </summary>
		public SsoProviderEntryBulkData AddData()
		{
			SsoProviderEntryBulkData ssoProviderEntryBulkData = new SsoProviderEntryBulkData(ParentIndex, ParentGetter);
			Append(ssoProviderEntryBulkData);
			return ssoProviderEntryBulkData;
		}
    }

    public sealed class SsoProviderEntryBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// The base receives 8 here, against 7 for the provider row, although both expose the same
        /// six properties.
        /// </summary>
        internal SsoProviderEntryBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter)
        {
        }

		public ObjectId SSOType
		{
			// A plain cast rather than DataConversion.ToObjectId, so the slot must already hold an
			// ObjectId.
			get { return ((ObjectId)(Data[ObjectDescriptors.SsoProviderEntry.Properties.SSOType.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProviderEntry.Properties.SSOType.OrdinalIndex] = value; }
		}

		public string Path
		{
			get { return ((string)(Data[ObjectDescriptors.SsoProviderEntry.Properties.Path.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProviderEntry.Properties.Path.OrdinalIndex] = value; }
		}

		public string Version
		{
			get { return ((string)(Data[ObjectDescriptors.SsoProviderEntry.Properties.Version.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProviderEntry.Properties.Version.OrdinalIndex] = value; }
		}

		public string Parameter
		{
			get { return ((string)(Data[ObjectDescriptors.SsoProviderEntry.Properties.Parameter.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProviderEntry.Properties.Parameter.OrdinalIndex] = value; }
		}

		public byte[] Information
		{
			get { return ((byte[])(Data[ObjectDescriptors.SsoProviderEntry.Properties.Information.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProviderEntry.Properties.Information.OrdinalIndex] = value; }
		}

		public byte[] Assembly
		{
			get { return ((byte[])(Data[ObjectDescriptors.SsoProviderEntry.Properties.Assembly.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoProviderEntry.Properties.Assembly.OrdinalIndex] = value; }
		}

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoProviderEntry; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slots 2 and 3 become empty strings and slot 5 is set to null explicitly, all by
            // fixed index rather than by descriptor ordinal.
            Data[2] = string.Empty;
            Data[3] = string.Empty;
            Data[5] = null;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
