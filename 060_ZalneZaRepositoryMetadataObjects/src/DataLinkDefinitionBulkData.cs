/*
 * Holds one row of DataLinkDefinition values for a bulk insert, keeping each value in the base
 * class's Data array at the slot given by the descriptor's OrdinalIndex. The typed properties read
 * and write those slots. InitializeDefaultValues seeds two slots with empty strings, and
 * PrepareChildData adds nothing because this row owns no child bulks.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using System;
    using System.Collections.Generic;

    public sealed class DataLinkDefinitionBulkData : BulkDataBase
    {
        internal DataLinkDefinitionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(6, parentIndex, parentGetter)
        {
        }

        #region SimpleProperties

        /// <summary>
        /// Gets or sets Name.
        /// </summary>
        public string Name
        {
            // A direct cast, so a slot holding a non-string value throws InvalidCastException,
            // while a null slot returns null.
            get { return (string)Data[ObjectDescriptors.DataLinkDefinition.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkDefinition.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.DataLinkDefinition.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkDefinition.Properties.Description.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets Version.
        /// </summary>
        public string Version
        {
            get { return (string)Data[ObjectDescriptors.DataLinkDefinition.Properties.Version.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkDefinition.Properties.Version.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets MasterDataLinkDefinitionID.
        /// </summary>
        public ObjectId MasterDataLinkDefinitionID
        {
            // The getter passes the stored value through DataConversion.ToObjectId, while the
            // setter stores the ObjectId exactly as given.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkDefinition.Properties.IDMasterDataLinkDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkDefinition.Properties.IDMasterDataLinkDefinition.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets Definition.
        /// </summary>
        public byte[] Definition
        {
            // The cast returns the array reference held in the slot, so changes the caller makes
            // to the returned array show up in the row.
            get { return (byte[])Data[ObjectDescriptors.DataLinkDefinition.Properties.Definition.OrdinalIndex]; }
            set { Data[ObjectDescriptors.DataLinkDefinition.Properties.Definition.OrdinalIndex] = value; }
        }
        #endregion

        #region Array Properties
        #endregion

        internal override ObjectDescriptor ObjectType => ObjectDescriptors.DataLinkDefinition;

        /// <summary>
        /// Writes empty strings into slots 1 and 3 by fixed position. These indices are not taken
        /// from the descriptor like the property accessors' OrdinalIndex values, so a change to the
        /// descriptor's ordering would not be reflected here.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[1] = string.Empty;
            Data[3] = string.Empty;
        }

        /// <summary>
        /// Empty because this row has no child bulk collections to prepare.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
