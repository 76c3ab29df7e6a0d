/*
 * Builds SSO property definition rows. AddData creates a row carrying the collection's parent
 * index and getter, appends it, and returns it for filling. Each row keeps name, description, set
 * id and data type id in Data slots found through the SsoPropertyDefinition descriptor ordinals.
 * Slot 1 starts as an empty string, and the row owns no children.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoPropertyDefinitionBulk : Bulk.BulkCollection
    {
        internal SsoPropertyDefinitionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// Rows created here all share one parent getter. When this collection belongs to a
		/// property definition set, that getter yields the set's Id.
		/// </summary>
		public SsoPropertyDefinitionBulkData AddData()
		{
			SsoPropertyDefinitionBulkData ssoPropertyDefinitionBulkData = new SsoPropertyDefinitionBulkData(ParentIndex, ParentGetter);
			Append(ssoPropertyDefinitionBulkData);
			return ssoPropertyDefinitionBulkData;
		}
    }

    public sealed class SsoPropertyDefinitionBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// The base receives 5 together with the parent index and getter.
        /// </summary>
        internal SsoPropertyDefinitionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(5, parentIndex, parentGetter)
        {
        }

		public string Name
		{
			get { return ((string)(Data[ObjectDescriptors.SsoPropertyDefinition.Properties.Name.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoPropertyDefinition.Properties.Name.OrdinalIndex] = value; }
		}

		public string Description
		{
			get { return ((string)(Data[ObjectDescriptors.SsoPropertyDefinition.Properties.Description.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoPropertyDefinition.Properties.Description.OrdinalIndex] = value; }
		}

		public ObjectId IDSsoPropertyDefinitionSet
		{
			// Both id properties convert through DataConversion.ToObjectId.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoPropertyDefinition.Properties.IDSsoPropertyDefinitionSet.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoPropertyDefinition.Properties.IDSsoPropertyDefinitionSet.OrdinalIndex] = value; }
		}

		public ObjectId SsoPropertyDataTypeID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoPropertyDefinition.Properties.IDSsoPropertyDataType.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoPropertyDefinition.Properties.IDSsoPropertyDataType.OrdinalIndex] = value; }
		}

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoPropertyDefinition; }
        }

        protected override void InitializeDefaultValues()
        {
            // Fixed index 1 is set to an empty string, so whichever property the descriptor maps
            // to that slot reads "" rather than null until it is assigned.
            Data[1] = string.Empty;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
