/*
 * Holds one ReportingAlias row for a bulk operation, linking a project alias and a reporting
 * object by their ObjectIds. ReportingAliasBulk.AddData creates each instance with the
 * collection's ParentIndex and ParentGetter and appends it. The row has neither defaults nor
 * children, so both hooks are empty.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingAliasBulkData : BulkDataBase
    {
		#region Constructors

        internal ReportingAliasBulkData(int parentIndex, Func<ObjectId> parentGetter)
        	: base(3, parentIndex, parentGetter)
        {
        }

        #endregion Constructors

		#region Properties

        public ObjectId ProjectAliasID
        {
            // Reads go through DataConversion.ToObjectId rather than a cast, while writes store
            // the ObjectId as given.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingAlias.Properties.IDProjectAlias.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingAlias.Properties.IDProjectAlias.OrdinalIndex] = value; }
        }

		public ObjectId ReportingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingAlias.Properties.IDReporting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingAlias.Properties.IDReporting.OrdinalIndex] = value; }
        }

		internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingAlias; }
        }

		#endregion Properties

        #region Methods

		protected override void InitializeDefaultValues()
        {
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
		}

		#endregion Methods
    }
}
