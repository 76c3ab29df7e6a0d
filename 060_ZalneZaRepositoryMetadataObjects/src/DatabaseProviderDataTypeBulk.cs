/*
 * Defines the collection for provider data type links. Its AddData creates a
 * DatabaseProviderDataTypeBulkData bound to the collection's parent index and getter, appends it
 * and returns it for the caller to fill.
 */
using System;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class DatabaseProviderDataTypeBulk : BulkCollection
    {
	    internal DatabaseProviderDataTypeBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

	    public DatabaseProviderDataTypeBulkData AddData()
        {
            var newDataRecord = new DatabaseProviderDataTypeBulkData(ParentIndex, ParentGetter);
            Append(newDataRecord);
            return newDataRecord;
        }
    }
}
