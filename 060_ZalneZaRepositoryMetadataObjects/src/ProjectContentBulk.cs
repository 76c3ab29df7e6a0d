using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// This is a collection of ProjectContent in bulk representation. In this representation bulk data items are serialized
    /// to the repository as an array of bulk data blocks.
	/// </summary>
    public sealed class ProjectContentBulk : BulkCollection
    {
        /// <summary>
        /// Child items inherit the parent index and the deferred parent-id getter of this
        /// collection.
        /// </summary>
        internal ProjectContentBulk (int parentIndex, Func<ObjectId> parentGetter)
            : base (parentIndex, parentGetter)
        {
        }


        /// <summary>
        /// Add a new unique project content bulk data object.
        /// </summary>
        /// <returns>Instance of the newly created bulk data object.</returns>
        public ProjectContentBulkData AddData()
        {
            // Each call appends a new item, and repeated values are not merged.
            var data = new ProjectContentBulkData(ParentIndex, ParentGetter);
            Append (data);
            return data;
        }
    }
}
