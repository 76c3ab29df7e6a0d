/*
 * Container for bulk modeling model rows. AddData creates a ModelingModelBulkData with this bulk's
 * parent index and parent getter, appends it and returns it so the caller can fill it in.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	
	using ZalneZa.Common;
	using ZalneZa.Common.Database.Common;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects.Bulk;

    public sealed class ModelingModelBulk : BulkCollection
    {
        internal ModelingModelBulk(Int32 parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {}

        public ModelingModelBulkData AddData()
        {
			var dataSet = new ModelingModelBulkData(ParentIndex, ParentGetter);
		    Append(dataSet);
			return dataSet;
        }
	}
}
