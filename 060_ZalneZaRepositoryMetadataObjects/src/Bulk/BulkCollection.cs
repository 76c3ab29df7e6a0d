/*
 * Base for child collections: it keeps the parent slot index and Id getter that each added row is
 * built with, and stores rows in insertion order. PrepareBulkExecution flattens each row, followed
 * by that row's own children, into the shared list in that same order.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects.Bulk
{
    public abstract class BulkCollection : BulkInsertBase
    {
        private readonly List<BulkDataBase> _data;

        internal BulkCollection(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
        {
            ParentIndex = parentIndex;
            ParentGetter = parentGetter;

            _data = new List<BulkDataBase>();

        }

        internal int ParentIndex { get; private set; }
        internal Func<ZalneZa.Common.ObjectId> ParentGetter { get; private set; }
        protected void Append(BulkDataBase bulkData)
        {
            _data.Add(bulkData);
        }

        /// <summary>
        /// An empty collection adds nothing; otherwise rows are added in the order Append received
        /// them.
        /// </summary>
        internal void PrepareBulkExecution(List<TypedObjectData> dataList)
        {
            foreach (var bulkData in _data)
            {
                bulkData.PrepareBulkExecution(dataList);
            }
        }
    }
}
