/*
 * Builds SSO property definition set rows, each of which can own a lazily created collection of
 * property definitions. Reading SsoPropertyDefinitionBulk creates that collection on first use.
 * PrepareChildData later adds its rows to the same list the parent row is prepared into. Name and
 * description sit in Data slots found through the SsoPropertyDefinitionSet descriptor, and slot 1
 * starts as an empty string.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoPropertyDefinitionSetBulk : Bulk.BulkCollection
    {
        internal SsoPropertyDefinitionSetBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		public SsoPropertyDefinitionSetBulkData AddData()
		{
			SsoPropertyDefinitionSetBulkData ssoPropertyDefinitionSetBulkData = new SsoPropertyDefinitionSetBulkData(ParentIndex, ParentGetter);
			Append(ssoPropertyDefinitionSetBulkData);
			return ssoPropertyDefinitionSetBulkData;
		}
    }

    public sealed class SsoPropertyDefinitionSetBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// The base receives 3 together with the parent index and getter.
        /// </summary>
        internal SsoPropertyDefinitionSetBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

		public string Name
		{
			get { return ((string)(Data[ObjectDescriptors.SsoPropertyDefinitionSet.Properties.Name.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoPropertyDefinitionSet.Properties.Name.OrdinalIndex] = value; }
		}

		public string Description
		{
			get { return ((string)(Data[ObjectDescriptors.SsoPropertyDefinitionSet.Properties.Description.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoPropertyDefinitionSet.Properties.Description.OrdinalIndex] = value; }
		}

        /// <summary>
        /// Null until first requested, which lets PrepareChildData skip a set that has no
        /// definitions.
        /// </summary>
        SsoPropertyDefinitionBulk _bulkSsoPropertyDefinition;

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoPropertyDefinitionSet; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slot 1 is set by fixed index rather than through a descriptor ordinal.
            Data[1] = string.Empty;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Children are prepared into the caller's list, so their rows join the same bulk
            // batch. An untouched child collection contributes nothing.
            if (_bulkSsoPropertyDefinition != null)
                _bulkSsoPropertyDefinition.PrepareBulkExecution(dataList);
        }

        public SsoPropertyDefinitionBulk SsoPropertyDefinitionBulk
        {
            // Parent index 3 is handed to the child, and the lambda reads this row's Id each time
            // it is called rather than capturing it once.
            get { return _bulkSsoPropertyDefinition ?? (_bulkSsoPropertyDefinition = new SsoPropertyDefinitionBulk(3, () => Id)); }
        }
    }
}
