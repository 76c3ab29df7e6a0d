/*
 * Defines a collection whose AddData creates a ProjectCubeAttribute record with the collection's
 * parent index and getter, appends it and returns it.
 */
using System;

using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectCubeAttributeBulk : BulkCollection
    {
        internal ProjectCubeAttributeBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Each call adds one new record, and no duplicate check is made.
        /// </summary>
        public ProjectCubeAttributeBulkData AddData()
        {
            ProjectCubeAttributeBulkData bulkData = new ProjectCubeAttributeBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }
}
